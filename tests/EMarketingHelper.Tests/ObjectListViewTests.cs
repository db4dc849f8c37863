/*
 * Checks that an ObjectListView fills its columns from the properties named by AspectName, sorts
 * by either column and clears. Constructing an emailsobj with the list adds it as a row, including
 * when that happens on a worker thread.
 */
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace EMarketingHelper.Tests
{
    public class ObjectListViewTests
    {
        [Fact]
        public void RowsFollowAspectNamesAndSortAndArriveFromWorkers()
        {
            using (Form form = new Form())
            {
                ObjectListView list = new ObjectListView();
                OLVColumn no = new OLVColumn();
                no.AspectName = "No";
                OLVColumn email = new OLVColumn();
                email.AspectName = "Email";
                list.Columns.AddRange(new ColumnHeader[] { no, email });
                form.Controls.Add(list);
                form.Show();

                new emailsobj(1, "b@example.com", list);
                Thread worker = new Thread(() => new emailsobj(2, "a@example.com", list));
                worker.Start();
                // Pumping instead of Join keeps the UI thread handling messages, since a blocking
                // Join would also block any call the worker sends to that thread.
                Assert.True(TestUtil.Pump(() => !worker.IsAlive, 5000));

                Assert.Equal(2, list.Items.Count);
                Assert.Equal("1", list.Items[0].SubItems[0].Text);
                Assert.Equal("b@example.com", list.Items[0].SubItems[1].Text);

                list.Sort(email, SortOrder.Ascending);
                Assert.Equal("a@example.com", list.Items[0].SubItems[1].Text);
                list.Sort(no, SortOrder.Descending);
                Assert.Equal("2", list.Items[0].SubItems[0].Text);

                list.ClearObjects();
                Assert.Empty(list.Items);
            }
        }
    }
}

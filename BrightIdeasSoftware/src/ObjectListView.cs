/*
 * Shows model objects as rows of a details-view ListView. Each added model becomes a ListViewItem
 * that keeps the model in Tag and holds one text per column from that column's GetStringValue.
 * Sorting compares the models themselves through the column's GetValue, by way of the nested
 * comparer. Adding and sorting re-colour rows by position when alternating colours are on, and
 * painting shows EmptyListMsg while the list has no rows. AddObjects and ClearObjects move
 * themselves to the control's thread when called from another one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A ListView that shows a list of model objects: each row is built from the model, one cell
    /// per column, in column order, from the public property that the column's AspectName names.
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        private List<OLVColumn> allColumns = new List<OLVColumn>();
        private Color alternateRowBackColor = Color.Empty;
        private bool useAlternatingBackColors;
        private string emptyListMsg;

        public ObjectListView()
        {
            // Whole-row selection and the details view, so every column is shown.
            FullRowSelect = true;
            View = View.Details;
        }

        /// <summary>
        /// Every column of the list, shown or not.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<OLVColumn> AllColumns
        {
            get { return allColumns; }
        }

        public Color AlternateRowBackColor
        {
            get { return alternateRowBackColor; }
            set { alternateRowBackColor = value; }
        }

        public bool UseAlternatingBackColors
        {
            get { return useAlternatingBackColors; }
            set { useAlternatingBackColors = value; }
        }

        /// <summary>
        /// The text that the list shows while it has no rows.
        /// </summary>
        public string EmptyListMsg
        {
            get { return emptyListMsg; }
            // Repainting at once makes a change appear immediately on an empty list.
            set { emptyListMsg = value; Invalidate(); }
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new object[] { modelObject });
        }

        /// <summary>
        /// Adds a row for each model; called from another thread, it adds them on the list's own.
        /// </summary>
        public void AddObjects(ICollection modelObjects)
        {
            if (InvokeRequired)
            {
                // Invoke waits for the call to finish; on the control's thread InvokeRequired is
                // false, so the rows are added there.
                Invoke(new Action<ICollection>(AddObjects), modelObjects);
                return;
            }
            // BeginUpdate and EndUpdate stop the control repainting after every single row added.
            BeginUpdate();
            foreach (object model in modelObjects)
            {
                Items.Add(MakeItem(model));
            }
            EndUpdate();
            // Colours depend on row position, so they are worked out again once the new rows are
            // in place.
            ColourRows();
        }

        public void ClearObjects()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearObjects));
                return;
            }
            Items.Clear();
        }

        /// <summary>
        /// Orders the rows by the values of the given column.
        /// </summary>
        public void Sort(OLVColumn column, SortOrder order)
        {
            // The sorter is set for this one Sort only, so rows added later are not placed by this
            // comparer.
            ListViewItemSorter = new ModelComparer(column, order);
            Sort();
            ListViewItemSorter = null;
            // Rows have moved, so the alternating colours are set again by their new positions.
            ColourRows();
        }

        /// <summary>
        /// The first column's text becomes the item's Text and later ones become sub-items, so
        /// sub-item i stays in line with column i. Any column that is not an OLVColumn gets "". The
        /// model goes into Tag for the comparer to read.
        /// </summary>
        private ListViewItem MakeItem(object model)
        {
            ListViewItem item = new ListViewItem();
            item.Tag = model;
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column == null ? "" : column.GetStringValue(model);
                if (i == 0)
                    item.Text = text;
                else
                    item.SubItems.Add(text);
            }
            return item;
        }

        private void ColourRows()
        {
            if (!useAlternatingBackColors)
                return;
            for (int i = 0; i < Items.Count; i++)
            {
                // Odd indexes, the second, fourth and later rows, take the alternate colour; the
                // rest take the control's BackColor.
                Items[i].BackColor = i % 2 == 1 ? alternateRowBackColor : BackColor;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after the base paint and only while there are no rows and the message is not
            // empty; it is centred and wraps within the client area.
            if (Items.Count == 0 && !string.IsNullOrEmpty(emptyListMsg))
            {
                TextRenderer.DrawText(e.Graphics, emptyListMsg, Font, ClientRectangle, SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// Compares two ListViewItems by the values their models give for one column, in the given
        /// order.
        /// </summary>
        private class ModelComparer : IComparer
        {
            private OLVColumn column;
            private SortOrder order;

            public ModelComparer(OLVColumn column, SortOrder order)
            {
                this.column = column;
                this.order = order;
            }

            public int Compare(object x, object y)
            {
                object a = column.GetValue(((ListViewItem)x).Tag);
                object b = column.GetValue(((ListViewItem)y).Tag);
                int result;
                // Nulls come first: null against a value gives 0 - 1 = -1, and two nulls tie.
                // Values of the same IComparable type compare natively, so 9 comes before 10;
                // mixed or other types compare as current-culture strings, where "10" comes before
                // "9".
                if (a == null || b == null)
                    result = (a == null ? 0 : 1) - (b == null ? 0 : 1);
                else if (a is IComparable && a.GetType() == b.GetType())
                    result = ((IComparable)a).CompareTo(b);
                else
                    result = string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
                // Descending order negates the result, which also moves nulls to the end.
                return order == SortOrder.Descending ? -result : result;
            }
        }
    }
}

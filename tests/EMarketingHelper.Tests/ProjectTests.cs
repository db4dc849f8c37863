/*
 * Saves a project holding one tab of each data tool and loads it into a second window, checking
 * that every tab shows the same thing as before. Fill gives each input a non-default value named
 * after its tool and control, rows are added through each tool's own methods, and Show turns every
 * control value into one string per tab, so equal strings mean an equal restore. A second test
 * loads a plain file and a zip that holds no project and expects one error box with the open tab
 * untouched.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BrightIdeasSoftware;
using EMarketingHelper.Main;
using Xunit;

namespace EMarketingHelper.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// The order sets the tab indices used below: p[i + 1] is tools[i], and index 0 is the
        /// start page.
        /// </summary>
        static readonly string[] tools = { "Keyword Suggestions", "Analyze Backlinks", "Find Affiliates",
            "Page Analysis", "Plagiarism Detector", "Article Creator", "Translator", "Email Sender",
            "Sitemap Generator", "Create Website" };

        // Gives every input below c a value other than its default, and each plain list one row.
        static void Fill(Control c, string tag)
        {
            foreach (Control k in c.Controls)
            {
                // Values are made unique per control from the tool and the control name, so a
                // value restored into the wrong control changes Show's output.
                string v = tag + "-" + k.Name;
                // A RichTextBox keeps line breaks as \n and gets one; a multiline TextBox gets
                // \r\n, a single-line one just the value. A ComboBox with no items stays at -1.
                if (k is RichTextBox) k.Text = v + "\nline 2";
                else if (k is TextBox) k.Text = ((TextBox)k).Multiline ? v + "\r\nline 2" : v;
                else if (k is ComboBox) ((ComboBox)k).SelectedIndex = ((ComboBox)k).Items.Count - 1;
                else if (k is NumericUpDown) ((NumericUpDown)k).Value = ((NumericUpDown)k).Minimum + 1;
                else if (k is TrackBar)
                {
                    // As a user's drag does: the value, then the Scroll event.
                    ((TrackBar)k).Value = ((TrackBar)k).Maximum;
                    // Setting Value raises no Scroll event, so OnScroll is called to run the
                    // tool's handler as a drag would.
                    typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(k, new object[] { EventArgs.Empty });
                }
                else if (k is CheckBox) ((CheckBox)k).Checked = !((CheckBox)k).Checked;
                else if (k is ListView && !(k is ObjectListView))
                {
                    // A plain ListView gets one row with a cell for every column; an
                    // ObjectListView falls through to the recursion instead and gets its rows from
                    // the tools below.
                    ListViewItem it = new ListViewItem(v);
                    for (int i = 1; i < ((ListView)k).Columns.Count; i++)
                        it.SubItems.Add(v + i);
                    ((ListView)k).Items.Add(it);
                }
                else Fill(k, tag);
            }
        }

        // What a tool shows: the value of each control below c, depth first.
        static void Show(Control c, StringBuilder s)
        {
            // Labels are included, so captions a tool works out from its inputs are compared too;
            // CRLF is turned into \n so both kinds of text box compare by content alone.
            foreach (Control k in c.Controls)
            {
                s.Append("\n" + k.Name + "=");
                if (k is TextBoxBase || k is Label) s.Append(k.Text.Replace("\r\n", "\n"));
                else if (k is ComboBox) s.Append(((ComboBox)k).SelectedIndex);
                else if (k is NumericUpDown) s.Append(((NumericUpDown)k).Value);
                else if (k is TrackBar) s.Append(((TrackBar)k).Value);
                else if (k is CheckBox) s.Append(((CheckBox)k).Checked);
                else if (k is WebBrowser) s.Append(((WebBrowser)k).DocumentText);
                else if (k is ListView)
                    foreach (ListViewItem it in ((ListView)k).Items)
                        foreach (ListViewItem.ListViewSubItem si in it.SubItems)
                            s.Append(si.Text + "|");
                else Show(k, s);
            }
        }

        static string Show(TabPage p)
        {
            // The tab caption starts the string, so a tab with the wrong caption differs as well.
            StringBuilder s = new StringBuilder(p.Text);
            Show(p, s);
            return s.ToString();
        }

        [Fact]
        public void ProjectWithEveryToolReopensTheSameTabs()
        {
            string file = Path.Combine(Path.GetTempPath(), "emh-project-test.emh");
            win w = new win();
            win w2 = new win();
            w.Show();
            w2.Show();
            try
            {
                TestUtil.CloseModals(delegate
                {
                    foreach (string n in tools)
                    {
                        // The tab is added to lTabs as the menu does; any box shown while tools
                        // are opened and filled is closed and not checked. Create Website is
                        // filled by hand further down.
                        w.lTabs.Add(new cTabType(n, w));
                        if (n != "Create Website")
                            Fill(w.cTab.SelectedTab, n);
                    }
                }, w, w2);
                Assert.Equal(tools.Length + 1, w.cTab.TabCount);
                TabControl.TabPageCollection p = w.cTab.TabPages;
                uKeywords k = (uKeywords)p[1].Controls[0];
                for (int r = 1; r <= 2; r++)
                {
                    string x = "row" + r;
                    // Two rows per tool, row1 before row2. The keyword tool's addInList returns
                    // the row object, which AddObject then adds; the other tools are called only
                    // for what they do themselves.
                    k.objectListView1.AddObject(k.addInList(r.ToString(), x, "0.5", "100", "1", "2", "3", "4"));
                    ((uAnalyzeBacklinks)p[2].Controls[0]).addInList(r.ToString(), "http://a.example/" + x, "3", "12", "T" + x, "5", "owner", "kw");
                    ((uFindAffiliates)p[3].Controls[0]).addInList(r.ToString(), x + ".example", "12", "3", "a@a.example", "555", "2001", "T");
                    ((uPlagiarism)p[5].Controls[0]).addInList("Sentence " + x + ".", "2", "http://a.example/");
                    ((uArticleCreator)p[6].Controls[0]).addInList("Sentence " + x + ".", "topic", "http://a.example/");
                    ((uEmailer)p[8].Controls[0]).addInList(r, x + "@a.example");
                    // Constructing a sitemapo with the list is what adds its row.
                    new sitemapo("http://a.example/" + x, ((uSitemapGenerator)p[9].Controls[0]).objectListView1);
                }

                uCreateWebsite u = (uCreateWebsite)p[10].Controls[0];
                // Every inner tab is selected once before the fields on them are set.
                for (int i = 1; i < u.tabControl1.TabCount; i++)
                    u.tabControl1.SelectedIndex = i;
                u.sett.textBox3.Text = "Acme Widgets";
                u.sett.setimage(TestUtil.Picture("emh-project-me.png"));
                u.head.webBrowser1.DocumentText = "<HTML><BODY>Widgets that <b>last</b></BODY></HTML>";
                u.feat.textBox4.Text = "Steel";
                u.feat.textBox5.Text = "Never rusts";
                u.feat.button1.PerformClick();
                u.buy.textBox3.Text = "$47";
                // Waits until the generated index.html under win.mdir holds the price, so the
                // preview has been rebuilt from the inputs.
                Assert.True(TestUtil.Pump(() => File.Exists(win.mdir + "temp/index.html") && File.ReadAllText(win.mdir + "temp/index.html").Contains("$47"), 5000));

                string[] before = new string[tools.Length];
                for (int i = 0; i < tools.Length; i++)
                {
                    before[i] = Show(p[i + 1]);
                    // Each tab must show its tool's Fill tag, or the site name for Create Website;
                    // tabs 3, 6 and 9 got no rows, and for the others InRange needs row1 found at
                    // or before row2.
                    Assert.Contains(i == 9 ? "Acme Widgets" : tools[i] + "-", before[i]);
                    if (Array.IndexOf(new[] { 3, 6, 9 }, i) < 0)
                        Assert.InRange(before[i].IndexOf("row1"), 0, before[i].IndexOf("row2"));
                }

                string closed = TestUtil.CloseModals(delegate
                {
                    SaveClass.save(w.cTab, file);
                    SaveClass.load(w2.cTab, file, w2);
                }, w, w2);
                // Email Sender warns when SSL comes back unchecked; Create Website says it is loaded.
                Assert.Equal("Informatio|Information|", closed);
                // One entry per loaded tab; the second window's lTabs started empty.
                Assert.Equal(tools.Length, w2.lTabs.Count);
                Assert.Equal(tools.Length + 1, w2.cTab.TabCount);
                // Create Website rebuilds its previews from what it loaded, on a timer.
                for (int i = 0; i < tools.Length; i++)
                {
                    // Pump gives the loaded tab up to 3 s to match, then Assert.Equal reports any
                    // difference; the loop variable is read only while Pump runs.
                    TestUtil.Pump(() => Show(w2.cTab.TabPages[i + 1]) == before[i], 3000);
                    Assert.Equal(before[i], Show(w2.cTab.TabPages[i + 1]));
                }
                uCreateWebsite v = (uCreateWebsite)w2.cTab.TabPages[10].Controls[0];
                // The loaded picture is shown and written to temp/images, and no temp/tmp folder
                // is left behind.
                Assert.NotNull(v.sett.pictureBox1.Image);
                Assert.True(File.Exists(win.mdir + "temp/images/myimage.png"));
                Assert.False(Directory.Exists(win.mdir + "temp/tmp"));
            }
            finally
            {
                w.Dispose();
                w2.Dispose();
                File.Delete(file);
            }
        }

        [Fact]
        public void FileThatIsNoProjectShowsTheErrorAndAddsNoTab()
        {
            string text = Path.Combine(Path.GetTempPath(), "emh-not-a-project.txt");
            string zip = Path.Combine(Path.GetTempPath(), "emh-not-a-project.zip");
            File.WriteAllText(text, "just text");
            // A valid zip whose only entry is the text file, so being a zip is not enough to load.
            using (Ionic.Zip.ZipFile z = new Ionic.Zip.ZipFile())
            {
                z.AddFile(text, "");
                z.Save(zip);
            }
            win w = new win();
            w.Show();
            try
            {
                w.lTabs.Add(new cTabType("Translator", w));
                uTranslate t = (uTranslate)w.cTab.SelectedTab.Controls[0];
                t.richTextBox1.Text = "hello world";
                foreach (string f in new[] { text, zip })
                {
                    // Each load must show one box with an empty caption and leave everything as it
                    // was: two tabs, one lTabs entry, the same control instance and its text.
                    string closed = TestUtil.CloseModals(() => SaveClass.load(w.cTab, f, w), w);
                    Assert.Equal("|", closed);
                    Assert.Equal(2, w.cTab.TabCount);
                    Assert.Single(w.lTabs);
                    Assert.Same(t, w.cTab.TabPages[1].Controls[0]);
                    Assert.Equal("hello world", t.richTextBox1.Text);
                }
            }
            finally
            {
                w.Dispose();
                File.Delete(text);
                File.Delete(zip);
            }
        }
    }
}

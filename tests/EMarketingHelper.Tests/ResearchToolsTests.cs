/*
 * Runs three research tools against the local sites the tests serve and checks their result rows,
 * then calls the page and number parsers they rest on directly. Open installs a
 * WindowsFormsSynchronizationContext, which a test thread outside Application.Run lacks, so
 * background results come back to the UI thread. Run presses Start and pumps until Idle holds,
 * returning the captions of any closed message boxes. Rows keys a list by one column, so rows are
 * found by value, not position. While an Offline object is in scope, requests to the hosts it
 * names fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EMarketingHelper.Tests
{
    // Keyword Suggestions, Analyze Backlinks and Find Affiliates against the internet stand-in
    // (corpus: stubs/internet/data/sites.json), then the parsing rules they rest on.
    public class ResearchToolsTests
    {
        // Opens the tool as the Tools menu does, under the UI context Application.Run gives the program.
        static T Open<T>(win w, string name) where T : Control
        {
            // Code that posts back through SynchronizationContext.Current reaches this thread's
            // message loop only with this context set; Show comes after it, as does the tab.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            w.Show();
            new cTabType(name, w);
            return (T)w.cTab.SelectedTab.Controls[0];
        }

        static bool Idle(Button start, Button pause)
        {
            // Idle means the whole run has been reset: Start enabled with its own text, and Pause
            // disabled and reading Pause again, not Resume.
            return start.Text == "Start" && start.Enabled && !pause.Enabled && pause.Text == "Pause";
        }

        // Presses Start and pumps until the tool is back to idle; returns the closed message boxes.
        static string Run(Button start, Button pause, int ms)
        {
            // Stop must show right after the click; after the tool is idle, 300 ms more of pumping
            // lets a box shown at the very end be caught and closed.
            return TestUtil.CloseModals(delegate
            {
                start.PerformClick();
                Assert.Equal("Stop", start.Text);
                Assert.True(TestUtil.Pump(() => Idle(start, pause), ms), "the tool did not return to idle");
                TestUtil.Pump(() => false, 300);
            }, start.FindForm());
        }

        /// <summary>
        /// Joins the chosen cells, each followed by "|"; for example columns 3 and 5 of a row give
        /// "2|how to brew green tea|".
        /// </summary>
        static string Cells(ListViewItem r, params int[] cols)
        {
            string s = "";
            foreach (int c in cols) s += r.SubItems[c].Text + "|";
            return s;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so a site or phrase listed twice fails the
        /// test.
        /// </summary>
        static Dictionary<string, ListViewItem> Rows(ListView list, int key)
        {
            Dictionary<string, ListViewItem> rows = new Dictionary<string, ListViewItem>();
            foreach (ListViewItem i in list.Items)
                rows.Add(i.SubItems[key].Text, i);
            return rows;
        }

        [Fact]
        public void KeywordSuggestionsCountsEachPhraseOnEveryEngine()
        {
            win w = new win();
            try
            {
                uKeywords u = Open<uKeywords>(w, "Keyword Suggestions");
                u.textBox1.Text = "green tea";
                u.numericUpDown1.Value = 20;
                // At most 20 suggestions are asked for; an empty string means the run showed no
                // message box.
                Assert.Equal("", Run(u.button1, u.button2, 30000));
                // Corpus phrases holding "green tea"; searches = 1000 x occurrences.
                Dictionary<string, ListViewItem> rows = Rows(u.objectListView1, 1);
                // SortedSet makes the comparison ignore row order.
                Assert.Equal(new[] { "green tea", "green tea benefits", "green tea temperature", "organic green tea", "sencha green tea" },
                    new SortedSet<string>(rows.Keys));
                Assert.Equal("1|green tea|1.45|34000|33|11|11|5|", Cells(rows["green tea"], 0, 1, 2, 3, 4, 5, 6, 7));
                // Google shows 3 x the count, MSN half of it, Yahoo and AltaVista the count.
                foreach (ListViewItem i in u.objectListView1.Items)
                {
                    int n = int.Parse(i.SubItems[5].Text);
                    // Column 4 must be three times column 5, and column 7 half of it rounded down:
                    // for n = 11 the cells read "33|11|5|".
                    Assert.Equal(3 * n + "|" + n + "|" + n / 2 + "|", Cells(i, 4, 6, 7));
                }
                // Neither flag is left set after a normal run.
                Assert.False(u.paused || u.stop);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void AnalyzeBacklinksRanksEachLinkingPage()
        {
            win w = new win();
            try
            {
                uAnalyzeBacklinks u = Open<uAnalyzeBacklinks>(w, "Analyze Backlinks");
                u.textBox1.Text = "greenleaf-tea.example";
                Assert.Equal("", Run(u.button1, u.button2, 30000));
                // Pages of other sites linking to it; Alexa rank = place by inbound links.
                Dictionary<string, ListViewItem> rows = Rows(u.objectListView1, 1);
                // Five pages link to the site; the cells compared are the rank in column 3, the
                // contact details in column 4 (N/A when a page has none) and the keywords in
                // column 5.
                Assert.Equal(5, rows.Count);
                Assert.Equal("3|", Cells(rows["garden-harvest.example/"], 3));
                Assert.Equal("4|", Cells(rows["fitlife-journal.example/news/tea-and-health.html"], 3));
                Assert.Equal("5|N/A|matcha green tea cookies|", Cells(rows["homebaker.example/recipes/matcha-cookies.html"], 3, 4, 5));
                ListViewItem r = rows["brewmaster-guide.example/guides/green-tea.html"];
                Assert.Equal("2|how to brew green tea|", Cells(r, 3, 5));
                Assert.Contains("marta [at] brewmaster-guide.example", r.SubItems[4].Text);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void FindAffiliatesCollectsEachSiteOnce()
        {
            win w = new win();
            try
            {
                uFindAffiliates u = Open<uFindAffiliates>(w, "Find Affiliates");
                u.textBox1.Text = "green tea";
                Assert.Equal("", Run(u.button1, u.button2, 30000));
                Dictionary<string, ListViewItem> rows = Rows(u.objectListView1, 1);
                Assert.Equal(new[] { "brewmaster-guide.example", "fitlife-journal.example", "greenleaf-tea.example", "homebaker.example" },
                    new SortedSet<string>(rows.Keys));
                // Only columns 2 and 4 to 7 are compared; the e-mail is rebuilt into a normal
                // address, and a site with no contact address shows N/A.
                Assert.Equal("1|info@greenleaf-tea.example||1999-03-14|Green Tea - Greenleaf Tea|", Cells(rows["greenleaf-tea.example"], 2, 4, 5, 6, 7));
                Assert.Equal("N/A", rows["homebaker.example"].SubItems[4].Text);

                // The same sites through the other engines' result pages.
                for (int engine = 1; engine < 4; engine++)
                {
                    // Engines 1 to 3 are chosen in turn, and each must find exactly the same
                    // sites.
                    u.comboBox2.SelectedIndex = engine;
                    Assert.Equal("", Run(u.button1, u.button2, 30000));
                    Assert.Equal(new SortedSet<string>(rows.Keys), new SortedSet<string>(Rows(u.objectListView1, 1).Keys));
                }

                // A marketplace product first: the sites that link to its hop link.
                u.comboBox2.SelectedIndex = 0;
                u.textBox1.Text = "tea";
                // Checking checkBox1 makes Start first open a list of products; the test waits for
                // that second form to appear.
                u.checkBox1.Checked = true;
                string products = "";
                u.button1.PerformClick();
                Assert.True(TestUtil.Pump(() => Application.OpenForms.Count > 1, 10000));
                Research.ClickbankProducts p = null;
                foreach (Form f in Application.OpenForms)
                    p = p ?? f as Research.ClickbankProducts;
                // Invoke runs the block on the thread that owns the products form, whichever that
                // is; choosing item 0 and pressing its AcceptButton starts the search for that
                // product.
                p.Invoke((MethodInvoker)delegate
                {
                    foreach (object o in p.listBox1.Items) products += o + "|";
                    p.listBox1.SelectedIndex = 0;
                    ((Button)p.AcceptButton).PerformClick();
                });
                Assert.Equal("Tea Master Brewing Course|Start Your Own Tea Shop|Home Baker Recipe Book|", products);
                Assert.True(TestUtil.Pump(() => Idle(u.button1, u.button2), 30000));
                // Only the two sites that link to the chosen product's link are found.
                Assert.Equal(new[] { "brewmaster-guide.example", "fitlife-journal.example" },
                    new SortedSet<string>(Rows(u.objectListView1, 1).Keys));
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void NoResultsMessageAndPauseStopLeaveToolsReady()
        {
            win w = new win();
            try
            {
                uAnalyzeBacklinks b = Open<uAnalyzeBacklinks>(w, "Analyze Backlinks");
                b.textBox1.Text = "no-such-site.example";
                // A site nothing links to gives one box with an empty caption and no rows.
                Assert.Equal("|", Run(b.button1, b.button2, 10000));
                Assert.Empty(b.objectListView1.Items);

                // Paused before the first search page is handed back, nothing is added; Stop idles.
                b.textBox1.Text = "greenleaf-tea.example";
                b.button1.PerformClick();
                // Pause is pressed before any result page has been handled, so even after 1.5 s no
                // row is added; Start, reading Stop, then ends the run and clears the paused flag.
                b.button2.PerformClick();
                Assert.True(b.paused && b.button2.Text == "Resume");
                TestUtil.Pump(() => false, 1500);
                Assert.Empty(b.objectListView1.Items);
                b.button1.PerformClick();
                TestUtil.Pump(() => false, 1500);
                Assert.Empty(b.objectListView1.Items);
                Assert.True(Idle(b.button1, b.button2) && !b.paused);

                uFindAffiliates a = Open<uFindAffiliates>(w, "Find Affiliates");
                a.textBox1.Text = "qwertyuiop";
                Assert.Equal("|", Run(a.button1, a.button2, 10000));
                // A run with no results also leaves the tool's timer stopped.
                Assert.False(a.timer1.Enabled);

                uKeywords k = Open<uKeywords>(w, "Keyword Suggestions");
                k.textBox1.Text = "qwertyuiop";
                Assert.Equal("|", Run(k.button1, k.button2, 10000));

                // A suggestion list cut off before its "]", whose object lacks the price pair:
                // no row, and the tool is ready at once.
                string closed = TestUtil.CloseModals(delegate
                {
                    k.button1.PerformClick();
                    DownloadKeywords.Download d = (DownloadKeywords.Download)typeof(uKeywords)
                        .GetField("download", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(k);
                    // Calls the completion handler directly with a result cut off before its
                    // closing bracket and missing the price pair; the handler must count the
                    // download as done, add no row and leave the tool idle at once.
                    d.finishDownload1(null, new System.ComponentModel.RunWorkerCompletedEventArgs(
                        "[{\"searches\":34000,\"keyword\":\"green tea\",\"competition\":0.33}", null, false));
                    Assert.True(Idle(k.button1, k.button2));
                    Assert.Equal(1, d.GetDone());
                    Assert.Empty(k.objectListView1.Items);
                    TestUtil.Pump(() => false, 1000);
                }, w);
                // One box with an empty caption is expected.
                Assert.Equal("|", closed);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void FailedSearchesEndEachRunWithTheToolReady()
        {
            win w = new win();
            try
            {
                // The hosts are made to fail only inside this block, so the other tests are not
                // affected.
                using (new Offline("gapi.example", "www.google.com"))
                {
                    // The Google count fails for every keyword: N/A there, the other engines' counts.
                    uKeywords k = Open<uKeywords>(w, "Keyword Suggestions");
                    k.textBox1.Text = "green tea";
                    k.numericUpDown1.Value = 20;
                    Assert.Equal("", Run(k.button1, k.button2, 30000));
                    // The first engine's cell shows N/A while the other three still show their
                    // counts.
                    Assert.Equal("N/A|11|11|5|", Cells(Rows(k.objectListView1, 1)["green tea"], 4, 5, 6, 7));

                    // The search page fails: the no-results message, and nothing listed.
                    uAnalyzeBacklinks b = Open<uAnalyzeBacklinks>(w, "Analyze Backlinks");
                    b.textBox1.Text = "greenleaf-tea.example";
                    // A failed search page gives the same box as a search without results, and no
                    // rows.
                    Assert.Equal("|", Run(b.button1, b.button2, 10000));
                    Assert.Empty(b.objectListView1.Items);

                    uFindAffiliates a = Open<uFindAffiliates>(w, "Find Affiliates");
                    a.textBox1.Text = "green tea";
                    Assert.Equal("|", Run(a.button1, a.button2, 10000));
                    Assert.Empty(a.objectListView1.Items);
                }
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void SavedProjectReopensInputsAndRows()
        {
            win w = new win();
            string file = Path.GetTempFileName();
            try
            {
                uAnalyzeBacklinks b = Open<uAnalyzeBacklinks>(w, "Analyze Backlinks");
                b.textBox1.Text = "greenleaf-tea.example";
                b.comboBox1.SelectedIndex = 2;
                // One row added straight to the list; save must write it along with the site text
                // and the selected engine.
                b.addInList("0", "homebaker.example/", "3", "5", "home baker", "N/A", "Ann [at] homebaker.example", "baking");
                b.save(file);
                // Passing the file opens a new tab loaded from it; comboBox1 is compared by its
                // shown text, which for index 2 is the engine named here.
                new cTabType("Analyze Backlinks", w, file);
                uAnalyzeBacklinks b2 = (uAnalyzeBacklinks)w.cTab.SelectedTab.Controls[0];
                Assert.Equal(new[] { "greenleaf-tea.example", "AltaVista" }, new[] { b2.textBox1.Text, b2.comboBox1.Text });
                // All eight columns must come back unchanged.
                int[] all = { 0, 1, 2, 3, 4, 5, 6, 7 };
                Assert.Equal(Cells(b.objectListView1.Items[0], all), Cells(b2.objectListView1.Items[0], all));

                uKeywords k = Open<uKeywords>(w, "Keyword Suggestions");
                k.objectListView1.AddObject(k.addInList("1", "tea shop", "1.0", "4000", "6", "2", "2", "1"));
                // The same file is written again, this time with the keyword tool's settings.
                k.save(file);
                new cTabType("Keyword Suggestions", w, file);
                uKeywords k2 = (uKeywords)w.cTab.SelectedTab.Controls[0];
                Assert.Equal(Cells(k.objectListView1.Items[0], all), Cells(k2.objectListView1.Items[0], all));
            }
            finally { File.Delete(file); w.Dispose(); }
        }

        static object Bare(Type t)
        {
            // Creates the object without running any constructor, so every field holds its
            // default; these checks hold only while the parsing methods read no state a
            // constructor would set.
            return FormatterServices.GetUninitializedObject(t);
        }

        [Fact]
        public void ParsersReadRankSinceContactAndCounts()
        {
            // One page with an up rank, an online-since date in a block that ends in a link, and a
            // contact block.
            string page = "<div class=\"data up\">9</div><div class=\"end\"><span class=\"data\">2001-09-20</span> <a href=\"/w\">whois</a></div>"
                + "<div id=\"contactinfo\"><p>Garden Harvest </p><p>Email: sales [at] garden-harvest.example </p><p>Phone: 555</p></div>";
            DownloadBacklinks.Download b = (DownloadBacklinks.Download)Bare(typeof(DownloadBacklinks.Download));
            DownloadAffiliates.Download a = (DownloadAffiliates.Download)Bare(typeof(DownloadAffiliates.Download));
            // Rank: "data down" first, else "data up", else N/A.
            Assert.Equal("1,234", b.AlexaRank("<div class=\"data down\">1,234</div>" + page));
            Assert.Equal("9", a.AlexaRank(page));
            // A data cell with neither up nor down gives N/A.
            Assert.Equal("N/A", a.AlexaRank("<div class=\"data\">9</div>"));
            // Details: the contact block without tags; the "no contact" notice gives N/A.
            Assert.Equal("Garden Harvest Email: sales [at] garden-harvest.example Phone: 555", b.AlexaDetails(page));
            Assert.Equal("N/A", b.AlexaDetails("<div id=\"contactinfo\">No contact information is available.</div>"));
            Assert.Equal("N/A", b.AlexaDetails("<p>none</p>"));
            // Online since: the first data cell of the block ending in a link.
            Assert.Equal("2001-09-20", a.AlexaOnline(page));
            // A block with no data cell gives N/A.
            Assert.Equal("N/A", a.AlexaOnline("<div class=\"end\">x</div>"));
            // E-mail: "name [at] host" rebuilt, at the ends of the text too; else N/A.
            Assert.Equal("sales@garden-harvest.example", a.AlexaE(page));
            // An address at the very start of the text is still rebuilt.
            Assert.Equal("ann@homebaker.example", a.AlexaE("<div id=\"contactinfo\">ann [at] homebaker.example</div>"));
            Assert.Equal("N/A", a.AlexaE("<div id=\"contactinfo\">Phone: 555</div>"));
            // The no-contact notice gives N/A even when it holds "[at]".
            Assert.Equal("N/A", a.AlexaE("<div id=\"contactinfo\">No contact information [at] all</div>"));
            // Counts: a comma every three digits from the right.
            object d = Bare(typeof(DownloadKeywords.Download));
            MethodInfo m = typeof(DownloadKeywords.Download).GetMethod("addcomma", BindingFlags.NonPublic | BindingFlags.Instance);
            // Each input is the expected result with its commas removed: "1234567" becomes
            // "1,234,567", while "" and "123" come back unchanged.
            foreach (string n in new[] { "", "123", "1,234", "123,456", "1,234,567" })
                Assert.Equal(n, m.Invoke(d, new object[] { n.Replace(",", "") }));
        }
    }
}

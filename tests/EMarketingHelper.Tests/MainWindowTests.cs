/*
 * Checks the main window through its menus: every Tools item opens its tool in a new tab that File
 * > Close Tab removes, the number of tabs is capped with a warning, the start page cannot be
 * closed, and a saved project brings back the text of the text tools. Item looks up a menu item by
 * its shown text, with the & mnemonic markers stripped.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EMarketingHelper.Main;
using Xunit;

namespace EMarketingHelper.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Parallel arrays: names[i] is the Tools menu text and tab caption whose tab must hold a
        /// control of types[i].
        /// </summary>
        static readonly string[] names = { "Synonyms/Content Spinner", "Find Affiliates", "W3C Test",
            "Ebook Compiler", "Keyword Suggestions", "Analyze Backlinks", "Article Creator", "Translator",
            "Plagiarism Detector", "Website Submitter", "Page Analysis", "Sitemap Generator", "Create Website",
            "Email Sender", "Brandable Softwares" };
        static readonly Type[] types = { typeof(uSynonyms), typeof(uFindAffiliates), typeof(uw3c),
            typeof(ebook), typeof(uKeywords), typeof(uAnalyzeBacklinks), typeof(uArticleCreator), typeof(uTranslate),
            typeof(uPlagiarism), typeof(uSoftwareSubmitter), typeof(uPageAnalysis), typeof(uSitemapGenerator),
            typeof(uCreateWebsite), typeof(uEmailer), typeof(brand) };

        /// <summary>
        /// Only the top-level menus and their direct drop-down items are searched;
        /// Assert.True(false) fails the test at once, so the null return is never used.
        /// </summary>
        static ToolStripItem Item(win w, string menu, string name)
        {
            foreach (ToolStripMenuItem m in w.MainMenuStrip.Items)
                if (m.Text.Replace("&", "") == menu)
                    foreach (ToolStripItem i in m.DropDownItems)
                        if (i.Text.Replace("&", "") == name)
                            return i;
            Assert.True(false, "no menu item " + menu + " > " + name);
            return null;
        }

        [Fact]
        public void EachToolOpensInANewTabAndCloses()
        {
            win w = new win();
            w.Show();
            try
            {
                string closed = TestUtil.CloseModals(delegate
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        Item(w, "Tools", names[i]).PerformClick();
                        // Lets queued work from the click finish before the tab count is checked.
                        Application.DoEvents();
                        // Two tabs: the start page plus the tool just opened.
                        Assert.Equal(2, w.cTab.TabCount);
                        Assert.Equal(names[i], w.cTab.SelectedTab.Text);
                        Assert.IsType(types[i], w.cTab.SelectedTab.Controls[0]);
                        Assert.Equal(DockStyle.Fill, w.cTab.SelectedTab.Controls[0].Dock);
                        Item(w, "File", "Close Tab").PerformClick();
                        Assert.Equal(1, w.cTab.TabCount);
                    }
                }, w);
                // An empty string means no message box appeared while the fifteen tools were
                // opened and closed.
                Assert.Equal("", closed);
                // Closing a tab leaves its entry in lTabs, so after fifteen opens and closes it
                // still holds fifteen.
                Assert.Equal(names.Length, w.lTabs.Count);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void TabPastTheLimitWarnsAndStartPageStays()
        {
            win w = new win();
            w.Show();
            try
            {
                for (int i = 0; i < 10; i++)
                    Item(w, "Tools", "W3C Test").PerformClick();
                // Ten tools plus the start page make the limit of eleven tabs.
                Assert.Equal(11, w.cTab.TabCount);

                // A twelfth tab is refused with one Warning box; no tab is added and the last W3C
                // tab stays selected.
                string closed = TestUtil.CloseModals(delegate { Item(w, "Tools", "Ebook Compiler").PerformClick(); }, w);
                Assert.Equal("Warning|", closed);
                Assert.Equal(11, w.cTab.TabCount);
                Assert.Equal("W3C Test", w.cTab.SelectedTab.Text);

                // Close Tab leaves the start page open.
                w.cTab.SelectedIndex = 0;
                // With the start page selected, Close Tab removes nothing.
                Item(w, "File", "Close Tab").PerformClick();
                Assert.Equal(11, w.cTab.TabCount);
                Assert.Equal("Start", w.cTab.TabPages[0].Text);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void ProjectKeepsTheTextOfTheTextTools()
        {
            // Tools whose first child control holds their text; each gets two lines so line breaks
            // must survive the round trip.
            string[] five = { "Synonyms/Content Spinner", "W3C Test", "Ebook Compiler", "Website Submitter", "Brandable Softwares" };
            string file = Path.Combine(Path.GetTempPath(), "emh-mainwindow-test.zip");
            win w = new win();
            win w2 = new win();
            try
            {
                foreach (string n in five)
                {
                    Item(w, "Tools", n).PerformClick();
                    w.cTab.SelectedTab.Controls[0].Controls[0].Text = n + "\r\nsecond line";
                }
                string closed = TestUtil.CloseModals(delegate
                {
                    // Saves from one window and loads into a second one, so nothing can carry over
                    // through shared controls.
                    SaveClass.save(w.cTab, file);
                    SaveClass.load(w2.cTab, file, w2);
                }, w, w2);
                Assert.Equal("", closed);
                // The start page plus the five tools, in the order they were opened.
                Assert.Equal(6, w2.cTab.TabCount);
                Assert.Equal(5, w2.lTabs.Count);
                for (int i = 0; i < five.Length; i++)
                {
                    TabPage p = w2.cTab.TabPages[i + 1];
                    Assert.Equal(five[i], p.Text);
                    Assert.Equal(five[i] + "\r\nsecond line", p.Controls[0].Controls[0].Text);
                }
            }
            finally
            {
                w.Dispose();
                w2.Dispose();
                File.Delete(file);
            }
        }
    }
}

/*
 * Opens a tool as a new tab in the main window's tab control cTab, choosing which user control to
 * build by matching the requested title against a fixed set of captions. The first constructor
 * opens an empty tool and shows a warning instead when too many tabs are open. The second opens
 * the tool, then passes a file to the control's load method, and has no tab limit. Every branch in
 * both constructors creates a page captioned with the title, adds and selects it, then puts the
 * tool control inside it docked to fill. A title that matches no caption opens nothing, and the
 * object keeps only the title it was given.
 */
using System.Windows.Forms;

namespace EMarketingHelper
{
    /// <summary>
    /// All of the work happens in the constructors, so creating an instance is what opens the tab;
    /// the class has no other method to open or close it later.
    /// </summary>
    public class cTabType
    {
        /// <summary>
        /// Set from the argument before any check, so it still holds the requested title even when
        /// the tab limit stopped the tab from opening or the title matched no branch.
        /// </summary>
        public string what;
        /// <summary>
        /// Opens an empty tool tab for the title in what. The branches below test the parameter
        /// what, not the field, so clearing the parameter is how the limit check skips every
        /// branch.
        /// </summary>
        public cTabType(string what, win main)
        {
            this.what = what;
            // The limit trips only when more than 10 tabs are already open. With 10 open, the new
            // tab still opens as the 11th; with 11 open, the parameter is cleared. Only the local
            // parameter changes, and the field keeps the title.
            if (main.cTab.TabCount > 10)
            {
                what = "";
            }
            // Reached after the limit check and also when the caller passes an empty title, so an
            // empty title shows the same full-tabs warning. Passing main as the owner makes the
            // box modal to that window.
            if (what == "")
            {
                MessageBox.Show(main, "You already have 10 opened tabs. Please close one tab.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Titles are compared with exact, case-sensitive string equality, so only these
            // literal captions open a tab. The page takes the same title as its caption and is
            // added to cTab and selected before its tool control is created and docked to fill it.
            if (what == "Synonyms/Content Spinner")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                // Adding the page to cTab's Controls appends it as a new tab, so TabCount grows by
                // one for the next instance's limit check.
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                // uSynonyms is built with main passed in, as is uCreateWebsite below; the other
                // tools take no arguments.
                uSynonyms s = new uSynonyms(main);
                page.Controls.Add(s);
                s.Dock = DockStyle.Fill;
            }
            if (what == "Find Affiliates")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uFindAffiliates s = new uFindAffiliates();
                page.Controls.Add(s);
                s.Dock = DockStyle.Fill;
            }
            if (what == "W3C Test")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uw3c u = new uw3c();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Ebook Compiler")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                ebook u = new ebook();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Keyword Suggestions")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uKeywords u = new uKeywords();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Analyze Backlinks")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uAnalyzeBacklinks u = new uAnalyzeBacklinks();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Article Creator")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uArticleCreator u = new uArticleCreator();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Translator")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uTranslate u = new uTranslate();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Plagiarism Detector")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uPlagiarism u = new uPlagiarism();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Website Submitter")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uSoftwareSubmitter u = new uSoftwareSubmitter();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Page Analysis")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uPageAnalysis u = new uPageAnalysis();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Sitemap Generator")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uSitemapGenerator u = new uSitemapGenerator();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Create Website")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                // Here uCreateWebsite uses its one-argument constructor; the file-loading
                // constructor uses a two-argument form with false instead.
                uCreateWebsite u = new uCreateWebsite(main);
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            if (what == "Email Sender")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uEmailer u = new uEmailer();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            // Like every branch above, this one repeats the same create, add, select, build and
            // dock steps with its own control type.
            if (what == "Brandable Softwares")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                brand u = new brand();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
            }
            // Matching this title creates no page and no control, so nothing opens.
            if (what == "3D Box Shot")
            {
               
            }
        }

        /// <summary>
        /// Opens a tool tab and then loads file into it. It checks neither the tab count nor an
        /// empty title, so a tab opens however many are already open, and an empty or unmatched
        /// title opens nothing and shows no message.
        /// </summary>
        public cTabType(string what, win main, string file)
        {
            this.what = what;
            if (what == "Find Affiliates")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uFindAffiliates s = new uFindAffiliates();
                page.Controls.Add(s);
                s.Dock = DockStyle.Fill;
                // load runs last, after the control is docked inside a page that is already part
                // of cTab, so the control is in the window's control tree when it reads the file.
                // How a missing or unreadable file is handled is left to each control's load.
                s.load(file);
            }
            if (what == "Synonyms/Content Spinner")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                // The order of the branches differs from the first constructor, but that has no
                // effect, because at most one title can match.
                uSynonyms s = new uSynonyms(main);
                page.Controls.Add(s);
                s.Dock = DockStyle.Fill;
                s.load(file);
            }
            if (what == "Ebook Compiler")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                ebook u = new ebook();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "W3C Test")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uw3c u = new uw3c();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Keyword Suggestions")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uKeywords u = new uKeywords();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Analyze Backlinks")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uAnalyzeBacklinks u = new uAnalyzeBacklinks();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Article Creator")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uArticleCreator u = new uArticleCreator();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Translator")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uTranslate u = new uTranslate();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Plagiarism Detector")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uPlagiarism u = new uPlagiarism();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Website Submitter")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uSoftwareSubmitter u = new uSoftwareSubmitter();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Page Analysis")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uPageAnalysis u = new uPageAnalysis();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Sitemap Generator")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uSitemapGenerator u = new uSitemapGenerator();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Create Website")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                // Built with the two-argument constructor and false, unlike the one-argument form
                // used when opening an empty Create Website tab.
                uCreateWebsite u = new uCreateWebsite(main, false);
                page.Controls.Add(u);
                // Selecting each inner tab page in turn makes WinForms display it, which creates
                // the controls on pages not yet shown so that load can fill them. After the loop,
                // the last inner page stays selected. With no inner pages, the loop does nothing.
                // Unlike the other branches, this step comes before docking.
                for (int i = 0; i < u.tabControl1.TabPages.Count; i++)
                {
                    u.tabControl1.SelectedIndex = i;
                }
                u.Dock = DockStyle.Fill;
                // Loading comes after the loop, so every inner page has been visited before the
                // file's data is applied.
                u.load(file);
            }
            if (what == "Email Sender")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                uEmailer u = new uEmailer();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                u.load(file);
            }
            if (what == "Brandable Softwares")
            {
                TabPage page;
                page = new TabPage();
                page.Text = what;
                main.cTab.Controls.Add(page);
                main.cTab.SelectTab(page);
                brand u = new brand();
                page.Controls.Add(u);
                u.Dock = DockStyle.Fill;
                // The brand control loads file the same way, after being added to its page and
                // docked.
                u.load(file);
            }
            if (what == "3D Box Shot")
            {
                
            }
        }

       
    }
}

/*
 * Tests the website creator by filling its pages and reading the html it writes. Open selects
 * every page of its tab control so each page's controls exist. After each change the tool is
 * expected to rewrite temp/index.html under win.mdir as a preview, which the tests read back from
 * disk. Edit fills a rich section by clicking its browser and answering the editor form through a
 * timer. Generating a site, and saving and reopening a project through cTabType with a file path,
 * are also checked, each confirmed by one Information box.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EMarketingHelper.Website.CreateWebsite;
using Xunit;

namespace EMarketingHelper.Tests
{
    public class CreateWebsiteTests
    {
        /// <summary>
        /// Every test writes the same preview path, so each reads back whatever the last preview
        /// wrote.
        /// </summary>
        static string Index { get { return Path.Combine(win.mdir, "temp", "index.html"); } }

        // Opens the tool as the Tools menu does, with every page of tabControl1 created.
        static uCreateWebsite Open(win w)
        {
            w.Show();
            new cTabType("Create Website", w);
            uCreateWebsite u = (uCreateWebsite)w.cTab.SelectedTab.Controls[0];
            // Page 0 is shown already. Selecting each later page once creates its controls.
            for (int i = 1; i < u.tabControl1.TabCount; i++)
                u.tabControl1.SelectedIndex = i;
            return u;
        }

        // Clicks a rich section, types html into the editor it opens and presses OK.
        static void Edit(WebBrowser b, string html)
        {
            // The editor is expected to open modally from the click, so Invoke blocks inside the
            // editor's message loop. This Forms timer ticks on that loop, fills the editor and
            // presses OK, after which Invoke returns.
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f is EditorForm && f.Visible)
                    {
                        t.Stop();
                        ((EditorForm)f).textBox1.Text = html;
                        ((EditorForm)f).button1.PerformClick();
                        return;
                    }
            };
            t.Start();
            // OnClick is protected, so it is reached through reflection to raise the browser's
            // click as a user would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
            // Stops the timer even when no editor appeared.
            t.Stop();
        }

        static void Add(TextBox name, TextBox text, Button add, string n, string s)
        {
            name.Text = n;
            text.Text = s;
            add.PerformClick();
        }

        [Fact]
        public void FilledPagesMakeThePreviewAndTheGeneratedSite()
        {
            win w = new win();
            try
            {
                uCreateWebsite u = Open(w);
                Assert.Contains("Basic", u.temp.listBox1.Items.Cast<object>().Select(o => o.ToString()));

                u.tabControl1.SelectedIndex = 1;
                u.sett.textBox3.Text = "Acme Widgets";
                u.sett.textBox2.Text = "widgets, acme";
                u.sett.setimage(TestUtil.Picture("me.png"));
                u.tabControl1.SelectedIndex = 2;
                u.grap.panel1.BackColor = System.Drawing.Color.Red;
                u.tabControl1.SelectedIndex = 3;
                Edit(u.head.webBrowser1, "Widgets that <b>last</b>");
                // The editor's html is shown wrapped in HTML and BODY tags. The second edit then
                // replaces it.
                Assert.Equal("<HTML><BODY>Widgets that <b>last</b></BODY></HTML>", u.head.webBrowser1.DocumentText);
                Edit(u.head.webBrowser1, "Widgets that <b>last forever</b>");
                u.tabControl1.SelectedIndex = 5;
                Edit(u.bene.webBrowser1, "Made for you");
                Edit(u.bene.webBrowser1, "Made for busy people");
                u.tabControl1.SelectedIndex = 6;
                Add(u.feat.textBox4, u.feat.textBox5, u.feat.button1, "Steel", "Never rusts");
                Add(u.feat.textBox4, u.feat.textBox5, u.feat.button1, "Cheap", "Costs little");
                u.feat.listView2.Items[1].Selected = true;
                // This removes the selected second feature, so "Cheap" must be missing from the
                // page.
                u.feat.button2.PerformClick();
                u.tabControl1.SelectedIndex = 7;
                Add(u.get.textBox4, u.get.textBox5, u.get.button1, "Guide", "A free guide");
                u.tabControl1.SelectedIndex = 8;
                u.buy.textBox3.Text = "$47";
                u.buy.textBox1.Text = "http://pay.example/acme";
                u.buy.setbuy(TestUtil.Picture("buy.png"));
                u.tabControl1.SelectedIndex = 9;
                u.clo.textBox2.Text = "(c) Acme";

                // The preview is written after the last change, so the test waits up to 5 s for
                // the footer text.
                Assert.True(TestUtil.Pump(() => File.Exists(Index) && File.ReadAllText(Index).Contains("(c) Acme"), 5000));
                string page = File.ReadAllText(Index);
                Assert.Contains("<title>Acme Widgets</title>", page);
                Assert.Contains("content=\"widgets, acme\"", page);
                Assert.Contains("bgcolor=\"Red\"", page);
                Assert.Contains("Widgets that <b>last forever</b>", page);
                Assert.Contains("Made for busy people", page);
                Assert.Contains("Steel: </u></b>Never rusts", page);
                Assert.DoesNotContain("Cheap", page);
                Assert.Contains("Guide: </u></b><br>A free guide", page);
                // The price is derived from the "$47" entered: 47 + 120 = 167 and 47 + 50 = 97.
                // The empty-list test shows the same offsets over a price of 0.
                Assert.Contains("$167", page);
                Assert.Contains("$97", page);
                Assert.Contains("<b>$47</b>", page);
                Assert.Contains("src=\"images/myimage.png\"", page);
                Assert.Contains("src=\"images/header.png\"", page);
                Assert.Contains("href=\"http://pay.example/acme\"", page);
                Assert.DoesNotContain("What our customers say", page);
                Assert.DoesNotContain("------------------", page);
                Assert.True(File.Exists(Path.Combine(win.mdir, "temp", "images", "buy.png")));

                // Page 11 generates the site. textBox3 names the image folder, which replaces
                // "images" in the src paths.
                u.tabControl1.SelectedIndex = 11;
                string dir = Path.Combine(Path.GetTempPath(), "cw-site");
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
                u.gen.textBox1.Text = dir;
                u.gen.textBox3.Text = "pics";
                string closed = TestUtil.CloseModals(() => u.gen.button2.PerformClick(), w);
                Assert.Equal("Information|", closed);
                // After generating, textBox4 shows the path of the written index.
                Assert.Equal(Path.Combine(dir, "index.html"), u.gen.textBox4.Text);
                string site = File.ReadAllText(Path.Combine(dir, "index.html"));
                Assert.Contains("src=\"pics/myimage.png\"", site);
                Assert.Contains("Acme Widgets", site);
                foreach (string f in new[] { "myimage.png", "header.png", "buy.png" })
                    Assert.True(File.Exists(Path.Combine(dir, "pics", f)), f);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void StrKeepsTheBodyAndGetnoTheFirstNumber()
        {
            win w = new win();
            try
            {
                uCreateWebsite u = Open(w);
                // str keeps what lies between the BODY tags. It drops a leading line break with
                // its P wrapper, and removes a closing P while keeping an opening one.
                Assert.Equal("a <b>b</b>", u.str("<HTML><HEAD></HEAD>\r\n<BODY>a <b>b</b></BODY></HTML>"));
                Assert.Equal("text", u.str("\r\n<P>text</P>"));
                Assert.Equal("a<P>b", u.str("a</P><P>b"));
                Assert.Equal("plain", u.str("plain"));
                Assert.Equal("a<P>b", u.str("a<P>b"));
                Assert.Equal("", u.str(""));

                // getno takes the first run of digits: "$47.00" gives 47, "$1,299" stops at the
                // comma and gives 1, and "free" gives an empty string.
                Assert.Equal("47", uCreateWebsite.getno("$47.00"));
                Assert.Equal("1", uCreateWebsite.getno("$1,299"));
                Assert.Equal("", uCreateWebsite.getno("free"));

                // A template page made on its own, without a website creator.
                new ucwTemplate().Dispose();
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void EmptyListsGiveNothingAndCutTheirBlocks()
        {
            win w = new win();
            try
            {
                uCreateWebsite u = Open(w);
                // With nothing added, each list builder gives an empty string.
                Assert.Equal("", u.createfeatures());
                Assert.Equal("", u.createtesti());
                Assert.Equal("", u.createbonus());
                Assert.Equal("", u.createvideos());
                // "free" has no digits, so the price is 0, and the value and regular figures come
                // out as 120 and 50.
                u.buy.textBox3.Text = "free";
                u.CreatePreview2();
                string page = File.ReadAllText(Index);
                Assert.DoesNotContain("What our customers say", page);
                Assert.DoesNotContain("Bonuses", page);
                // Empty blocks are cut from the page, yet the "9" anchor stays.
                Assert.DoesNotContain("<div align=\"center\"></div>", page);
                Assert.Contains("Value: <s>$120</s> Regular: <s>$50</s> Today: <b>$0</b>", page);
                Assert.Contains("<a name=\"9\"></a>", page);

                u.tabControl1.SelectedIndex = 6;
                Add(u.feat.textBox4, u.feat.textBox5, u.feat.button1, "F1", "first");
                Add(u.feat.textBox4, u.feat.textBox5, u.feat.button1, "F2", "second");
                Add(u.feat.textBox6, u.feat.textBox7, u.feat.button3, "Ann", "Great");
                u.tabControl1.SelectedIndex = 7;
                Add(u.get.textBox4, u.get.textBox5, u.get.button1, "B1", "bonus one");
                u.tabControl1.SelectedIndex = 10;
                Add(u.vid.textBox4, u.vid.textBox5, u.vid.button1, "Demo", "<embed src=\"demo.swf\">");

                string fe = u.createfeatures();
                Assert.StartsWith("<table", fe);
                // Features keep the order in which they were added.
                Assert.True(fe.IndexOf("F1: </u></b>first") < fe.IndexOf("F2: </u></b>second"));
                Assert.EndsWith("</tr></table>", fe);
                Assert.Contains("Ann: </u></b><br>Great</td></tr>", u.createtesti());
                Assert.Contains("B1: </u></b><br>bonus one</td></tr>", u.createbonus());
                Assert.Equal("<u><b>Demo: </u></b><br><embed src=\"demo.swf\"><br><br>", u.createvideos());

                u.CreatePreview2();
                page = File.ReadAllText(Index);
                Assert.Contains("What our customers say", page);
                Assert.Contains("<h3>Bonuses</h3>", page);
                Assert.Contains("<div align=\"center\"><u><b>Demo", page);
                // No "delhere" marker may remain once the blocks are filled.
                Assert.DoesNotContain("delhere", page);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void SavedProjectLoadsBackIntoThePages()
        {
            win w = new win();
            try
            {
                uCreateWebsite u = Open(w);
                // The folder is made first so save has somewhere to write.
                Directory.CreateDirectory(Path.Combine(win.mdir, "temp", "tmp"));
                u.tabControl1.SelectedIndex = 1;
                u.sett.textBox3.Text = "Saved site";
                u.sett.setimage(TestUtil.Picture("me.png"));
                u.tabControl1.SelectedIndex = 2;
                u.grap.setheader(TestUtil.Picture("head.png"));
                u.grap.panel1.BackColor = System.Drawing.Color.Blue;
                u.tabControl1.SelectedIndex = 3;
                Edit(u.head.webBrowser2, "Sub line");
                u.tabControl1.SelectedIndex = 6;
                Add(u.feat.textBox6, u.feat.textBox7, u.feat.button3, "Bob", "Loved it");
                u.tabControl1.SelectedIndex = 8;
                u.buy.textBox3.Text = "19";
                u.buy.setguar(TestUtil.Picture("g.png"));
                string file = Path.Combine(win.mdir, "temp", "tmp", "cw.cfg");
                u.save(file);

                // Opening the saved file creates a second tool in a new tab. The load confirms
                // with one Information box.
                string closed = TestUtil.CloseModals(() => new cTabType("Create Website", w, file), w);
                Assert.Equal("Information|", closed);
                uCreateWebsite v = (uCreateWebsite)w.cTab.SelectedTab.Controls[0];
                Assert.NotSame(u, v);
                Assert.Equal("Saved site", v.sett.textBox3.Text);
                Assert.NotNull(v.sett.pictureBox1.Image);
                // The header image name must carry across the save and load.
                Assert.Equal(u.grap.img_header, v.grap.img_header);
                Assert.Equal(System.Drawing.Color.Blue.ToArgb(), v.grap.panel1.BackColor.ToArgb());
                // The saved subheadline comes back wrapped in html, so str unwraps it before the
                // comparison.
                Assert.Equal("Sub line", v.str(v.head.webBrowser2.DocumentText));
                Assert.Equal("Loved it", v.feat.listView1.Items[0].SubItems[1].Text);
                Assert.Equal("19", v.buy.textBox3.Text);
                Assert.NotNull(v.buy.pictureBox2.Image);
            }
            finally { w.Dispose(); }
        }
    }
}

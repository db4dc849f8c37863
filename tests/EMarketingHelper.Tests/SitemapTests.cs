/*
 * Drives the Sitemap Generator tab end to end. Each test opens a fresh tab on a new main window,
 * fills its inputs, presses Start and pumps messages until the crawl ends. It then checks the
 * files written to a private temp folder and the summary label. Private crawl state is read or
 * altered through reflection: Started waits for the writer field, and one test pushes its URL
 * counter to force a split. Every crawl is expected to end without any message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace EMarketingHelper.Tests
{
    /// <summary>
    /// The Sitemap Generator crawls a site of the internet stand-in (greenleaf-tea.example: internal
    /// links, one external, a PDF, a /print/ page and a link to a missing page).
    /// </summary>
    public class SitemapTests
    {
        const string Site = "http://www.greenleaf-tea.example/";
        static readonly XNamespace Ns = "http://www.sitemaps.org/schemas/sitemap/0.9";

        static string NewDir()
        {
            // A GUID per call keeps tests that run in parallel from sharing or overwriting each
            // other's output files.
            string dir = Path.Combine(Path.GetTempPath(), "emh-sitemap-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static uSitemapGenerator Open(win main)
        {
            main.Show();
            // The constructor adds a tab to main as a side effect, which is why the next line
            // reads the last tab page.
            new cTabType("Sitemap Generator", main);
            // The generator control is taken as the first control of the tab just added.
            return (uSitemapGenerator)main.cTab.TabPages[main.cTab.TabPages.Count - 1].Controls[0];
        }

        // Presses Start, runs the crawl to its end and returns the captions of the boxes it showed.
        static string Run(win main, uSitemapGenerator u, Action<FormMapper> started)
        {
            // An empty string from CloseModals means the crawl finished without showing any box.
            return TestUtil.CloseModals(() =>
            {
                u.btnStart.PerformClick();
                // The button caption switches to Stop while a crawl runs, so this proves the click
                // really started one.
                Assert.Equal("Stop", u.btnStart.Text);
                started(u.form2);
                // form2 going back to null marks the end of the crawl; after 30 seconds the test
                // fails instead of hanging.
                Assert.True(TestUtil.Pump(() => u.form2 == null, 30000), "the crawl did not end");
            }, main);
        }

        // Waits until the crawl has opened its sitemap and started its threads; returns its writer.
        static object Started(FormMapper fm)
        {
            // The private field smw is null until the crawl has opened its output, so polling it
            // tells when the crawl has started.
            FieldInfo smw = typeof(FormMapper).GetField("smw", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True(TestUtil.Pump(() => smw.GetValue(fm) != null, 5000));
            return smw.GetValue(fm);
        }

        static string Unzip(string file)
        {
            // Disposing the GZipStream also closes the file stream it wraps, so the .gz file is
            // not left locked.
            using (GZipStream gz = new GZipStream(File.OpenRead(file), CompressionMode.Decompress))
                return new StreamReader(gz).ReadToEnd();
        }

        static string[] Sorted(IEnumerable<string> items)
        {
            // Ordinal sorting makes comparisons independent of crawl order, thread timing and
            // culture, so Site sorts before Site + "about.html" because it is a prefix of it.
            return items.OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        static string[] Locs(XDocument doc, string element)
        {
            // The string cast gives null for an entry without a loc element, so a missing loc
            // shows up as a mismatch instead of an exception.
            return Sorted(doc.Root.Elements(Ns + element).Select(e => (string)e.Element(Ns + "loc")));
        }

        static string[] Rows(uSitemapGenerator u)
        {
            return Sorted(u.objectListView1.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void CrawlWritesTheInternalPagesAndLogsTheBrokenLink()
        {
            string dir = NewDir();
            string map = Path.Combine(dir, "map.xml");
            win main = new win();
            uSitemapGenerator u = Open(main);
            u.textBox1.Text = Site;
            u.textBox2.Text = map;
            u.textBox3.Text = "2024-01-02";
            u.textBox6.Text = "2024-03-04";
            u.numericUpDown1.Value = 50;
            Assert.Equal("", Run(main, u, fm => { }));
            Assert.Equal("Start", u.btnStart.Text);
            // Internal pages only: no external site, no PDF (ignored by default), no missing page.
            string[] pages = { Site, Site + "about.html", Site + "print/green-tea.html", Site + "shop/black-tea.html", Site + "shop/green-tea.html" };
            XDocument doc = XDocument.Load(map);
            Assert.Equal(pages, Locs(doc, "url"));
            foreach (XElement url in doc.Root.Elements(Ns + "url"))
            {
                // Only the start address gets the values from textBox3 and daily with 1.0; every
                // other page gets textBox6's date, weekly and 0.5.
                bool start = (string)url.Element(Ns + "loc") == Site;
                Assert.Equal(start ? "2024-01-02" : "2024-03-04", (string)url.Element(Ns + "lastmod"));
                Assert.Equal(start ? "daily" : "weekly", (string)url.Element(Ns + "changefreq"));
                Assert.Equal(start ? "1.0" : "0.5", (string)url.Element(Ns + "priority"));
            }
            // The gzipped copy must decompress to exactly the same text as the plain sitemap.
            Assert.Equal(File.ReadAllText(map), Unzip(map + ".gz"));
            // The plain-text list is named after the sitemap with its extension replaced, map.xml
            // becoming map.txt, and has one address per line.
            Assert.Equal(pages, Sorted(File.ReadAllLines(Path.Combine(dir, "map.txt"))));
            string[] errors = File.ReadAllLines(map + ".error.log");
            Assert.Single(errors);
            // Each error line is the failing address, the separator " <--> ", then the reason.
            Assert.StartsWith(Site + "old-offers.html <--> ", errors[0]);
            Assert.Contains("404", errors[0]);
            // The summary label has three lines joined with CRLF: URLs written, sitemap files,
            // URLs with errors.
            Assert.Equal("5 URLs written\r\n1 Sitemap file\r\n1 URLs with errors", u.label11.Text);
            // each written address is listed once
            Assert.Equal(pages, Rows(u));

            // Save/Open Project keeps the inputs and the list; the proxy password only encrypted.
            string cfg = Path.Combine(dir, "1.cfg");
            u.textBox14.Text = "proxy-secret";
            u.save(cfg);
            // The saved project must not contain the proxy password in readable form.
            Assert.DoesNotContain("proxy-secret", File.ReadAllText(cfg));
            // Passing a project path makes the new tab load that project instead of starting
            // empty.
            new cTabType("Sitemap Generator", main, cfg);
            uSitemapGenerator v = (uSitemapGenerator)main.cTab.TabPages[main.cTab.TabPages.Count - 1].Controls[0];
            Assert.Equal("proxy-secret", v.textBox14.Text);
            Assert.Equal(map, v.textBox2.Text);
            Assert.Equal("2024-03-04", v.textBox6.Text);
            Assert.Equal(50, v.numericUpDown1.Value);
            Assert.True(v.checkBox3.Checked);
            Assert.Equal(pages, Rows(v));
            main.Dispose();
        }

        [Fact]
        public void IgnoreRulesSubstitutionAndSplitWithIndex()
        {
            string dir = NewDir();
            string map = Path.Combine(dir, "map.xml");
            const string Mirror = "http://mirror.example/a&b/";
            win main = new win();
            uSitemapGenerator u = Open(main);
            u.textBox1.Text = Site;
            u.textBox2.Text = map;
            // An empty extension list lets the PDF through, which the first test showed is skipped
            // by default.
            u.textBox10.Text = "";            // no extension ignored: the PDF is listed
            u.textBox11.Text = "/print/";     // URL pattern ignored
            u.checkBox4.Checked = true;       // written under the mirror's address
            u.textBox9.Text = Mirror;
            u.checkBox1.Checked = false;      // no lastmod
            u.textBox15.Text = "http://cdn.example/maps/";
            u.textBox16.Text = "2024-05-06";
            u.numericUpDown1.Value = 300;

            // The first sitemap file is made to hold its 50,000th entry at the first address
            // written, so the next one goes to a second file.
            Assert.Equal("", Run(main, u, fm =>
            {
                object smw = Started(fm);
                // The counter starts at 49,999, so the first address written is entry 50,000, the
                // per-file limit of the sitemap protocol, and every later address rolls over into
                // map_2.
                smw.GetType().GetField("_num_urls", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(smw, 49999);
            }));

            // Only the gzipped numbered files stay, and the index points at them.
            Assert.StartsWith("5 URLs written\r\n2 Sitemap files and 1 Index file\r\n", u.label11.Text);
            // After a split, neither the unnumbered file nor the numbered plain XML files remain;
            // only their .gz copies do.
            Assert.False(File.Exists(map));
            Assert.False(File.Exists(Path.Combine(dir, "map_1.xml")));
            Assert.False(File.Exists(Path.Combine(dir, "map_2.xml")));
            XDocument index = XDocument.Load(Path.Combine(dir, "map_index_.xml"));
            // Each index entry is the address from textBox15 followed by the gzipped file name.
            Assert.Equal(new[] { "http://cdn.example/maps/map_1.xml.gz", "http://cdn.example/maps/map_2.xml.gz" }, Locs(index, "sitemap"));
            Assert.All(index.Root.Elements(Ns + "sitemap"), s => Assert.Equal("2024-05-06", (string)s.Element(Ns + "lastmod")));

            XDocument first = XDocument.Parse(Unzip(Path.Combine(dir, "map_1.xml.gz")));
            XDocument second = XDocument.Parse(Unzip(Path.Combine(dir, "map_2.xml.gz")));
            // The start address is the entry that filled the first file, so it alone lands there.
            Assert.Equal(new[] { Mirror }, Locs(first, "url"));
            Assert.Equal(new[] { Mirror + "about.html", Mirror + "docs/catalogue.pdf", Mirror + "shop/black-tea.html", Mirror + "shop/green-tea.html" },
                Locs(second, "url"));
            // The raw text is checked because parsing would hide whether the & in the mirror
            // address was escaped as &amp;.
            Assert.Contains("<loc>http://mirror.example/a&amp;b/about.html</loc>", Unzip(Path.Combine(dir, "map_2.xml.gz")));
            // With checkBox1 off, url entries are written without a lastmod element.
            Assert.Null(second.Root.Element(Ns + "url").Element(Ns + "lastmod"));
            Assert.Equal("1.0", (string)first.Root.Element(Ns + "url").Element(Ns + "priority"));
            Assert.Equal("0.5", (string)second.Root.Element(Ns + "url").Element(Ns + "priority"));
            main.Dispose();
        }

        [Fact]
        public void StopEndsTheCrawlAndClosesTheSitemap()
        {
            string dir = NewDir();
            string map = Path.Combine(dir, "map.xml");
            win main = new win();
            uSitemapGenerator u = Open(main);
            u.textBox1.Text = Site;
            u.textBox2.Text = map;
            u.numericUpDown1.Value = 5000;   // the crawl waits this long before its first request

            // The second click happens while the caption reads Stop, so it stops the crawl during
            // its initial wait, before any page is fetched.
            Assert.Equal("", Run(main, u, fm => { Started(fm); u.btnStart.PerformClick(); }));
            Assert.Equal("Start", u.btnStart.Text);
            Assert.Equal("0 URLs written\r\n1 Sitemap file\r\n0 URLs with errors", u.label11.Text);
            // Even when stopped early, the sitemap is closed into a document that loads, with an
            // empty root.
            Assert.Empty(XDocument.Load(map).Root.Elements());
            // No error log is created when there were no errors to write.
            Assert.False(File.Exists(map + ".error.log"));
            Assert.Empty(u.objectListView1.Items);
            main.Dispose();
        }
    }
}

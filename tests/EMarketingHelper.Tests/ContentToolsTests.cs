/*
 * Drives four content tools of the main window end to end. Each test builds a win and shows it,
 * opens the tool's tab through Open, fills its inputs, and clicks with Run. Run pumps the message
 * loop until the start button has its idle caption back, and only then are the boxes and lists the
 * worker filled read. Two tests switch on cross-thread checks so that a worker touching a control
 * off the form's thread throws, and they restore the default in finally. The last test calls the
 * page-analysis parsers directly on an object whose constructor never ran, with no window at all.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

namespace EMarketingHelper.Tests
{
    /// <summary>
    /// Page Analysis, Plagiarism Detector, Article Creator and Translator, run against the internet
    /// stand-in (stubs/internet) and its corpus.
    /// </summary>
    public class ContentToolsTests
    {
        /// <summary>
        /// Creating a cTabType adds and selects a tab in w.cTab. The tool is taken as that tab's
        /// first control, so the cast throws if the name opens a tab of another type.
        /// </summary>
        static T Open<T>(win w, string name) where T : Control
        {
            new cTabType(name, w);
            return (T)w.cTab.SelectedTab.Controls[0];
        }

        /// <summary>
        /// Both the caption and Enabled must match, so a run that leaves the button disabled still
        /// fails. On timeout the message names the caption the button was left with.
        /// </summary>
        static void Run(Button b, string idle, int ms)
        {
            b.PerformClick();
            Assert.True(TestUtil.Pump(() => b.Text == idle && b.Enabled, ms), "still " + b.Text);
        }

        [Fact]
        public void PageAnalysisFillsFiguresOfTheSiteThenReportsAnUnknownOne()
        {
            win w = new win();
            w.Show();
            // The worker must fill the boxes on the form's thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                uPageAnalysis u = Open<uPageAnalysis>(w, "Page Analysis");
                u.textBox1.Text = "http://www.greenleaf-tea.example/";
                u.textBox2.Text = "green tea";
                Run(u.button1, "Start", 20000);
                Assert.Equal("greenleaf tea - organic loose leaf tea", u.textBox13.Text);
                Assert.Equal("organic loose leaf tea\r\n", u.textBox14.Text);
                Assert.Equal("why organic tea tastes better\r\nour tea gardens\r\n", u.textBox16.Text);
                Assert.Equal("\r\nKeywords : organic tea, green tea, black tea, loose leaf tea, tea shop", u.textBox6.Text);
                Assert.Equal("Problem : The Seo Keyword is not found in the Meta Description.\r\nDescription : greenleaf sells organic loose leaf tea from small family gardens.", u.textBox7.Text);
                Assert.Equal("1", u.textBox17.Text);           // four other sites link to it
                Assert.Equal("1999-03-14", u.textBox18.Text);
                Assert.Equal("9", u.textBox3.Text);            // PageRank over the corpus links
                Assert.StartsWith("Owner :Greenleaf Tea Company\r\nEmail :info@greenleaf-tea.example\r\nPhone :+1 503 555 0142\r\nCountry: United States", u.textBox4.Text);
                Assert.Equal("2", u.textBox9.Text);            // "green tea" in lower case, twice in the body
                Assert.Equal("tea", u.listView1.Items[0].SubItems[1].Text);
                Assert.Equal("http://www.brewmaster-guide.example/", FindLink(u.listView2, "brewing guides"));
                Assert.NotEmpty(u.listView3.Items);

                // Stopped at once: no box keeps a figure of the run before.
                u.button1.PerformClick();
                // The second click comes straight after the first and stops the run. The rank,
                // linking and date boxes must then be blank instead of keeping the 9, 1 and
                // 1999-03-14 of the run before.
                u.button1.PerformClick();
                Assert.True(TestUtil.Pump(() => u.button1.Text == "Start" && u.button1.Enabled, 20000));
                Assert.Equal("||", u.textBox3.Text + "|" + u.textBox17.Text + "|" + u.textBox18.Text);

                // A keyword with a bracket is searched for as it is written.
                u.textBox2.Text = "(green) tea";
                // The title is still filled, but the count box now holds a problem message in
                // place of a number.
                Run(u.button1, "Start", 20000);
                Assert.Equal("greenleaf tea - organic loose leaf tea", u.textBox13.Text);
                Assert.StartsWith("Problem : The Seo Keyword should", u.textBox9.Text);
                // Put back so that the later runs count "green tea" again.
                u.textBox2.Text = "green tea";

                // An old page in capitals: its body is analysed all the same.
                u.textBox1.Text = "http://www.homebaker.example/legacy.html";
                // The same two occurrences are counted here as on the tea site, and the title
                // comes back in lower case.
                Run(u.button1, "Start", 20000);
                Assert.Equal("2", u.textBox9.Text);
                Assert.Equal("home baker classics", u.textBox13.Text);

                // A page whose meta keywords are empty.
                u.textBox1.Text = "http://www.homebaker.example/";
                Run(u.button1, "Start", 20000);
                Assert.Equal("Problem : The Seo Keyword is not found in the Meta Keywords.\r\nThe Website has no meta keywords", u.textBox6.Text);

                // A domain that is not in the corpus: no page, rank or contact.
                u.textBox1.Text = "www.nowhere-at-all.example";
                // The input has no scheme and names a domain the corpus lacks, so every figure
                // falls back to its "not found" text.
                Run(u.button1, "Start", 20000);
                Assert.Equal("Not Ranked", u.textBox17.Text);
                Assert.Equal("No Records Found", u.textBox18.Text);
                Assert.Equal("-1", u.textBox3.Text);
                Assert.Equal("No Contact Information is available.", u.textBox4.Text);
                Assert.Equal("The Website does not have any Meta Keywords", u.textBox6.Text);
                Assert.Equal("N/A", u.textBox13.Text);
                Assert.Empty(u.listView3.Items);
            }
            finally
            {
                // The flag is static and process-wide, so it is reset here even when an assertion
                // failed, keeping other tests from throwing.
                Control.CheckForIllegalCrossThreadCalls = false;
                w.Dispose();
            }
        }

        /// <summary>
        /// Column 2 holds the link text and column 1 its address. The first match wins, and the
        /// result is null when no row matches.
        /// </summary>
        static string FindLink(ListView lv, string text)
        {
            foreach (ListViewItem i in lv.Items)
                if (i.SubItems[2].Text == text)
                    return i.SubItems[1].Text;
            return null;
        }

        [Fact]
        public void PlagiarismDetectorListsTheCopiedSentenceWithItsPage()
        {
            win w = new win();
            w.Show();
            try
            {
                uPlagiarism u = Open<uPlagiarism>(w, "Plagiarism Detector");
                // Two sentences: the first is copied word for word from a shop page, and the
                // second appears nowhere.
                u.richTextBox1.Text = "Our sencha green tea has a fresh and grassy taste with a sweet finish. Purple elephants rarely dance on frozen lakes.";
                Run(u.button1, "Detect", 20000);
                Assert.Single(u.objectListView1.Items);
                Assert.Equal("Our sencha green tea has a fresh and grassy taste with a sweet finish.", u.objectListView1.Items[0].SubItems[0].Text);
                Assert.Equal("1", u.objectListView1.Items[0].SubItems[1].Text);
                Assert.Equal("http://www.greenleaf-tea.example/shop/green-tea.html", u.objectListView1.Items[0].SubItems[2].Text);
                // One of the two sentences is original, which gives 50%.
                Assert.Equal("Searched for 2 sentences. 50% of the article is Original", u.label2.Text);

                // The search service cannot be reached: no piece counts as original.
                using (new Offline("gapi.example"))
                    Run(u.button1, "Detect", 20000);
                // Offline blocks the host only inside the using block, so only the second run
                // fails its searches. A failed search is not counted as original, which gives 0%
                // with two failures.
                Assert.Empty(u.objectListView1.Items);
                Assert.Equal("Searched for 2 sentences. 0% of the article is Original. 2 searches failed", u.label2.Text);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void PlagiarismModesSearchSentencesOrRunsOfElevenOrNineWords()
        {
            win w = new win();
            w.Show();
            try
            {
                uPlagiarism u = Open<uPlagiarism>(w, "Plagiarism Detector");
                // 14 words, the first changed; a sentence of 3 words; a piece of 8 characters or less.
                u.richTextBox1.Text = "Their sencha green tea has a fresh and grassy taste with a sweet finish. Purple elephants dance. Tiny.";
                // Mode 0 searches whole sentences. The changed first word keeps the long sentence
                // from matching, and the three-word one finds nothing. "Tiny." is dropped, leaving
                // 2 searches, both original.
                u.comboBox1.SelectedIndex = 0;
                Run(u.button1, "Detect", 20000);
                Assert.Empty(u.objectListView1.Items);
                Assert.Equal("Searched for 2 sentences. Your article is 100% original", u.label2.Text);

                // Runs of 11 words start at words 0 to 3; a short sentence goes whole.
                u.comboBox1.SelectedIndex = 1;
                // Fourteen words give runs of 11 starting at words 0 to 3, plus the short sentence
                // whole, for 5 searches. Runs 1 to 3 avoid "Their" and match, which leaves 2 of 5
                // original, or 40%.
                Run(u.button1, "Detect", 20000);
                Assert.Equal("Searched for 5 sentences. 40% of the article is Original", u.label2.Text);
                Assert.Equal(new string[] { "green tea has a fresh and grassy taste with a sweet",
                    "sencha green tea has a fresh and grassy taste with a", "tea has a fresh and grassy taste with a sweet finish" },
                    u.objectListView1.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text).OrderBy(t => t).ToArray());

                // Runs of 9 start at words 0 to 5, so there are 6 runs plus the short sentence,
                // for 7 searches. Only the run holding "Their" and the short sentence stay
                // original: 2 of 7 is 28.6%, shown as 29%.
                u.comboBox1.SelectedIndex = 2;
                Run(u.button1, "Detect", 20000);
                Assert.Equal("Searched for 7 sentences. 29% of the article is Original", u.label2.Text);
                Assert.Contains(u.objectListView1.Items.Cast<ListViewItem>(), i => i.SubItems[0].Text == "a fresh and grassy taste with a sweet finish");

                // Nothing to search: the tool is ready again at once.
                u.richTextBox1.Text = "no capital here";
                // Without a capital letter no sentence is found. The tight 2000 ms limit shows the
                // button comes back without any search.
                Run(u.button1, "Detect", 2000);
                Assert.Empty(u.objectListView1.Items);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void ArticleCreatorFindsSentencesForTheTopicKeywords()
        {
            win w = new win();
            w.Show();
            try
            {
                uArticleCreator u = Open<uArticleCreator>(w, "Article Creator");
                u.textBox2.Text = "green tea";
                u.trackBar2.Value = 2;
                u.trackBar1.Value = 1;
                u.comboBox1.SelectedIndex = 0;
                // When the run finishes, the button shows "Clear"; clicking it again empties the
                // list and shows "Start".
                Run(u.button1, "Clear", 20000);
                // Two keywords, one sentence each as asked, and no placeholder row left.
                Assert.Equal(2, u.objectListView1.Items.Count);
                foreach (ListViewItem i in u.objectListView1.Items)
                {
                    // Column 1 is the keyword and column 0 the sentence. The sentence must contain
                    // the keyword when compared in lower case, and column 2 is its source page.
                    Assert.Contains(i.SubItems[1].Text, i.SubItems[0].Text.ToLower());
                    Assert.StartsWith("http://www.", i.SubItems[2].Text);
                }
                Assert.Contains(u.objectListView1.Items.Cast<ListViewItem>(), i => i.SubItems[0].Text ==
                    "Green tea turns bitter when the water is too hot, so let the kettle cool for a few minutes."
                    && i.SubItems[2].Text == "http://www.brewmaster-guide.example/guides/green-tea.html");

                Run(u.button1, "Start", 1000);
                Assert.Empty(u.objectListView1.Items);

                // A topic the corpus does not hold.
                u.textBox2.Text = "zebra saddles";
                // The run shows one warning box, which CloseModals dismisses and reports as
                // "Warning|". The list stays empty and button2 stays disabled.
                string closed = TestUtil.CloseModals(() => Run(u.button1, "Clear", 20000), w);
                Assert.Equal("Warning|", closed);
                Assert.Empty(u.objectListView1.Items);
                Assert.False(u.button2.Enabled);

                // A suggestion list cut off before its "]", with an object of one pair: the whole
                // object still gives its keyword, the other is left out.
                closed = TestUtil.CloseModals(delegate
                {
                    // A Download is built on the control directly. The test waits for its first
                    // stage to report done, then hands finishDownload1 a truncated suggestion
                    // result as if its worker had returned it.
                    DownloadSentences.Download d = new DownloadSentences.Download(u);
                    TestUtil.Pump(() => d.GetDone() == 1, 10000);
                    d.finishDownload1(null, new System.ComponentModel.RunWorkerCompletedEventArgs(
                        "[{\"searches\":34000,\"keyword\":\"green tea\"},{\"searches\":1000}", null, false));
                    // Only the first object has a keyword, so one row for "green tea" is expected
                    // once the sentence stage reports done again.
                    TestUtil.Pump(() => d.GetDone() == 1, 20000);
                }, w);
                Assert.Equal("Warning|", closed);
                ListViewItem row = u.objectListView1.Items.Cast<ListViewItem>().Single();
                Assert.Equal("green tea", row.SubItems[1].Text);
                Assert.Contains("green tea", row.SubItems[0].Text.ToLower());
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void TranslatorTranslatesWordByWordAndKeepsParagraphs()
        {
            win w = new win();
            w.Show();
            // The worker must read and write the boxes on the form's thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                uTranslate u = Open<uTranslate>(w, "Translator");
                u.comboBox3.SelectedItem = "English";
                u.comboBox1.SelectedItem = "French";
                // The newline in the input comes back as a blank line followed by a space, and
                // each word is swapped on its own, with no reordering.
                u.richTextBox1.Text = "We drink green tea every morning.\nThe milk is cold.";
                Run(u.button1, "Translate", 20000);
                Assert.Equal("Nous boire vert thé chaque matin.\n\n Le lait est froid.", u.richTextBox3.Text);
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
                w.Dispose();
            }
        }

        [Fact]
        public void TranslatorSplitsLongTextAtASpace()
        {
            win w = new win();
            w.Show();
            try
            {
                uTranslate u = Open<uTranslate>(w, "Translator");
                u.comboBox3.SelectedItem = "English";
                u.comboBox1.SelectedItem = "German";
                // 2,040 characters: two requests, the cut at the last space before 1,750.
                u.richTextBox1.Text = string.Concat(Enumerable.Repeat("We drink green tea every morning. ", 60));
                Run(u.button1, "Translate", 20000);
                Assert.Equal(string.Concat(Enumerable.Repeat("Wir trinken grün Tee jeden Morgen. ", 60)), u.richTextBox3.Text);

                // No space to cut at, then a space right at a cut: the pieces are the full 1,800.
                u.richTextBox1.Text = new string('x', 2000) + " " + new string('x', 2000);
                // No dialog appears. The x runs have no translation, so they come back as the
                // input.
                string closed = TestUtil.CloseModals(() => Run(u.button1, "Translate", 20000), w);
                Assert.Equal("", closed);
                Assert.Equal(u.richTextBox1.Text, u.richTextBox3.Text);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void AlexaParsersReadRankOnlineSinceAndContact()
        {
            // GetUninitializedObject skips every constructor, so these parsers must work without
            // any instance state set there.
            DownloadPA.Download d = (DownloadPA.Download)FormatterServices.GetUninitializedObject(typeof(DownloadPA.Download));
            Assert.Equal("1,234", d.AlexaRank("<div class=\"data down\">1,234</div>"));
            // An empty "data down" value falls through to the "data up" one.
            Assert.Equal("56", d.AlexaRank("<div class=\"data down\"></div><div class=\"data up\">56</div>"));
            Assert.Equal("Not Ranked", d.AlexaRank("<div class=\"rank\">none</div>"));

            Assert.Equal("2004-06-02", d.AlexaOnline("<div class=\"end\"><span class=\"data\">2004-06-02</span> <a href=\"/w\">whois</a></div>"));
            // A date without its "end" wrapper is not taken.
            Assert.Equal("No Records Found", d.AlexaOnline("<span class=\"data\">2004-06-02</span>"));

            string all = "<input name=\"owner\" value=\"Ann\"><input name=\"email\" value=\"a@b.example\">"
                + "<input name=\"phone\" value=\"\"><input name=\"address\" value=\"8 Street\"><input name=\"city\" value=\"Oslo\">"
                + "<input name=\"region\" value=\"\"><input name=\"postalcode\" value=\"0150\"><input name=\"country\" value=\"Norway\">";
            // The empty phone and region fields are left out. Country, city, postal code and
            // address are joined on one line, in an order different from the page's.
            Assert.Equal("Owner :Ann\r\nEmail :a@b.example\r\nCountry: Norway City: Oslo Postal code: 0150 Address: 8 Street", d.Alexa(all));
            // A field the page lacks is left out; the others stay.
            Assert.Equal("Owner :Ann\r\nEmail :a@b.example\r\nCountry: Norway City: Oslo Address: 8 Street",
                d.Alexa(all.Replace("<input name=\"postalcode\" value=\"0150\">", "")));
            // Once every value is blank, the fallback message replaces the whole block.
            Assert.Equal("No Contact Information is available.", d.Alexa(all.Replace("Ann", "").Replace("a@b.example", "")
                .Replace("8 Street", "").Replace("Oslo", "").Replace("0150", "").Replace("Norway", "")));
        }
    }
}

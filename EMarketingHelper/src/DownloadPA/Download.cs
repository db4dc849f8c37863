/*
 * Analyses one website for SEO and fills the controls of a uPageAnalysis form with the results.
 * The constructor or ReDownload clears the form through Reset, stores the site address and
 * keyword, and then calls Download2, which starts a BackgroundWorker running startDownload2 off
 * the form's thread. That worker asks GooglePageRank.MyPR for a value, reads two Alexa pages,
 * resolves the host and then downloads and analyses the site's own page, in that order. Before
 * each stage it reports progress at 25, 45, 70, 80, 90 and 95 through vstop, which also ends the
 * run early when the form's stop flag is set. Results reach the form through Invoke, and
 * finishDownload2 then restores the form's start button and stop flag; done_ is 0 while a worker
 * runs and 1 otherwise, which GetDone exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;


using GooglePR;
using EMarketingHelper;

namespace DownloadPA
{
    /// <summary>
    /// One instance keeps the site and keyword of the latest request and the form it writes to;
    /// each run replaces website and seo and starts a new worker that writes to the same form.
    /// </summary>
    public class Download
    {
        private string website;
        /// <summary>
        /// Keyword that is checked against the meta tags and counted in the page text.
        /// </summary>
        private string seo;
        /// <summary>
        /// 1 when no worker is running and 0 while one is; starting at 1 makes GetDone report idle
        /// before any run.
        /// </summary>
        private int done_ = 1;
        /// <summary>
        /// Form that receives every result; the constructor sets it once and ReDownload keeps it.
        /// </summary>
        private uPageAnalysis mainaf;

        /// <summary>
        /// Turns HTML into plain text through a fixed sequence of regex replacements. It flattens
        /// line breaks, drops head, script and style blocks, and maps td, br, li, div, tr and p
        /// tags to tabs and line breaks. It then deletes every other tag, decodes a few named
        /// entities and folds runs of breaks and tabs. Any exception, including the one a null
        /// source raises at the first Replace, makes the method return an empty string.
        /// </summary>
        private string StripHTML(string source)
         {
             try
             {
                 string result;

                 // Remove HTML Development formatting
                 // Replace line breaks with space
                 // because browsers inserts space
                 result = source.Replace("\r", " ");
                 // Replace line breaks with space
                 // because browsers inserts space
                 result = result.Replace("\n", " ");
                 // Remove step-formatting
                 result = result.Replace("\t", string.Empty);
                 // Remove repeating spaces because browsers ignore them
                 result = Regex.Replace(result,
                                                                          @"( )+", " ");

                 // Remove the header (prepare first by clearing attributes)
                 result = Regex.Replace(result,
                          @"<( )*head([^>])*>","<head>",
                          RegexOptions.IgnoreCase);
                 // Closing tags written with spaces, such as "< / HEAD >", become "</head>", so
                 // the removal pattern below has to match only one form.
                 result = Regex.Replace(result,
                          @"(<( )*(/)( )*head( )*>)","</head>",
                          RegexOptions.IgnoreCase);
                 // This step and the script step below use greedy ".*", so everything from the
                 // first opening tag to the last closing tag is removed in one match; the style
                 // step is lazy, so text between two style blocks stays. The text is on a single
                 // line at this point, because the \r and \n were replaced above.
                 result = Regex.Replace(result,
                          "(<head>).*(</head>)",string.Empty,
                          RegexOptions.IgnoreCase);

                 // remove all scripts (prepare first by clearing attributes)
                 result = Regex.Replace(result,
                          @"<( )*script([^>])*>","<script>",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"(<( )*(/)( )*script( )*>)","</script>",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"(<script>).*(</script>)",string.Empty,
                          RegexOptions.IgnoreCase);

                 // remove all styles (prepare first by clearing attributes)
                 result = Regex.Replace(result,
                          @"<( )*style([^>])*>","<style>",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"(<( )*(/)( )*style( )*>)","</style>",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          "(<style>).*?(</style>)",string.Empty,
                          RegexOptions.IgnoreCase);

                 // insert tabs in spaces of <td> tags
                 result = Regex.Replace(result,
                          @"<( )*td([^>])*>","\t",
                          RegexOptions.IgnoreCase);

                 // insert line breaks in places of <BR> and <LI> tags
                 result = Regex.Replace(result,
                          @"<( )*br( )*>", "\r",
                          RegexOptions.IgnoreCase);
                 // This pattern and the br one above allow only spaces between the name and the
                 // closing bracket, so <br/> or <li class="x"> does not match; such tags are
                 // removed later by the catch-all without a line break.
                 result = Regex.Replace(result,
                          @"<( )*li( )*>", "\r",
                          RegexOptions.IgnoreCase);

                 // insert line paragraphs (double line breaks) in place
                 // if <P>, <DIV> and <TR> tags
                 result = Regex.Replace(result,
                          @"<( )*div([^>])*>", "\r\r",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"<( )*tr([^>])*>", "\r\r",
                          RegexOptions.IgnoreCase);
                 // [^>]* lets any characters follow the letter p, so tags such as <pre> or <param>
                 // also become a double break; the tr and div patterns above behave the same way.
                 result = Regex.Replace(result,
                          @"<( )*p([^>])*>", "\r\r",
                          RegexOptions.IgnoreCase);

                 // Remove remaining tags like <a>, links, images,
                 // comments etc - anything thats enclosed inside < >
                 result = Regex.Replace(result,
                          @"<[^>]*>",string.Empty,
                          RegexOptions.IgnoreCase);

                 // replace special characters:
                 result = Regex.Replace(result,
                          @"&nbsp;"," ",
                          RegexOptions.IgnoreCase);

                 // Each named entity is replaced before the catch-all below, which would otherwise
                 // delete it.
                 result = Regex.Replace(result,
                          @"&bull;"," * ",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"&lsaquo;","<",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"&rsaquo;",">",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"&trade;","(tm)",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"&frasl;","/",
                          RegexOptions.IgnoreCase);
                 // &lt; and &gt; are decoded only after all tags have been stripped, so escaped
                 // angle brackets in the text survive as literal < and > instead of being taken
                 // for tags.
                 result = Regex.Replace(result,
                          @"&lt;","<",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"&gt;",">",
                          RegexOptions.IgnoreCase);
                 result = Regex.Replace(result,
                          @"&copy;","(c)",
                          RegexOptions.IgnoreCase);
                 // The catch-all after this step deletes any & followed by 2 to 6 characters and a
                 // semicolon, so entities not listed here, such as &amp; or &#169;, vanish instead
                 // of being decoded.
                 result = Regex.Replace(result,
                          @"&reg;","(r)",
                          RegexOptions.IgnoreCase);
                 // Remove all others
                 result = Regex.Replace(result,
                          @"&(.{2,6});",string.Empty,
                          RegexOptions.IgnoreCase);

                 // make line breaking consistent
                 result = result.Replace("\n", "\r");

                 // Remove extra line breaks and tabs:
                 // replace over 2 breaks with 2 and over 4 tabs with 4.
                 // Prepare first to remove any whitespaces inbetween
                 // the escaped characters and remove redundant tabs inbetween linebreaks
                 result = Regex.Replace(result,
                          "(\r)( )+(\r)","\r\r",
                          RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                          "(\t)( )+(\t)","\t\t",
                          RegexOptions.IgnoreCase);
                // For example "\t  \r" becomes "\t\r", so the tab and break sit next to each other
                // for the folding steps below.
                result = Regex.Replace(result,
                          "(\t)( )+(\r)","\t\r",
                          RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                          "(\r)( )+(\t)","\r\t",
                          RegexOptions.IgnoreCase);
                // Remove redundant tabs
                result = Regex.Replace(result,
                          "(\r)(\t)+(\r)","\r\r",
                          RegexOptions.IgnoreCase);
                // Remove multiple tabs following a linebreak with just one tab
                result = Regex.Replace(result,
                          "(\r)(\t)+","\r\t",
                          RegexOptions.IgnoreCase);
                // Initial replacement target string for linebreaks
                string breaks = "\r\r\r";
                // Initial replacement target string for tabs
                string tabs = "\t\t\t\t\t";
                // On each pass the search strings grow by one character, so longer runs are folded
                // down in turn; \r\r\r\r matches the first target once and stays \r\r\r. The loop
                // runs result.Length times, which makes long input slow.
                for (int index=0;index<result.Length;index++)
                {
                    // A run of five breaks becomes four on the first pass (three folded to two,
                    // two left over) and two on the second pass, when the target is four long.
                    result = result.Replace(breaks, "\r\r");
                    result = result.Replace(tabs, "\t\t\t\t");
                    breaks += "\r";
                    tabs += "\t";
                }

                // That's it.
                return result;
            }
            catch
            {
                return "";
            }

         }

        /// <summary>
        /// Clears every box and list that the worker fills and sets progress to 0. The heading
        /// boxes textBox14, 15 and 16 are appended to rather than set, so without this they would
        /// keep the previous run's headings. Controls are set directly here, not through Invoke, so
        /// this runs on the thread that owns the form.
        /// </summary>
        public void Reset()
        {
            mainaf.textBox3.Text = "";
            mainaf.textBox4.Text = "";
            mainaf.textBox5.Text = "";
            mainaf.textBox6.Text = "";
            mainaf.textBox7.Text = "";
            mainaf.textBox8.Text = "";
            mainaf.textBox9.Text = "";
            mainaf.textBox13.Text = "";
            mainaf.textBox14.Text = "";
            mainaf.textBox15.Text = "";
            mainaf.textBox16.Text = "";
            mainaf.textBox17.Text = "";
            mainaf.textBox18.Text = "";
            mainaf.listView1.Items.Clear();
            mainaf.listView2.Items.Clear();
            mainaf.listView3.Items.Clear();
            mainaf.listView4.Items.Clear();
            mainaf.listView5.Items.Clear();

            mainaf.SetProgressPercent(0);
        }

        /// <summary>
        /// Reports pr percent to the form and returns 1 when the form's stop flag is set, 0
        /// otherwise. Each caller in startDownload2 returns at once on 1, which ends the worker and
        /// leads to finishDownload2. The flag is read only at these checkpoints, so a stop request
        /// takes effect at the next one.
        /// </summary>
        public int vstop(int pr)
        {
            mainaf.SetProgressPercent(pr);
            if (mainaf.stop) { return 1; }
            return 0;
        }

        /// <summary>
        /// The worker fills the form's boxes through this, so each is set on the form's thread.
        /// </summary>
        private void SetText(TextBox box, string text)
        {
            // Invoke waits until the form's thread has run the delegate, so values appear in the
            // order the worker produces them.
            mainaf.Invoke(new MethodInvoker(delegate { box.Text = text; }));
        }

        /// <summary>
        /// Returns the first non-empty text between 'data down"&gt;' and the next '&lt;/', and
        /// tries 'data up"&gt;' only when that finds nothing. For example, '&lt;span class="data
        /// down"&gt;12,345&lt;/span&gt;' gives "12,345". Both patterns are case-sensitive, and "Not
        /// Ranked" is returned when neither matches.
        /// </summary>
        public string AlexaRank(string line)
        {
            string result = "Not Ranked";
            string pettern = "(?:data down" +@""">)(.*?)(?:</)";
            Regex reg = new Regex(pettern);
            MatchCollection matches = reg.Matches(line);
            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                result = matches[0].Groups[1].Value;
            }
            if (result == "Not Ranked")
            {
                pettern = "(?:data up" +@""">)(.*?)(?:</)";
                reg = new Regex(pettern);
                matches = reg.Matches(line);
                if (matches.Count != 0 && matches[0].Groups[1].Value != "")
                {
                    result = matches[0].Groups[1].Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Works in two stages: it takes the text between the first 'class="end"&gt;' and the
        /// following 'a&gt;&lt;/d', then returns the first non-empty text between 'data"&gt;' and
        /// '&lt;/' inside that slice. If either stage finds nothing, the result is "No Records
        /// Found".
        /// </summary>
        public string AlexaOnline(string line)
        {
            string result = "No Records Found";
            string pettern = "(?:class=\"end\">)(.*?)(?:a></d)";
            Regex reg = new Regex(pettern);
            MatchCollection matches = reg.Matches(line);
            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                pettern = "(?:data\">)(.*?)(?:</)";
                Regex reg2 = new Regex(pettern);
                MatchCollection matches2 = reg2.Matches(matches[0].Groups[1].Value);
                if (matches2.Count != 0 && matches2[0].Groups[1].Value != "")
                {
                    result = matches2[0].Groups[1].Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads contact fields written as name" value="…" and takes the first match for each name.
        /// Owner, email and phone each add a labelled line only when non-empty. The address parts
        /// are joined on one further line in the order country, state, city, postal code, address,
        /// each only when non-empty.
        /// </summary>
        public string Alexa(string line)
        {
            string results = "";
            string pettern = "(?:owner" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            Regex reg = new Regex(pettern);
            MatchCollection matches = reg.Matches(line);
            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                results += "Owner :" + matches[0].Groups[1].Value;
            }

            pettern = "(?:email" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            reg = new Regex(pettern);
            matches = reg.Matches(line);
            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                results += "\r\nEmail :" + matches[0].Groups[1].Value;
            }

            pettern = "(?:phone" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            reg = new Regex(pettern);
            matches = reg.Matches(line);
            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                results += "\r\nPhone :" + matches[0].Groups[1].Value;
            }

            string address = "";
            string city = "";
            string region = "";
            string postalcode = "";
            string country = "";
            string all = "";

            pettern = "(?:address" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            reg = new Regex(pettern);
            matches = reg.Matches(line);
            // A field that is absent stays empty and is left out of the address line.
            if (matches.Count != 0) address = matches[0].Groups[1].Value;

            pettern = "(?:city" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            reg = new Regex(pettern);
            matches = reg.Matches(line);
            if (matches.Count != 0) city = matches[0].Groups[1].Value;

            pettern = "(?:region" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            reg = new Regex(pettern);
            matches = reg.Matches(line);
            if (matches.Count != 0) region = matches[0].Groups[1].Value;

            pettern = "(?:postalcode" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            reg = new Regex(pettern);
            matches = reg.Matches(line);
            if (matches.Count != 0) postalcode = matches[0].Groups[1].Value;

            pettern = "(?:country" + @"""" + @" value=" + @"""" + ")(.*?)(?:" + @"""" + ")";
            reg = new Regex(pettern);
            matches = reg.Matches(line);
            if (matches.Count != 0) country = matches[0].Groups[1].Value;

            // With only country "US" and city "Ames" found, all becomes "Country: US City: Ames";
            // when country is missing, the line starts with a space, e.g. " State: X".
            if (country != "") all = all + "Country: " + country;
            if (region != "") all = all + " State: " + region;
            if (city != "") all = all + " City: " + city;
            if (postalcode != "") all = all + " Postal code: " + postalcode;
            if (address != "") all = all + " Address: " + address;
            // The line break is appended even when all is empty, so results is never empty after
            // this point.
            results += "\r\n" + all;

            // Four characters or fewer means nothing was found: with no field at all, results is
            // just "\r\n" (2 characters), while any field adds at least its label. For example, a
            // phone of "1" alone gives "\r\nPhone :1\r\n", which is 12 characters.
            if (results.Length <= 4) results = "No Contact Information is available.";

            return results;
        }
        /// <summary>
        /// Starts the first run at once. The form is cleared, then the site and keyword are stored,
        /// and Download2 is called last, so the worker sees both fields set. Reset sets controls
        /// directly, so the object is created on the form's thread.
        /// </summary>
        public Download(string website, string seo, uPageAnalysis mainaf)
        {
            done_ = 1;
            this.mainaf = mainaf;
            Reset();
            this.website = website;
            this.seo = seo;
            Download2();
        }

        /// <summary>
        /// Starts another run on the same form with a new site and keyword. It does not look at
        /// done_, so calling it while a worker is still running starts a second worker on the same
        /// fields and controls; GetDone lets the caller check first.
        /// </summary>
        public void ReDownload(string website, string seo)
        {
            done_ = 1;
            this.website = website;
            this.seo = seo;
            Reset();
            Download2();
        }

        /// <summary>
        /// Returns 0 from the moment Download2 starts a worker until finishDownload2 runs, and 1
        /// otherwise.
        /// </summary>
        public int GetDone()
        {
            return done_;
        }
        /// <summary>
        /// Creates a new BackgroundWorker for each run. startDownload2 and finishDownload2 are
        /// attached before RunWorkerAsync, so the completion handler is in place however quickly
        /// the work ends. An exception while starting is shown in a message box.
        /// </summary>
        public void Download2()
        {
            try
            {
                // done_ is 0 while the worker runs; finishDownload2 sets it back to 1.
                done_ = 0;
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(startDownload2);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload2);
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// BackgroundWorker raises this after startDownload2 returns, whether the work finished,
        /// stopped at a vstop check or threw. It runs on the thread that started the worker, so the
        /// button is set directly. Clearing mainaf.stop here means the next run does not stop at
        /// its first check.
        /// </summary>
        public void finishDownload2(object sender, RunWorkerCompletedEventArgs e)
        {
            done_ = 1;
            mainaf.ResetProgressPercent();
            mainaf.button1.Text = "Start";
            mainaf.button1.Image = EMarketingHelper.Properties.Resources.play;
            mainaf.button1.Enabled = true;
            mainaf.stop = false;
        }
        /// <summary>
        /// This runs on the worker thread; it writes to the form's controls through SetText and
        /// Invoke.
        /// </summary>
        public void startDownload2(object sender, DoWorkEventArgs e)
        {
            // One WebClient serves all three downloads below; each stream is opened and closed in
            // turn.
            WebClient WC = new WebClient();
            Stream strm = null;

            // On a stop, the boxes for the skipped steps keep the empty text that Reset gave them.
            if (vstop(25) == 1) { return; }

            try
            {
                // Any exception from the rank lookup is shown as "N/A" rather than ending the run.
                SetText(mainaf.textBox3, GooglePageRank.MyPR(website).ToString());
            }
            catch (Exception)
            {
                SetText(mainaf.textBox3, "N/A");
            }
            StreamReader sr;
            string line;
            string linea;

            try
            {
                if (vstop(45) == 1) { return; }

                strm = WC.OpenRead("http://www.alexa.com/siteinfo/" + website.Replace("http://www.",""));
                if (strm != null)
                {
                    sr = new StreamReader(strm);
                    try
                    {
                        linea = "";
                        // Lines are joined without separators, so the page becomes one line. Later
                        // patterns, whose . does not match a newline, can then span the original
                        // line breaks, and a word split over two lines is joined into one.
                        while ((line = sr.ReadLine()) != null)
                        {
                            linea += line;
                        }
                        SetText(mainaf.textBox17, AlexaRank(linea));
                        SetText(mainaf.textBox18, AlexaOnline(linea));
                    }
                    catch (System.Exception)
                    {
                        // Parsing failures are reported in textBox4, which the contact step below
                        // fills again when it succeeds.
                        SetText(mainaf.textBox4, "No Contact Information is available.");
                    }
                    // Close and clean up the StreamReader
                    sr.Close(); strm.Close();
                }
            }
            catch (Exception)
            {
                SetText(mainaf.textBox4, "No Contact Information is available.");
            }

            try
            {
                if (vstop(70) == 1) { return; }

                strm = WC.OpenRead("http://www.alexa.com/edit/contact/" + website.Replace("http://www.", ""));
                if (strm != null)
                {
                    sr = new StreamReader(strm);
                    try
                    {
                        linea = "";
                        while ((line = sr.ReadLine()) != null)
                        {
                            linea += line;
                        }
                        // Alexa turns the contact page into a labelled block, or into the
                        // no-contact text when nothing is found.
                        SetText(mainaf.textBox4, Alexa(linea));
                    }
                    catch (System.Exception)
                    {
                        SetText(mainaf.textBox4, "No Contact Information is available.");
                    }
                    // Close and clean up the StreamReader
                    sr.Close(); strm.Close();
                }
            }
            catch (Exception)
            {
                SetText(mainaf.textBox4, "No Contact Information is available.");
            }

            try
            {
                if (vstop(80) == 1) { return; }
                System.Net.IPAddress[] IPs =
                        System.Net.Dns.GetHostAddresses(website.Replace("http://","").Split('/')[0]);
                // Every address is written to the same box, so only the last one returned stays
                // visible.
                foreach (System.Net.IPAddress IP in IPs)
                {
                    SetText(mainaf.textBox5, IP.ToString());
                }

            }
            catch (Exception)
            {
                SetText(mainaf.textBox5, "Ip Address Not Found");
            }

            string problem;
            string pattern;
            string tagtext;
            try
            {
                if (vstop(90) == 1) { return; }
                problem = "";

                // The site is downloaded from the address exactly as stored; if WebClient cannot
                // open it, the catch at the end fills the page boxes with their default texts.
                strm = WC.OpenRead(website);
                sr = new StreamReader(strm);
                linea = "";
                while ((line = sr.ReadLine()) != null)
                {
                    linea += line;
                }

                strm.Close();
                sr.Close();

                // The pattern needs name="keywords" before content="…", separated by one space and
                // with double quotes. A tag written in another order, with single quotes or with
                // other spacing, is not found, and the else branch reports no keywords.
                pattern = "(?:name=" + @"""" + "keywords" + @"""" + " content=" + @"""" + ")(.*?)(?:" + @"""" + ")";
                Regex reg = new Regex(pattern);
                // The page is lowercased before matching, so the keyword is lowercased for the
                // IndexOf tests too.
                MatchCollection matches = reg.Matches(linea.ToLower());

                if (matches.Count != 0)
                {
                    // An empty seo never sets a problem here, since IndexOf with an empty string
                    // returns 0.
                    if (matches[0].Groups[1].Value.IndexOf(seo.ToLower()) == -1)
                    {
                        problem = "Problem : The Seo Keyword is not found in the Meta Keywords.";
                    }
                    // An empty content attribute also carries the not-found problem set above,
                    // unless seo is empty.
                    if (matches[0].Groups[1].Value == "")
                    {
                        SetText(mainaf.textBox6, problem + "\r\n" + "The Website has no meta keywords");
                    }
                    else
                    {
                        // The keywords are shown lowercased, because they come from the lowercased
                        // page.
                        SetText(mainaf.textBox6, problem + "\r\n" + "Keywords : " + StripHTML(matches[0].Groups[1].Value));
                    }
                }
                else
                {
                    SetText(mainaf.textBox6, "Problem : The Seo Keyword is not found in the Meta Keywords.\r\nKeywords : N/A");
                }

                pattern = "(?:name=" + @"""" + "description" + @"""" + " content=" + @"""" + ")(.*?)(?:" + @"""" + ")";
                reg = new Regex(pattern);
                matches = reg.Matches(linea.ToLower());
                // When the description tag is missing or empty, textBox7 keeps the empty text from
                // Reset.
                if (matches.Count != 0)
                {
                    if (matches[0].Groups[1].Value != "")
                    {
                        // problem is cleared first, so only the description's own problem
                        // shows.
                        problem = "";
                        if (matches[0].Groups[1].Value.IndexOf(seo.ToLower()) == -1)
                        {
                            problem = "Problem : The Seo Keyword is not found in the Meta Description.";
                        }
                        SetText(mainaf.textBox7, problem + "\r\n" + "Description : " + StripHTML(matches[0].Groups[1].Value));
                    }
                }

                // Only text from the first "<body" onward, in any case, is analysed, here and for
                // the links below; a page without one is analysed whole. Scripts are removed here
                // with a lazy match before StripHTML runs its own greedy pass.
                string body = linea.Substring(Math.Max(linea.IndexOf("<body", StringComparison.OrdinalIgnoreCase), 0));
                tagtext = Regex.Replace(body,
                         @"(<script).*?(</script>)", string.Empty);
                tagtext = StripHTML(tagtext);

                // The word count is the number of space characters in the stripped text, so "one
                // two three" counts 2; tabs and line breaks between words are not counted.
                SetText(mainaf.textBox8, Regex.Matches(tagtext, " ").Count.ToString());
                // seo is escaped, so its special characters are matched literally. The keyword
                // search is case-sensitive here, because tagtext is not lowercased.
                if (Regex.Matches(tagtext, Regex.Escape(seo)).Count != 0)
                {
                    // The raw count is shown; it is not set against the word count.
                    SetText(mainaf.textBox9, Regex.Matches(tagtext, Regex.Escape(seo)).Count.ToString());
                }
                else
                {
                    SetText(mainaf.textBox9, "Problem : The Seo Keyword should be contained at least once for every 100 words");
                }

                if (vstop(95) == 1) { return; }
                // SortedDictionary enumerates Keys and Values in the same key order, so the two
                // arrays copied below line up index by index.
                SortedDictionary<string, int> wordFrequency = new SortedDictionary<string, int>();
                // The lazy \w+? between \b anchors still matches each whole word, since the match
                // can only end at a word boundary. Words are lowercased, so "The" and "the" count
                // together, and words shorter than 3 characters are skipped.
                foreach (Match word in Regex.Matches(tagtext, @"\b(\w+?)\b"))
                {
                     string w = word.Value.ToLower();
                     if (w.Length < 3) continue;
                     if (!wordFrequency.ContainsKey(w))
                     {
                         wordFrequency.Add(w, 1);
                     }
                     else
                     {
                         wordFrequency[w]++;
                     }
                }

                string[] strValues = new string[wordFrequency.Count];
                wordFrequency.Keys.CopyTo(strValues, 0);

                int[] intValues = new int[wordFrequency.Count];
                wordFrequency.Values.CopyTo(intValues, 0);

                // Array.Sort with two arrays sorts the counts and moves each word along with its
                // count; words with equal counts come out in no fixed order.
                Array.Sort(intValues, strValues);

                int i = 0;
                // The arrays are sorted ascending by count, so walking from the end gives the most
                // frequent entries first, at most 20 of them.
                for (int n = intValues.Count() - 1; n >= 0 && i < 20; n--)
                {
                    i++;
                    ListViewItem item = new ListViewItem(intValues[n].ToString());
                    item.SubItems.Add(strValues[n]);
                    mainaf.Invoke(new MethodInvoker(delegate { mainaf.listView1.Items.Add(item); }));
                }

                {
                    try
                    {
                        // The same dictionary is reused for word pairs, taken from consecutive
                        // matches over the whole text with no length filter. For example, "The big
                        // cat" gives "the big" and "big cat", and a pair can span a line or
                        // paragraph break.
                        wordFrequency.Clear();
                        Regex reg2 = new Regex(@"\b(\w+?)\b");
                        MatchCollection matches2 = reg2.Matches(tagtext);
                        // With n words there are n-1 pairs; with fewer than two words the loop
                        // does not run and the list stays empty.
                        for (i = 0; i < matches2.Count - 1; i++)
                        {
                            string w = matches2[i].Value + " " + matches2[i+1].Value ;
                            w = w.ToLower();
                            if (!wordFrequency.ContainsKey(w))
                            {
                                wordFrequency.Add(w, 1);
                            }
                            else
                            {
                                wordFrequency[w]++;
                            }
                        }

                        strValues = new string[wordFrequency.Count];
                        wordFrequency.Keys.CopyTo(strValues, 0);

                        intValues = new int[wordFrequency.Count];
                        wordFrequency.Values.CopyTo(intValues, 0);

                        Array.Sort(intValues, strValues);

                        i = 0;
                        for (int n = intValues.Count() - 1; n >= 0 && i < 20; n--)
                        {
                            i++;
                            ListViewItem item = new ListViewItem(intValues[n].ToString());
                            item.SubItems.Add(strValues[n]);
                            mainaf.Invoke(new MethodInvoker(delegate { mainaf.listView3.Items.Add(item); }));
                        }
                    }
                    catch (Exception eee)
                    {
                        // A failure in this block is shown in a message box, and the later blocks
                        // still run.
                        MessageBox.Show(eee.ToString());
                    }
                }

                {
                    try
                    {
                        wordFrequency.Clear();
                        Regex reg2 = new Regex(@"\b(\w+?)\b");
                        MatchCollection matches2 = reg2.Matches(tagtext);
                        // Count-2 yields n-2 triples for n words; the four-word block below uses
                        // Count-3 in the same way.
                        for (i = 0; i < matches2.Count - 2; i++)
                        {
                            string w = matches2[i].Value + " " + matches2[i + 1].Value + " " + matches2[i +2].Value;
                            w = w.ToLower();
                            if (!wordFrequency.ContainsKey(w))
                            {
                                wordFrequency.Add(w, 1);
                            }
                            else
                            {
                                wordFrequency[w]++;
                            }
                        }

                        strValues = new string[wordFrequency.Count];
                        wordFrequency.Keys.CopyTo(strValues, 0);

                        intValues = new int[wordFrequency.Count];
                        wordFrequency.Values.CopyTo(intValues, 0);

                        Array.Sort(intValues, strValues);

                        i = 0;
                        for (int n = intValues.Count() - 1; n >= 0 && i < 20; n--)
                        {
                            i++;
                            ListViewItem item = new ListViewItem(intValues[n].ToString());
                            item.SubItems.Add(strValues[n]);
                            mainaf.Invoke(new MethodInvoker(delegate { mainaf.listView4.Items.Add(item); }));
                        }
                    }
                    catch (Exception eee)
                    {
                        MessageBox.Show(eee.ToString());
                    }
                }

                {
                    try
                    {
                        wordFrequency.Clear();
                        Regex reg2 = new Regex(@"\b(\w+?)\b");
                        MatchCollection matches2 = reg2.Matches(tagtext);
                        for (i = 0; i < matches2.Count - 3; i++)
                        {
                            string w = matches2[i].Value + " " + matches2[i + 1].Value + " " + matches2[i + 2].Value + " " + matches2[i + 3].Value;
                            w = w.ToLower();
                            if (!wordFrequency.ContainsKey(w))
                            {
                                wordFrequency.Add(w, 1);
                            }
                            else
                            {
                                wordFrequency[w]++;
                            }
                        }

                        strValues = new string[wordFrequency.Count];
                        wordFrequency.Keys.CopyTo(strValues, 0);

                        intValues = new int[wordFrequency.Count];
                        wordFrequency.Values.CopyTo(intValues, 0);

                        Array.Sort(intValues, strValues);

                        i = 0;
                        for (int n = intValues.Count() - 1; n >= 0 && i < 20; n--)
                        {
                            i++;
                            ListViewItem item = new ListViewItem(intValues[n].ToString());
                            item.SubItems.Add(strValues[n]);
                            mainaf.Invoke(new MethodInvoker(delegate { mainaf.listView5.Items.Add(item); }));
                        }
                    }
                    catch (Exception eee)
                    {
                        MessageBox.Show(eee.ToString());
                    }
                }

                // Links are counted from the raw body rather than tagtext, because the tags are
                // needed to read each href and its link text.
                wordFrequency.Clear();
            
                // The pattern is case-sensitive and runs from any "<a" to the next "</a>", so
                // upper-case <A> tags are missed and a tag such as <abbr> also starts a match. The
                // whole anchor, lowercased, is the key, so identical anchors are counted together.
                foreach (Match word in Regex.Matches(body,
                                         @"(<a.*?>.*?</a>)"))
                {
                     string w = word.Value.ToLower();
                     if (w.Length < 3) continue;
                     if (!wordFrequency.ContainsKey(w))
                     {
                         wordFrequency.Add(w, 1);
                     }
                     else
                     {
                         wordFrequency[w]++;
                     }
                }

                strValues = new string[wordFrequency.Count];
                wordFrequency.Keys.CopyTo(strValues, 0);

                intValues = new int[wordFrequency.Count];
                wordFrequency.Values.CopyTo(intValues, 0);

                Array.Sort(intValues, strValues);

                i = 0;
                for (int n = intValues.Count() - 1; n >= 0 && i < 20; n--)
                {
                    i++;
                    // The count is the first column; StripHTML leaves a plain number unchanged.
                    ListViewItem item = new ListViewItem(StripHTML(intValues[n].ToString()));
                    // The href comes from the first href="…" in the anchor, with quotes and the
                    // "href=" prefix removed: <a href="/about">about us</a> gives "/about". An
                    // href in single quotes gives an empty column.
                    string href = Regex.Match(strValues[n], @"href="".*?""").Value;
                    href = href.Replace("\"", "");
                    href = href.Replace("href=", "");
                    item.SubItems.Add(href);
                    // The link text is the first run between '>' and '<', which is the text right
                    // after the opening tag; when a nested tag such as an image comes first, it is
                    // empty.
                    href = Regex.Match(strValues[n], @">.*?<").Value;
                    href = href.Replace("<", "");
                    href = href.Replace(">", "");
                    item.SubItems.Add(StripHTML(href));
                    mainaf.Invoke(new MethodInvoker(delegate { mainaf.listView2.Items.Add(item); }));
                }


                // The title is matched on the lowercased page, so it is shown lowercased, and only
                // a plain <title> tag without attributes is found.
                pattern = "(?:<title>)(.*?)(?:</title>)";
                reg = new Regex(pattern);
                matches = reg.Matches(linea.ToLower());

                if (matches.Count != 0 && matches[0].Groups[1].Value != "")
                {
                    SetText(mainaf.textBox13, StripHTML(matches[0].Groups[1].Value));
                }
                else
                {
                    SetText(mainaf.textBox13, "Problem : The page title is not found.");
                }


                // Heading tags match only when written without attributes. Each match has its
                // inner tags removed and is appended to its box on its own line.
                pattern = "(?:<h1>)(.*?)(?:</h1>)";
                reg = new Regex(pattern);
                matches = reg.Matches(linea.ToLower());

                foreach (Match match in matches)
                {
                    mainaf.Invoke(new MethodInvoker(delegate { mainaf.textBox14.Text += StripHTML(Regex.Replace(match.Groups[1].Value, @"<.*?>", string.Empty)) + "\r\n"; }));
                }


                // h2 text goes to textBox16 and h3 text below goes to textBox15.
                pattern = "(?:<h2>)(.*?)(?:</h2>)";
                reg = new Regex(pattern);
                matches = reg.Matches(linea.ToLower());

                foreach (Match match in matches)
                {
                    mainaf.Invoke(new MethodInvoker(delegate { mainaf.textBox16.Text += StripHTML(Regex.Replace(match.Groups[1].Value, @"<.*?>", string.Empty)) + "\r\n"; }));
                }


                pattern = "(?:<h3>)(.*?)(?:</h3>)";
                reg = new Regex(pattern);
                matches = reg.Matches(linea.ToLower());

                foreach (Match match in matches)
                {
                    mainaf.Invoke(new MethodInvoker(delegate { mainaf.textBox15.Text += StripHTML(Regex.Replace(match.Groups[1].Value, @"<.*?>", string.Empty)) + "\r\n"; }));
                }
            }
            catch (System.Exception)
            {
                // Any failure from the page download onward lands here and overwrites these boxes
                // with defaults, including boxes already filled earlier in this block. Lists
                // filled so far, and the rank, Alexa and IP boxes, are left as they are.
                SetText(mainaf.textBox6, "The Website does not have any Meta Keywords");
                SetText(mainaf.textBox7, "The Webside does not have a Meta Description");
                SetText(mainaf.textBox8, "N/A");
                SetText(mainaf.textBox9, "N/A");
                SetText(mainaf.textBox13, "N/A");
                SetText(mainaf.textBox14, "N/A");
                SetText(mainaf.textBox15, "N/A");
                SetText(mainaf.textBox16, "N/A");
            }
        }
    }
}

/*
 * Finds domains for a keyword on one of four search engines, then fetches a site-info page and a
 * page rank for each domain and adds a row per domain to the form's list. startDownload1 runs on a
 * BackgroundWorker and returns one result page's HTML, and finishDownload1 parses it into the host
 * list _list and the title list _list2. finishDownload1 requests further pages until enough hosts
 * are found, then starts up to eight parallel workers through Download2. Each finishDownload2 adds
 * one row and reuses its slot for the next host through the shared current index, while done_
 * records which slots are busy. The stop field and the form's paused and stop flags are polled by
 * the workers to hold or abandon work, and the Start and Pause buttons are reset once every slot
 * is idle.
 */
using System;
using System.Collections.Generic;
using WorkerSend = DownloadBacklinks.WorkerSend;

namespace DownloadAffiliates
{
    /// <summary>
    /// One instance drives one run: the constructor starts it, GetDone reports whether all eight
    /// slots are idle, and setting stop makes the workers and handlers drop their results.
    /// </summary>
    public class Download
    {
        #region Fields
        /// <summary>
        /// Distinct hosts in discovery order; a host's index is both its row number minus one and
        /// its index into _list2.
        /// </summary>
        List<string> _list = new List<string>();
        /// <summary>
        /// Kept parallel to _list, one stripped link text per host, shown as the title column.
        /// </summary>
        List<string> _list2 = new List<string>();
        /// <summary>
        /// URL-encoded query text; it is built in the constructor and may be replaced once by the
        /// product chosen in startDownload1.
        /// </summary>
        private string keyw;
        /// <summary>
        /// Counts site-info fetches across all workers; when it reaches 8 the fetching worker
        /// sleeps 1.5 seconds and resets it.
        /// </summary>
        private int delay = 0;
        /// <summary>
        /// Stays 1 until the first page fetch has passed the product step, so the product dialog is
        /// offered at most once per run.
        /// </summary>
        private int first = 1;
        /// <summary>
        /// When true, site-info workers abort their reads, finishDownload2 adds no rows and
        /// finishDownload1 adds no hosts; cancelling the product dialog also sets it.
        /// </summary>
        public bool stop = false;
        /// <summary>
        /// Language code cut from the lang argument and appended to every search URL.
        /// </summary>
        private string language;
        /// <summary>
        /// Gives the category number sent in the marketplace query, indexed by comboBox4's selected
        /// entry.
        /// </summary>
        private int[] click = { -1, 1, 44, 21, 87, 65, 55, 33, 76, 9 };
        private EMarketingHelper.uFindAffiliates mainaf;
        /// <summary>
        /// Chooses the engine, from 0 to 3, for both the page URL in startDownload1 and the parse
        /// pattern in finishDownload1.
        /// </summary>
        private int search = 0;
        #endregion

        /// <summary>
        /// Index of the next host to hand out; Download2 reads it and then advances it.
        /// </summary>
        private int current = 0;
        /// <summary>
        /// Number of result pages requested so far; each page's offset is turn times the page size.
        /// </summary>
        private int turn = 0;
        /// <summary>
        /// Host count after the last parsed page; finishDownload2 hands out hosts until current
        /// reaches it.
        /// </summary>
        private int total = 0;

        /// <summary>
        /// Busy flags per worker slot, 0 meaning busy and 1 idle; slot 0 also marks the search
        /// phase. Only indices 0 to 7 are ever set busy or checked.
        /// </summary>
        private int[] done_ = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        public Download(int type, int search, string keyword, string lang, EMarketingHelper.uFindAffiliates mainaf)
        {
            // Marks slots 0 to 7 idle before the run starts.
            for (int i = 0; i < 8; i++)
            {
                done_[i] = 1;
            }
            this.search = search;
            _list.Clear();
            _list2.Clear();
            current = 0;
            turn = 0;
            total=0;
            this.mainaf = mainaf;
            // Empties the form's result list so rows from an earlier run are not mixed in.
            mainaf.objectListView1.ClearObjects();
            // For "(en) English" this starts at index 1 and takes IndexOf(")") - 1 = 2 characters,
            // giving "en"; lang needs one leading character before the code and a ")" after it, or
            // Substring throws.
            language = lang.Substring(1, lang.IndexOf(")") - 1);
            if (type == 1)
            {
                // Spaces become "+" after encoding, so "red shoes" is sent as red+shoes.
                keyw = Uri.EscapeDataString(keyword).Replace("%20", "+");
            }
            else
            {
                // Any type other than 1 wraps the keyword in URL-encoded double quotes for an
                // exact-phrase query, e.g. "red shoes" becomes %22red+shoes%22; other reserved
                // characters are encoded too.
                keyw = "%22" + Uri.EscapeDataString(keyword).Replace("%20", "+") + "%22";
            }
            // Starts fetching the first result page at once, so constructing the object begins the
            // run; parsing continues in finishDownload1.
            Download1();
        }
        #region Parsers
        /// <summary>
        /// Returns the first non-empty text between data down"&gt; and the next &lt;/, falling back
        /// to data up"&gt;, or "N/A"; for &lt;span class="data down"&gt;1,234&lt;/span&gt; it
        /// returns "1,234".
        /// </summary>
        public string AlexaRank(string line)
        {
            string rank = "N/A";
            string pattern = "(?:data down" + '\u0022' + ">)(.*?)(?:</)";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
            System.Text.RegularExpressions.MatchCollection matches = reg.Matches(line);

            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                rank = matches[0].Groups[1].Value;
            }
            if (rank == "N/A")
            {
                pattern = "(?:data up" + '\u0022' + ">)(.*?)(?:</)";
                reg = new System.Text.RegularExpressions.Regex(pattern);
                matches = reg.Matches(line);

                if (matches.Count != 0 && matches[0].Groups[1].Value != "")
                {
                    rank = matches[0].Groups[1].Value;
                }
            }
            return rank;
        }
        /// <summary>
        /// Takes the shortest text after class="end"&gt; that ends in a&gt;&lt;/d, then returns the
        /// first non-empty text between data"&gt; and &lt;/ inside it, or "N/A" if either step
        /// finds nothing.
        /// </summary>
        public string AlexaOnline(string line)
        {
            string onlineSince = "N/A";
            string pattern = "(?:class=\"end\">)(.*?)(?:a></d)";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
            System.Text.RegularExpressions.MatchCollection matches = reg.Matches(line);
            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                string block = matches[0].Groups[1].Value;
                pattern = "(?:data\">)(.*?)(?:</)";
                System.Text.RegularExpressions.Regex reg2 = new System.Text.RegularExpressions.Regex(pattern);
                System.Text.RegularExpressions.MatchCollection matches2 = reg2.Matches(block);
                if (matches2.Count != 0 && matches2[0].Groups[1].Value != "")
                {
                    onlineSince = matches2[0].Groups[1].Value;
                }
            }
            return onlineSince;
        }
        public string AlexaE(string line)
        {
            string email="N/A";
            string pattern = "(?:id=\"contactinfo\">)(.*?)(?:</div>)";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
            System.Text.RegularExpressions.MatchCollection matches = reg.Matches(line);
            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                email = System.Text.RegularExpressions.Regex.Replace(matches[0].Groups[1].Value, "<.*?>", string.Empty);
            }
            if (email.Contains("No contact information"))
            {
                email = "N/A";
            }
            else if (email.Contains("[at]"))
            {
                int start = -1;
                int stop = email.Length;
                // Starting 5 past "[at]" skips the marker and the space after it; with no later
                // space or newline, stop stays at the end of the text.
                for (int i = email.IndexOf("[at]")+5; i < email.Length; i++)
                {
                    if(email[i]==' '||email[i]=='\n'||email[i]=='\n')
                    {
                        stop=i;
                        break;
                    }
                }
                // Starting 2 before "[at]" skips the space in front of it; with no earlier space,
                // start stays -1 and the token begins at index 0.
                for (int i = email.IndexOf("[at]") - 2; i >= 0; i--)
                {
                    if (email[i] == ' ' || email[i] == '\n' || email[i] == '\n')
                    {
                        start = i;
                        break;
                    }
                }
                // Takes the characters strictly between start and stop, then joins the two halves
                // with "@".
                email = email.Substring(start+1, stop - start - 1).Replace(" [at] ", "@");
            }
            else
            {
                email = "N/A";
            }
            return email;
        }
        /// <summary>
        /// Returns the quoted value that follows phone" value=", or "N/A" if it is missing or
        /// empty.
        /// </summary>
        public string AlexaP(string line)
        {
            string phone = "N/A";
            string pattern = "(?:phone" + '\u0022' + " value=" + '\u0022' + ")(.*?)(?:" + '\u0022' + ")";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
            System.Text.RegularExpressions.MatchCollection matches = reg.Matches(line);

            if (matches.Count != 0 && matches[0].Groups[1].Value != "")
            {
                phone = matches[0].Groups[1].Value;
            }
            return phone;
        }
        #endregion
        
        /// <summary>
        /// Returns 1 only if slots 0 to 7 are all idle, otherwise 0.
        /// </summary>
        public int GetDone()
        {
            int res=1;
            for (int i = 0; i < 8; i++)
            {
                if (done_[i] == 0)
                    res=0;
            }
            return res;
        }
        public void Download1()
        {
            // A new worker is created for each page; its result reaches finishDownload1 through
            // RunWorkerCompleted.
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(startDownload1);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(finishDownload1);
            worker.RunWorkerAsync();
            // Slot 0 stays busy across the whole search phase until finishDownload1 hands over to
            // the site-info workers.
            done_[0] = 0;
        }
        /// <summary>
        /// Hands the host at current to slot i. The WorkerSend carries the host and its index into
        /// the worker, and later carries back the page and the rank.
        /// </summary>
        public void Download2(int i)
        {
            WorkerSend w=new WorkerSend(_list[current], current);
            w.Ind = i;
            // The slot is marked busy before the worker starts, so an idle check made in between
            // cannot see every slot idle.
            done_[w.Ind] = 0;
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(startDownload2);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(finishDownload2);
            worker.RunWorkerAsync(w);
            // The WorkerSend already holds the index it was given, so advancing current here only
            // affects which host the next call takes.
            current++;
        }
        #region Finish/Do Downloads
        public void finishDownload1(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // An empty string arrives when the page fetch threw, so no matches are found and total
            // stays unchanged.
            String result = e.Result as String;
            string pattern = "";
            try
            {
                if (search == 0)
                {
                    // Group 1 captures the host, which the loop below cuts at its first "/". Only
                    // the Google pattern has a group 2; the others leave _list2 entries empty.
                    pattern = "(?:class=r><a href=" + '\u0022' + "http://)(?:www.)*(.*?)(?:/)*(?:>)(.*?)(?:</a>)";
                }
                else if (search == 1)
                {
                    // Captures the bold host text that follows class=url>.
                    pattern = "(?:class=url>)(?:www.)*(?:<b>)(.*?)(?:</b>)";
                }
                else if (search == 2)
                {
                    // Group 1 ends with the slash; the loop below cuts the host before it.
                    pattern = "(?:<li><h3><a href=" + '\u0022' + "http://)(?:www.)*(.*?/)";
                }
                else if (search == 3)
                {
                    // Captures the host text inside the span with class ngrn.
                    pattern = "(?:span><span class=ngrn>)(?:www.)*(.*?)(?:</span)";
                }
                System.Text.RegularExpressions.Regex reg2 = new System.Text.RegularExpressions.Regex(pattern);
                System.Text.RegularExpressions.MatchCollection matches2 = reg2.Matches(result);
                // Stops once _list holds as many hosts as the form's result count asks for, or
                // when stop is set.
                for (int i = 0; i < matches2.Count && _list.Count < mainaf.upDownResults() && !stop; i++)
                {
                    // The host is group 1 up to its first "/", or the whole of it when it has none.
                    string host = matches2[i].Groups[1].Value;
                    if (host.IndexOf("/") != -1) host = host.Substring(0, host.IndexOf("/"));
                    // Skipping repeated hosts keeps each host once and keeps _list and _list2 at
                    // the same length.
                    if (!_list.Contains(host))
                    {
                        // The title is added before the host so both lists grow together.
                        _list2.Add(StripHTML(matches2[i].Groups[2].Value));
                        _list.Add(host);
                    }
                }
                // previousTotal lets another page be fetched only when the last page
                // added new domains.
                int previousTotal = total;
                total = _list.Count;
                // Fetches another page while more results are wanted, the last page added
                // something, and fewer than eight pages have been requested (turn is incremented
                // before each fetch).
                if (mainaf.upDownResults() > total && previousTotal != total && !stop && total != 0 && turn <= 7)
                    Download1();
                else if (!stop && total != 0)
                {
                    // Reached when no further page is fetched and at least one host was found. For
                    // example, if 250 hosts are wanted and three pages bring the count to 90, 170
                    // and 170, the third page added nothing, so these 170 hosts go to the
                    // site-info phase.
                    done_[0] = 1;
                    mainaf.timer1.Stop();
                    mainaf.ResetProgressPercent();
                    // With the maximum set to total, each finishDownload2 call advances the
                    // progress by one host.
                    mainaf.SetMaxProgress(total);
                    // Hand-out restarts from the first host.
                    current = 0;
                    // Starts as many slots as there are hosts, up to eight; each finished slot
                    // then takes the next host itself.
                    for (int i = 0; i < 8 && i < total; i++)
                    {
                        Download2(i);
                    }

                }
                else
                {
                    // Reached when stop is set or no host was found: the form is returned to its
                    // idle state, and the message is shown only if the user did not stop the run.
                    mainaf.timer1.Stop();
                    mainaf.ResetProgressPercent();
                    if(!stop)
                        System.Windows.Forms.MessageBox.Show("No results were returned for the selected Keyword. Please try to make a research with a different keyword");
                    done_[0] = 1;
                    mainaf.button1.Enabled = true;
                    mainaf.button1.Text = "Start";
                    mainaf.button1.Image = global::EMarketingHelper.Properties.Resources.play;
                    mainaf.button2.Enabled = false;
                    mainaf.button2.Text = "Pause";
                    mainaf.button2.Image = global::EMarketingHelper.Properties.Resources.play_pause;
                    // Clears the form's flags so the next Start runs without pausing.
                    mainaf.paused = false;
                    mainaf.stop = false;
                }

                
            }
            catch (Exception) { }

        }
        /// <summary>
        /// Handles one finished site-info fetch: it adds the row for that host and then either
        /// gives the slot the next host or marks the slot idle.
        /// </summary>
        public void finishDownload2(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!stop)
                {
                    // startDownload2 assigns e.Result in its finally block, so a row is added here
                    // even when its fetch threw.
                    WorkerSend res = e.Result as WorkerSend;
                    string em = "N/A";
                    string ph = "N/A";
                    string onlineSince = "N/A";
                    string rank = "N/A";
                    string pr = "N/A";
                    string title = "N/A";
                    
                    mainaf.IncrementProgress();
                    em = AlexaE(res.GetLine());
                    // The phone column is always written as an empty string.
                    ph = "";
                    onlineSince = AlexaOnline(res.GetLine());
                    rank = AlexaRank(res.GetLine());
                    pr = res.Pr.ToString();
                    // GetNo is the host's index captured when it was handed out, so the title,
                    // host and row number stay matched even though workers finish in any order.
                    title = _list2[res.GetNo()];
                    mainaf.addInList((res.GetNo() + 1).ToString(), _list[res.GetNo()], rank, pr, em, ph, onlineSince, title);
                    
                    // The slot is reused while hosts remain; otherwise it is marked idle below.
                    if (current < total && !stop)
                        Download2(res.Ind);
                    else
                    {
                        done_[res.Ind] = 1;
                        int allIdle = 1;
                        for(int i=0;i< 8;i++)
                            if (done_[i] == 0)
                                allIdle = 0;
                        // Only the last slot to go idle resets the buttons.
                        if (allIdle == 1)
                        {
                            mainaf.button1.Enabled = true;
                            mainaf.button1.Text = "Start";
                            mainaf.button1.Image = global::EMarketingHelper.Properties.Resources.play;
                            mainaf.button2.Enabled = false;
                            mainaf.button2.Text = "Pause";
                            mainaf.button2.Image = global::EMarketingHelper.Properties.Resources.play_pause;
                            mainaf.paused = false;   
                            mainaf.stop = false;    
                        }
                        
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Runs on a pool thread for one host. It reads the site-info page, stores it, looks up the
        /// page rank, waits while the form is paused, and sleeps after every eighth fetch.
        /// </summary>
        public void startDownload2(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            delay++;
            WorkerSend input = e.Argument as WorkerSend;
            string currentLink = "";
            string webName = input.GetWeb();
            System.Net.WebClient client = new System.Net.WebClient();
            System.IO.StreamReader reader = null;
            System.IO.Stream inSt = null;
            try
            {
                currentLink = "http://www.alexa.com/siteinfo/" + webName;

                
                inSt = client.OpenRead(currentLink);
                reader = new System.IO.StreamReader(inSt);
                string str = "";
                string line;
                // The stop flag is checked after every line; throwing skips to the finally block,
                // which still returns the WorkerSend.
                while ((line = reader.ReadLine()) != null)
                {
                    if (stop)
                    {
                        throw new Exception();
                    }
                    // Lines are joined without their breaks, so the parsers' patterns, whose "."
                    // does not match a newline, can match across the page's original lines.
                    str += line;
                }
                inSt.Close();
                reader.Close();
                // The page is stored before the rank lookup, so it is kept even if that lookup
                // throws.
                input.SetLine(str);
                if (stop)
                {
                    throw new Exception();
                }
                input.SetPr(GooglePR.GooglePageRank.MyPR("http://" + webName));
                input.Meta = str;
                
                // Checks every 300 ms; when the form's stop is set it marks slots 0 to 7 idle and
                // stops waiting.
                while (mainaf.paused)
                {
                    System.Threading.Thread.Sleep(300);
                    if (mainaf.stop)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            done_[i] = 1;
                        }
                        break;
                    }
                }
                // Because delay is shared, the pause falls after every eighth fetch counted across
                // all workers, not per worker.
                if (delay >= 8)
                {
                        System.Threading.Thread.Sleep(1500);
                        delay = 0;
                }
            }
            catch (Exception)
            {}
            finally
            {
                e.Result = input;
                if (inSt != null)
                    inSt.Close();
                if (reader != null)
                    reader.Dispose();
            }
        }
        /// <summary>
        /// Runs on a pool thread: optionally lets the user pick a marketplace product as the
        /// keyword, then downloads one result page from the selected engine into e.Result. On any
        /// exception e.Result is empty, as for a page without results.
        /// </summary>
        public void startDownload1(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                string url = "";
                string text = "";
                // Runs only on the first page and only when checkBox1 is ticked; first is cleared
                // at once so later pages skip this step.
                if (first == 1 && mainaf.checkBox1.Checked)
                {
                    #region getJsn
                    first = 0;
                    // The category number comes from click via comboBox4, and the quote marks
                    // added for exact-phrase queries are removed from the keywords.
                    url = "http://www.clickbank.com/marketplace.htm?category="+click[mainaf.comboBox4.SelectedIndex].ToString()+"&subcategory=-1&keywords="+keyw.Replace(" ","+").Replace("%22","")+"&sortBy=popularity&billingType=STANDARD&language=ALL&maxResults=10&searchButton=Go";
                    string clickLine="";
                    System.Net.WebClient clickClient = new System.Net.WebClient();
                    System.IO.Stream clickStream = clickClient.OpenRead(url);
                    System.IO.StreamReader clickReader = new System.IO.StreamReader(clickStream);
                    text = "";
                    while ((clickLine = clickReader.ReadLine()) != null)
                    {
                        text += clickLine;
                    }
                    EMarketingHelper.Research.ClickbankProducts prod = new EMarketingHelper.Research.ClickbankProducts();
                    // Each match's group 1 holds a link's target and text; only every second match
                    // is listed.
                    string pattern = "(?:href=" + '\u0022' + "http://zzzzz)(.*?)(?:</a>)";
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
                    try
                    {
                        System.Text.RegularExpressions.MatchCollection matches = reg.Matches(text);
                        // Stepping by two makes list entry k come from match 2k, which the lookup
                        // after the dialog relies on.
                        for (int i = 0; i < matches.Count; i += 2)
                        {
                            string linie = matches[i].Groups[1].Value;
                            // Keeps only the text after the first ">", which is the link text.
                            prod.listBox1.Items.Add(linie.Substring(linie.IndexOf(">") + 1, linie.Length - linie.IndexOf(">") - 1));
                        }
                        // With no entries this throws; the message box below shows the error and
                        // the search goes on with the original keyword.
                        prod.listBox1.SelectedIndex = 0;
                        if (prod.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Doubling prod.i follows the two-step stride used to fill the list.
                            string chosen = matches[prod.i * 2].Groups[1].Value;
                            // The new keyword is the group text up to one character before its
                            // first double quote, and it is used in the URL as it is.
                            keyw = chosen.Substring(0, chosen.IndexOf("\"") - 1);
                        }
                        else
                        {
                            // With stop set, finishDownload1 adds no hosts and takes its reset
                            // branch without showing the no-results message.
                            stop = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.ToString());
                    }
                    if (clickStream != null)
                        clickStream.Close();
                    if (clickReader != null)
                        clickReader.Close();
                    if (clickClient != null)
                        clickClient.Dispose();
                    #endregion
                }
                if (search == 0)
                {
                    // The offset advances by 100 per page: turn 2 asks for start=200. The second
                    // engine below counts from 1, so it uses b=201, and the last two engines step
                    // by 50.
                    url = "http://www.google.com/search?num=100&hl=en&q=" + keyw + "&btnG=Search&start=" + (turn * 100) + "&meta=lr%3Dlang_"+language;
                }
                else if (search == 1)
                {
                    url = "http://www.search.yahoo.com/search?p=" + keyw + "&n=100&b=" + (turn * 100 + 1) + "&meta=fl%3D1%26vl%3D"+language;
                }
                else if (search == 2)
                {
                    url = "http://www.search.msn.com/results.aspx?q="+keyw+"&mkt=en-US&form=QBRE&count=50&first=" + (turn * 50) + "&setlang=SET_NULL&FORM=W5WA&mkt="+language;
                }
                else if (search == 3)
                {
                    url = "http://www.altavista.com/web/results?itag=ody&q="+keyw+"&kgs=1&kls=0&nbq=50&stq=" + (turn * 50) + "&vl=lang_"+language;
                }
                // turn is counted before the fetch, so finishDownload1's turn <= 7 test sees how
                // many pages have been requested.
                turn++;
                System.Net.WebClient client = new System.Net.WebClient();
                System.IO.Stream inSt = client.OpenRead(url);
                System.IO.StreamReader reader = new System.IO.StreamReader(inSt);
                string line;
                text = "";
                while ((line = reader.ReadLine()) != null)
                {
                    text += line;
                }
                // The pause wait comes after the page has been read and before the result is
                // handed back.
                while (mainaf.paused)
                {
                    System.Threading.Thread.Sleep(300);
                    if (mainaf.stop)
                    {
                        for(int i=0;i< 8;i++)
                        {
                            done_[i] = 1;
                        }
                        break;
                    }
                }
                inSt.Close();
                e.Result = text;
            }
            catch (Exception)
            {
                // A failed search page counts as a page without results.
                e.Result = "";
            }
        }
        #endregion

        #region utils
        /// <summary>
        /// Strip HTML Entities
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private string StripHTML(string source)
        {
            // Any exception makes the method return an empty title.
            try
            {
                string result;

                // Remove line ends
                result = source.Replace("\r", " ");
                result = result.Replace("\n", " ");
                result = result.Replace("\t", string.Empty);

                // Runs of spaces shrink to one.
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                       @"( )+", " ");

                // Remove Header
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                       @"<( )*head([^>])*>", "<head>",
                                                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"(<( )*(/)( )*head( )*>)", "</head>",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The greedy .* removes everything from the first <head> to the last </head>;
                // because line ends were already turned into spaces, it can span the whole text.
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         "(<head>).*(</head>)", string.Empty,
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // remove all scripts (prepare first by clearing attributes)
                result = System.Text.RegularExpressions.Regex.Replace(result,
                                                       @"<( )*script([^>])*>", "<script>",
                                                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"(<( )*(/)( )*script( )*>)", "</script>",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Same greedy removal for script blocks, from the first opening tag to the last
                // closing tag.
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"(<script>).*(</script>)", string.Empty,
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // remove all styles (prepare first by clearing attributes)
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<( )*style([^>])*>", "<style>",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"(<( )*(/)( )*style( )*>)", "</style>",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Same greedy removal for style blocks.
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"(<style>).*(</style>)", string.Empty,
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // insert tabs in spaces of <td> tags
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<( )*td([^>])*>", "\t",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // insert line breaks in places of <BR> and <LI> tags
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<( )*br( )*>", "\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<( )*li( )*>", "\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // insert line paragraphs (double line breaks) in place
                // if <P>, <DIV> and <TR> tags
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<( )*div([^>])*>", "\r\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<( )*tr([^>])*>", "\r\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<( )*p([^>])*>", "\r\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Remove remaining tags like <a>, links, images,
                // comments etc - anything thats enclosed inside < >
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"<[^>]*>", string.Empty,
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // replace special characters:
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&nbsp;", " ",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&bull;", " * ",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&lsaquo;", "<",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&rsaquo;", ">",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&trade;", "(tm)",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&frasl;", "/",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&lt;", "<",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&gt;", ">",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&copy;", "(c)",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&reg;", "(r)",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Remove all others
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         @"&(.{2,6});", string.Empty,
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // make line breaking consistent
                result = result.Replace("\n", "\r");

                // Remove extra line breaks and tabs:
                // replace over 2 breaks with 2 and over 4 tabs with 4.
                // Prepare first to remove any whitespaces in between
                // the escaped characters and remove redundant tabs in between line breaks
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         "(\r)( )+(\r)", "\r\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         "(\t)( )+(\t)", "\t\t",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         "(\t)( )+(\r)", "\t\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         "(\r)( )+(\t)", "\r\t",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         "(\r)(\t)+(\r)", "\r\r",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = System.Text.RegularExpressions.Regex.Replace(result,
                         "(\r)(\t)+", "\r\t",
                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Remove excess line breaks and tabs
                // by looping through until nothing is outputted
                string replaceString = "\r\r\r";
                string replaceTabs = "\t\t\t\t\t";

                // Each pass replaces each occurrence of the search strings (at first three breaks
                // and five tabs) with two breaks or four tabs and lengthens them by one, so a
                // longer run keeps a remainder: four breaks become three and stay so.
                for (int i = 0; i < result.Length; i++)
                {
                    // i < result.Length is read again on each pass, so the number of passes falls
                    // as the replacements shorten the text.
                    result = result.Replace(replaceString, "\r\r");
                    result = result.Replace(replaceTabs, "\t\t\t\t");
                    replaceString += "\r";
                    replaceTabs += "\t";
                }

                // The title text is returned without trimming.
                return result;
            }
            catch
            {
                return "";
            }
        }
        #endregion
    }

}

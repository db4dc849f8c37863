/*
 * Collects backlink domains for a keyword from one of three search engines, then gathers each
 * domain's Alexa rank, contact details, a PageRank value, page title and meta keywords and hands
 * them to the analysis form as rows. The constructor resets all state and starts one background
 * worker for a results page. That worker's completion handler parses domains into a deduplicated
 * list and then either requests the next results page or launches up to eight parallel per-domain
 * workers. Each WorkerSend carries one domain and its worker slot through a worker and back, and
 * each completion reuses that slot for the next pending domain. The done_ slots, the stop flag and
 * the form's paused and stop flags are shared by workers and handlers, and the form's Start and
 * Pause buttons are reset once every slot is idle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using GooglePR;
using DownloadBacklinks;
using System.Net.NetworkInformation;

namespace DownloadBacklinks
{
    /// <summary>
    /// Per-domain work item passed as the worker argument and returned as its result, so the
    /// completion handler receives the same object the worker filled.
    /// </summary>
    public class WorkerSend
    {
        /// <summary>
        /// Position of the domain in the page list, also passed to the form as the row number.
        /// </summary>
        private int no;
        private int pr;
        /// <summary>
        /// Worker slot, from 0 to 7, that this item occupies in done_; the completion handler
        /// passes it on so the next domain runs in the same slot.
        /// </summary>
        private int ind;
        private string webname = "";
        /// <summary>
        /// Alexa siteinfo page with its lines joined without separators; stays empty when rank and
        /// details were copied from an existing row.
        /// </summary>
        private string line = "";
        /// <summary>
        /// Home page text up to the closing head tag or the start of the body, later scanned for
        /// the title and keywords.
        /// </summary>
        private string meta = "";
        private string page_title = "";

        /// <summary>
        /// Filled only when a row for the same host already exists; when both stay empty,
        /// finishDownload2 parses the fetched page instead.
        /// </summary>
        public string AlexaRank = "";
        public string AlexaDetails = "";
      
        public WorkerSend(string webname, int no)
        {
            this.webname = webname;
            this.no = no;
        }

        public string GetWeb()
        {
            return webname;
        }
        public int GetNo()
        {
            return no;
        }
        public string GetLine()
        {
            return line;
        }
        /// <summary>
        /// Returns the assigned value, so the call can also be used as an expression.
        /// </summary>
        public string SetLine(string line)
        {
            return this.line = line;
        }
        public int Ind
        {
            get
            {
                return ind;
            }
            set
            {
                ind = value;
            }
        }
        public string pt
        {
            get
            {
                return page_title;
            }
            set
            {
                page_title = value;
            }
        }
        public string Meta
        {
            get
            {
                return meta;
            }
            set
            {
                meta = value;
            }
        }
        /// <summary>
        /// finishDownload2 shows a value of -1 as N/A.
        /// </summary>
        public int Pr
        {
            get
            {
                return pr;
            }
            set
            {
                pr = value;
            }
        }
        public void SetPr(int prr)
        {
            this.pr =  prr;
        }
    }


    /// <summary>
    /// Drives one backlink run from the search through to list rows; a new instance begins work as
    /// soon as it is constructed.
    /// </summary>
    public class Download
    {
        /// <summary>
        /// Unique domains in discovery order; an entry's index is its WorkerSend number and row
        /// number, and the count is capped by the form's requested result count.
        /// </summary>
        private List<string> _pages = new List<string>();
        /// <summary>
        /// Once true, workers abort at their next check, and the completion handlers add no rows
        /// and start no more work.
        /// </summary>
        public bool stop = false;
        /// <summary>
        /// Engine selector: 0, 1 or 2 chooses the results URL in startDownload1 and the matching
        /// link pattern in finishDownload1.
        /// </summary>
        private int search = 0;

        /// <summary>
        /// Index of the next domain to hand to a worker.
        /// </summary>
        private int current = 0;
        /// <summary>
        /// Number of results pages requested so far; it sets the next page's offset and limits
        /// paging.
        /// </summary>
        private int turn = 0;
        /// <summary>
        /// Domain count after the previous parse, compared with the new count to tell whether a
        /// page added anything.
        /// </summary>
        private int total = 0;
        private string keyw;
        /// <summary>
        /// One flag per worker slot, 0 while busy and 1 when idle; only indexes 0 to 7 are used,
        /// and slot 0 also marks the search phase as running.
        /// </summary>
        private int[] done_ = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        private string language;

        private EMarketingHelper.uAnalyzeBacklinks mainaf;

        /// <summary>
        /// Returns the text between a data down"&gt; marker and the next &lt;/, falling back to a
        /// data up"&gt; marker, else N/A; for example data up"&gt;1,234&lt;/span&gt; gives 1,234.
        /// Only the first match of each pattern counts.
        /// </summary>
        public string AlexaRank(string line)
        {
            string rank = "N/A";

            string expresia = "(?:data down" + '"' + ">)(.*?)(?:</)";
            System.Text.RegularExpressions.Regex Rgxp = new System.Text.RegularExpressions.Regex(expresia);
            System.Text.RegularExpressions.MatchCollection matches = Rgxp.Matches(line);
            if (matches.Count != 0)
            {
                if (matches[0].Groups[1].Value != "")
                {
                    rank = matches[0].Groups[1].Value;
                }
            }

            if (rank == "N/A")
            {
                expresia = "(?:data up" + '"' + ">)(.*?)(?:</)";
                Rgxp = new System.Text.RegularExpressions.Regex(expresia);
                matches = Rgxp.Matches(line);
                if (matches.Count != 0)
                {
                    if (matches[0].Groups[1].Value != "")
                    {
                        rank = matches[0].Groups[1].Value;
                    }
                }
            }
            return rank;
        }


        /// <summary>
        /// Takes the contents of the contactinfo element up to the first closing div and strips its
        /// tags, giving N/A when it is absent, empty or reports no contact information. Because the
        /// page lines were joined without breaks, the pattern can span the element's original
        /// lines.
        /// </summary>
        public string AlexaDetails(string line)
        {
            string alex = "N/A";

            string expresia = "(?:id=\"contactinfo\">)(.*?)(?:</div>)";
            System.Text.RegularExpressions.Regex Rgxp = new System.Text.RegularExpressions.Regex(expresia);
            System.Text.RegularExpressions.MatchCollection matches = Rgxp.Matches(line);
            if (matches.Count != 0)
            {
                if (matches[0].Groups[1].Value != "")
                {
                    alex =  System.Text.RegularExpressions.Regex.Replace(matches[0].Groups[1].Value, "<.*?>", string.Empty);
                }
            }
            if (alex.Contains("No contact information"))
            {
                alex = "N/A";
            }
            return alex;
        }

        /// <summary>
        /// Returns 1 when slots 0 to 7 are all idle and 0 otherwise; the two remaining array
        /// entries are not checked.
        /// </summary>
        public int GetDone()
        {
            int ok = 1;
            for (int i = 0; i < 8; i++)
            {
                if (done_[i] == 0) ok = 0;
            }
            return ok;
        }

        /// <summary>
        /// Every slot, counter and the page list must be reset before Download1 is called, because
        /// that call immediately starts fetching the first results page.
        /// </summary>
        public Download(int type, int search, string keyword , string lang, EMarketingHelper.uAnalyzeBacklinks mainaf)
        {
            for (int i = 0; i < 8; i++)
            {
                done_[i] = 1;
            }
            this.search = search;
            _pages.Clear();
            current = 0;
            turn = 0;
            total = 0;
            this.mainaf = mainaf;
            keyw = keyword;
            mainaf.objectListView1.ClearObjects();
            language = lang;
            Download1();
        }

        public void Download1()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(startDownload1);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload1);
            worker.RunWorkerAsync();
            // Slot 0 stays busy for the whole search phase and is freed in finishDownload1.
            done_[0] = 0;
        }

        /// <summary>
        /// Starts a worker for the domain at current in slot i; callers must make sure current is
        /// below the list count.
        /// </summary>
        public void Download2(int i)
        {
            WorkerSend w = new WorkerSend(_pages[current], current);
            w.Ind = i;
            done_[w.Ind] = 0;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(startDownload2);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload2);
            worker.RunWorkerAsync(w);
            // Advanced on the calling thread right away, so the next call picks the following
            // domain even before this worker finishes.
            current++;
        }

        /// <summary>
        /// RunWorkerCompleted is raised on the starting thread's synchronization context, which is
        /// what allows the direct control updates when the run is started from the form's thread.
        /// </summary>
        public void finishDownload1(object sender, RunWorkerCompletedEventArgs e)
        {
            string res = e.Result as string;
            string expresia = "";
            if (search == 0)
            {
                expresia = "(?:class=r><a href=" + '"' + "http://)(?:www.)*(.*?)(?:\")";

            }
            else if (search == 1)
            {
                expresia = "(?:class=\"url\">)(?:http://)(?:www.)*(.*?)(?:</span)";
            }
            else if (search == 2)
            {
                expresia = "(?:span><span class=ngrn>)(?:www.)*(.*?)(?:</span)";
            }
            System.Text.RegularExpressions.Regex Rgxp = new System.Text.RegularExpressions.Regex(expresia);
            System.Text.RegularExpressions.MatchCollection matches = Rgxp.Matches(res);

            for (int i = 0; i < matches.Count && _pages.Count < mainaf.upDownResults() && !stop; i++)
            {
                if (!_pages.Contains(matches[i].Groups[1].Value.Replace("<br />", ""))) _pages.Add(matches[i].Groups[1].Value.Replace("<br />", ""));
            }

            // Paging stops when a page added no new domain; for example, 40 domains before and 40
            // after gives retry 0.
            int retry = 1;
            if (_pages.Count == total && total != 0)
            {
                retry = 0;
            }
            total = _pages.Count;
            if (total != 0)
            {
                // Called with 1 when domains exist and with 2 when none were found.
                mainaf.SetProgressPercent2(1);
            }
            else
            {
                mainaf.SetProgressPercent2(2);
            }
            // Another search page is requested only while fewer than the requested count are
            // collected, the last page added something new, no stop was asked and fewer than eight
            // pages have been fetched (turn is already incremented by the worker before this
            // runs).
            if (mainaf.upDownResults() > _pages.Count && !stop && total != 0 && retry == 1 && turn <= 7)
            {
                Download1();
            }
            else if (!stop && total != 0)
            {
                // Ends the search phase: slot 0 is freed, the progress maximum becomes the domain
                // count, and one worker starts per slot; with 5 domains, slots 0 to 4 start and
                // current ends at 5.
                done_[0] = 1;
                mainaf.ResetProgressPercent();
               
                mainaf.SetProgressMax(total);
                current = 0;
                for (int i = 0; i < 8 && i < total; i++)
                {
                    Download2(i);
                }

            }
            else
            {

                // Reached on a stop or an empty list. An empty list always leaves retry at 1, so
                // the message appears unless the form asked to stop, and then the buttons return
                // to their Start state.
                mainaf.ResetProgressPercent();
                if (retry == 1)
                {
                    if(!mainaf.stop)
                    MessageBox.Show("No results were returned for the selected Domain. Please try to make a research with a different domain"); 
                }
                done_[0] = 1;
                mainaf.button1.Enabled = true;
                mainaf.button1.Text = "Start";
                mainaf.button1.Image = EMarketingHelper.Properties.Resources.play;
                mainaf.button2.Enabled = false;
                mainaf.button2.Text = "Pause";
                mainaf.button2.Image = EMarketingHelper.Properties.Resources.play_pause;
                mainaf.paused = false;
                mainaf.stop = false;
            }

        }
        /// <summary>
        /// Builds one row from a returned item, then either starts the next pending domain in the
        /// same slot or marks the slot idle. Any exception thrown here is swallowed.
        /// </summary>
        public void finishDownload2(object sender, RunWorkerCompletedEventArgs e)
        {

            try
            {
                WorkerSend answer = e.Result as WorkerSend;
                string line = answer.GetLine();
                string expresia = "";
                string alexaRank = "N/A";
                string alex = "N/A";
                string pr = "N/A";
                string pg_title = "N/A";
                string meta_keywords = "N/A";

                if (!stop) mainaf.SetProgressPercent();

                if (answer.AlexaDetails == "" && answer.AlexaRank == "")
                {
                    alex = AlexaDetails(line);
                    alexaRank = AlexaRank(line);
                }
                else
                {
                    alex = answer.AlexaDetails;
                    alexaRank = answer.AlexaRank;
                }
                if (answer.Pr.ToString() != "-1")
                {
                    pr = answer.Pr.ToString();
                }
                expresia = "(?:<title>)(.*?)(?:</title>)";
                System.Text.RegularExpressions.Regex Rgxp = new System.Text.RegularExpressions.Regex(expresia);
                // The title is matched in lowercased text, and anything other than word
                // characters, dots, @, commas and spaces is removed; <title>Foo & Bar |
                // Home</title> becomes "foo  bar  home".
                System.Text.RegularExpressions.MatchCollection matches = Rgxp.Matches(answer.Meta.ToLower());
                if (matches.Count != 0)
                {
                    if (matches[0].Groups[1].Value != "")
                    {
                        pg_title = matches[0].Groups[1].Value.Trim();
                        pg_title = System.Text.RegularExpressions.Regex.Replace(pg_title, @"[^\w\.@, ]", "");
                    }
                }

                // Matches only a name attribute followed by a content attribute, both in double
                // quotes.
                expresia = "(?:name=" + '"' + "keywords" + '"' + " content=" + '"' + ")(.*?)(?:" + '"' + ")";
                Rgxp = new System.Text.RegularExpressions.Regex(expresia);
                matches = Rgxp.Matches(answer.Meta.ToLower());
                if (matches.Count != 0)
                {
                    if (matches[0].Groups[1].Value != "")
                    {
                        meta_keywords = matches[0].Groups[1].Value.Trim();
                        meta_keywords = System.Text.RegularExpressions.Regex.Replace(meta_keywords, @"[^\w\.@, ]", "");
                    }
                }

                // No row is added once a stop was requested, though progress and parsing have
                // already run.
                if (!stop)
                {
                    mainaf.addInList(answer.GetNo().ToString(), _pages[answer.GetNo()], pr, alexaRank, pg_title, AlexaDetails(line), alex,meta_keywords);
                }
              
                // Keeps at most eight workers: with 20 domains, eight start, and each completion
                // launches the next until current reaches 20, after which slots go idle one by
                // one.
                if (current < total && !stop) Download2(answer.Ind);
                else if (!stop)
                {
                    done_[answer.Ind] = 1;
                    int ok = 1;
                    // Repeats GetDone; the buttons are reset only by whichever completion finds
                    // all eight slots idle.
                    for (int i = 0; i < 8; i++) if (done_[i] == 0) ok = 0;
                    if (ok == 1)
                    {
                        mainaf.button1.Enabled = true;
                        mainaf.button1.Text = "Start";
                        mainaf.button1.Image = EMarketingHelper.Properties.Resources.play;
                        mainaf.button2.Enabled = false;
                        mainaf.button2.Text = "Pause";
                        mainaf.button2.Image = EMarketingHelper.Properties.Resources.play_pause;
                        mainaf.paused = false;
                        mainaf.stop = false;
                    }
                }
            }
            catch (Exception ex) { }

        }

        public bool check()
        {
            return stop;
        }

        /// <summary>
        /// Returns the index of the first list row whose second column names the same site, or -1.
        /// When both strings contain a slash, only the text before the first slash is compared, so
        /// example.com/a matches example.com/b; otherwise the strings must be equal.
        /// </summary>
        public int exists(string s)
        {
            int sol = -1;
            for (int i = 0; i < mainaf.objectListView1.Items.Count && sol == -1; i++)
            {
                string wb = mainaf.objectListView1.Items[i].SubItems[1].Text;
                if (wb.IndexOf("/") != -1 && s.IndexOf("/") != -1)
                {
                    if (wb.Substring(0, wb.IndexOf("/")) == s.Substring(0, s.IndexOf("/"))) sol = i;
                }
                else
                {
                    if (wb == s) sol = i;
                }
            }
            return sol;
        }

        /// <summary>
        /// Runs on a worker thread: copies rank and details from an existing row for the same host
        /// or downloads the Alexa siteinfo page, asks GooglePageRank.MyPR for a value, then reads
        /// the head of the home page. A stop seen at any check throws a WebException that the empty
        /// catch absorbs, so the item returns partly filled.
        /// </summary>
        public void startDownload2(object sender, DoWorkEventArgs e)
        {
            WorkerSend original = e.Argument as WorkerSend;
            // Set before any work so that the completion handler still receives the item when a
            // later step throws.
            e.Result = original;
            string adresa = ""; string line; string content;
            string webname = original.GetWeb();
            
           
            
                WebClient wc = new WebClient();           

                System.IO.StreamReader sr = null;
                System.IO.Stream s = null;
                System.IO.StreamReader sr2 = null;
                System.IO.Stream s2 = null;
                try
                {
                    if (check()) { stop = true; throw new WebException(); }
                    int oo = -1;
                    // The list is read on the form's thread, where rows are added.
                    mainaf.Invoke(new MethodInvoker(delegate
                    {
                        oo = exists(webname);//(-1 pentru nu exista)
                        if (oo != -1)
                        {
                            original.AlexaRank = mainaf.objectListView1.Items[oo].SubItems[3].Text;
                            original.AlexaDetails = mainaf.objectListView1.Items[oo].SubItems[4].Text;
                        }
                    }));
                    if (oo == -1)
                    {
                        adresa = "http://www.alexa.com/siteinfo/" + webname.Replace("http://", "").Replace("www.", "");

                        s = wc.OpenRead(adresa);
                        sr = new System.IO.StreamReader(s);
                        content = "";
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (check()) { stop = true; throw new WebException(); }
                            content += line;
                        }
                        s.Close();
                        sr.Close();
                        original.SetLine(content);

                    }
                    // RECUPERARE PR
                     original.SetPr(GooglePageRank.MyPR("http://" + webname));
                    
                    // RECUPERARE META
                    if (check()) { stop = true; throw new WebException(); }
                    System.Net.WebClient wc2 = new System.Net.WebClient();
                    if (check()) { stop = true; throw new WebException(); }
                    s2 = wc2.OpenRead("http://www." + webname);
                    sr2 = new System.IO.StreamReader(s2);
                    content = "";
                    if (check()) { stop = true; throw new WebException(); }
                    // The content is tested before each read, so the line that contains </head> or
                    // <body is kept and reading stops right after it.
                    while ((line = sr2.ReadLine()) != null && !content.Contains("</head>") && !content.Contains("<body"))
                    {
                        if (check()) { stop = true; throw new WebException(); }
                        content += line;

                    }
                    
                    s2.Close();
                    sr2.Close();
                    
                    original.Meta = content;

               

                    // While the form is paused, the worker polls every 300 ms; a stop on the form
                    // marks every slot idle and leaves the loop.
                    while (mainaf.paused && !stop)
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


                }
                catch (Exception ex) { }
                finally 
                {
                    // Closes whatever was opened before a failure and sets the result again, with
                    // its own empty catch.
                    try 
                    {
                        if (s != null)
                        {
                            s.Close();
                        }
                        if (s2 != null)
                        {
                            s2.Close();
                        }
                        if (sr !=null )
                        {
                            sr.Dispose();
                        }
                        if (sr2 !=null )
                        { 
                            sr2.Dispose(); 
                        }
                        if (wc != null)
                        {
                            wc.Dispose();
                        }
                        e.Result = original; 
                    } catch (Exception exc)
                    {
                    }
                 }
            
    }

           
      

        /// <summary>
        /// Builds the results URL with turn as the page offset, then increments turn and joins the
        /// page's lines without breaks into the result; at turn 2 the offsets are start=200, b=201
        /// and stq=100 for the three engines.
        /// </summary>
        public void startDownload1(object sender, DoWorkEventArgs e)
        {
           
            try
            {  
                string url = "";
                string page = "";
                if (search == 0)
                {
                    url = "http://www.google.com/search?num=100&hl=en&q=link%3A" + keyw + "&btnG=Search&start=" + turn*100 + "&meta=lr%3Dlang_" + language;
                }
                else if (search == 1)
                {
                    url = "http://siteexplorer.search.yahoo.com/search?p=" + keyw + "&bwm=i&bwmo=d&bwmf=u&b=" + (turn*100+1) + "&meta=fl%3D1%26vl%3D" + language;
                }
                else if (search == 2)
                {
                    url = "http://www.altavista.com/web/results?itag=ody&q=link%3A" + keyw + "&kgs=1&kls=0&nbq=50&stq=" + (turn*50) + "&vl=lang_" + language;
                }
                turn++;
                WebClient wc = new WebClient();
                
                System.IO.Stream s = wc.OpenRead(url);
                System.IO.StreamReader sr = new System.IO.StreamReader(s);
                page = "";
            
                string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        page += line;
                    }
                 
                // This is the same pause wait as in startDownload2, and it runs before the stream
                // is closed.
                while (mainaf.paused && !stop)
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
                s.Close();
                e.Result = page;
            }
            catch (Exception ex)
            {
                // A failed search page counts as a page without results.
                e.Result = "";
            }
        }
    }
}

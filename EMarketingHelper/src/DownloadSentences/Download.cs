/*
 * Collects sentences for a list of keywords and fills the form's list view with them. The
 * constructor marks the rows as searching and starts a background worker that downloads keyword
 * suggestions for the form's topic. Its completion handler adds a row for each suggestion it
 * parses, copies every row's keyword into _list and starts up to eight sentence workers. Each
 * sentence worker searches the source picked in comboBox1 and adds new sentences through Invoke,
 * then starts again on the next keyword until _list is used up or stop is set. The done_ flags
 * record which worker slots are busy; once all eight are idle, rows still marked as searching are
 * removed and the buttons are reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;

namespace DownloadSentences
{
    /// <summary>
    /// Carries one job to a sentence worker and back: the keyword, its row index in the list view
    /// (no) and the worker slot in done_ (Ind). finishDownload2 reads it from e.Result to reuse the
    /// same slot.
    /// </summary>
    public class WorkerSend
    {
        private int no;
        /// <summary>
        /// Slot index in done_, from 0 to 7; it is set through Ind after construction.
        /// </summary>
        private int ind;
        private string keyword;

        public WorkerSend(string keyword, int no)
        {
            this.keyword = keyword;
            this.no = no;
        }

        /// <summary>
        /// Returns the keyword; startDownload2 uses it as the search text.
        /// </summary>
        public string GetWeb()
        {
            return keyword;
        }

        public int GetNo()
        {
            return no;
        }

        public int Ind
        {
            get { return ind; }
            set { ind = value; }
        }
    }

    /// <summary>
    /// Holds the state shared by all workers of one run: the keyword queue, the index of the next
    /// keyword to hand out and a busy flag for each slot. One instance drives one run, and its
    /// constructor starts that run.
    /// </summary>
    public class Download
    {
        /// <summary>
        /// Suggestion count taken from trackBar2; when it is zero, startDownload1 skips the
        /// download and returns an empty string.
        /// </summary>
        int number;
        EMarketingHelper.uArticleCreator mainaf;
          
        /// <summary>
        /// Turns an HTML fragment into plain text in a fixed order. It flattens whitespace, drops
        /// head, script and style blocks, maps cell, break and block tags to tabs and line breaks,
        /// strips every other tag, decodes a few entities and then squeezes runs of breaks and
        /// tabs.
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
          // Remove repeating speces becuase browsers ignore them
          result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                @"( )+", " ");
          // Remove the header (prepare first by clearing attributes)
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*head([^>])*>", "<head>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // Normalises closing tags written with spaces, such as "< / head >", so that the block
          // pattern below can find them.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*head( )*>)", "</head>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // The greedy .* removes everything from the first <head> to the last </head>. One pass
          // is enough because every line break was already replaced by a space, and . does not
          // match \n without Singleline.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<head>).*(</head>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
  
          // remove all scripts (prepare first by clearing attributes)
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*script([^>])*>", "<script>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // Normalises spaced closing script tags, as is done for head above.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*script( )*>)", "</script>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // Lazy: with several script blocks, the text between them stays.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<script>).*?(</script>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
  
          // remove all styles (prepare first by clearing attributes)
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*style([^>])*>", "<style>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // Normalises spaced closing style tags, as is done for head and script above.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*style( )*>)", "</style>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // Lazy in the same way as the script removal.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<style>).*?(</style>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
  
          // insert tabs in spaces of <td> tags
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*td([^>])*>", "\t",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
  
          // insert line breaks in places of <BR> and <LI> tags
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*br( )*>", "\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // The br and li patterns allow only spaces inside the tag, so "<br/>" or "<li class=x>"
          // produce no break here and are later dropped with the other tags.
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
          // Example: "<p class=x>Hi</p>" becomes "\r\rHi</p>" here. "</p>" does not match, because
          // "/" follows "<", and the catch-all below removes it.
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


          // Named entities are replaced only after all tags are removed, so a decoded &lt; is not
          // taken as a tag.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"&bull;", " * ",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // &lsaquo; and &rsaquo; become plain < and >, so they too must run after tag removal,
          // like &lt; below.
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
          // If &lt; and &gt; were decoded earlier, the text they produce would be removed by the
          // catch-all tag pattern above.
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
          // Remove all others.
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"&(.{2,6});", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

          // make line breaking consistent

          result = result.Replace("\n", "\r");

          // Remove extra line breaks and tabs:
          // replace over 2 breaks with 2 and over 4 tabs with 4. 
          // Prepare first to remove any whitespaces inbetween
          // the escaped characters and remove redundant tabs inbetween linebreaks
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(\r)( )+(\r)", "\r\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(\t)( )+(\t)", "\t\t",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(\t)( )+(\r)", "\t\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(\r)( )+(\t)", "\r\t",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // Removes a run of tabs between two breaks: "\r\t\t\r" becomes "\r\r".
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(\r)(\t)+(\r)", "\r\r",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // Shrinks any run of tabs right after a break to one tab: "\r\t\t\t" becomes "\r\t".
          result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(\r)(\t)+", "\r\t",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
 
          // Remove redundant tags
          string breaks = "\r\r\r";
          string tabs = "\t\t\t\t\t";
          // The loop runs once for each character of the current result. Each pass replaces runs
          // of the current pattern lengths, then makes both patterns one character longer, so
          // later passes target longer runs.
          for (int index=0;index<result.Length;index++)
          {
            result = result.Replace(breaks, "\r\r");
            result = result.Replace(tabs, "\t\t\t\t");
            breaks = breaks + "\r";
            tabs = tabs + "\t";

          }
  
          // Returns the cleaned text; the catch below gives an empty string on any exception.
          return result;
        }
        catch
        {
          // Any exception gives an empty string. Both search paths in startDownload2 reject it:
          // one through the 50-character minimum, the other because "" does not end with a full
          // stop.
          return "";
        }

        }

        /// <summary>
        /// Keywords in list-view row order, filled in finishDownload1. current indexes the next
        /// keyword to hand to a worker, and total is their count.
        /// </summary>
        List<string> _list = new List<string>();
        int current = 0;
        int total = 0;
        /// <summary>
        /// Row count at construction; used only to mark the rows that already exist as searching.
        /// </summary>
        int def = 0;
          
        /// <summary>
        /// Busy flag for each worker slot: 0 while a worker runs in that slot, 1 when it is idle.
        /// Slot 0 also stands for the suggestion download. Only indexes 0 to 7 are ever read or
        /// written.
        /// </summary>
        int[] done_ = { 1, 1, 1, 1,1,1,1,1,1,1 };
        string keyw = "";
        /// <summary>
        /// Returns 1 when slots 0 to 7 are all idle, else 0.
        /// </summary>
        public int GetDone()
        {
            int gd = 1;
            for (int i = 0; i < 8; ++i)
            {
                if (done_[i] == 0) gd = 0;
            }
            return gd;
        }
        /// <summary>
        /// Reads the settings from the form, marks every current row as searching and starts the
        /// run at once. The form's track bars and text box must therefore hold their values before
        /// the object is built.
        /// </summary>
        public Download(EMarketingHelper.uArticleCreator mainaf)
        {
            _list.Clear();
            for (int i = 0; i < 8; ++i)
            {
                done_[i] = 1;
            }

            this.mainaf = mainaf;
            // trackBar2 gives how many suggestions to request; textBox2 holds the topic.
            number = mainaf.trackBar2.Value;
            keyw = mainaf.textBox2.Text;
            def = mainaf.objectListView1.Items.Count;
            for (int i = 0; i < def; ++i)
            {

                // finishDownload2 removes rows that still carry this exact text at the end of the
                // run, so this string must match the one compared there.
                mainaf.objectListView1.Items[i].SubItems[0].Text = "Searching for sentences ...";

            }

            Download1();

        }
        /// <summary>
        /// Starts the suggestion download on a background worker; finishDownload1 continues the run
        /// with the text it returns.
        /// </summary>
        public void Download1()
        {
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += new DoWorkEventHandler(startDownload1);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload1);

            worker.RunWorkerAsync();
            // Marks slot 0 as busy for the suggestion step; finishDownload1 sets it back to 1.
            done_[0] = 0;

        }


        /// <summary>
        /// Hands the keyword at current to a new worker in slot i and advances current. Callers
        /// must check current &lt; total first, or _list[current] throws.
        /// </summary>
        public void Download2(int i)
        {

            // current also serves as the keyword's row index, because _list was filled from rows 0
            // to total-1 in order. startDownload2 reads that row's keyword column when it adds
            // sentences.
            WorkerSend send = new WorkerSend(_list[current], current);
            send.Ind = i;
            done_[send.Ind] = 0;
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += new DoWorkEventHandler(startDownload2);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload2);

            worker.RunWorkerAsync(send);
            ++current;
 
        }
        /// <summary>
        /// Parses the suggestion response and adds rows for it. It then either starts up to eight
        /// sentence workers or, when stop is set or no rows exist, restores the buttons. Any
        /// exception ends this step without a message.
        /// </summary>
        public void finishDownload1(object sender, RunWorkerCompletedEventArgs e)
        {
            
            try
            {
               
                string result = e.Result as string;

                // Keeps only the text between the first "[" and the first "]" that follows, or the
                // end when there is none, i.e. the suggestion array.
                if(result.Contains("["))
                {
                    // Example: 'x[{"a":"b","kw":"shoes"}]y' becomes '{"a":"b","kw":"shoes"}]y'
                    // here, and the Remove below cuts it to '{"a":"b","kw":"shoes"}'.
                    result = result.Substring(result.IndexOf("[") + 1, result.Length - result.IndexOf("[") - 1);
                if (result.IndexOf("]") != -1)
                    result = result.Remove(result.IndexOf("]"), result.Length - result.IndexOf("]"));

                // The lookbehind on "{" makes each match the text after an opening brace up to the
                // next "}", that is, the body of one object.
                Regex reg = new Regex(@"(?<=\{)[^}]*");
                // Captures "key":value pairs; m2[1] is the second pair of each object, whose value
                // is used as the keyword. An object with fewer pairs is skipped.
                Regex reg2 = new Regex("\"([^\"]*)\":(?:\")?([^,\"]*)");

                MatchCollection m = reg.Matches(result);

                
                

                foreach (Match m1 in m)
                {
                    // Example: for '"a":"b","kw":"shoes"', the first match has key a and value b,
                    // and the second has key kw and value shoes, so "shoes" is added.
                    MatchCollection m2 = reg2.Matches(m1.Groups[0].Value);
                    if (m2.Count >= 2)
                        mainaf.addInList("Searching for sentences ...", m2[1].Groups[2].Value, "");
                }
                }
                // This is reached whether or not the response contained "[", so rows already in
                // the view are searched as well.
                if (mainaf.objectListView1.Items.Count != 0)
                {
                    total = mainaf.objectListView1.Items.Count;
                    mainaf.ProgressMax(total);
                    mainaf.SetProgressPercent(1);
                    for (int j = 0; j < total; ++j)
                    {
                        mainaf.objectListView1.Items[j].SubItems[0].Text = "Searching for sentences ...";
                        // SubItems[1] is the keyword column, which holds the text each worker
                        // searches for.
                        _list.Add(mainaf.objectListView1.Items[j].SubItems[1].Text);
                    }
                    if (!mainaf.stop)
                    {
                        done_[0] = 1;
                        mainaf.ResetProgressPercent();
                        current = 0;
                        // Starts at most eight workers, one for each slot. finishDownload2 then
                        // restarts each of them on the next keyword until current reaches total.
                        for (int i = 0; i < 8 && i < total; ++i)
                        {
                            Download2(i);
                        }
                    }
                    else
                    {
                        // Stopped before the sentence search: nothing is started, slot 0 is freed
                        // and the buttons go back to their idle state.
                        done_[0] = 1;
                        mainaf.button1.Enabled = true;
                        mainaf.button1.Text = "Clear";
                        mainaf.button1.Image = global::EMarketingHelper.Properties.Resources.refresh;
                        mainaf.button2.Enabled = false;
                      

                        mainaf.button2.Text = "Pause";
                        mainaf.button2.Image = global::EMarketingHelper.Properties.Resources.play_pause;
                        

                        mainaf.paused = false;
                        mainaf.stop = false;
                    }
            }
            else if (mainaf.objectListView1.Items.Count == 0)
            {
                // Reached only when the list is still empty, e.g. the response had no "[".
                MessageBox.Show(mainaf, "No results were returned for the selected Topic. Please try to make a search for a different Topic", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mainaf.ResetProgressPercent();
                done_[0] = 1;
                mainaf.button1.Enabled = true;
                mainaf.button1.Text = "Clear";
                mainaf.button1.Image = global::EMarketingHelper.Properties.Resources.refresh;
                mainaf.button2.Enabled = false;
                

                mainaf.button2.Text = "Pause";
                mainaf.button2.Image = global::EMarketingHelper.Properties.Resources.play_pause;
                

                mainaf.paused = false;
                mainaf.stop = false;
            }
            }
            catch (Exception ex)
            {
            
            }
        }

        /// <summary>
        /// Runs as each sentence worker ends. While keywords remain and stop is clear, it reuses
        /// the worker's slot for the next keyword. Otherwise it frees the slot, and once all eight
        /// slots are idle it deletes rows still showing the searching text and resets the buttons.
        /// </summary>
        public void finishDownload2(object sender, RunWorkerCompletedEventArgs e)
        {

            try
            {
                WorkerSend send = e.Result as WorkerSend;
                mainaf.SetProgressPercent(1);
                // current is only advanced by Download2, so this test stops handing out keywords
                // once every keyword in _list has been given to a worker.
                if (current < total && !mainaf.stop)
                    Download2(send.Ind);
                else
                {

                    done_[send.Ind] = 1;
                    int done = 1;
                    // This is the same test as GetDone. Slots that were never started keep the 1
                    // set in the constructor, so a run with fewer than eight keywords still ends.
                    for (int i = 0; i < 8; i++)
                        if (done_[i] == 0) done = 0;
                    if (done == 1)
                    {
                        // Iterates over a copy so that removing items from the view does not
                        // disturb the enumeration.
                        foreach (ListViewItem v in new System.Collections.ArrayList(mainaf.objectListView1.Items))
                        {
                            if (v.SubItems[0].Text == "Searching for sentences ...")
                                mainaf.objectListView1.Items.Remove(v);

                        }
                        mainaf.button1.Enabled = true;
                        mainaf.button1.Text = "Clear";
                        mainaf.button1.Image = global::EMarketingHelper.Properties.Resources.refresh;
                        mainaf.button2.Enabled = false;
                        

                        mainaf.button2.Text = "Pause";
                        mainaf.button2.Image = global::EMarketingHelper.Properties.Resources.play_pause;
                       

                        mainaf.paused = false;
                        mainaf.stop = false;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        
        /// <summary>
        /// Worker body: searches for the keyword in the source picked by comboBox1 until
        /// trackBar1.Value new sentences have been added for it or the page limit is reached.
        /// Setting stop throws an exception that the empty catch swallows.
        /// </summary>
        public void startDownload2(object sender, DoWorkEventArgs e)
        {
            WebClient myWebClient = new WebClient();

            StreamReader sr = null;
            Stream data = null;

            WorkerSend send = e.Argument as WorkerSend;

            try
            {

                string url = "", query;
                string web = send.GetWeb();

                int k = 1; // -- depth of search in google
                int no = 0; // -- existing sentences no.

                if (mainaf.comboBox1.SelectedIndex <= 1) // if it's the Custom-Search collection (News and Small business are the only two)
                {
                    while (no < mainaf.trackBar1.Value && k <= 3) // if we didn't yet download enough sentences && there are not more than three iterations (each returns 10 sentences)
                    {
                        if (mainaf.stop) 
                            throw new Exception();
                        if (mainaf.comboBox1.SelectedIndex == 1)
                            // the url of the request (small business)
                            url = "http://www.sentence-feed.example/scripts/all_results.php?keyword=" + Uri.EscapeDataString(web) + "&limit=" + (mainaf.trackBar1.Value + 5) + "&no=" + k.ToString();
                        else if (mainaf.comboBox1.SelectedIndex == 0)
                            // the url of the request (news)
                            url = "http://www.sentence-feed.example/scripts/precise.php?keyword=" + Uri.EscapeDataString(web) + "&limit=" + (mainaf.trackBar1.Value + 5) + "&no=" + k.ToString();

                        k++; // increment the depth
                        data = myWebClient.OpenRead(url); // open the url
                        sr = new StreamReader(data); // write the result into the StreamReader
                        // Lines are joined without separators, so markers split across lines still
                        // match.
                        query = "";

                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (mainaf.stop) 
                                throw new Exception();
                            query += line;
                        }

                        // Each record sits between __==__ markers. Inside it, __=__ pairs enclose
                        // the sentence first and its page URL second, and the lazy .*? keeps
                        // neighbouring records apart.
                        Regex myReg11 = new Regex("(?:__==__)(.*?)(?:__==__)");
                        MatchCollection m11 = myReg11.Matches(query);

                        foreach (Match m1 in m11)
                        {
                            if (mainaf.stop) 
                                throw new Exception();
                            // match the content and url in separate 
                            Regex myReg = new Regex("(?:__=__)(.*?)(?:__=__)");
                            MatchCollection m = myReg.Matches(m1.Groups[1].Value);
                            if (m.Count != 0) // if there's something
                            {
                                // The check and the add run together on the form's thread, so two
                                // workers cannot both add the same sentence.
                                mainaf.Invoke(new MethodInvoker(delegate
                                {
                                    int ok = 1; // assume we didn't find it in the already added ones ...
                                    for (int i = 0; i < mainaf.objectListView1.Items.Count && ok == 1; i++)
                                    {
                                        // ... and then verify it
                                        if (mainaf.objectListView1.Items[i].SubItems[0].Text == m[0].Groups[1].Value)
                                        {
                                            ok = 0;
                                        }
                                    }
                                    if (ok == 1 && no < mainaf.trackBar1.Value) // if it's a new sentence && if we need more
                                    {
                                        no++; // there's one more
                                        // and we add it to the list, nbw with the url to the corresponding page
                                        mainaf.addInList(m[0].Groups[1].Value, mainaf.objectListView1.Items[send.GetNo()].SubItems[1].Text, m[1].Groups[1].Value);
                                    }
                                }));
                            }
                        }
                        // Each page's stream is closed before the next request; finally closes the
                        // last ones again.
                        data.Close();
                        sr.Close();
                    }
   
             }
                else if(mainaf.comboBox1.SelectedIndex == 2)
                {
                    // ch marks the current source (1 web, 4 news, 6 blogs), and it
                    // sets the cut-off check below.
                    int go=1,ch=1;
                    // k counts pages across the sources, eight results each: pages 1 to 4 are web,
                    // 5 and 6 are news, and 7 to 12 are blogs, each source starting at offset 0.
                    while (no < mainaf.trackBar1.Value  && k <= 12 && go==1)
                    {
                        if (mainaf.stop)
                            throw new Exception();

                        Gapi.Search.SearchResults s;
                        
                        //google.com -- keywords included
                        if (k <= 4)
                        {
                            s= Gapi.Search.Searcher.Search(Gapi.Search.SearchType.Web, "\"" + web + "\"", (k-1) * 8);
                        }
                        //news.google.com -- keywords included -- 24 hours
                        else if (k <= 6)
                        {
                            if (ch == 1) ch = 4;//change the first 4 searches in google to 24 hours news
                            s = Gapi.Search.Searcher.Search(Gapi.Search.SearchType.News, "\"" + web + "\"", (k-5) * 8);
                        }
                        //blogs.google.com/blogsearch -- keywords included
                        else
                        {
                            if (ch == 4) ch = 6;//change the first 4 searches in google to 24 hours news and the 5-6 to blog news
                            s = Gapi.Search.Searcher.Search(Gapi.Search.SearchType.Blogs, "\"" + web + "\"", (k-7) * 8);
                        }
                        k++;
                        
                        // For web (ch 1), (k - ch) * 8 is how many results have been requested so
                        // far. Example: k goes from 1 to 2, so (2-1)*8 = 8; with an
                        // EstimatedResultCount of 5, k jumps to 5 and the next pass queries news.
                        if ((k - ch) * 8 > s.EstimatedResultCount)//if the results are less that the depth of search then run away =)
                        {
                            if (ch == 1) k = 5; 
                            else 
                                if (ch == 4) k = 7; 
                                else go = 0;    
                        }
                        // The current page's results are still used after the cut-off above.
                        foreach (Gapi.Search.SearchResult o in s.Items)
                        {
                            if (mainaf.stop) 
                                throw new Exception();
                            int ok = 1;

                            string content = o.Content;
                            // extract only full sentences in the content
                            if (o.Content.Contains("..."))
                            {
                                int ss=0; 
                                // Walks back from just before the first "..." to the nearest full
                                // stop and keeps the text up to it. Example: "Red shoes sell. New
                                // ..." becomes "Red shoes sell."; if no full stop is found before
                                // index 1, content stays whole.
                                for (int i = o.Content.IndexOf("...")-1; i > 0 && ss==0; i--)
                                {
                                    if (content[i] == '.')
                                    {
                                        ss=1;
                                        content = o.Content.Substring(0, i + 1);
                                    }
                                }
                            }
                            content = StripHTML(content);
                             
                            mainaf.Invoke(new MethodInvoker(delegate
                            {
                                for (int i = 0; i < mainaf.objectListView1.Items.Count && ok == 1; i++)
                                    if (content != null && mainaf.objectListView1.Items[i].SubItems[0].Text == content )
                                    {
                                        ok = 0;
                                    }

                                // The 50-character minimum rejects short snippets, including the
                                // empty string StripHTML returns on failure.
                                if (ok == 1 && no < mainaf.trackBar1.Value && content.Length>=50)
                                {
                                    no++;
                                    // The new row carries this worker's keyword, read from column
                                    // 1 of its source row, and the URL of the result.
                                    mainaf.addInList(content, mainaf.objectListView1.Items[send.GetNo()].SubItems[1].Text, o.Url);
                                }
                            }));
                        }
               }
                }
                else if (mainaf.comboBox1.SelectedIndex == 3)
                {
                    int go = 1;
                    // Requests pages of ten from offset (k-1)*10, with at most eight pages (k from
                    // 1 to 8).
                    while (no < mainaf.trackBar1.Value && k <= 8 && go == 1)
                    {
                        if (mainaf.stop)
                            throw new Exception();
                        
                        EMarketingHelper.net.live.search.api.LiveSearchService ls = new  EMarketingHelper.net.live.search.api.LiveSearchService();

                        EMarketingHelper.net.live.search.api.SearchRequest searchRequest = BuildRequest("\""+web+"\"",(uint)((k-1)*10));

                        EMarketingHelper.net.live.search.api.SearchResponse searchResponse = ls.Search(searchRequest);

                        k++;
                        // Example: after the first page k is 2, so (2-1)*10 = 10 results have been
                        // requested. A Total of 7 ends the loop once this page's results are
                        // added.
                        if ((k - 1)*10 > searchResponse.Web.Total)
                        {
                            go = 0;
                        }

                        
                        foreach (EMarketingHelper.net.live.search.api.WebResult webPage in searchResponse.Web.Results)
                        {
                            if (mainaf.stop) 
                                throw new Exception();
                            int ok = 1;

                            string content = StripHTML(webPage.Description);
                            // Keeps only whole sentences: no "..." and ending with a full stop, so
                            // an empty description is skipped.
                            if (content.Contains("...") || !content.EndsWith("."))
                            {
                                ok = 0;
                            }
                            mainaf.Invoke(new MethodInvoker(delegate
                            {
                                for (int i = 0; i < mainaf.objectListView1.Items.Count && ok == 1; i++)
                                    if (mainaf.objectListView1.Items[i].SubItems[0].Text == content )
                                    {
                                        ok = 0;
                                    }

                                if (ok == 1 && no < mainaf.trackBar1.Value)
                                {
                                    no++;
                                    mainaf.addInList(content, mainaf.objectListView1.Items[send.GetNo()].SubItems[1].Text, webPage.Url);
                                }
                            }));
                        }
            }
                }
            }

            catch (Exception ex)
            {
            }
            finally
            {
                // Set in finally so finishDownload2 gets the slot even after stop or a failure.
                // Without it, send.Ind would throw there and the slot would not be freed or
                // reused.
                e.Result = send;
                if (myWebClient != null)
                    myWebClient.Dispose();
                if (data != null)
                    data.Close();
                if (sr != null)
                    sr.Close();
            }
        }
        /// <summary>
        /// Worker body for the suggestion step. When number is nonzero, it downloads the suggestion
        /// list for keyw and joins its lines. After reading, it waits while paused is set and
        /// leaves the wait when stop is set. If something fails, the result is whatever text was
        /// read so far, which is empty if nothing was read.
        /// </summary>
        public void startDownload1(object sender, DoWorkEventArgs e)
        {
            string url = "", query = "";

            try
            {
            if (number != 0)
            {
                // url to Adwords keyword suggestsions
                url = "http://google.com/sktool/api/suggestions?start=0&source=combined&sort=traffic&desc=true&num=" + number.ToString() + "&q=" + Uri.EscapeDataString(keyw);
                WebClient myWebClient = new WebClient();
                // download the url
                Stream data = myWebClient.OpenRead(url);
                if (data != null)
                {
                    StreamReader sr = new StreamReader(data);
                    query = "";
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        query += line;
                    }

                    // if the download process is puzzled (by the pause button) let it wait ... 
                    while (mainaf.paused == true)
                    {
                        System.Threading.Thread.Sleep(300);
                        if (mainaf.stop == true)
                        {
                            // When stop is set during a pause, every slot is marked idle.
                            for (int i = 0; i < 8; ++i)
                            {
                                done_[i] = 1;
                            }
                            break;
                        }
                    }

                    data.Close();
                }
            }

        }
        catch (Exception ex)
        {
        }
        finally
        {
            // Always set, so finishDownload1 receives a string. With number zero it is empty, and
            // finishDownload1 then shows its warning if no rows exist.
            e.Result = query;
        }
        }
         
        /// <summary>
        /// Builds a web-only request for ten results starting at offset off, with fixed version,
        /// market and adult option. startDownload2 passes (k-1)*10 as off.
        /// </summary>
        private EMarketingHelper.net.live.search.api.SearchRequest BuildRequest(string query,uint off)  
        {  
        EMarketingHelper.net.live.search.api.SearchRequest request = new EMarketingHelper.net.live.search.api.SearchRequest();  
        request.AppId = "YOUR_SEARCH_APP_ID";  
        request.Query = query;  
        request.Sources = new EMarketingHelper.net.live.search.api.SourceType[]{EMarketingHelper.net.live.search.api.SourceType.Web};             request.Version = "2.0";             request.Market = "en-us";             
        request.Adult = EMarketingHelper.net.live.search.api.AdultOption.Off;  
        request.Web = new EMarketingHelper.net.live.search.api.WebRequest();
        request.Web.Count = 10;  
        request.Web.CountSpecified = true;

        request.Web.Offset = off;  
        request.Web.OffsetSpecified = true;  

        return request;  
        }
    

         
    }
}

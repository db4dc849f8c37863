/*
 * Looks up keyword suggestions for a seed keyword, then asks several search engines how many pages
 * match each suggestion and fills the form's list with the counts. The constructor resets state
 * and calls Download1, whose background worker fetches the suggestion text. finishDownload1 parses
 * that text into rows in _items and starts up to eight Download2 workers, one per slot of done_.
 * Each finishDownload2 stores a row's counts, shows the row and reuses its slot for the next
 * keyword until current reaches total. The last worker to free its slot puts the form's buttons
 * back to their idle state.
 */
using System;
using System.Collections.Generic;
using EMarketingHelper;
using System.Net;
using System.IO;
using EMarketingHelper.net.live.search.api;
using Gapi.Search;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DownloadKeywords
{
    //----------------------------------------------------------
    // Download Keywords
    //----------------------------------------------------------
    public class Download
    {
        /// <summary>
        /// Sent as the application id of every Live search request built by BuildRequest.
        /// </summary>
        private const string AppId = "YOUR_LIVE_SEARCH_APP_ID";
        private string keyw;
        /// <summary>
        /// The form whose list view, buttons, progress bar and paused/stop flags this class drives;
        /// keyw is the seed keyword placed, escaped, in the suggestion URL.
        /// </summary>
        private uKeywords mainaf;
        /// <summary>
        /// Returns 1 only when slots 0 to 7 of done_ are all 1 (idle) and 0 if any is busy; slots 8
        /// and 9 are never checked.
        /// </summary>
        public int GetDone()
        {
            int dd = 1;
            for (int ii = 0; ii < 8; ii++)
            {
                if (done_[ii] == 0) dd = 0;
            }
            return dd;
        }
        /// <summary>
        /// Rows built by finishDownload1; finishDownload2 finds a row by the value GetNo returns on
        /// its WorkerSend.
        /// </summary>
        private List<keywordso> _items = new List<keywordso>();
        /// <summary>
        /// current is the index of the next row to hand to a worker, total the row count, and
        /// number the result count asked of the suggestion service.
        /// </summary>
        private int current = 0;
        private int total = 0;
        private int number = 0;
        /// <summary>
        /// Workers test it while reading pages and throw to their catch when it is set;
        /// finishDownload2 then drops the result and starts no new worker.
        /// </summary>
        public bool stop = false;
        /// <summary>
        /// Per-slot busy flags: 0 means a worker holds the slot, 1 that it is free. Slot 0 also
        /// covers the suggestion download.
        /// </summary>
        private int[] done_ = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="mainaf"></param>
        public Download(String keyword, uKeywords mainaf)
        {
            for (int ii = 0; ii < 8; ii++)
            {
                done_[ii] = 1;
            }
            current = 0;
            total = 0;
            _items.Clear();
            number = mainaf.upDownResults();
            this.keyw = keyword;
            this.mainaf = mainaf;
            mainaf.objectListView1.ClearObjects();
            // The constructor starts the whole run itself, so building a Download is enough to
            // begin.
            Download1();
        }

        /// <summary>
        /// Execute thread Download1
        /// </summary>
        public void Download1()
        {
            // Create the BackgroundWorker
            BackgroundWorker downloader = new BackgroundWorker();
            downloader.DoWork += new DoWorkEventHandler(startDownload1);
            downloader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload1);
            downloader.RunWorkerAsync();
            // Slot 0 stays busy until finishDownload1 frees it.
            done_[0] = 0;
            // startDownload1 raises this to 50 once its worker runs.
            mainaf.SetProgressPercent(5);
        }

        /// <summary>
        /// Execute thread Download2
        /// </summary>
        /// <param name="i"></param>
        public void Download2(int i)
        {
            // Create the BackgroundWorker
            WorkerSend sendIt = new WorkerSend(_items[current].Keyword, current);
            sendIt.Ind = i;
            // The slot number travels with the WorkerSend, so finishDownload2 can reuse or free
            // the same slot.
            done_[sendIt.Ind] = 0;
            BackgroundWorker downloader = new BackgroundWorker();
            downloader.DoWork += new DoWorkEventHandler(startDownload2);
            downloader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload2);
            downloader.RunWorkerAsync(sendIt);
            // Advancing here makes the next call take the next row.
            current++;
        }

        /// <summary>
        /// Builds the keyword rows from the downloaded suggestions and starts the lookups.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void finishDownload1(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                string connect = e.Result as String;
                // Without a '[' nothing usable came back; startDownload1 leaves an empty string when
                // the request fails.
                if (connect.Contains("["))
                {
                    // Keeps the text between the first '[' and the first ']' after it, or the end
                    // when there is none. Each {...} object is then split into "name":value pairs,
                    // so {"a":"x","b":12} gives (a, x) and (b, 12).
                    connect = connect.Substring(connect.IndexOf("[") + 1, connect.Length - connect.IndexOf("[") - 1);
                    if (connect.IndexOf("]") != -1)
                        connect = connect.Remove(connect.IndexOf("]"), connect.Length - connect.IndexOf("]"));

                    // Each match is the text after a '{' up to the first '}' that follows it.
                    Regex reg = new Regex(@"(?<=\{)[^}]*");
                    // Group 1 is the name and group 2 the value, cut at the next comma or quote,
                    // so a value of "1,200" with no quotes gives 1.
                    Regex reg2 = new Regex("\"([^\"]*)\":(?:\")?([^,\"]*)");

                    MatchCollection mcs = reg.Matches(connect);
                    MatchCollection mce;

                    foreach (Match strs in mcs)
                    {
                        mce = reg2.Matches(strs.Groups[0].Value);
                        // Pairs are taken by position, not by name: pair 1, pair 3 and pair 0.
                        // An object with fewer than four pairs is skipped. The first argument is
                        // the 1-based row number.
                        if (mce.Count >= 4)
                            _items.Add(mainaf.addInList((_items.Count + 1).ToString(), mce[1].Groups[2].Value, mce[3].Groups[2].Value, mce[0].Groups[2].Value, "", "", "", ""));
                    }

                    total = _items.Count;
                    //Start geting informations for each keyword
                    if ((stop == false) && (total != 0))
                    {
                        // Frees slot 0 so Download2(0) can use it.
                        done_[0] = 1;
                        //Progress Bar
                        mainaf.SetMaxProgress(total);
                        current = 0;
                        //Create 8 threads
                        for (int ii = 0; ii < 8 && ii < total; ii++)
                        {
                            Download2(ii);
                        }
                    }
                    else
                    {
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
                else
                {
                    MessageBox.Show("No results were returned for the selected Niche. Please try to make a research on a different Niche");
                    mainaf.ResetProgressPercent();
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
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This function seems to populate the Results grid using the downloaded data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void finishDownload2(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // While stopped the result is dropped, so its row never reaches the list.
                if (stop == false)
                {
                    WorkerSend sendt = e.Result as WorkerSend;
                    mainaf.IncrementProgress();
                    _items[sendt.GetNo()].GoogleR = sendt.goo;
                    _items[sendt.GetNo()].YahooR = sendt.yah;
                    _items[sendt.GetNo()].MsnR = sendt.msn;
                    _items[sendt.GetNo()].AltavistaR = sendt.alt;
                    // Rows appear in the order the workers finish, not in row-number order.
                    mainaf.objectListView1.AddObject(_items[sendt.GetNo()]);

                    // The finished slot takes the next row, which keeps at most eight workers
                    // running.
                    if (current < total && stop == false)
                        Download2(sendt.Ind);
                    else
                    {
                        // With 10 rows, slots 0 to 7 start rows 0 to 7; the first two to finish
                        // take rows 8 and 9, the others find current equal to total and free their
                        // slots here.
                        done_[sendt.Ind] = 1;
                        int ff = 1;
                        for (int ii = 0; ii < 8; ii++)
                            if (done_[ii] == 0) ff = 0;
                        // Only the worker that finds all eight slots free resets the buttons.
                        if (ff == 1)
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
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Execute this code when Download2 method is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void startDownload2(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; every count found is written into this WorkerSend.
            WorkerSend args = e.Argument as WorkerSend;
            string webAdress = "";
            //Google
            try
            {
                // The keyword is quoted for a phrase search; an estimate of 12345 becomes 37035
                // and then "37,035".
                SearchResults results = Searcher.Search(SearchType.Web, "\"" + args.GetWeb() + "\"");
                args.goo = addcomma((results.EstimatedResultCount * 3L).ToString());
            }
            catch (Exception)
            {
                // A failed search leaves goo at N/A; the other engines are still asked.
            }
            // One WebClient serves the Yahoo and AltaVista pages.
            WebClient wb = new WebClient();
            StreamReader su = null;
            Stream datars = null;
            try
            {
                string readyString = "";
                string readys;
                //Yahoo
                webAdress = "http://search.yahoo.com/search?n=10&ei=UTF-8&va_vt=any&vo_vt=any&ve_vt=any&vp_vt=any&vd=all&vst=0&vf=all&vm=p&fl=0&fr=yfp-t-501&p=\"" + args.GetWeb() + "\"";
                datars = wb.OpenRead(webAdress);
                su = new StreamReader(datars);
                readyString = "";
                // Stops reading once the text gathered so far holds the marker, so the rest of the
                // page is not read; a stop throws to the catch and skips every later engine.
                while ((readys = su.ReadLine()) != null && readyString.Contains("infotext") == false)
                {
                    if (stop == true)
                    {
                        throw new Exception();
                    }
                    readyString += readys;
                }
                datars.Close();
                su.Close();

                // Takes the text after infotext"> up to the next '<', then the part between "of "
                // and " for", so "1 - 10 of 2,340 for x" gives "2,340", kept as the page shows it.
                string regex = "(?:infotext" + "\"" + ">)(.*?)(?:<)";
                Regex a = new Regex(regex);
                MatchCollection mc = a.Matches(readyString);
                if (mc.Count != 0 && mc[0].Groups[1].Value != "")
                {
                    regex = "(?:of )(.*?)(?: for)";
                    a = new Regex(regex);
                    mc = a.Matches(mc[0].Groups[1].Value);
                    if (mc.Count != 0 && mc[0].Groups[1].Value != "")
                    {
                        args.yah = mc[0].Groups[1].Value;
                    }
                }
                //Altavista
                webAdress = "http://www.altavista.com/web/results?itag=ody&kgs=1&kls=0&nbq=1&q=\"" + args.GetWeb() + "\"";
                datars = wb.OpenRead(webAdress);
                su = new StreamReader(datars);
                readyString = "";
                // Reads until the gathered text holds the end of the AltaVista count, e.g.
                // "AltaVista found 1,234 results</A>" gives "1,234".
                while ((readys = su.ReadLine()) != null && readyString.Contains(" results</A></B>") == false)
                {
                    if (stop == true)
                    {
                        throw new Exception();
                    }
                    readyString += readys;
                }
                datars.Close();
                su.Close();
                // 16 is the length of "AltaVista found ". If the results marker is missing,
                // Substring throws and control goes to the catch, so msn is not fetched.
                args.alt = readyString.Substring(readyString.IndexOf("AltaVista found ") + 16, readyString.IndexOf(" results</A>") - readyString.IndexOf("AltaVista found ") - 16);
                //Msn
                EMarketingHelper.net.live.search.api.LiveSearchService _service = new EMarketingHelper.net.live.search.api.LiveSearchService();
                if (stop == true)
                {
                    throw new Exception();
                }
                // Live is asked last, so a failure on Yahoo or AltaVista leaves msn unset too.
                SearchRequest request = BuildRequest("\"" + args.GetWeb() + "\"");
                SearchResponse response = _service.Search(request);
                // A total of 5000 is halved to 2500 and shown as "2,500".
                args.msn = addcomma((response.Web.Total / 2).ToString());
                // A paused worker waits here, polling every 300 ms, holding its result; a stop
                // marks every slot free and lets the worker finish.
                while (mainaf.paused)
                {
                    System.Threading.Thread.Sleep(300);
                    if (mainaf.stop == true)
                    {
                        for (int ii = 0; ii < 8; ii++)
                        {
                            done_[ii] = 1;
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The result is set even after a failure or stop, so finishDownload2 always gets
                // the WorkerSend.
                e.Result = args;
                if (datars != null) datars.Close();
                if (su != null) su.Dispose();
            }
        }

        /// <summary>
        /// Execute this code when Download1 method is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void startDownload1(object sender, DoWorkEventArgs e)
        {
            string connect = "";
            try
            {
                string webAddress = "";
                mainaf.SetProgressPercent(50);
                // Asks for number suggestions for the escaped keyword, sorted by traffic.
                webAddress = "http://google.com/sktool/api/suggestions?start=0&source=combined&sort=traffic&desc=true&num=" + number.ToString() + "&q=" + Uri.EscapeDataString(keyw);
                WebClient wb = new WebClient();
                Stream datars = wb.OpenRead(webAddress);
                if (datars != null)
                {
                    StreamReader su = new StreamReader(datars);
                    connect = "";
                    string readys;
                    // Lines are joined without line breaks; a stop throws, and whatever was read
                    // is still passed on by the finally.
                    while ((readys = su.ReadLine()) != null)
                    {
                        if (stop == true)
                        {
                            throw new Exception();
                        }
                        connect += readys;
                    }
                    // Holds the finished text while paused, polling every 300 ms, until unpaused
                    // or stopped.
                    while (mainaf.paused)
                    {
                        System.Threading.Thread.Sleep(300);
                        if (mainaf.stop == true)
                        {
                            for (int ii = 0; ii < 8; ii++)
                            {
                                done_[ii] = 1;
                            }
                            break;
                        }
                    }
                    datars.Close();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // An empty string here, after a failed request, leads finishDownload1 to its
                // no-results message.
                e.Result = connect;
            }
        }

        /// <summary>
        /// This method seems to create and populate the search request object which is used to make calls to the Microsoft Live API.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        private SearchRequest BuildRequest(string query)
        {
            // Asks only the Web source for one result at offset 0; the caller reads only
            // Web.Total. The Specified flags must be true for Count and Offset to be sent.
            EMarketingHelper.net.live.search.api.SearchRequest request = new EMarketingHelper.net.live.search.api.SearchRequest();
            request.AppId = AppId;
            request.Query = query;
            request.Sources = new EMarketingHelper.net.live.search.api.SourceType[] { EMarketingHelper.net.live.search.api.SourceType.Web };
            request.Version = "2.0";
            request.Market = "en-us";
            request.Adult = EMarketingHelper.net.live.search.api.AdultOption.Off;
            request.Web = new EMarketingHelper.net.live.search.api.WebRequest();
            request.Web.Count = 1;
            request.Web.CountSpecified = true;
            request.Web.Offset = 0;
            request.Web.OffsetSpecified = true;
            return request;
        }

        /// <summary>
        /// Walks back from the end, inserting a comma before every third digit: "1234567" gets one
        /// at index 4, then index 1, giving "1,234,567"; "123456" gives "123,456" with no leading
        /// comma.
        /// </summary>
        private string addcomma(string s)
        {
            int ii = 0;
            for (int jj = s.Length; jj > 0; jj--)
            {
                if (ii == 3)
                {
                    s = s.Insert(jj, ",");
                    ii = 0;
                }
                ii++;
            }
            return s;
        }
    }
}

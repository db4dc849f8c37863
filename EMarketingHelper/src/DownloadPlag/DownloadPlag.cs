/*
 * Checks a text for copied passages by cutting the form's text into sentences or overlapping word
 * windows and sending each piece as a quoted web search on a background worker. Up to eight
 * workers run at once, and each holds a slot in done_. When a worker finishes, its completion
 * handler reuses that slot for the next unsent piece, indexed by current. Pieces with search hits
 * go to the form's addInList, and failed searches are counted. Once no pieces remain and all slots
 * are idle, the label reports the share of pieces that were neither listed nor failed, and the
 * Detect button is restored.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Gapi.Language;
using Gapi.Search;

using System.Windows.Forms;

using EMarketingHelper;
using EMarketingHelper.Properties;
using System.ComponentModel;

namespace DownloadPlag
{
    /// <summary>
    /// Carries a piece number (no, an index into sent) and a slot number (Ind, an index into done_)
    /// from a worker's start to its completion handler.
    /// </summary>
    public class WorkerSend
    {
        int no = 0;
        int ind = 0;

        public WorkerSend(int no)
        {
            this.no = no;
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

    public class Download
    {
        /// <summary>
        /// Matches one sentence, which must begin at an uppercase letter (case-sensitive even under
        /// an ignore-case option) and runs up to and including the first '.', '!', '?' or newline;
        /// text after the last terminator is never matched.
        /// </summary>
        const string SENT_RE = @"(?=(?-i:[A-Z]))([^.!?\n])+([.!?\n])";
		
		#region variables

			uPlagiarism mainaf;
			int current = 0;
			int total = 0;
        
            /// <summary>
            /// Busy flags of the worker slots: 0 while a slot's worker runs, 1 when it is idle;
            /// only the first eight slots are used or checked.
            /// </summary>
            int[] done_ = {1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
			List<string> sent = new List<string>();
            // Searches of this run that failed; their pieces are not counted as original.
            int failed = 0;

        #endregion	
		
        /// <summary>
        /// Returns 1 only when all eight worker slots are idle, else 0.
        /// </summary>
        public int GetDone()
		{
			int donee = 1;
			for(int i = 0; i < 8; i++)
			{
				if(done_[i] == 0)
					donee = 0;
			}
			
			return donee;
		}
		
        #region start and end

        public Download(uPlagiarism mainaf)
        {
            this.mainaf = mainaf;
            // The whole run starts from the constructor, and ReDownload repeats it on the same
            // form.
            ReallyDownload();
        }
        public void ReDownload()
        {
            ReallyDownload();
        }


		public void ReallyDownload()
		{
            try
            {
                // Resetting these lets a later run start again from piece 0 with a fresh failure
                // count.
                sent.Clear();
                current = 0;
                failed = 0;
                Regex r = new Regex(SENT_RE);
                MatchCollection mc = r.Matches(mainaf.richTextBox1.Text);
                total = 0;
                for (int i = 0; i < mc.Count; i++)
                {
                    // Matches of eight characters or fewer after trimming are dropped.
                    if (mc[i].Groups[0].Value.Trim().Length > 8)
                    {
                        // The selection picks the piece size: 0 gives whole sentences, 1 gives
                        // windows of eleven words, 2 gives windows of nine words.
                        if (mainaf.comboBox1.SelectedIndex == 0)
                        {
	                        sent.Add(mc[i].Groups[0].Value.Trim());
                        }
                        if (mainaf.comboBox1.SelectedIndex == 1)
                        {
                            Regex words = new Regex(@"\b(\w+?)\b");
                            MatchCollection mc2 = words.Matches(mc[i].Groups[0].Value.Trim());
                            int j = 0;
                            // A window starts at every word and covers it plus the next ten,
                            // moving one word at a time; e.g. 13 words give j = 0, 1, 2 and
                            // windows of words 0-10, 1-11 and 2-12.
                            if (mc2.Count <= 10)
                            {
                                sent.Add(mc[i].Groups[0].Value.Trim());
                            }
                            else
                            {
                                while (j < mc2.Count - 10)
                                {
                                    int Index = 0;
                                    for (int j2 = 0; j2 < j; j2++)
                                    {
                                        Index += mc2[j2].Value.Length;
                                    }
                                    // Index is moved forward to where word j actually starts; for
                                    // j = 0 it stays 0, the start of the sentence.
                                    if (Index != 0)
                                        Index = mc2[j].Index;
                                    // Index2 becomes the window's length: the end of word j+10
                                    // minus the window's start.
                                    int Index2 = mc2[j + 10].Index + mc2[j + 10].Value.Length;
                                    Index2 -= Index;
                                    if (Index2 != 0)
                                    {
                                        sent.Add(mc[i].Groups[0].Value.Trim().Substring(Index, Index2));
                                    }
                                    j++;
                                }
                            }
                        }
                        if (mainaf.comboBox1.SelectedIndex == 2)
                        {
                            Regex words = new Regex(@"\b(\w+?)\b");
                            MatchCollection mc2 = words.Matches(mc[i].Groups[0].Value.Trim());
                            // Same windowing as above but with nine-word windows; a sentence of
                            // eight words or fewer is kept whole, and the loop below does not run
                            // for it.
                            if (mc2.Count <= 8)
                            {
                                sent.Add(mc[i].Groups[0].Value.Trim());
                            }
                            int j = 0;
                            while (j < mc2.Count - 8)
                            {
                                int Index = 0;
                                for (int j2 = 0; j2 < j; j2++)
                                {
                                    Index += mc2[j2].Value.Length;
                                }
                                if (Index != 0)
                                    Index = mc2[j].Index;
                                int Index2 = mc2[j + 8].Index + mc2[j + 8].Value.Length;
                                Index2 -= Index;
                                if (Index2 != 0)
                                {
                                    sent.Add(mc[i].Groups[0].Value.Trim().Substring(Index, Index2));
                                }
                                j++;
                            }
                        }
                    }
                }
                // At most eight workers start here, one per slot, each taking the next piece; when
                // there are no pieces, no search starts.
                total = sent.Count;
                for (int i = 0; i < 8 && i < total; i++)
                {
                    done_[0] = 0;
                    Download1(i);
                }
                mainaf.SetProgressPercent(5);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
		}
		/// <summary>
		/// Starts a background search for piece current in slot j, marks the slot busy and advances
		/// current, so each piece is sent exactly once.
		/// </summary>
		public void Download1(int j)
		{
			WorkerSend worker = new WorkerSend(current);
            worker.Ind = j;
			done_[worker.Ind] = 0;
			current++;
			BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += new DoWorkEventHandler(startDownload1);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload1);
            backgroundWorker1.RunWorkerAsync(worker);
		}
		public void ResetButtons()
		{
			// The button is restored only once every slot is idle, so a worker that is still
			// running keeps it disabled.
			if(GetDone() == 1)
			{
				mainaf.stop = false;
				mainaf.button1.Enabled = true;
				mainaf.button1.Text = "Detect";
				mainaf.button1.Image = Resources.play;
			}
		}
		
		/// <summary>
		/// Runs as each worker ends: while pieces remain and the user has not stopped, the same
		/// slot is reused for the next piece; otherwise the slot is freed and, once all slots are
		/// free, the summary is written.
		/// </summary>
		public void finishDownload1(object sender, RunWorkerCompletedEventArgs e)
        {
			WorkerSend q_ = (e.Result as WorkerSend);
             	
			// Progress counts pieces dispatched, not pieces finished; e.g. 5 of 20 sent gives 25.
			mainaf.SetProgressPercent(100 * current / total);
			if(current < total && !mainaf.stop)
			{
                Download1(q_.Ind);
			}
			else
            {
                if (!mainaf.stop)
                {
                    mainaf.SetProgressPercent(100);
                }
				else
					mainaf.ResetProgressPercent();
				
                done_[q_.Ind] = 1;
            
				// No listed matches and no failures means every piece was searched without a hit.
				if(mainaf.objectListView1.Items.Count == 0 && failed == 0)
                {
                    int donee = 1;
					for(int i = 0; i < 8; i++)
					if(done_[i] == 0)
						donee = 0;
					if(donee == 1)
					{
						mainaf.label2.Text = "Searched for " + total.ToString() + " sentences. Your article is 100% original";
					}
					mainaf.objectListView1.EmptyListMsg = "Article is not Plagiarised.";
                }
		        else
                {
                    int donee = 1;
					for(int i = 0; i < 8; i++)
					if(done_[i] == 0)
						donee = 0;
					// The percentage uses integer division; e.g. a total of 20 with 3 listed items
					// and 1 failure gives 100 - 400 / 20 = 80.
					if(donee == 1)
						mainaf.label2.Text = "Searched for " + total.ToString() + " sentences. " +
                        (100 - (100 * (mainaf.objectListView1.Items.Count + failed)) / total).ToString() + "% of the article is Original" +
                        (failed > 0 ? ". " + failed + " searches failed" : "");
                }
                ResetButtons();
            }
		}

        public void startDownload1(object sender, DoWorkEventArgs e)
		{
            WorkerSend worker = (e.Argument as WorkerSend);
            try
            {
				// The piece is quoted so the search looks for the exact phrase.
				SearchResults results = Searcher.Search(SearchType.Web, "\"" + sent[worker.GetNo()] + "\"");
				string url = "";
				// Only pieces with a nonzero estimated result count reach the list, together with
				// the first result's URL.
				if(results.EstimatedResultCount != 0)
				{
					url = results.Items[0].Url;
					mainaf.addInList(sent[worker.GetNo()], results.EstimatedResultCount.ToString(), url);
				}
            }
            catch (Exception)
            {
                // Several workers may fail at the same time, so the count is raised atomically.
                System.Threading.Interlocked.Increment(ref failed);
            }
            finally
            {
                // Set in finally so the completion handler always gets the slot back, even after a
                // failed search.
                e.Result = worker;
            }
		}
#endregion
    }
}

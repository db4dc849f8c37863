/*
 * Translates the form's text on one background worker and writes the result back to the form. The
 * text is sent in pieces of at most 1800 characters, and their translations are joined. A line
 * break that follows a sentence end in the source is then carried over as two line breaks after
 * the matching translated sentence end. Slot 0 of done_ is a busy flag that GetDone reports: it is
 * set to 0 once a run starts and back to 1 when the run completes and the button is restored.
 */
using System;

using Gapi.Language;
using Gapi.Search;

using System.Windows.Forms;

using EMarketingHelper;
using EMarketingHelper.Properties;
using System.ComponentModel;

namespace DownloadTranslate
{
    public class Download
    {
#region variables

		uTranslate mainaf;
		/// <summary>
		/// Only slot 0 is used: 1 when idle, 0 while a translation runs.
		/// </summary>
		int[] done_ = {1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
		public int GetDone()
		{
			return done_[0];
		}
#endregion

#region start and finish
		public Download(uTranslate mainaf)
		{
			done_[0] = 1;
			this.mainaf = mainaf;
			Download1();
		}
        public void ReDownload()
        {
            done_[0] = 1;
            Download1();
        }
		public void Download1()
		{
			BackgroundWorker backgroundWorker1 = new BackgroundWorker();
			backgroundWorker1.DoWork += new DoWorkEventHandler(startDownload1);
			backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(finishDownload1);
			backgroundWorker1.RunWorkerAsync();
            // The flag is cleared right after the worker starts, and the completion handler sets
            // it back.
            done_[0] = 0;
			mainaf.SetProgressPercent(30);
		}
		
		public void finishDownload1(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs when the worker ends, also after a failed translation, so the button is always
			// re-enabled.
			mainaf.SetProgressPercent(100);
			done_[0] = 1;
            mainaf.button1.Enabled = true;
            mainaf.button1.Text = "Translate";
			mainaf.button1.Image = Resources.play;
        }

		public void startDownload1(object sender, DoWorkEventArgs e)
		{
            try
            {
                // The inputs are read, and the output is written, on the form's thread.
                string text = "", from = "", to = "";
                mainaf.Invoke(new MethodInvoker(delegate
                {
                    text = mainaf.richTextBox1.Text;
                    from = mainaf.comboBox3.SelectedItem.ToString();
                    to = mainaf.comboBox1.SelectedItem.ToString();
                }));
                string finish = "";
                int done = 0;
                // Each pass translates one piece and advances done by its length; e.g. 4000
                // characters with a space at 1740 give a first piece of 1740 characters, and that
                // space starts the next piece.
                while (done < text.Length)
                {
                    // Both language names are parsed case-insensitively from the combo box text; a
                    // name that is not a Language member throws, which ends the run in the message
                    // box below with no output written.
                    Language lanA = (Language)Enum.Parse(typeof(Language), from, true);
                    Language lanB = (Language)Enum.Parse(typeof(Language), to, true);
                    int prem = 1800, nrsp = 1800;
                    if (done + 1800 > text.Length)
                    {
                        prem = text.Length - done;
                    }
                    else
                    {
                        // Otherwise the cut goes at the last space after done and at or before
                        // done + 1750, so a word is not split; with no such space the piece is the
                        // full 1800 characters.
                        nrsp = text.LastIndexOf(" ", done + prem - 50);
                        if (nrsp > done)
                            prem = nrsp - done;
                    }

                    finish += Translator.Translate(text.Substring(done, prem), lanA, lanB);
                    done += prem;
                }
                // scsdone is the position in the translation just past the last matched sentence
                // end, so source and translated terminators are paired in order.
                int scsdone = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '.' || text[i] == '!' || text[i] == '?')
                    {
                        int found = 0;
                        int lineBreak = 0;
                        // If the translation has fewer terminators than the source, the later
                        // source terminators find no partner and add nothing.
                        for (int j = scsdone; j < finish.Length && found == 0; j++)
                        {
                            if (finish[j] == '.' || finish[j] == '!' || finish[j] == '?')
                            {
                                // Looks at the source terminator and the two characters after it
                                // for a newline.
                                for (int k = i; k < i + 3 && lineBreak == 0; k++)
                                {
                                    if (k < text.Length)
                                    {
                                        if (text[k] == '\n')
                                        {
                                            lineBreak = k;
                                        }
                                    }
                                }
                                if (lineBreak != 0)
                                {
                                    // Two newlines go right after the translated terminator; e.g.
                                    // a source "Hi." followed by a newline puts two newlines after
                                    // the first '.' of the translation.
                                    finish = finish.Insert(j + 1, text[lineBreak].ToString() + text[lineBreak].ToString());
                                }
                                
                                scsdone = j + 1;
                                found = 1;
                            }
                        }
                    }
                }
                mainaf.Invoke(new MethodInvoker(delegate { mainaf.richTextBox3.Text = finish; }));
            }
            catch(Exception ex)
            {
                // Errors are shown to the user, and the completion handler still runs afterward.
                MessageBox.Show(ex.ToString());
            }
		}
#endregion
    }
}

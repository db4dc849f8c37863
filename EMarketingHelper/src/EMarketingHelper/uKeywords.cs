/*
 * A user control that takes a seed keyword and a result count, and lists suggested phrases with a
 * price, a search count and a result count per engine. Start builds a DownloadKeywords.Download
 * from the keyword text and the control, and keeps it so that Stop can flag it. addInList only
 * builds a keywordso row bound to the list, so whoever calls it decides when the row appears.
 * Progress runs either as a percentage or as a count of items, and each setter fixes its own
 * scale.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using BrightIdeasSoftware;

namespace EMarketingHelper
{
    /// <summary>
    /// Keyword Suggestions: asks for phrases related to a seed keyword, then the result counts of
    /// each phrase on several engines.
    /// </summary>
    public class uKeywords : UserControl
    {
        /// <summary>
        /// Toggled by button2 and cleared on both Start and Stop.
        /// </summary>
        public bool paused = false;
        /// <summary>
        /// Raised by Stop together with download.stop.
        /// </summary>
        public bool stop = false;
        /// <summary>
        /// Null until the first Start. button1 reaches its Stop branch only after a Start has set
        /// it.
        /// </summary>
        private DownloadKeywords.Download download;

        private Panel panel1;
        private Label label1;
        public TextBox textBox1;
        private Label label2;
        public NumericUpDown numericUpDown1;
        public Button button1;
        public Button button2;
        public ProgressBar progressBar1;
        public ObjectListView objectListView1;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private OLVColumn olvColumn4;
        private OLVColumn olvColumn5;
        private OLVColumn olvColumn6;
        private OLVColumn olvColumn7;
        private OLVColumn olvColumn8;

        public uKeywords()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The number of suggestions to ask for.
        /// </summary>
        public int upDownResults()
        {
            // The value is bounded to 1–100 by numericUpDown1 and by load's setter.
            return (int)numericUpDown1.Value;
        }

        /// <summary>
        /// Builds the row without showing it; the download adds it once its counts are in.
        /// </summary>
        public keywordso addInList(string no, string keyword, string price, string searches, string google, string yahoo, string altavista, string msn)
        {
            // objectListView1 is handed to the row as well. The caller adds the returned row, as
            // load does with AddObject.
            return new keywordso(no, keyword, price, searches, google, yahoo, altavista, msn, objectListView1);
        }

        /// <summary>
        /// Also called from a worker thread, so it moves itself onto the control's thread.
        /// </summary>
        public void SetProgressPercent(int percent)
        {
            // On another thread this re-posts itself with BeginInvoke and returns at once, so the
            // caller does not wait. The posted call then runs the branch below.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(SetProgressPercent), percent);
                return;
            }
            // Maximum is set before Value, so a percent is not rejected by an earlier count scale.
            // After SetMaxProgress(10), for example, 50 is valid only once Maximum is 100 again.
            // Percent must stay within 0–100.
            progressBar1.Maximum = 100;
            progressBar1.Value = percent;
        }

        public void SetMaxProgress(int max)
        {
            // Zeroing first restarts the count, so IncrementProgress then adds one per item up to
            // max.
            progressBar1.Value = 0;
            progressBar1.Maximum = max;
        }

        public void IncrementProgress()
        {
            // The guard keeps Value from passing Maximum, which ProgressBar would reject.
            if (progressBar1.Value < progressBar1.Maximum)
                progressBar1.Value += 1;
        }

        public void ResetProgressPercent()
        {
            // Returns the bar to the 0–100 scale that SetProgressPercent uses.
            progressBar1.Value = 0;
            progressBar1.Maximum = 100;
        }

        /// <summary>
        /// Start, or Stop while running. The download drops its results once stopped, so Stop
        /// returns the buttons to idle here; stop stays set until the next Start.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (button1.Text == "Start")
            {
                paused = false;
                stop = false;
                button1.Text = "Stop";
                button1.Image = Properties.Resources.play_stop;
                button2.Enabled = true;
                // Only the keyword text and the control are passed. The result count is available
                // through upDownResults.
                download = new DownloadKeywords.Download(textBox1.Text, this);
            }
            else
            {
                stop = true;
                paused = false;
                // Both flags are raised: the control's own and the running instance's.
                download.stop = true;
                ResetProgressPercent();
                button1.Text = "Start";
                button1.Image = Properties.Resources.play;
                button2.Enabled = false;
                button2.Text = "Pause";
                button2.Image = Properties.Resources.play_pause;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            paused = !paused;
            button2.Text = paused ? "Resume" : "Pause";
            button2.Image = paused ? Properties.Resources.play : Properties.Resources.play_pause;
        }

        /// <summary>
        /// Writes the inputs, then each row's cells in column order, one value per line.
        /// </summary>
        public void save(string file)
        {
            try
            {
                // The order is keyword, then result count, then eight lines per row from No to
                // Title. Five rows give 2 + 40 = 42 lines, and load reads them back in the same
                // order.
                TextWriter tw = new StreamWriter(file);
                tw.WriteLine(textBox1.Text);
                tw.WriteLine(numericUpDown1.Value.ToString());
                for (int i = 0; i < objectListView1.Items.Count; i++)
                {
                    for (int j = 0; j < 8; j++)
                        tw.WriteLine(objectListView1.Items[i].SubItems[j].Text);
                }
                tw.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void load(string file)
        {
            try
            {
                TextReader tr = new StreamReader(file);
                textBox1.Text = tr.ReadLine();
                // A count outside 1–100 makes the Value setter throw, and the catch reports it.
                numericUpDown1.Value = decimal.Parse(tr.ReadLine());
                string line;
                // Each pass reads eight lines, the first from the loop test. If the file ends
                // partway through a row, the remaining values come back null.
                while ((line = tr.ReadLine()) != null)
                {
                    string[] v = new string[8];
                    v[0] = line;
                    for (int j = 1; j < 8; j++)
                        v[j] = tr.ReadLine();
                    // addInList does not show the row itself, so the row is added to the list
                    // here.
                    objectListView1.AddObject(addInList(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]));
                }
                tr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            label1 = new Label();
            textBox1 = new TextBox();
            label2 = new Label();
            numericUpDown1 = new NumericUpDown();
            button1 = new Button();
            button2 = new Button();
            progressBar1 = new ProgressBar();
            objectListView1 = new ObjectListView();
            olvColumn1 = new OLVColumn();
            olvColumn2 = new OLVColumn();
            olvColumn3 = new OLVColumn();
            olvColumn4 = new OLVColumn();
            olvColumn5 = new OLVColumn();
            olvColumn6 = new OLVColumn();
            olvColumn7 = new OLVColumn();
            olvColumn8 = new OLVColumn();
            panel1.SuspendLayout();
            ((ISupportInitialize)numericUpDown1).BeginInit();
            ((ISupportInitialize)objectListView1).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Controls.Add(textBox1);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(numericUpDown1);
            panel1.Controls.Add(button1);
            panel1.Controls.Add(button2);
            panel1.Controls.Add(progressBar1);
            panel1.Dock = DockStyle.Top;
            panel1.Name = "panel1";
            panel1.Size = new Size(760, 64);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(8, 11);
            label1.Name = "label1";
            label1.Text = "Keyword:";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(72, 8);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(220, 20);
            textBox1.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(304, 11);
            label2.Name = "label2";
            label2.Text = "Results:";
            // 
            // numericUpDown1
            // 
            numericUpDown1.Location = new Point(356, 8);
            numericUpDown1.Minimum = 1;
            numericUpDown1.Maximum = 100;
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(60, 20);
            numericUpDown1.TabIndex = 1;
            numericUpDown1.Value = 20;
            // 
            // button1
            // 
            button1.Image = Properties.Resources.play;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(428, 6);
            button1.Name = "button1";
            button1.Size = new Size(90, 23);
            button1.TabIndex = 2;
            button1.Text = "Start";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Enabled = false;
            button2.Image = Properties.Resources.play_pause;
            button2.ImageAlign = ContentAlignment.MiddleLeft;
            button2.Location = new Point(524, 6);
            button2.Name = "button2";
            button2.Size = new Size(90, 23);
            button2.TabIndex = 3;
            button2.Text = "Pause";
            button2.TextAlign = ContentAlignment.MiddleRight;
            button2.Click += new EventHandler(button2_Click);
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(8, 36);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(606, 18);
            // 
            // objectListView1
            // 
            objectListView1.AllColumns.Add(olvColumn1);
            objectListView1.AllColumns.Add(olvColumn2);
            objectListView1.AllColumns.Add(olvColumn3);
            objectListView1.AllColumns.Add(olvColumn4);
            objectListView1.AllColumns.Add(olvColumn5);
            objectListView1.AllColumns.Add(olvColumn6);
            objectListView1.AllColumns.Add(olvColumn7);
            objectListView1.AllColumns.Add(olvColumn8);
            objectListView1.Columns.AddRange(new ColumnHeader[] { olvColumn1, olvColumn2, olvColumn3, olvColumn4, olvColumn5, olvColumn6, olvColumn7, olvColumn8 });
            objectListView1.Dock = DockStyle.Fill;
            objectListView1.EmptyListMsg = "Type a keyword and press Start";
            objectListView1.Name = "objectListView1";
            objectListView1.TabIndex = 4;
            objectListView1.View = View.Details;
            // 
            // olvColumn1 .. olvColumn8, in addInList's order
            // 
            olvColumn1.AspectName = "No";
            olvColumn1.Text = "No";
            olvColumn1.Width = 40;
            olvColumn2.AspectName = "Keyword";
            olvColumn2.Text = "Keyword";
            olvColumn2.Width = 200;
            olvColumn3.AspectName = "Price";
            olvColumn3.Text = "Price";
            olvColumn4.AspectName = "Searches";
            olvColumn4.Text = "Searches";
            olvColumn5.AspectName = "GoogleR";
            olvColumn5.Text = "Google";
            olvColumn6.AspectName = "YahooR";
            olvColumn6.Text = "Yahoo";
            olvColumn7.AspectName = "AltavistaR";
            olvColumn7.Text = "AltaVista";
            olvColumn8.AspectName = "MsnR";
            olvColumn8.Text = "MSN";
            // 
            // uKeywords
            // 
            this.Controls.Add(objectListView1);
            this.Controls.Add(panel1);
            this.Name = "uKeywords";
            this.Size = new Size(760, 480);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)numericUpDown1).EndInit();
            ((ISupportInitialize)objectListView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}

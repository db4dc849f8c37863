/*
 * A Windows Forms control that looks up the pages linking to a domain through a chosen search
 * engine and language, and lists each one as a row of eight columns. Start builds a
 * DownloadBacklinks.Download and hands it this control. The public paused and stop fields, the
 * progress methods and addInList are what such a caller can use. Stop sets both this control's
 * flag and the download's. save and load keep the four inputs and every row in a plain text file,
 * one value per line.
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
    /// Analyze Backlinks: finds the pages that link to a domain on one engine, then the rank,
    /// contact details, title and meta keywords of each.
    /// </summary>
    public class uAnalyzeBacklinks : UserControl
    {
        /// <summary>
        /// Public so code holding this control can poll them. Only the two buttons change them
        /// here.
        /// </summary>
        public bool paused = false;
        public bool stop = false;
        /// <summary>
        /// Replaced on each Start and kept so Stop can flag the run that is in progress.
        /// </summary>
        private DownloadBacklinks.Download download;

        private Panel panel1;
        private Label label1;
        public TextBox textBox1;
        private Label label2;
        public ComboBox comboBox1;
        private Label label3;
        public ComboBox comboBox2;
        private Label label4;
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

        public uAnalyzeBacklinks()
        {
            InitializeComponent();
            // Picking the first entries means Start never sends an index of -1 or an empty
            // language text.
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;
        }

        /// <summary>
        /// The number of linking pages to collect.
        /// </summary>
        public int upDownResults()
        {
            // The up-down is limited to 1..500, so the decimal always fits in an int.
            return (int)numericUpDown1.Value;
        }

        /// <summary>
        /// The backlinks row adds itself to the list.
        /// </summary>
        public void addInList(string no, string page, string pr, string alexaRank, string pageTitle, string outboundLinks, string whois, string metaKeywords)
        {
            // int.Parse throws if no is not a whole number. The arguments follow this method's
            // order, which puts title and outbound links before whois, unlike the column order.
            new backlinks(int.Parse(no), page, pr, alexaRank, pageTitle, outboundLinks, whois, metaKeywords, objectListView1);
        }

        /// <summary>
        /// Advances the bar by ten steps for each search page read while links are collected.
        /// </summary>
        public void SetProgressPercent2(int step)
        {
            // Clamped because setting Value above Maximum throws. For example, at Maximum 100 and
            // Value 95, a step of 1 gives 105, so the bar stops at 100.
            progressBar1.Value = Math.Min(progressBar1.Maximum, progressBar1.Value + 10 * step);
        }

        public void SetProgressMax(int max)
        {
            // Empties the bar before a new total is set, so counting starts from zero.
            progressBar1.Value = 0;
            progressBar1.Maximum = max;
        }

        public void SetProgressPercent()
        {
            // Guarded so repeated calls stop at the end instead of throwing.
            if (progressBar1.Value < progressBar1.Maximum)
                progressBar1.Value += 1;
        }

        public void ResetProgressPercent()
        {
            progressBar1.Value = 0;
            // Restores the 0..100 scale that SetProgressPercent2 fills in ten steps of ten.
            progressBar1.Maximum = 100;
        }

        /// <summary>
        /// Start, or Stop while running. The download drops its results once stopped, so Stop
        /// returns the buttons to idle here; stop stays set until the next Start.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The button's caption is the only record of whether a run is active.
            if (button1.Text == "Start")
            {
                paused = false;
                stop = false;
                button1.Text = "Stop";
                button1.Image = Properties.Resources.play_stop;
                button2.Enabled = true;
                // The engine is passed as an index and the language as its text, for example "en".
                download = new DownloadBacklinks.Download(0, comboBox1.SelectedIndex, textBox1.Text, comboBox2.Text, this);
            }
            else
            {
                stop = true;
                paused = false;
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
            // Pause is only enabled while running. The icon shows play while paused, which is what
            // the next click does.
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
                // File layout: domain, engine index, language index, result count, then eight
                // lines per row.
                TextWriter tw = new StreamWriter(file);
                tw.WriteLine(textBox1.Text);
                tw.WriteLine(comboBox1.SelectedIndex.ToString());
                tw.WriteLine(comboBox2.SelectedIndex.ToString());
                tw.WriteLine(numericUpDown1.Value.ToString());
                for (int i = 0; i < objectListView1.Items.Count; i++)
                {
                    // Assumes every row has exactly eight sub-items, one per column.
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
                comboBox1.SelectedIndex = int.Parse(tr.ReadLine());
                comboBox2.SelectedIndex = int.Parse(tr.ReadLine());
                numericUpDown1.Value = decimal.Parse(tr.ReadLine());
                string line;
                // Loaded rows are added to whatever the list already holds. A non-numeric first
                // line of a row throws, which leaves the earlier rows in place.
                while ((line = tr.ReadLine()) != null)
                {
                    string[] v = new string[8];
                    v[0] = line;
                    for (int j = 1; j < 8; j++)
                        v[j] = tr.ReadLine();
                    // Columns: No, Page, PR, Alexa rank, Whois, Title, Outbound links, Keywords.
                    addInList(v[0], v[1], v[2], v[3], v[5], v[6], v[4], v[7]);
                }
                tr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// The engine list order matters because its index is passed to the download and written to
        /// saved files.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            label1 = new Label();
            textBox1 = new TextBox();
            label2 = new Label();
            comboBox1 = new ComboBox();
            label3 = new Label();
            comboBox2 = new ComboBox();
            label4 = new Label();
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
            panel1.Controls.Add(comboBox1);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(comboBox2);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(numericUpDown1);
            panel1.Controls.Add(button1);
            panel1.Controls.Add(button2);
            panel1.Controls.Add(progressBar1);
            panel1.Dock = DockStyle.Top;
            panel1.Name = "panel1";
            panel1.Size = new Size(760, 92);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(8, 11);
            label1.Name = "label1";
            label1.Text = "Domain:";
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
            label2.Text = "Search:";
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "Google", "Yahoo Site Explorer", "AltaVista" });
            comboBox1.Location = new Point(356, 8);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(140, 21);
            comboBox1.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(8, 39);
            label3.Name = "label3";
            label3.Text = "Language:";
            // 
            // comboBox2
            // 
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.Items.AddRange(new object[] { "en", "de", "es", "fr", "it", "nl", "pt" });
            comboBox2.Location = new Point(72, 36);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new Size(60, 21);
            comboBox2.TabIndex = 2;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(144, 39);
            label4.Name = "label4";
            label4.Text = "Results:";
            // 
            // numericUpDown1
            // 
            numericUpDown1.Location = new Point(196, 36);
            numericUpDown1.Minimum = 1;
            numericUpDown1.Maximum = 500;
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(60, 20);
            numericUpDown1.TabIndex = 3;
            numericUpDown1.Value = 20;
            // 
            // button1
            // 
            button1.Image = Properties.Resources.play;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(304, 34);
            button1.Name = "button1";
            button1.Size = new Size(90, 23);
            button1.TabIndex = 4;
            button1.Text = "Start";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Enabled = false;
            button2.Image = Properties.Resources.play_pause;
            button2.ImageAlign = ContentAlignment.MiddleLeft;
            button2.Location = new Point(406, 34);
            button2.Name = "button2";
            button2.Size = new Size(90, 23);
            button2.TabIndex = 5;
            button2.Text = "Pause";
            button2.TextAlign = ContentAlignment.MiddleRight;
            button2.Click += new EventHandler(button2_Click);
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(8, 64);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(488, 18);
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
            objectListView1.EmptyListMsg = "Type a domain and press Start";
            objectListView1.Name = "objectListView1";
            objectListView1.TabIndex = 6;
            objectListView1.View = View.Details;
            // 
            // olvColumn1 .. olvColumn8; the download reads 1 page, 3 Alexa rank, 4 details
            // 
            olvColumn1.AspectName = "No";
            olvColumn1.Text = "No";
            olvColumn1.Width = 40;
            olvColumn2.AspectName = "Page";
            olvColumn2.Text = "Page";
            olvColumn2.Width = 200;
            olvColumn3.AspectName = "PageRank";
            olvColumn3.Text = "PR";
            olvColumn4.AspectName = "AlexaRank";
            olvColumn4.Text = "Alexa Rank";
            olvColumn5.AspectName = "Whois";
            olvColumn5.Text = "Whois";
            olvColumn6.AspectName = "PageTitle";
            olvColumn6.Text = "Page Title";
            olvColumn7.AspectName = "OutboundLinks";
            olvColumn7.Text = "Outbound Links";
            olvColumn8.AspectName = "MetaKeywords";
            olvColumn8.Text = "Meta Keywords";
            // 
            // uAnalyzeBacklinks
            // 
            this.Controls.Add(objectListView1);
            this.Controls.Add(panel1);
            this.Name = "uAnalyzeBacklinks";
            this.Size = new Size(760, 480);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)numericUpDown1).EndInit();
            ((ISupportInitialize)objectListView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * A user control for collecting affiliate sites, with a keyword, a match mode, an engine, a
 * language, a result count and an optional marketplace category, feeding an eight-column list.
 * Start builds a DownloadAffiliates.Download and keeps it, so that Stop can flag the instance as
 * well as this control. Progress is shown in two phases: timer1 cycles the bar on a 0–100 scale,
 * then SetMaxProgress and IncrementProgress count real items. save and load write and read inputs
 * and rows in one fixed line order.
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
    /// Find Affiliates: searches one engine for a keyword (or for the hop link of a marketplace
    /// product picked first), then looks up rank, contact and age of each site found.
    /// </summary>
    public class uFindAffiliates : UserControl
    {
        /// <summary>
        /// Toggled by button2 and cleared on both Start and Stop.
        /// </summary>
        public bool paused = false;
        /// <summary>
        /// Set on Stop together with download.stop, and cleared on Start.
        /// </summary>
        public bool stop = false;
        /// <summary>
        /// Holds the run started last. It is null until the first Start, and button1 shows Stop
        /// only after a Start has set it.
        /// </summary>
        private DownloadAffiliates.Download download;

        private IContainer components = null;
        private Panel panel1;
        private Label label1;
        public TextBox textBox1;
        public ComboBox comboBox1;
        private Label label2;
        public ComboBox comboBox2;
        private Label label3;
        public ComboBox comboBox3;
        private Label label4;
        public NumericUpDown numericUpDown1;
        public CheckBox checkBox1;
        public ComboBox comboBox4;
        public Button button1;
        public Button button2;
        public ProgressBar progressBar1;
        public Timer timer1;
        public ObjectListView objectListView1;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private OLVColumn olvColumn4;
        private OLVColumn olvColumn5;
        private OLVColumn olvColumn6;
        private OLVColumn olvColumn7;
        private OLVColumn olvColumn8;

        public uFindAffiliates()
        {
            InitializeComponent();
            // InitializeComponent fills the lists but selects nothing, so each combo box is set to
            // its first entry here.
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;
            comboBox3.SelectedIndex = 0;
            comboBox4.SelectedIndex = 0;
        }

        /// <summary>
        /// The number of sites to collect.
        /// </summary>
        public int upDownResults()
        {
            // numericUpDown1 is bounded to 1–500 and load goes through the same setter, so the
            // result stays in that range.
            return (int)numericUpDown1.Value;
        }

        public void addInList(string no, string domain, string alexaRank, string pageRank, string email, string phone, string onlineSince, string title)
        {
            // Unlike the article tab, the row is added to the list here directly. The arguments
            // follow the column order, No through Title.
            objectListView1.AddObject(new affiliateso(no, domain, alexaRank, pageRank, email, phone, onlineSince, title));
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
            // The guard keeps extra calls from pushing Value past Maximum, which ProgressBar would
            // reject. With max 20, a 21st call leaves the bar full.
            if (progressBar1.Value < progressBar1.Maximum)
                progressBar1.Value += 1;
        }

        public void ResetProgressPercent()
        {
            progressBar1.Value = 0;
            // Maximum 100 restores the scale that timer1 cycles over.
            progressBar1.Maximum = 100;
        }

        /// <summary>
        /// Moves the bar while the search pages are read; the download stops the timer after.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick adds 5 and wraps modulo Maximum + 1, so Value never passes Maximum. With
            // Maximum 100 the sequence runs 95, 100, then 105 % 101 = 4, then 9.
            progressBar1.Value = (progressBar1.Value + 5) % (progressBar1.Maximum + 1);
        }

        /// <summary>
        /// Start, or Stop while running. The download drops its results once stopped, so Stop
        /// returns the buttons to idle here.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // There are only two states here, Start and anything else, which is treated as Stop.
            if (button1.Text == "Start")
            {
                paused = false;
                stop = false;
                button1.Text = "Stop";
                button1.Image = Properties.Resources.play_stop;
                button2.Enabled = true;
                // The bar is put back on the 0–100 scale before timer1 begins stepping it.
                ResetProgressPercent();
                timer1.Start();
                // The language goes in as comboBox3.Text, the whole displayed label, while match
                // mode and engine go in as indexes. The result count, checkBox1 and comboBox4 are
                // not passed but are public on this control.
                download = new DownloadAffiliates.Download(comboBox1.SelectedIndex, comboBox2.SelectedIndex, textBox1.Text, comboBox3.Text, this);
            }
            else
            {
                stop = true;
                paused = false;
                // Both flags are raised: the control's own and the running instance's.
                download.stop = true;
                // Stopping the timer and resetting the bar here puts the tab back to idle at once,
                // without waiting for the download.
                timer1.Stop();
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
                // The order is keyword, then the match mode, engine and language indexes, then the
                // result count, the checkbox as True or False, the category index, and finally
                // eight lines per row. Three rows give 7 + 24 = 31 lines.
                TextWriter tw = new StreamWriter(file);
                tw.WriteLine(textBox1.Text);
                tw.WriteLine(comboBox1.SelectedIndex.ToString());
                tw.WriteLine(comboBox2.SelectedIndex.ToString());
                tw.WriteLine(comboBox3.SelectedIndex.ToString());
                tw.WriteLine(numericUpDown1.Value.ToString());
                tw.WriteLine(checkBox1.Checked.ToString());
                tw.WriteLine(comboBox4.SelectedIndex.ToString());
                for (int i = 0; i < objectListView1.Items.Count; i++)
                {
                    // The 8 matches both the column count and addInList's parameters, so adding a
                    // column means changing save, load and addInList together.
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
                comboBox3.SelectedIndex = int.Parse(tr.ReadLine());
                // A count outside 1–500 makes the Value setter throw, which ends the load in the
                // catch.
                numericUpDown1.Value = decimal.Parse(tr.ReadLine());
                // bool.Parse accepts the True/False text that Checked.ToString() wrote.
                checkBox1.Checked = bool.Parse(tr.ReadLine());
                comboBox4.SelectedIndex = int.Parse(tr.ReadLine());
                string line;
                // Each pass reads eight lines, the first from the loop test. If the file ends
                // partway through a row, the remaining values come back null.
                while ((line = tr.ReadLine()) != null)
                {
                    string[] v = new string[8];
                    v[0] = line;
                    for (int j = 1; j < 8; j++)
                        v[j] = tr.ReadLine();
                    addInList(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
                }
                tr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// timer1 was created on components, so it is released here along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            panel1 = new Panel();
            label1 = new Label();
            textBox1 = new TextBox();
            comboBox1 = new ComboBox();
            label2 = new Label();
            comboBox2 = new ComboBox();
            label3 = new Label();
            comboBox3 = new ComboBox();
            label4 = new Label();
            numericUpDown1 = new NumericUpDown();
            checkBox1 = new CheckBox();
            comboBox4 = new ComboBox();
            button1 = new Button();
            button2 = new Button();
            progressBar1 = new ProgressBar();
            timer1 = new Timer(components);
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
            panel1.Controls.Add(comboBox1);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(comboBox2);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(comboBox3);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(numericUpDown1);
            panel1.Controls.Add(checkBox1);
            panel1.Controls.Add(comboBox4);
            panel1.Controls.Add(button1);
            panel1.Controls.Add(button2);
            panel1.Controls.Add(progressBar1);
            panel1.Dock = DockStyle.Top;
            panel1.Name = "panel1";
            panel1.Size = new Size(760, 120);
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
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "Exact Phrase", "All Words" });
            comboBox1.Location = new Point(304, 8);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(110, 21);
            comboBox1.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(8, 39);
            label2.Name = "label2";
            label2.Text = "Search:";
            // 
            // comboBox2
            // 
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.Items.AddRange(new object[] { "Google", "Yahoo", "MSN", "AltaVista" });
            comboBox2.Location = new Point(72, 36);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new Size(100, 21);
            comboBox2.TabIndex = 2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(184, 39);
            label3.Name = "label3";
            label3.Text = "Language:";
            // 
            // comboBox3
            // 
            comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox3.Items.AddRange(new object[] { "(en) English", "(de) German", "(es) Spanish", "(fr) French", "(it) Italian", "(nl) Dutch", "(pt) Portuguese" });
            comboBox3.Location = new Point(248, 36);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(110, 21);
            comboBox3.TabIndex = 3;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(370, 39);
            label4.Name = "label4";
            label4.Text = "Results:";
            // 
            // numericUpDown1
            // 
            numericUpDown1.Location = new Point(422, 36);
            numericUpDown1.Minimum = 1;
            numericUpDown1.Maximum = 500;
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(60, 20);
            numericUpDown1.TabIndex = 4;
            numericUpDown1.Value = 20;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(8, 66);
            checkBox1.Name = "checkBox1";
            checkBox1.TabIndex = 5;
            checkBox1.Text = "Pick a ClickBank product first, in:";
            // 
            // comboBox4 (its index picks the marketplace category id)
            // 
            comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox4.Items.AddRange(new object[] { "All Categories", "Health & Fitness", "Home & Garden", "Computers & Internet", "Cooking, Food & Wine", "Business & Investing", "E-business & E-marketing", "Education", "Software & Services", "Travel" });
            comboBox4.Location = new Point(248, 64);
            comboBox4.Name = "comboBox4";
            comboBox4.Size = new Size(170, 21);
            comboBox4.TabIndex = 6;
            // 
            // button1
            // 
            button1.Image = Properties.Resources.play;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(494, 6);
            button1.Name = "button1";
            button1.Size = new Size(90, 23);
            button1.TabIndex = 7;
            button1.Text = "Start";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Enabled = false;
            button2.Image = Properties.Resources.play_pause;
            button2.ImageAlign = ContentAlignment.MiddleLeft;
            button2.Location = new Point(494, 34);
            button2.Name = "button2";
            button2.Size = new Size(90, 23);
            button2.TabIndex = 8;
            button2.Text = "Pause";
            button2.TextAlign = ContentAlignment.MiddleRight;
            button2.Click += new EventHandler(button2_Click);
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(8, 94);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(576, 18);
            // 
            // timer1
            // 
            timer1.Interval = 300;
            timer1.Tick += new EventHandler(timer1_Tick);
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
            objectListView1.TabIndex = 9;
            objectListView1.View = View.Details;
            // 
            // olvColumn1 .. olvColumn8, in addInList's order
            // 
            olvColumn1.AspectName = "No";
            olvColumn1.Text = "No";
            olvColumn1.Width = 40;
            olvColumn2.AspectName = "Domain";
            olvColumn2.Text = "Domain";
            olvColumn2.Width = 160;
            olvColumn3.AspectName = "AlexaRank";
            olvColumn3.Text = "Alexa Rank";
            olvColumn4.AspectName = "PageRank";
            olvColumn4.Text = "PR";
            olvColumn5.AspectName = "Email";
            olvColumn5.Text = "Email";
            olvColumn5.Width = 160;
            olvColumn6.AspectName = "Phone";
            olvColumn6.Text = "Phone";
            olvColumn7.AspectName = "OnlineSince";
            olvColumn7.Text = "Online Since";
            olvColumn8.AspectName = "Title";
            olvColumn8.Text = "Title";
            olvColumn8.Width = 200;
            // 
            // uFindAffiliates
            // 
            this.Controls.Add(objectListView1);
            this.Controls.Add(panel1);
            this.Name = "uFindAffiliates";
            this.Size = new Size(760, 480);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)numericUpDown1).EndInit();
            ((ISupportInitialize)objectListView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}

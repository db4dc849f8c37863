/*
 * A user control that takes a topic, a source, a keyword count and a sentences-per-keyword count,
 * and shows found sentences in a three-column list. button1 moves through Start, Stop and Clear.
 * Start hands the control itself to DownloadSentences.Download, so its public inputs, flags and
 * methods can be reached from there. button2 toggles paused only while a run is active. save and
 * load round-trip the inputs and rows as plain text, one value per line.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using BrightIdeasSoftware;

namespace EMarketingHelper
{
    /// <summary>
    /// Article Creator: finds keywords for a topic, then sentences for each keyword from the source
    /// chosen in comboBox1, through DownloadSentences.Download.
    /// </summary>
    public class uArticleCreator : UserControl
    {
        /// <summary>
        /// Toggled by button2 and cleared on both Start and Stop. It is public, so code holding
        /// this control can read it.
        /// </summary>
        public bool paused = false;
        /// <summary>
        /// Set by Stop and cleared only by Start, so it stays true after a stopped run until the
        /// next Start.
        /// </summary>
        public bool stop = false;

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        public TextBox textBox2;
        public TrackBar trackBar1;
        public TrackBar trackBar2;
        public ComboBox comboBox1;
        public Button button1;
        public Button button2;
        public ProgressBar progressBar1;
        public ObjectListView objectListView1;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;

        public uArticleCreator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Safe from any thread: the list adds the row on its own thread.
        /// </summary>
        public void addInList(string sentence, string topic, string link)
        {
            new sentences(sentence, topic, link, objectListView1);
        }

        /// <summary>
        /// Sets only the scale and leaves Value as it was. Start zeroes the bar before the download
        /// begins, so calls made after that count up from empty.
        /// </summary>
        public void ProgressMax(int max)
        {
            progressBar1.Maximum = max;
        }

        /// <summary>
        /// Moves the bar on by the given step (one per keyword done).
        /// </summary>
        public void SetProgressPercent(int step)
        {
            // The steps added must stay within Maximum, or ProgressBar throws. For example, with
            // Maximum 5 and Value 5, a step of 1 is rejected.
            progressBar1.Value += step;
        }

        public void ResetProgressPercent()
        {
            progressBar1.Value = 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The button's text doubles as the run state: Start is idle, Stop is running, and
            // anything else (Clear) is a finished run whose rows are still shown.
            if (button1.Text == "Start")
            {
                button1.Text = "Stop";
                button1.Image = Properties.Resources.play_stop;
                button2.Enabled = true;
                paused = false;
                stop = false;
                progressBar1.Value = 0;
                // The instance is not kept. The stop and paused fields on this control are the
                // only handle on the run.
                new DownloadSentences.Download(this);
            }
            else if (button1.Text == "Stop")
            {
                // The download sets the button to Clear once its workers have seen the flag.
                stop = true;
                paused = false;
                // Disabling both buttons keeps a second Start or a pause toggle from arriving
                // while the workers are still winding down.
                button1.Enabled = false;
                button2.Enabled = false;
            }
            else
            {
                // The Clear state drops all rows and returns to idle. button2 was already disabled
                // by Stop, or was never enabled after a load.
                objectListView1.ClearObjects();
                progressBar1.Value = 0;
                button1.Text = "Start";
                button1.Image = Properties.Resources.play;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Only the flag and the button's look change; nothing here waits or blocks.
            paused = !paused;
            button2.Text = paused ? "Resume" : "Pause";
            button2.Image = paused ? Properties.Resources.play : Properties.Resources.play_pause;
        }

        /// <summary>
        /// The topic, the two track bars, the source, then three lines per row.
        /// </summary>
        public void save(string file)
        {
            try
            {
                TextWriter tw = new StreamWriter(file);
                tw.WriteLine(textBox2.Text);
                tw.WriteLine(trackBar2.Value);
                tw.WriteLine(trackBar1.Value);
                tw.WriteLine(comboBox1.SelectedIndex);
                for (int i = 0; i < objectListView1.Items.Count; i++)
                {
                    tw.WriteLine(objectListView1.Items[i].SubItems[0].Text);
                    tw.WriteLine(objectListView1.Items[i].SubItems[1].Text);
                    tw.WriteLine(objectListView1.Items[i].SubItems[2].Text);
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
                textBox2.Text = tr.ReadLine();
                // trackBar2 is read before trackBar1, matching save. A missing or non-numeric line
                // makes int.Parse throw, and the catch reports it, with the fields read so far
                // already set.
                trackBar2.Value = int.Parse(tr.ReadLine());
                trackBar1.Value = int.Parse(tr.ReadLine());
                comboBox1.SelectedIndex = int.Parse(tr.ReadLine());
                string line;
                // Each pass uses three lines: the one from the loop test as the sentence, then the
                // topic and the link. If the file ends partway through a row, ReadLine gives null
                // for the missing values.
                while ((line = tr.ReadLine()) != null)
                {
                    string topic = tr.ReadLine();
                    addInList(line, topic, tr.ReadLine());
                }
                tr.Close();
                // With rows present, the control enters the finished state, so the next click
                // clears them instead of starting a run on top of them. With no rows, button1
                // keeps its current text.
                if (objectListView1.Items.Count != 0)
                {
                    button1.Text = "Clear";
                    button1.Image = Properties.Resources.refresh;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// trackBar2 spans 0–20 and starts at 5, and trackBar1 spans 1–10 and starts at 3. These
        /// ranges bound what load may set without an exception.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            textBox2 = new TextBox();
            trackBar1 = new TrackBar();
            trackBar2 = new TrackBar();
            comboBox1 = new ComboBox();
            button1 = new Button();
            button2 = new Button();
            progressBar1 = new ProgressBar();
            objectListView1 = new ObjectListView();
            olvColumn1 = new OLVColumn();
            olvColumn2 = new OLVColumn();
            olvColumn3 = new OLVColumn();
            ((ISupportInitialize)trackBar1).BeginInit();
            ((ISupportInitialize)trackBar2).BeginInit();
            ((ISupportInitialize)objectListView1).BeginInit();
            SuspendLayout();
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(8, 11);
            label1.Name = "label1";
            label1.Text = "Topic:";
            //
            // textBox2
            //
            textBox2.Location = new Point(130, 8);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(200, 20);
            textBox2.TabIndex = 0;
            //
            // label4
            //
            label4.AutoSize = true;
            label4.Location = new Point(340, 11);
            label4.Name = "label4";
            label4.Text = "Source:";
            //
            // comboBox1
            //
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "News", "Small Business", "Google", "Live Search" });
            comboBox1.Location = new Point(400, 8);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(140, 21);
            comboBox1.TabIndex = 1;
            comboBox1.SelectedIndex = 0;
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(8, 45);
            label2.Name = "label2";
            label2.Text = "Keywords:";
            //
            // trackBar2
            //
            trackBar2.Location = new Point(130, 38);
            trackBar2.Maximum = 20;
            trackBar2.Name = "trackBar2";
            trackBar2.Size = new Size(200, 45);
            trackBar2.TabIndex = 2;
            trackBar2.Value = 5;
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new Point(340, 45);
            label3.Name = "label3";
            label3.Text = "Sentences per keyword:";
            //
            // trackBar1
            //
            trackBar1.Location = new Point(470, 38);
            trackBar1.Maximum = 10;
            trackBar1.Minimum = 1;
            trackBar1.Name = "trackBar1";
            trackBar1.Size = new Size(200, 45);
            trackBar1.TabIndex = 3;
            trackBar1.Value = 3;
            //
            // button1
            //
            button1.Image = Properties.Resources.play;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(8, 90);
            button1.Name = "button1";
            button1.Size = new Size(100, 23);
            button1.TabIndex = 4;
            button1.Text = "Start";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            //
            // button2
            //
            button2.Enabled = false;
            button2.Image = Properties.Resources.play_pause;
            button2.ImageAlign = ContentAlignment.MiddleLeft;
            button2.Location = new Point(115, 90);
            button2.Name = "button2";
            button2.Size = new Size(100, 23);
            button2.TabIndex = 5;
            button2.Text = "Pause";
            button2.TextAlign = ContentAlignment.MiddleRight;
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            //
            // progressBar1
            //
            progressBar1.Location = new Point(225, 92);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(653, 20);
            //
            // objectListView1
            //
            objectListView1.AllColumns.Add(olvColumn1);
            objectListView1.AllColumns.Add(olvColumn2);
            objectListView1.AllColumns.Add(olvColumn3);
            objectListView1.Columns.AddRange(new ColumnHeader[] { olvColumn1, olvColumn2, olvColumn3 });
            objectListView1.EmptyListMsg = "Press Start to find sentences for the topic";
            objectListView1.Location = new Point(8, 122);
            objectListView1.Name = "objectListView1";
            objectListView1.ShowGroups = false;
            objectListView1.Size = new Size(870, 462);
            objectListView1.TabIndex = 6;
            objectListView1.UseCompatibleStateImageBehavior = false;
            objectListView1.View = View.Details;
            //
            // olvColumn1
            //
            olvColumn1.AspectName = "Sentence";
            olvColumn1.FillsFreeSpace = true;
            olvColumn1.Text = "Sentence";
            olvColumn1.Width = 560;
            //
            // olvColumn2
            //
            olvColumn2.AspectName = "Topic";
            olvColumn2.Text = "Keyword";
            olvColumn2.Width = 120;
            //
            // olvColumn3
            //
            olvColumn3.AspectName = "Link";
            olvColumn3.Text = "Link";
            olvColumn3.Width = 180;
            //
            // uArticleCreator
            //
            Controls.Add(label1);
            Controls.Add(textBox2);
            Controls.Add(label4);
            Controls.Add(comboBox1);
            Controls.Add(label2);
            Controls.Add(trackBar2);
            Controls.Add(label3);
            Controls.Add(trackBar1);
            Controls.Add(button1);
            Controls.Add(button2);
            Controls.Add(progressBar1);
            Controls.Add(objectListView1);
            Name = "uArticleCreator";
            Size = new Size(890, 595);
            ((ISupportInitialize)trackBar1).EndInit();
            ((ISupportInitialize)trackBar2).EndInit();
            ((ISupportInitialize)objectListView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

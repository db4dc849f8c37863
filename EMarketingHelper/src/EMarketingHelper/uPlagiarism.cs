using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using BrightIdeasSoftware;

namespace EMarketingHelper
{
    /// <summary>
    /// Plagiarism Detector: searches the web for the pieces of an article (whole sentences or runs
    /// of words, comboBox1) through DownloadPlag.Download and lists those that are found.
    /// </summary>
    public class uPlagiarism : UserControl
    {
        public bool stop = false;
        DownloadPlag.Download d = null;

        private IContainer components = null;
        private Label label1;
        private Label label3;
        public Label label2;
        public RichTextBox richTextBox1;
        public ComboBox comboBox1;
        public Button button1;
        public ProgressBar progressBar1;
        public ObjectListView objectListView1;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;

        public uPlagiarism()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from the search workers: the list adds the row on its own thread.
        /// </summary>
        public void addInList(string sentence, string results, string url)
        {
            objectListView1.AddObject(new plagiarismo(sentence, results, url));
        }

        public void SetProgressPercent(int pr)
        {
            progressBar1.Value = pr;
        }

        public void ResetProgressPercent()
        {
            progressBar1.Value = 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (button1.Text == "Detect")
            {
                objectListView1.ClearObjects();
                label2.Text = "";
                button1.Text = "Stop";
                button1.Image = Properties.Resources.play_stop;
                if (d == null)
                    d = new DownloadPlag.Download(this);
                else
                    d.ReDownload();
                // With no piece to search no worker starts: the button goes back at once.
                d.ResetButtons();
            }
            else
            {
                stop = true;
                button1.Enabled = false;
            }
        }

        /// <summary>
        /// The mode, the summary, the article as its line count and lines, then three lines per row.
        /// </summary>
        public void save(string file)
        {
            try
            {
                TextWriter tw = new StreamWriter(file);
                tw.WriteLine(comboBox1.SelectedIndex);
                tw.WriteLine(label2.Text);
                tw.WriteLine(richTextBox1.Lines.Length);
                foreach (string l in richTextBox1.Lines)
                    tw.WriteLine(l);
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
                comboBox1.SelectedIndex = int.Parse(tr.ReadLine());
                label2.Text = tr.ReadLine();
                int n = int.Parse(tr.ReadLine());
                string[] lines = new string[n];
                for (int i = 0; i < n; i++)
                    lines[i] = tr.ReadLine();
                richTextBox1.Text = string.Join("\n", lines);
                string line;
                while ((line = tr.ReadLine()) != null)
                {
                    string results = tr.ReadLine();
                    addInList(line, results, tr.ReadLine());
                }
                tr.Close();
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

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            richTextBox1 = new RichTextBox();
            comboBox1 = new ComboBox();
            button1 = new Button();
            progressBar1 = new ProgressBar();
            objectListView1 = new ObjectListView();
            olvColumn1 = new OLVColumn();
            olvColumn2 = new OLVColumn();
            olvColumn3 = new OLVColumn();
            ((ISupportInitialize)objectListView1).BeginInit();
            SuspendLayout();
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(8, 8);
            label1.Name = "label1";
            label1.Text = "Article:";
            //
            // richTextBox1
            //
            richTextBox1.Location = new Point(8, 26);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new Size(870, 220);
            richTextBox1.TabIndex = 0;
            richTextBox1.Text = "";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new Point(8, 258);
            label3.Name = "label3";
            label3.Text = "Search for:";
            //
            // comboBox1
            //
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "Whole sentences", "Runs of 11 words", "Runs of 9 words" });
            comboBox1.Location = new Point(80, 255);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(160, 21);
            comboBox1.TabIndex = 1;
            comboBox1.SelectedIndex = 0;
            //
            // button1
            //
            button1.Image = Properties.Resources.play;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(250, 253);
            button1.Name = "button1";
            button1.Size = new Size(100, 23);
            button1.TabIndex = 2;
            button1.Text = "Detect";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            //
            // progressBar1
            //
            progressBar1.Location = new Point(360, 255);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(518, 20);
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(8, 284);
            label2.Name = "label2";
            label2.Text = "";
            //
            // objectListView1
            //
            objectListView1.AllColumns.Add(olvColumn1);
            objectListView1.AllColumns.Add(olvColumn2);
            objectListView1.AllColumns.Add(olvColumn3);
            objectListView1.Columns.AddRange(new ColumnHeader[] { olvColumn1, olvColumn2, olvColumn3 });
            objectListView1.EmptyListMsg = "Press Detect to search the web for the article";
            objectListView1.Location = new Point(8, 304);
            objectListView1.Name = "objectListView1";
            objectListView1.ShowGroups = false;
            objectListView1.Size = new Size(870, 280);
            objectListView1.TabIndex = 3;
            objectListView1.UseCompatibleStateImageBehavior = false;
            objectListView1.View = View.Details;
            //
            // olvColumn1
            //
            olvColumn1.AspectName = "Sentence";
            olvColumn1.Text = "Sentence";
            olvColumn1.Width = 520;
            //
            // olvColumn2
            //
            olvColumn2.AspectName = "Results";
            olvColumn2.Text = "Results";
            olvColumn2.Width = 70;
            //
            // olvColumn3
            //
            olvColumn3.AspectName = "Url";
            olvColumn3.FillsFreeSpace = true;
            olvColumn3.Text = "Found at";
            olvColumn3.Width = 260;
            //
            // uPlagiarism
            //
            Controls.Add(label1);
            Controls.Add(richTextBox1);
            Controls.Add(label3);
            Controls.Add(comboBox1);
            Controls.Add(button1);
            Controls.Add(progressBar1);
            Controls.Add(label2);
            Controls.Add(objectListView1);
            Name = "uPlagiarism";
            Size = new Size(890, 595);
            ((ISupportInitialize)objectListView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

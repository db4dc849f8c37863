/*
 * A user control that takes text and two languages from the screen and starts a translation when
 * the button is clicked. The click handler disables the button, clears the result box and hands
 * the control itself to a DownloadTranslate.Download object. That object is created on the first
 * click and reused afterwards. Progress comes back through SetProgressPercent, and save and load
 * keep both languages and both texts in a line-based file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace EMarketingHelper
{
    /// <summary>
    /// Translator: translates richTextBox1 from the language of comboBox3 to that of comboBox1 into
    /// richTextBox3, through DownloadTranslate.Download. The items spell Gapi.Language.Language names.
    /// </summary>
    public class uTranslate : UserControl
    {
        /// <summary>
        /// Stays null until the first click, then holds the one Download object that every later
        /// click restarts with ReDownload.
        /// </summary>
        DownloadTranslate.Download d = null;

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        public RichTextBox richTextBox1;
        public RichTextBox richTextBox3;
        public ComboBox comboBox1;
        public ComboBox comboBox3;
        public Button button1;
        public ProgressBar progressBar1;

        public uTranslate()
        {
            InitializeComponent();
        }

        public void SetProgressPercent(int pr)
        {
            // ProgressBar throws if the value is outside Minimum..Maximum, which is 0..100 here
            // because the designer code sets neither.
            progressBar1.Value = pr;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            button1.Enabled = false;
            button1.Text = "Translating";
            button1.Image = Properties.Resources.play_stop;
            richTextBox3.Text = "";
            if (d == null)
                d = new DownloadTranslate.Download(this);
            else
                d.ReDownload();
        }

        /// <summary>
        /// The two languages, then each text as its line count and its lines.
        /// </summary>
        public void save(string file)
        {
            try
            {
                TextWriter tw = new StreamWriter(file);
                // Languages are kept as list positions, so a saved file keeps its meaning only
                // while the item order in InitializeComponent stays the same.
                tw.WriteLine(comboBox3.SelectedIndex);
                tw.WriteLine(comboBox1.SelectedIndex);
                foreach (RichTextBox r in new RichTextBox[] { richTextBox1, richTextBox3 })
                {
                    // The count comes first so load knows how many lines to read; a two-line text
                    // is written as "2" followed by both lines.
                    tw.WriteLine(r.Lines.Length);
                    foreach (string l in r.Lines)
                        tw.WriteLine(l);
                }
                tw.Close();
            }
            catch (Exception ex)
            {
                // Any error, such as an unwritable path, is shown to the user and not rethrown.
                MessageBox.Show(ex.ToString());
            }
        }

        public void load(string file)
        {
            try
            {
                TextReader tr = new StreamReader(file);
                // The reads must follow the order of save. A short file makes int.Parse throw, and
                // controls already set before the failure keep their new values.
                comboBox3.SelectedIndex = int.Parse(tr.ReadLine());
                comboBox1.SelectedIndex = int.Parse(tr.ReadLine());
                foreach (RichTextBox r in new RichTextBox[] { richTextBox1, richTextBox3 })
                {
                    int n = int.Parse(tr.ReadLine());
                    string[] lines = new string[n];
                    for (int i = 0; i < n; i++)
                        lines[i] = tr.ReadLine();
                    r.Text = string.Join("\n", lines);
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
            richTextBox3 = new RichTextBox();
            comboBox1 = new ComboBox();
            comboBox3 = new ComboBox();
            button1 = new Button();
            progressBar1 = new ProgressBar();
            SuspendLayout();
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(8, 11);
            label1.Name = "label1";
            label1.Text = "From:";
            //
            // comboBox3
            //
            comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox3.Items.AddRange(new object[] { "English", "French", "German", "Spanish" });
            comboBox3.Location = new Point(50, 8);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(120, 21);
            comboBox3.TabIndex = 0;
            comboBox3.SelectedIndex = 0;
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(180, 11);
            label2.Name = "label2";
            label2.Text = "To:";
            //
            // comboBox1
            //
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "English", "French", "German", "Spanish" });
            comboBox1.Location = new Point(210, 8);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(120, 21);
            comboBox1.TabIndex = 1;
            comboBox1.SelectedIndex = 1;
            //
            // button1
            //
            button1.Image = Properties.Resources.play;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(340, 6);
            button1.Name = "button1";
            button1.Size = new Size(110, 23);
            button1.TabIndex = 2;
            button1.Text = "Translate";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            //
            // progressBar1
            //
            progressBar1.Location = new Point(460, 8);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(418, 20);
            //
            // richTextBox1
            //
            richTextBox1.Location = new Point(8, 38);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new Size(870, 260);
            richTextBox1.TabIndex = 3;
            richTextBox1.Text = "";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new Point(8, 304);
            label3.Name = "label3";
            label3.Text = "Translation:";
            //
            // richTextBox3
            //
            richTextBox3.Location = new Point(8, 322);
            richTextBox3.Name = "richTextBox3";
            richTextBox3.ReadOnly = true;
            richTextBox3.Size = new Size(870, 262);
            richTextBox3.TabIndex = 4;
            richTextBox3.Text = "";
            //
            // uTranslate
            //
            Controls.Add(label1);
            Controls.Add(comboBox3);
            Controls.Add(label2);
            Controls.Add(comboBox1);
            Controls.Add(button1);
            Controls.Add(progressBar1);
            Controls.Add(richTextBox1);
            Controls.Add(label3);
            Controls.Add(richTextBox3);
            Name = "uTranslate";
            Size = new Size(890, 595);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace EMarketingHelper.Website.CreateWebsite
{
    /// <summary>
    /// Edits the HTML of one rich section of the website. OK writes it back into that section's
    /// browser and asks the website creator for a new preview.
    /// </summary>
    public class EditorForm : Form
    {
        public TextBox textBox1;
        public Button button1;
        public Button button2;
        private Panel panel1;

        private WebBrowser wb;
        private uCreateWebsite wn;

        public EditorForm(WebBrowser wb, uCreateWebsite wn)
        {
            this.wb = wb;
            this.wn = wn;
            InitializeComponent();
            textBox1.Text = wn.str(wb.DocumentText);
        }

        /// <summary>
        /// Makes a rich section of a page: an empty document whose click opens the editor on it.
        /// Each load makes a new document, so the click is attached to each once it has completed.
        /// </summary>
        public static void hook(WebBrowser b, uCreateWebsite wn)
        {
            b.DocumentCompleted += delegate
            {
                b.Document.Click += delegate
                {
                    using (EditorForm f = new EditorForm(b, wn))
                        f.ShowDialog(b);
                };
            };
            b.DocumentText = "";
        }

        /// <summary>
        /// Asks for a picture; returns its path, or null when none was picked.
        /// </summary>
        public static string pick()
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "Pictures|*.jpg;*.jpeg;*.gif;*.png;*.bmp";
            if (d.ShowDialog() == DialogResult.OK)
                return d.FileName;
            return null;
        }

        /// <summary>
        /// Copies a picked picture into temp\images as name plus its extension, the file that
        /// uCreateWebsite.load and the preview use, and shows the copy in p when there is one.
        /// </summary>
        public static void image(string file, string name, PictureBox p)
        {
            string f = (win.mdir + @"temp\images\" + name + System.IO.Path.GetExtension(file)).Replace('\\', '/');
            System.IO.File.Copy(file, f, true);
            if (p != null)
            {
                Bitmap bm = new Bitmap(f);
                p.Image = new Bitmap(bm, bm.Width, bm.Height);
                bm.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(500, 30);
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.Name = "button1";
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Dock = System.Windows.Forms.DockStyle.Right;
            this.button2.Name = "button2";
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            // 
            // EditorForm
            // 
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(500, 320);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel1);
            this.Name = "EditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit (HTML)";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            wb.DocumentText = "<HTML><BODY>" + textBox1.Text + "</BODY></HTML>";
            wn.CreatePreview();
            DialogResult = DialogResult.OK;
        }
    }
}

using System;
using System.Windows.Forms;

namespace EMarketingHelper.Website.CreateWebsite
{
    /// <summary>
    /// General graphics: the chosen template's picture (panel2), the background color (panel1),
    /// the e-cover and header pictures; webBrowser2 previews the page.
    /// </summary>
    public class ucwGraphics : UserControl
    {
        public System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel3;

        public uCreateWebsite wn = null;
        public string img_ecover = "";
        public string img_header = "";

        public ucwGraphics(uCreateWebsite wn)
        {
            this.wn = wn;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Size = new System.Drawing.Size(360, 160);
            this.groupBox1.Text = "Template";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Size = new System.Drawing.Size(360, 50);
            this.groupBox2.Text = "Background color (click to change)";
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Left;
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(150, 23);
            this.button1.Text = "E-cover picture...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Dock = System.Windows.Forms.DockStyle.Left;
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(150, 23);
            this.button2.Text = "Header picture...";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Size = new System.Drawing.Size(360, 50);
            this.groupBox3.Text = "Pictures";
            // 
            // webBrowser2
            // 
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser2.Name = "webBrowser2";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.webBrowser2);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Text = "Preview";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox3);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.AutoScroll = true;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(380, 450);
            // 
            // ucwGraphics
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.panel3);
            this.Name = "ucwGraphics";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(750, 550);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void panel1_Click(object sender, EventArgs e)
        {
            ColorDialog d = new ColorDialog();
            d.Color = panel1.BackColor;
            if (d.ShowDialog() == DialogResult.OK)
            {
                panel1.BackColor = d.Color;
                wn.CreatePreview();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string f = EditorForm.pick();
            if (f != null)
                setecover(f);
        }

        /// <summary>
        /// Takes the e-cover picture: copies it into temp\images as ecover.
        /// </summary>
        public void setecover(string file)
        {
            img_ecover = file;
            EditorForm.image(file, "ecover", null);
            wn.CreatePreview();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string f = EditorForm.pick();
            if (f != null)
                setheader(f);
        }

        /// <summary>
        /// Takes the header picture: copies it into temp\images as header.
        /// </summary>
        public void setheader(string file)
        {
            img_header = file;
            EditorForm.image(file, "header", null);
            wn.CreatePreview();
        }
    }
}

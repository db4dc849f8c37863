using System;
using System.Windows.Forms;

namespace EMarketingHelper.Website.CreateWebsite
{
    /// <summary>
    /// Headlines: the main headline, the subheadline and two bold lines, each a rich section edited
    /// through EditorForm; webBrowser3 previews the page.
    /// </summary>
    public class ucwHeadlines : UserControl
    {
        public System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.WebBrowser webBrowser4;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.WebBrowser webBrowser5;
        private System.Windows.Forms.GroupBox groupBox4;
        public System.Windows.Forms.WebBrowser webBrowser3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Panel panel1;

        private uCreateWebsite wn = null;

        public ucwHeadlines(uCreateWebsite wn)
        {
            this.wn = wn;
            InitializeComponent();
            EditorForm.hook(webBrowser1, wn);
            EditorForm.hook(webBrowser2, wn);
            EditorForm.hook(webBrowser4, wn);
            EditorForm.hook(webBrowser5, wn);
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.webBrowser4 = new System.Windows.Forms.WebBrowser();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.webBrowser5 = new System.Windows.Forms.WebBrowser();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.webBrowser3 = new System.Windows.Forms.WebBrowser();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.webBrowser1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Size = new System.Drawing.Size(360, 90);
            this.groupBox1.Text = "Main headline (click to edit)";
            // 
            // webBrowser2
            // 
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser2.Name = "webBrowser2";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.webBrowser2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Size = new System.Drawing.Size(360, 90);
            this.groupBox2.Text = "Subheadline";
            // 
            // webBrowser4
            // 
            this.webBrowser4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser4.Name = "webBrowser4";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.webBrowser4);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Size = new System.Drawing.Size(360, 90);
            this.groupBox3.Text = "First bold line";
            // 
            // webBrowser5
            // 
            this.webBrowser5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser5.Name = "webBrowser5";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.webBrowser5);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Size = new System.Drawing.Size(360, 90);
            this.groupBox4.Text = "Second bold line";
            // 
            // webBrowser3
            // 
            this.webBrowser3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser3.Name = "webBrowser3";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.webBrowser3);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Text = "Preview";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.AutoScroll = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(380, 450);
            // 
            // ucwHeadlines
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.panel1);
            this.Name = "ucwHeadlines";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(750, 550);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


    }
}

/*
 * Two wizard pages for building a website. ucwTemplate lists the template names it finds as .jpg
 * previews in win.mdir + "templates", shows the selected preview, and mirrors it to wn.grap.panel2
 * when that exists. On each selection it copies the template's index.html and image files into
 * win.mdir + "temp" and keeps the copied HTML in ts. ucwBenefits hosts three WebBrowser controls;
 * a click in either of two of them opens a modal EditorForm on that browser.
 */
using System;
using System.Windows.Forms;

namespace EMarketingHelper.Website.CreateWebsite
{

    /// <summary>
    /// Template picker page. It expects each template as a preview "templates\&lt;name&gt;.jpg"
    /// next to a folder "templates\&lt;name&gt;" holding index.html and an images subfolder.
    /// </summary>
    public class ucwTemplate : UserControl
    {
        private SplitContainer splitContainer11;
        public ListBox listBox1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer11 = new System.Windows.Forms.SplitContainer();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.splitContainer11.Panel2.SuspendLayout();
            this.splitContainer11.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer11
            // 
            this.splitContainer11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer11.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer11.IsSplitterFixed = true;
            this.splitContainer11.Location = new System.Drawing.Point(0, 0);
            this.splitContainer11.Name = "splitContainer11";
            // 
            // splitContainer11.Panel1
            // 
            this.splitContainer11.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.splitContainer11.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            // 
            // splitContainer11.Panel2
            // 
            this.splitContainer11.Panel2.Controls.Add(this.listBox1);
            this.splitContainer11.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitContainer11.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitContainer11.Size = new System.Drawing.Size(649, 452);
            this.splitContainer11.SplitterDistance = 447;
            this.splitContainer11.TabIndex = 1;
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBox1.Size = new System.Drawing.Size(198, 446);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // ucwTemplate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer11);
            this.Name = "ucwTemplate";
            this.Size = new System.Drawing.Size(649, 452);
            this.splitContainer11.Panel2.ResumeLayout(false);
            this.splitContainer11.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        public uCreateWebsite wn = null;
        /// <summary>
        /// Text of temp\index.html after the last create_temp that got that far; it keeps its old
        /// value if an earlier step threw.
        /// </summary>
        public string ts = "";
        /// <summary>
        /// When false, create_temp leaves temp\images in place, so image files from earlier
        /// templates stay beside the new ones. Only the three-argument constructor sets it to
        /// false.
        /// </summary>
        bool yes = true;

        public ucwTemplate()
        {
            InitializeComponent();
            InitializeControls();
        }

        public ucwTemplate(uCreateWebsite wn)
        {
            this.wn = wn;
            InitializeComponent();
            InitializeControls();
        }

        public ucwTemplate(uCreateWebsite wn, bool yes)
        {
            this.yes = false;
            this.wn = wn;
            InitializeComponent();
            InitializeControls();
        }

        private void InitializeControls()
        {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(win.mdir + "templates");
            System.IO.FileInfo[] files = di.GetFiles("*.jpg");

            foreach (System.IO.FileInfo fi in files)
            {
                // Drops the last four characters, the ".jpg" extension, so "Blue.jpg" is listed as
                // "Blue".
                listBox1.Items.Add(fi.Name.Remove(fi.Name.Length - 4));
            }

            // Throws if no .jpg file was found. Because the SelectedIndexChanged handler is
            // already attached, this assignment also runs listBox1_SelectedIndexChanged before the
            // next two lines run.
            listBox1.SelectedIndex = 0;
            splitContainer11.Panel1.BackgroundImage = (System.Drawing.Bitmap)System.Drawing.Image.FromFile((win.mdir + "templates\\" + listBox1.Items[0].ToString() + ".jpg").Replace('\\', '/'));
            create_temp(listBox1.Items[0].ToString());
        }

        /// <summary>
        /// Give the file s (which is a template) it copies the html file into the temporary folder
        /// </summary>
        /// <param name="s">Name of template</param>
        public void create_temp(string s)
        {
            try
            {
                if (yes)
                {
                    if (System.IO.Directory.Exists(win.mdir + "temp\\images"))
                        System.IO.Directory.Delete(win.mdir + "temp\\images", true);
                    System.IO.Directory.CreateDirectory(win.mdir + "temp\\images");
                }

                // Overwrites any index.html already in temp, so temp always reflects the last
                // template chosen.
                System.IO.File.Copy(win.mdir + "templates\\" + s + "\\index.html", win.mdir + "temp\\index.html", true);

                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(win.mdir + "templates\\" + s + "\\images");
                System.IO.FileInfo[] files = di.GetFiles("*.*");

                foreach (System.IO.FileInfo fi in files)
                {
                    // Copies every file from the template's images folder, flat, overwriting files
                    // with the same name.
                    System.IO.File.Copy(fi.FullName, win.mdir + "temp\\images\\" + fi.Name, true);
                }

                ts = System.IO.File.ReadAllText(win.mdir + "temp\\index.html");
            }
            catch (Exception e)
            {
                // Any failure, such as a missing template folder, is only shown to the user; the
                // copy may be left partly done.
                MessageBox.Show(e.ToString());
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Bitmap is copied and the original disposed so the copy holds no lock on the .jpg
            // file, which GDI+ keeps while a file-loaded Bitmap is alive.
            System.Drawing.Bitmap b = new System.Drawing.Bitmap((win.mdir + "\\templates\\" + listBox1.Items[listBox1.SelectedIndex].ToString() + ".jpg").Replace('\\', '/'));
            var bitmap = new System.Drawing.Bitmap(b, b.Width, b.Height);
            b.Dispose();
            splitContainer11.Panel1.BackgroundImage = bitmap;

            // Runs after the preview is shown, so a failed copy still leaves the new preview
            // visible.
            create_temp(listBox1.Items[listBox1.SelectedIndex].ToString());

            // The graphics panel only exists after it has been created, so its background is
            // updated only when grap is set; a template page made without a website creator has
            // none.
            if (wn != null && wn.grap != null)
            {
                wn.grap.panel2.BackgroundImage = bitmap;
            }
        }

        /// <summary>
        /// Repeats the preview half of the selection handler without touching the temp folder, to
        /// push the current preview back onto the graphics panel.
        /// </summary>
        public void reset_template_to_graphics()
        {
            System.Drawing.Bitmap b = new System.Drawing.Bitmap((win.mdir + "\\templates\\" + listBox1.Items[listBox1.SelectedIndex].ToString() + ".jpg").Replace('\\', '/'));
            var bitmap = new System.Drawing.Bitmap(b, b.Width, b.Height);
            b.Dispose();
            splitContainer11.Panel1.BackgroundImage = bitmap;

            if (wn != null && wn.grap != null)
            {
                wn.grap.panel2.BackgroundImage = bitmap;
            }
        }

    }

    /// <summary>
    /// Page where two HTML fragments, the benefits summary and the reason for the product, are
    /// edited by clicking them; webBrowser6 is only placed in the layout here.
    /// </summary>
    public class ucwBenefits : UserControl
    {
        private SplitContainer splitContainer3;
        private GroupBox groupBox26;
        private GroupBox groupBox28;
        private GroupBox groupBox29;
        public WebBrowser webBrowser2;
        public WebBrowser webBrowser1;
        public WebBrowser webBrowser6;

        private uCreateWebsite wn = null; // reference to calling webcreator instance

        private System.ComponentModel.IContainer components = null;

        public ucwBenefits()
        {
            InitializeComponent();
            InitializeControls();
        }

        public ucwBenefits(uCreateWebsite wn)
        {
            this.wn = wn;
            InitializeComponent();
            InitializeControls();
        }

        /// <summary>
        /// The handlers added here run alongside the empty designer handlers attached in
        /// InitializeComponent.
        /// </summary>
        public void InitializeControls()
        {
            // Each load, the empty one set here and every edit, makes a new Document once it has
            // completed; the Click handlers are attached to each of them then.
            webBrowser1.DocumentCompleted += delegate { webBrowser1.Document.Click += new HtmlElementEventHandler(Document1_Click); };
            webBrowser2.DocumentCompleted += delegate { webBrowser2.Document.Click += new HtmlElementEventHandler(Document2_Click); };
            // Setting DocumentText, even to "", loads a document and raises DocumentCompleted, so
            // a Document exists to take the Click handler.
            webBrowser1.DocumentText = "";
            webBrowser2.DocumentText = "";
        }

        private void Document1_Click(object sender, HtmlElementEventArgs e)
        {
            // The editor gets the browser itself, so edits it makes land in that browser's
            // document; the form is disposed once the dialog closes.
            using (EditorForm f = new EMarketingHelper.Website.CreateWebsite.EditorForm(webBrowser1, wn))
                f.ShowDialog(this);
        }

        private void Document2_Click(object sender, HtmlElementEventArgs e)
        {
            using (EditorForm f = new EMarketingHelper.Website.CreateWebsite.EditorForm(webBrowser2, wn))
                f.ShowDialog(this);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.webBrowser6 = new System.Windows.Forms.WebBrowser();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.groupBox28 = new System.Windows.Forms.GroupBox();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox29.SuspendLayout();
            this.groupBox28.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.groupBox26);
            this.splitContainer3.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.groupBox29);
            this.splitContainer3.Panel2.Controls.Add(this.groupBox28);
            this.splitContainer3.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitContainer3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitContainer3.Size = new System.Drawing.Size(611, 451);
            this.splitContainer3.SplitterDistance = 182;
            this.splitContainer3.TabIndex = 2;
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this.webBrowser6);
            this.groupBox26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox26.Location = new System.Drawing.Point(0, 0);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(182, 451);
            this.groupBox26.TabIndex = 0;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "Preview";
            // 
            // webBrowser6
            // 
            this.webBrowser6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser6.Location = new System.Drawing.Point(3, 16);
            this.webBrowser6.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser6.Name = "webBrowser6";
            this.webBrowser6.Size = new System.Drawing.Size(176, 432);
            this.webBrowser6.TabIndex = 0;
            // 
            // groupBox29
            // 
            this.groupBox29.Controls.Add(this.webBrowser1);
            this.groupBox29.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox29.Location = new System.Drawing.Point(0, 201);
            this.groupBox29.Margin = new System.Windows.Forms.Padding(10);
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.groupBox29.Size = new System.Drawing.Size(425, 206);
            this.groupBox29.TabIndex = 1;
            this.groupBox29.TabStop = false;
            this.groupBox29.Text = "Reason Why You Created The Product";
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(3, 16);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(419, 187);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // groupBox28
            // 
            this.groupBox28.Controls.Add(this.webBrowser2);
            this.groupBox28.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox28.Location = new System.Drawing.Point(0, 0);
            this.groupBox28.Margin = new System.Windows.Forms.Padding(10);
            this.groupBox28.Name = "groupBox28";
            this.groupBox28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.groupBox28.Size = new System.Drawing.Size(425, 201);
            this.groupBox28.TabIndex = 2;
            this.groupBox28.TabStop = false;
            this.groupBox28.Text = "Summary of Benefits";
            // 
            // webBrowser2
            // 
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser2.Location = new System.Drawing.Point(3, 16);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Size = new System.Drawing.Size(419, 182);
            this.webBrowser2.TabIndex = 0;
            this.webBrowser2.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser2_DocumentCompleted);
            // 
            // ucwBenefits
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer3);
            this.Name = "ucwBenefits";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(611, 451);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.groupBox26.ResumeLayout(false);
            this.groupBox29.ResumeLayout(false);
            this.groupBox28.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Empty; the work on document completion is done by the anonymous handlers from
        /// InitializeControls.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        private void webBrowser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }
    }
}

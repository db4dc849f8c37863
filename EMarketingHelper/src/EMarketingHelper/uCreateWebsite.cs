/*
 * Edits one sales web page through a row of tabs, each hosting an editor control, and shows the
 * result as a live preview. Editors are created the first time their tab is opened and kept in
 * public fields, where null means the section does not exist yet; save, load and the preview
 * builder all skip null editors. A preview request arms a 200 ms timer, whose tick fills every
 * dash-wrapped placeholder in the template text with editor content, writes index.html under the
 * temp folder of win.mdir and points each created editor's preview browser at it. save and load
 * store plain fields as lines in one project file and rich text as .bro files in temp\tmp, and
 * both must walk the editors in the same order with the same editors present.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using EMarketingHelper.Website.CreateWebsite;

#endregion

namespace EMarketingHelper
{
    /// <summary>
    /// Hosts the editors and owns the shared build logic. Each editor is given this control when it
    /// is constructed, and grap and sett are also given it through their wn field when their tabs
    /// open.
    /// </summary>
    public class uCreateWebsite : UserControl
    {
        private GroupBox groupBox2;
        private TabPage tabPage10;
        private TabPage tabPage1;
        private TabPage tabPage13;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage5;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private TabPage tabPage9;
        private TabPage tabPage12;
        /// <summary>
        /// The position of each page in TabPages, not its designer TabIndex, is what the selection
        /// handler switches on.
        /// </summary>
        public TabControl tabControl1;
        /// <summary>
        /// Debounce timer for the preview. InitializeComponent sets its interval to 200 ms, and
        /// CreatePreview starts it.
        /// </summary>
        private Timer timer1;
        private IContainer components;
        private TabPage tabPage4;
        /// <summary>
        /// The window passed to either constructor, stored before the designer code runs.
        /// </summary>
        public win wn;

        /// <summary>
        /// One field per editor page. Each stays null until its tab is first selected, and a null
        /// field makes save, load and CreatePreview2 leave out that section, so the layout of the
        /// project file depends on which of these are set.
        /// </summary>
        public ucwGraphics grap = null;
        public ucwTemplate temp = null;
        public ucwBenefits bene = null;
        public ucwFeatures feat = null;
        public ucwIntros intr = null;
        public ucwSettings sett = null;
        public ucwHeadlines head = null;
        public ucwGet get = null;
        public ucwBuyNow buy = null;
        public ucwClosing clo = null;

        /// <summary>
        /// The generate and videos editors follow the same lazy rule as the fields above.
        /// </summary>
        public ucwGenerate gen = null;
        public ucwVideos vid = null;

        public bool paused = false;
        public bool stop = false;


        /// <summary>
        /// Designer layout. The order of the Controls.Add calls on tabControl1 fixes each page's
        /// position in TabPages, and the selection handler's case numbers refer to those positions;
        /// the TabIndex values set here do not follow that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.tabControl1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(6, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox2.Size = new System.Drawing.Size(764, 618);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Create Website";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage10);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage13);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage9);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage12);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(758, 599);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage10
            // 
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage10.Size = new System.Drawing.Size(750, 573);
            this.tabPage10.TabIndex = 9;
            this.tabPage10.Text = "Template";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage1.Size = new System.Drawing.Size(750, 573);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General Settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage13
            // 
            this.tabPage13.Location = new System.Drawing.Point(4, 22);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage13.Size = new System.Drawing.Size(750, 573);
            this.tabPage13.TabIndex = 12;
            this.tabPage13.Text = "General Graphics";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage2.Size = new System.Drawing.Size(750, 573);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Headlines";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tabPage3.Size = new System.Drawing.Size(750, 573);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Intros";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage5.Size = new System.Drawing.Size(750, 573);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Benefits";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage6.Size = new System.Drawing.Size(750, 573);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Features";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage7.Size = new System.Drawing.Size(750, 573);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "What you get";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // tabPage8
            // 
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage8.Size = new System.Drawing.Size(750, 573);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Buy now";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // tabPage9
            // 
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage9.Size = new System.Drawing.Size(750, 573);
            this.tabPage9.TabIndex = 8;
            this.tabPage9.Text = "Closing";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(750, 573);
            this.tabPage4.TabIndex = 13;
            this.tabPage4.Text = "Videos";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage12
            // 
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPage12.Size = new System.Drawing.Size(750, 573);
            this.tabPage12.TabIndex = 11;
            this.tabPage12.Text = "Generate";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // uCreateWebsite
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.groupBox2);
            this.Name = "uCreateWebsite";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(776, 630);
            this.groupBox2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #region save

        /// <summary>
        /// Strips the absolute temp folder from HTML so saved content uses relative "images/..."
        /// paths. Both the backslash and the forward-slash forms of win.mdir are removed, because
        /// the browser may report either one.
        /// </summary>
        public string rep(string s)
        {
            // Handles the mixed form, where win.mdir keeps its backslashes and only the trailing
            // "temp/" uses a forward slash.
            s = s.Replace(win.mdir + "temp/", "");
            // Handles the fully forward-slashed form of the same folder, so running both
            // replacements covers either form the browser produced.
            s = s.Replace(win.mdir.Replace("\\", "/") + "temp/", "");
            return s;
        }

        /// <summary>
        /// Writes a project as one line-based text file plus a set of .bro files under temp\tmp
        /// holding the rich-text pages. Each section is written only when its tab page has been
        /// created, so a file can be read back correctly only when load finds the same set of pages
        /// created. The order of sections and of lines within them must match load exactly, because
        /// load reads lines by position and nothing in the file names them.
        /// </summary>
        public void save(string file)
        {
            // StreamWriter creates the file or overwrites an existing one, so each save starts the
            // project from an empty file.
            TextWriter s = new StreamWriter(file);

            // template
            if (temp != null)
            {
                // Stores the selected template by its display text, which load matches back
                // against the list. A template must be selected here, since an index of -1 would
                // make the item lookup throw.
                s.WriteLine(temp.listBox1.Items[temp.listBox1.SelectedIndex].ToString());

            }
            if (sett != null)
            {
                // Settings section: the four text boxes in numeric order, then the source path of
                // the personal image, five lines in all.
                s.WriteLine(sett.textBox1.Text);               
                s.WriteLine(sett.textBox2.Text);               
                s.WriteLine(sett.textBox3.Text);               
                s.WriteLine(sett.textBox4.Text);                              
                s.WriteLine(sett.img_myimage);
                // Only this rich-text page is passed through rep before writing; the other .bro
                // files keep the browser text as it stands.
                File.WriteAllText(win.mdir + @"temp\tmp\sett1.bro", rep(sett.webBrowser4.DocumentText));
            }
            if (grap != null)
            {
                // Graphics section: e-cover path, header path and background colour, three lines.
                // ToHtml writes a known colour by name and other colours as a "#RRGGBB" string,
                // and FromHtml reads either form back in load.
                s.WriteLine(grap.img_ecover);
                s.WriteLine(grap.img_header);
                s.WriteLine(System.Drawing.ColorTranslator.ToHtml(grap.panel1.BackColor));
            }
            if (head != null)
            {
                // Headline browsers 1, 2, 4 and 5 go to head1 to head4 in that order, and load
                // must use the same mapping.
                File.WriteAllText(win.mdir + @"temp\tmp\head1.bro", head.webBrowser1.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\head2.bro", head.webBrowser2.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\head3.bro", head.webBrowser4.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\head4.bro", head.webBrowser5.DocumentText);
            }

            if (intr != null)
            {
                // The intro page adds no lines to the project file, only three .bro files.
                File.WriteAllText(win.mdir + @"temp\tmp\intro1.bro", intr.webBrowser1.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\intro2.bro", intr.webBrowser2.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\intro3.bro", intr.webBrowser3.DocumentText);
            }

            if (bene != null)
            {
                // The benefits page likewise adds only two .bro files.
                File.WriteAllText(win.mdir + @"temp\tmp\bene1.bro", bene.webBrowser1.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\bene2.bro", bene.webBrowser2.DocumentText);
            }

            if (feat != null)
            {
                // Features section: four text boxes, then the listView1 pairs and a separator,
                // then the listView2 pairs and a separator.
                s.WriteLine(feat.textBox4.Text);
                s.WriteLine(feat.textBox5.Text);
                s.WriteLine(feat.textBox6.Text);
                s.WriteLine(feat.textBox7.Text);
                for (int j = 0; j < feat.listView1.Items.Count; j++)
                {
                    // Each item is written as two lines, name then text. A value containing a line
                    // break would take more lines than load reads for it and shift every later
                    // field.
                    s.WriteLine(feat.listView1.Items[j].SubItems[0].Text);
                    s.WriteLine(feat.listView1.Items[j].SubItems[1].Text);
                }
                // This separator ends each list section. load relies on it to know where a
                // variable-length list stops.
                s.WriteLine("-----------------|||||---||||------||------");
                for (int j = 0; j < feat.listView2.Items.Count; j++)
                {
                    s.WriteLine(feat.listView2.Items[j].SubItems[0].Text);
                    s.WriteLine(feat.listView2.Items[j].SubItems[1].Text);
                }
                s.WriteLine("-----------------|||||---||||------||------");
            }

            if (get != null)
            {
                // What-you-get section: two text boxes, the bonus list with its separator, then
                // two .bro files.
                s.WriteLine(get.textBox4.Text);
                
                s.WriteLine(get.textBox5.Text);
                for (int j = 0; j < get.listView2.Items.Count; j++)
                {
                    s.WriteLine(get.listView2.Items[j].SubItems[0].Text);
                    s.WriteLine(get.listView2.Items[j].SubItems[1].Text);
                }
                s.WriteLine("-----------------|||||---||||------||------");

                File.WriteAllText(win.mdir + @"temp\tmp\get1.bro", get.webBrowser2.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\get2.bro", get.webBrowser3.DocumentText);
            }

            if (buy != null)
            {
                // The buy page writes its four .bro files first. Its text lines then follow in
                // this order: link, buy image path, guarantee image path, product name, price.
                File.WriteAllText(win.mdir + @"temp\tmp\buy1.bro", buy.webBrowser1.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\buy2.bro", buy.webBrowser2.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\buy3.bro", buy.webBrowser4.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\buy4.bro", buy.webBrowser5.DocumentText);
                s.WriteLine(buy.textBox1.Text);                
                s.WriteLine(buy.img_buy);
                s.WriteLine(buy.img_guar);
                s.WriteLine(buy.textBox2.Text);
                s.WriteLine(buy.textBox3.Text);
            }


            if (clo != null)
            {
                // Closing: four .bro files, then textBox2, textBox1, textBox4 and the signature
                // image path. The text boxes are not in numeric order, and load reads them in this
                // same order.
                File.WriteAllText(win.mdir + @"temp\tmp\clo1.bro", clo.webBrowser1.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\clo2.bro", clo.webBrowser2.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\clo3.bro", clo.webBrowser4.DocumentText);
                File.WriteAllText(win.mdir + @"temp\tmp\clo4.bro", clo.webBrowser5.DocumentText);

                s.WriteLine(clo.textBox2.Text);
                s.WriteLine(clo.textBox1.Text);
                s.WriteLine(clo.textBox4.Text);

                s.WriteLine(clo.img_sign);
            }

            if (vid != null)
            {
                // Videos: two text boxes, then the title/embed pairs and a separator.
                s.WriteLine(vid.textBox4.Text);

                s.WriteLine(vid.textBox5.Text);
                for (int j = 0; j < vid.listView2.Items.Count; j++)
                {
                    s.WriteLine(vid.listView2.Items[j].SubItems[0].Text);
                    s.WriteLine(vid.listView2.Items[j].SubItems[1].Text);
                }
                s.WriteLine("-----------------|||||---||||------||------");
            }

            if (gen != null)
            {
                // The generate page's four text boxes are the last lines of the file.
                s.WriteLine(gen.textBox1.Text);
                s.WriteLine(gen.textBox2.Text);
                s.WriteLine(gen.textBox3.Text);
                s.WriteLine(gen.textBox4.Text);
            }

            // Closing the writer flushes its buffered lines to disk.
            s.Close();
        }

        #endregion

        /// <summary>
        /// Reads a project in the same order save wrote it. Every section is guarded by the same
        /// null check as in save, so line positions stay aligned only while the same pages exist.
        /// The .bro files are read from the fixed temp\tmp paths, not from next to the project
        /// file, and are expected to be present.
        /// </summary>
        public void load(string file)
        {
            // The box is modal, so the reading below runs only after the user closes it.
            MessageBox.Show("EMarketing Helper finished loading your project", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            TextReader s = new StreamReader(file);
            string str = "";
            int i;
            // template
            if (temp != null)
            {
                // Selects the list entry whose text equals the saved line. With no match the
                // selection is left as it was; with duplicate entries the loop keeps going, so the
                // last match is selected.
                str = s.ReadLine();                
                for (i = 0; i < temp.listBox1.Items.Count; i++)
                {
                    if (temp.listBox1.Items[i].ToString() == str)
                        temp.listBox1.SelectedIndex = i;
                }
            }

            if (sett != null)
            {
                // Reads the five settings lines in the order save wrote them.
                sett.textBox1.Text = s.ReadLine();
                sett.textBox2.Text = s.ReadLine();
                sett.textBox3.Text = s.ReadLine();                
                sett.textBox4.Text = s.ReadLine();
                sett.img_myimage = s.ReadLine();
                if (sett.img_myimage != "")
                {
                    // Example: a saved path ending in "photo.png" becomes temp\images\myimage.png
                    // under win.mdir. The field now holds this temp path, so a later save writes
                    // it instead of the path that was read from the file.
                    sett.img_myimage = win.mdir + @"temp\images\myimage" + Path.GetExtension(sett.img_myimage);
                    // The image is reloaded from the fixed copy in temp\images, named by the saved
                    // extension, not from the saved path. Copying into a new Bitmap and disposing
                    // the original releases the GDI+ lock on the file, so the temp image can later
                    // be overwritten.
                    Bitmap bm = new Bitmap(sett.img_myimage.Replace('\\', '/'));
                    // The copy keeps the same width and height, so the picture is not resized.
                    Bitmap newBitmap = new Bitmap(bm, bm.Width, bm.Height);
                    bm.Dispose();
                    sett.pictureBox1.Image = newBitmap;
                }
                // Reverses rep: relative "images/" links are pointed back at the absolute temp
                // images folder so the editor browser can show them.
                sett.webBrowser4.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\sett1.bro").Replace("images/", win.mdir + @"temp/images/");                
            }

            if (grap != null)
            {

                // An empty line means no e-cover was chosen, and no file is opened for it.
                grap.img_ecover = s.ReadLine();
                if (grap.img_ecover != "")
                {
                    Bitmap bm = new Bitmap((win.mdir + @"temp\images\ecover" + Path.GetExtension(grap.img_ecover)).Replace('\\', '/'));
                    Bitmap newBitmap = new Bitmap(bm, bm.Width, bm.Height);
                    bm.Dispose();                    
                }
                // The header path follows the e-cover path, as in save.
                grap.img_header = s.ReadLine();
                if (grap.img_header != "")
                {
                    Bitmap bm = new Bitmap((win.mdir + @"temp\images\header" + Path.GetExtension(grap.img_header)).Replace('\\', '/'));
                    Bitmap newBitmap = new Bitmap(bm, bm.Width, bm.Height);
                    bm.Dispose();                     
                }
                // FromHtml reads the colour string that ToHtml wrote; an empty line gives
                // Color.Empty.
                grap.panel1.BackColor = System.Drawing.ColorTranslator.FromHtml(s.ReadLine());
            }
            if (head != null)
            {
                // The headline .bro files are loaded as stored, without the images/ rewrite that
                // the settings page gets.
                head.webBrowser1.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\head1.bro");
                head.webBrowser2.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\head2.bro");
                head.webBrowser4.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\head3.bro");
                head.webBrowser5.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\head4.bro");
            }

            if (intr != null)
            {
                intr.webBrowser1.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\intro1.bro");
                intr.webBrowser2.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\intro2.bro");
                intr.webBrowser3.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\intro3.bro");
            }

            if (bene != null)
            {
                bene.webBrowser1.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\bene1.bro");
                bene.webBrowser2.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\bene2.bro");
            }

            if (feat != null)
            {
                // Features: four text boxes, then the two lists, each ended by its own separator.
                feat.textBox4.Text = s.ReadLine();
                feat.textBox5.Text = s.ReadLine();
                feat.textBox6.Text = s.ReadLine();
                feat.textBox7.Text = s.ReadLine();
                // i serves as a done flag: 0 keeps reading pairs, and 1 means the separator has
                // been reached.
                i = 0;
                string j = "";
                // Reads name/text line pairs until the separator line or the end of the file. Each
                // entry takes two lines, so an entry name equal to the separator would end the
                // list early. An empty list is just the separator line.
                while (i == 0 && (str = s.ReadLine()) != null)
                {
                    if (str != "-----------------|||||---||||------||------")
                    {
                        j = s.ReadLine();
                        ListViewItem it = new ListViewItem(str);
                        it.SubItems.Add(j);
                        // Items are appended and the list is not cleared first, so entries already
                        // in the page stay ahead of the loaded ones.
                        feat.listView1.Items.Add(it);
                    }
                    else
                    {
                        i = 1;
                    }
                }
                i = 0;
                // The second list follows its own separator. The order of listView1 (testimonials)
                // and then listView2 (features) must match save.
                while (i == 0 && (str = s.ReadLine()) != null)
                {
                    if (str != "-----------------|||||---||||------||------")
                    {
                        j = s.ReadLine();
                        ListViewItem it = new ListViewItem(str);
                        it.SubItems.Add(j);
                        feat.listView2.Items.Add(it);
                    }
                    else
                    {
                        i = 1;
                    }
                }
            }

            if (get != null)
            {
                // Two text boxes, then the bonus list up to its separator, mirroring save.
                get.textBox4.Text = s.ReadLine();
                get.textBox5.Text = s.ReadLine();
                i = 0;
                string j = "";
                while (i == 0 && (str = s.ReadLine()) != null)
                {
                    if (str != "-----------------|||||---||||------||------")
                    {
                        j = s.ReadLine();
                        ListViewItem it = new ListViewItem(str);
                        it.SubItems.Add(j);
                        get.listView2.Items.Add(it);
                    }
                    else
                    {
                        i = 1;
                    }
                }

                // The .bro files are separate files, so only the order of the text lines must
                // match save.
                get.webBrowser2.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\get1.bro");
                get.webBrowser3.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\get2.bro");
            }

            if (buy != null)
            {
                // The .bro files do not affect the line order, and the five buy lines are read
                // after them.
                buy.webBrowser1.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\buy1.bro");
                buy.webBrowser2.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\buy2.bro");
                buy.webBrowser4.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\buy3.bro");
                buy.webBrowser5.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\buy4.bro");
                buy.textBox1.Text = s.ReadLine();               
                buy.img_buy = s.ReadLine();
                if (buy.img_buy != "")
                {
                    // Loaded from the fixed copy temp\images\buy plus the saved extension, like
                    // the other images; the guarantee image below uses temp\images\guarantee.
                    Bitmap bm = new Bitmap((win.mdir + @"temp\images\buy" + Path.GetExtension(buy.img_buy)).Replace('\\', '/'));
                    Bitmap newBitmap = new Bitmap(bm, bm.Width, bm.Height);
                    bm.Dispose();
                    buy.pictureBox1.Image = newBitmap;
                }
                buy.img_guar = s.ReadLine();
                if (buy.img_guar != "")
                {
                    Bitmap bm = new Bitmap((win.mdir + @"temp\images\guarantee" + Path.GetExtension(buy.img_guar)).Replace('\\', '/'));
                    Bitmap newBitmap = new Bitmap(bm, bm.Width, bm.Height);
                    bm.Dispose();
                    buy.pictureBox2.Image = newBitmap;
                }
                buy.textBox2.Text = s.ReadLine();
                buy.textBox3.Text = s.ReadLine();
            }


            if (clo != null)
            {
                // Closing .bro files come first, then the three text lines in save's order:
                // textBox2, textBox1, textBox4.
                clo.webBrowser1.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\clo1.bro");
                clo.webBrowser2.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\clo2.bro");
                clo.webBrowser4.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\clo3.bro");
                clo.webBrowser5.DocumentText = File.ReadAllText(win.mdir + @"temp\tmp\clo4.bro");

                clo.textBox2.Text = s.ReadLine();
                clo.textBox1.Text = s.ReadLine();
                clo.textBox4.Text = s.ReadLine();

                // The signature is reloaded from temp\images\sign with the saved extension.
                clo.img_sign = s.ReadLine();
                if (clo.img_sign != "")
                {
                    Bitmap bm = new Bitmap((win.mdir + @"temp\images\sign" + Path.GetExtension(clo.img_sign)).Replace('\\', '/'));
                    Bitmap newBitmap = new Bitmap(bm, bm.Width, bm.Height);
                    bm.Dispose();
                    clo.pictureBox1.Image = newBitmap;
                }
            }

            if (vid != null)
            {
                // Videos: two text lines, then the title/embed pairs up to the separator.
                vid.textBox4.Text = s.ReadLine();

                vid.textBox5.Text = s.ReadLine();
                i = 0;
                string j = "";
                while (i == 0 && (str = s.ReadLine()) != null)
                {
                    if (str != "-----------------|||||---||||------||------")
                    {
                        j = s.ReadLine();
                        ListViewItem it = new ListViewItem(str);
                        it.SubItems.Add(j);
                        vid.listView2.Items.Add(it);
                    }
                    else
                    {
                        i = 1;
                    }
                }

            }

            if (gen != null)
            {
                // The last four lines of the file, as in save.
                gen.textBox1.Text = s.ReadLine();
                gen.textBox2.Text = s.ReadLine();
                gen.textBox3.Text = s.ReadLine();
                gen.textBox4.Text = s.ReadLine();
            }


            s.Close();

            // Asks for a preview so the editors' browsers show the loaded content; the rebuild
            // itself happens on the next timer tick.
            CreatePreview();
        }

        /// <summary>
        /// The template page is created at once because the preview and save both read it. The
        /// other pages wait for their tabs to be opened.
        /// </summary>
        public uCreateWebsite(win wn)
        {

            // wn is set before the designer code runs and before any editor is made.
            this.wn = wn;            
            InitializeComponent();
            InitializeControls();
            // The template editor is needed at once: CreatePreview2 reads temp.ts and the graphics
            // case calls temp.reset_template_to_graphics, both without checking for null.
            temp = new ucwTemplate(this);
            temp.Dock = DockStyle.Fill;
            // SelectedIndex is 0 after InitializeComponent, so the template editor is placed on
            // the first page, the Template tab.
            tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(temp);
            tabControl1.SelectedIndex = 0;
        }

        /// <summary>
        /// Same steps as the first constructor, except that the template editor is built with false
        /// as its second argument.
        /// </summary>
        public uCreateWebsite(win wn, bool yes)
        {

            this.wn = wn;            
            InitializeComponent();
            InitializeControls();
            temp = new ucwTemplate(this,false);
            temp.Dock = DockStyle.Fill;
            tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(temp);
            tabControl1.SelectedIndex = 0;
        }        

        /// <summary>
        /// Trims a browser DocumentText down to the part to be pasted into the template. Skipping 6
        /// characters past "&lt;BODY" assumes the tag is exactly "&lt;BODY&gt;". A leading
        /// "&lt;P&gt;" at index 2 (after two leading characters such as a line break) is dropped
        /// with those two characters, 2 + 3 = 5. A "&lt;/P&gt;" that comes before any "&lt;P&gt;",
        /// or with no "&lt;P&gt;" at all, is removed once so the pasted fragment does not close a
        /// paragraph it never opened. Plain text with no tags passes through unchanged.
        /// </summary>
        public string str(string s)
        {
            // returns the copied body of page
            if (s.IndexOf("<BODY") != -1)
            {
                // Example: "<HTML><BODY>Hi</BODY></HTML>" has "<BODY" at index 6, so the text from
                // index 12 is kept, "Hi</BODY></HTML>", and the next line leaves "Hi". The tag
                // search is case-sensitive, so lower-case tags pass through untouched.
                s = s.Substring(s.IndexOf("<BODY") + 6);                
            }

            // The closing tags are removed only when they appear together in exactly this form.
            s = s.Replace("</BODY></HTML>", "");
            // Example: "\r\n<P>Hello</P>" has "<P>" at index 2, so Substring(5) gives "Hello</P>".
            // The next check then finds "</P>" with no "<P>" left and removes it, returning
            // "Hello".
            if (s.IndexOf("<P>") == 2)
            {
                s = s.Substring(5);
            }
            if (s.IndexOf("</P>") != -1 && (s.IndexOf("</P>") < s.IndexOf("<P>") || s.IndexOf("<P>") == -1))
            {
                s = s.Remove(s.IndexOf("</P>"), 4);
            }
            return s;
        }

        /// <summary>
        /// Debounced preview. Starting an already running WinForms timer does not restart it, so
        /// several requests made within 200 ms lead to one rebuild in timer1_Tick. This is why a
        /// tab switch can call this twice at no extra cost.
        /// </summary>
        public void CreatePreview()
        {            
            // Start only arms the timer; the rebuild runs on the UI thread in timer1_Tick.
            timer1.Start();
        }
        
        /// <summary>
        /// Rebuilds temp\index.html from the template text temp.ts by replacing each dash-wrapped
        /// placeholder, then reloads every created page's preview browser. Pages that are not
        /// created leave their placeholders empty (price becomes "0"). temp must already exist,
        /// because the template string is read from it without a check.
        /// </summary>
        public void CreatePreview2()
        {                        
            #region declarations

            // settings
            string websitename = "";
            string description = "";
            string fullname = "";
            string keywords = "";
            string myimage = "";

            if (sett != null)
            {
                // Plain text box values also pass through str; text without tags comes back
                // unchanged.
                websitename = str(sett.textBox3.Text);
                description = str(sett.textBox4.Text);
                // The full name comes from the settings rich-text browser, so it is trimmed to its
                // body.
                fullname = str(sett.webBrowser4.DocumentText);
                keywords = str(sett.textBox2.Text);
                // Image fields are always relative paths under images/ built from the extension
                // only. An empty source path gives "images/myimage" with no extension.
                myimage = "images/myimage" + Path.GetExtension(sett.img_myimage);
            }


            // header pictures
            string ecover = "";
            // Before the graphics page exists, the header is the default header.png rather than
            // empty.
            string headerimage = "images/header.png";
            string backgroundcolor = "";

            if (grap != null)
            {
                // The e-cover link is built even when no e-cover was chosen; an empty path gives
                // "images/ecover".
                ecover = @"images/ecover" + Path.GetExtension(grap.img_ecover);
                // The header falls back to the default header.png when the chosen file is not on
                // disk.
                if (File.Exists(grap.img_header))
                    headerimage = @"images/header" + Path.GetExtension(grap.img_header);
                else headerimage = "images/header.png";
                // This is the same colour string form that save writes.
                backgroundcolor = System.Drawing.ColorTranslator.ToHtml(grap.panel1.BackColor);
            }


            // headlines
            string mainheadline = "";
            string subheadline = "";
            string bold1 = "";
            string bold2 = "";

            if (head != null)
            {
                // Browser fields map to placeholders as 1 main headline, 2 subheadline, and 4 and
                // 5 the bold lines, matching the .bro order in save.
                mainheadline = str(head.webBrowser1.DocumentText);
                subheadline = str(head.webBrowser2.DocumentText);
                bold1 = str(head.webBrowser4.DocumentText);
                bold2 = str(head.webBrowser5.DocumentText);
            }

            // intros
            string intro = "";
            string introhead = "";
            string introduction = "";
            string reasoncreated = "";
            string summarybenefits = "";

            if (intr != null)
            {
                // The intro and benefits pages are read separately, so reasoncreated and
                // summarybenefits stay empty until the benefits page exists.
                intro = str(intr.webBrowser1.DocumentText);
                introhead = str(intr.webBrowser2.DocumentText);
                introduction = str(intr.webBrowser3.DocumentText);
            }
            if (bene != null)
            {
                reasoncreated = str(bene.webBrowser1.DocumentText);
                summarybenefits = str(bene.webBrowser2.DocumentText);
            }

            // features
            string features = "";
            string testimonials = "";

            if (feat != null)
            {
                // Both lists come from the features page: features from listView2 and testimonials
                // from listView1.
                features = this.createfeatures();
                testimonials = createtesti();
            }

            // what you get
            string whatyougetheadline = "";
            string whatyouget = "";
            string bonus = "";

            if (get != null)
            {
                whatyougetheadline = str(get.webBrowser2.DocumentText);
                whatyouget = str(get.webBrowser3.DocumentText);
                // The bonus table is built from the what-you-get page's list; an empty list later
                // removes the bonus block.
                bonus = createbonus();
            }

            // buy now
            string guaranteeheadline = "";
            string guaranteedescription = "";
            string buynowheadline = "";
            string buynowhdescription = "";
            string buynowlink = "";
            string buynowimage = "";
            string productname = "";
            // price defaults to "0" rather than "" so the int.Parse calls below get a number even
            // when the buy page was never opened.
            string price = "0";

            string buyguarantee = "";

            if (buy != null)
            {
                guaranteeheadline = str(buy.webBrowser1.DocumentText);
                guaranteedescription = str(buy.webBrowser2.DocumentText);
                buynowheadline = str(buy.webBrowser4.DocumentText);
                buynowhdescription = str(buy.webBrowser5.DocumentText);

                // The link and product name are inserted as typed, without going through str.
                buynowlink = buy.textBox1.Text;
                buynowimage = "images/buy" + Path.GetExtension(buy.img_buy);
                productname = buy.textBox2.Text;
                // Example: "$47.99" gives "47", since the run of digits stops at the dot.
                price = getno(buy.textBox3.Text);
                if (price == "") price = "0";
                buyguarantee = "images/guarantee" + Path.GetExtension(buy.img_guar);
            }

            // closing
            string closingheadline = "";
            string closingstatement = "";
            string signaturename = "";
            string ps = "";
            string signaturepic = "";
            string contact = "";
            string copyright = "";

            if (clo != null)
            {
                closingheadline = str(clo.webBrowser1.DocumentText);
                closingstatement = str(clo.webBrowser2.DocumentText);
                signaturename = str(clo.webBrowser4.DocumentText);
                ps = str(clo.webBrowser5.DocumentText);

                signaturepic = "images/sign" + Path.GetExtension(clo.img_sign);
                contact = clo.textBox1.Text;
                copyright = clo.textBox2.Text;
            }

            // videos
            string video = "";

            // An empty video string, whether the page is missing or its list is empty, leads to
            // the video block being cut below.
            if (vid != null)
                video = createvideos();

            #endregion

            #region join 'em all

            // String.Replace swaps every occurrence of a placeholder, so a placeholder repeated in
            // the template is filled at each place.
            string content1 = temp.ts;
            content1 = content1.Replace("------------------headerimage------------------------", headerimage);
            content1 = content1.Replace("------------------backgroundcolor------------------------", backgroundcolor);
            content1 = content1.Replace("------------------keywords------------------------", keywords);
            content1 = content1.Replace("------------------description------------------------", description);
            content1 = content1.Replace("------------------websitename------------------------", websitename);
            content1 = content1.Replace("------------------mainheadline------------------------", mainheadline);
            content1 = content1.Replace("------------------subheadline------------------------", subheadline);
            content1 = content1.Replace("------------------bold1------------------------", bold1);
            content1 = content1.Replace("------------------bold2------------------------", bold2);
            if (video == "")
            {
                // No videos: cut everything from the start of the first video marker to the end of
                // the second. Each marker is 18 dashes, the name and 24 dashes, so "delherevideo2"
                // gives 18 + 13 + 24 = 55, and adding 55 to the gap between the two markers
                // removes both markers and the text between them. Both markers must be in the
                // template.
                content1 = content1.Remove(content1.IndexOf("------------------delherevideo1------------------------"), content1.IndexOf("------------------delherevideo2------------------------") - content1.IndexOf("------------------delherevideo1------------------------") + 55);                
            }
            else
            {
                // With videos, the list fills its placeholder and only the two markers are
                // deleted, keeping the block they enclose.
                content1 = content1.Replace("------------------video------------------------", video);
                content1 = content1.Replace("------------------delherevideo1------------------------", "");
                content1 = content1.Replace("------------------delherevideo2------------------------", "");                
            }                
            content1 = content1.Replace("------------------ecover------------------------", ecover);
            content1 = content1.Replace("------------------yourimage------------------------", myimage);
            content1 = content1.Replace("------------------fullname------------------------", fullname);

            content1 = content1.Replace("------------------intro------------------------", intro);
            content1 = content1.Replace("------------------productname------------------------", productname);
            content1 = content1.Replace("------------------productintrohead------------------------", introhead);
            content1 = content1.Replace("------------------productintroduction------------------------", introduction);
            content1 = content1.Replace("------------------reasoncreated------------------------", reasoncreated);
            content1 = content1.Replace("------------------summarybenefits------------------------", summarybenefits);
            content1 = content1.Replace("------------------features------------------------", features);
            // testimonials is non-empty only when the features page exists and listView1 has
            // entries.
            if (testimonials != "")
            {
                content1 = content1.Replace("------------------testimonials------------------------", testimonials);
                content1 = content1.Replace("------------------delheretestiomonials1------------------------", "");
                content1 = content1.Replace("------------------delheretestiomonials2------------------------", "");
            }
            else
            {
                // Same cut for testimonials. The marker name "delheretestiomonials2" is 21
                // characters, so the second marker is 18 + 21 + 24 = 63 long. The name is spelled
                // as the template spells it, so keep this spelling and this length together.
                content1 = content1.Remove(content1.IndexOf("------------------delheretestiomonials1------------------------"), content1.IndexOf("------------------delheretestiomonials2------------------------") - content1.IndexOf("------------------delheretestiomonials1------------------------") + 63);
            }
   
            content1 = content1.Replace("------------------whatyougetheadline------------------------", whatyougetheadline);
            content1 = content1.Replace("------------------whatyouget------------------------", whatyouget);
            // bonus is non-empty only when the what-you-get page exists and has at least one
            // bonus.
            if (bonus != "")
            {
                content1 = content1.Replace("------------------bonus------------------------", bonus);
                content1 = content1.Replace("------------------delherebonus1------------------------", "");
                content1 = content1.Replace("------------------delherebonus2------------------------", "");
            }
            else
            {
                // Same cut for bonuses. "delherebonus2" is 13 characters, giving 18 + 13 + 24 =
                // 55.
                content1 = content1.Remove(content1.IndexOf("------------------delherebonus1------------------------"), content1.IndexOf("------------------delherebonus2------------------------") - content1.IndexOf("------------------delherebonus1------------------------") + 55);
            }
            content1 = content1.Replace("------------------guaranteeheadline------------------------", guaranteeheadline);
            content1 = content1.Replace("------------------guaranteedescription------------------------", guaranteedescription);
            content1 = content1.Replace("------------------buynowheadline------------------------", buynowheadline);
            content1 = content1.Replace("------------------buynowhdescription------------------------", buynowhdescription);
            // Each full marker includes its trailing dashes, so "price" does not match inside the
            // "price1" or "price2" markers, and the three can be replaced in any order.
            content1 = content1.Replace("------------------price------------------------", price);
            // The two higher prices are derived by fixed offsets from the entered price. For
            // example, "$47" gives price 47, price1 167 and price2 97. price is always a run of
            // digits or "0" here, because of getno and the empty check above.
            content1 = content1.Replace("------------------price1------------------------", (int.Parse(price) + 120).ToString());
            content1 = content1.Replace("------------------price2------------------------", (int.Parse(price) + 50).ToString());
            content1 = content1.Replace("------------------buyguarantee------------------------", buyguarantee);
            // The link is inserted exactly as typed in the buy page.
            content1 = content1.Replace("------------------buynowlink------------------------", buynowlink);
            content1 = content1.Replace("------------------buynowimage------------------------", buynowimage);
            content1 = content1.Replace("------------------closingheadline------------------------", closingheadline);
            content1 = content1.Replace("------------------closingstatement------------------------", closingstatement);
            content1 = content1.Replace("------------------signaturepic------------------------", signaturepic);
            content1 = content1.Replace("------------------signaturename------------------------", signaturename);
            content1 = content1.Replace("------------------ps------------------------", ps);
            content1 = content1.Replace("------------------contact------------------------", contact);
            content1 = content1.Replace("------------------copyright------------------------", copyright);
            // Removes absolute temp paths that the editors embedded, so the page keeps working
            // when it is moved with its images folder.
            content1 = content1.Replace(win.mdir + @"temp/", "");
            // This runs after every placeholder is filled, so paths inside inserted editor content
            // are removed too.
            content1 = content1.Replace(win.mdir.Replace("\\", "/") + @"temp/", "");

            #endregion

            // The preview is written to disk and the browsers navigate to the file, so relative
            // image paths resolve against temp.
            File.WriteAllText(win.mdir + @"temp\index.html", content1);

            if (sett != null)
            {
                {
                    {
                        // The fragment after index.html scrolls each page's preview to its own
                        // section. The numbers match the anchors in the template.
                        sett.webBrowser1.Navigate(new Uri(win.mdir + @"temp\index.html#1"));
                        sett.webBrowser1.Refresh();
                    }
                }
            }
            if (grap != null)
            {
                {
                    {
                        // The graphics, videos and generate previews open the page at its top,
                        // with no fragment.
                        grap.webBrowser2.Navigate(new Uri(win.mdir + @"temp\index.html"));
                        grap.webBrowser2.Refresh();
                    }
                }
            }
            if (vid != null)
            {
                {
                    {
                        vid.webBrowser8.Navigate(new Uri(win.mdir + @"temp\index.html"));
                        vid.webBrowser8.Refresh();
                    }
                }
            }
            if (head != null)
            {
                {
                    {
                        // Anchors #3 to #9 go to headlines through closing in tab order; no
                        // preview here uses #2.
                        head.webBrowser3.Navigate(new Uri(win.mdir + @"temp\index.html#3"));
                        head.webBrowser3.Refresh();
                    }
                }
            }
            if (intr != null)
            {
                {
                    {
                        intr.webBrowser5.Navigate(new Uri(win.mdir + @"temp\index.html#4"));
                        intr.webBrowser5.Refresh();
                    }
                }
            }
            if (bene != null)
            {
                {
                    {
                        bene.webBrowser6.Navigate(new Uri(win.mdir + @"temp\index.html#5"));
                        bene.webBrowser6.Refresh();
                    }
                }
            }
            if (feat != null)
            {
                {
                    {
                        feat.webBrowser8.Navigate(new Uri(win.mdir + @"temp\index.html#6"));
                        feat.webBrowser8.Refresh();
                    }
                }
            }
            if (get != null)
            {
                {
                    {
                        get.webBrowser1.Navigate(new Uri(win.mdir + @"temp\index.html#7"));
                        get.webBrowser1.Refresh();
                    }
                }
            }
            if (buy != null)
            {
                {
                    {
                        buy.webBrowser3.Navigate(new Uri(win.mdir + @"temp\index.html#8"));
                        buy.webBrowser3.Refresh();
                    }
                }
            }
            if (clo != null)
            {
                {
                    {
                        clo.webBrowser3.Navigate(new Uri(win.mdir + @"temp\index.html#9"));
                        clo.webBrowser3.Refresh();
                    }
                }
            }
            if (gen != null)
            {
                gen.webBrowser1.Navigate(new Uri(win.mdir + @"temp\index.html"));
                gen.webBrowser1.Refresh();
            }
        }



        /// <summary>
        /// Returns the first run of digits in the text, or "" when there is none. For example,
        /// "$1,299" gives "1", because the comma ends the run.
        /// </summary>
        public static string getno(string str)
        {
            Regex r = new Regex(@"\d+");
            // Match finds the leftmost run only, so later numbers are ignored; for example, "2 for
            // $30" gives "2".
            Match m = r.Match(str);
            if (m.Success)
            {
                return m.Value;
            }
            return "";
        }

        /// <summary>
        /// Builds the features table from listView2, one row per name/description pair. It returns
        /// "" for an empty list, and the template relies on that to leave the placeholder empty.
        /// </summary>
        public string createfeatures()
        {
            string s1, s2 = "", s3;
            s1 = "<table border=\"0\" width=\"95%\">";
            for (int i = 0; i < feat.listView2.Items.Count; i++)
            {
                s2 += "<tr><td width=\"8%\">";
                // Names and descriptions are inserted as raw HTML, so markup typed into them
                // renders on the page.
                s2 += "<td width=\"92%\"><u><b>" + feat.listView2.Items[i].SubItems[0].Text + ": </u></b>" + feat.listView2.Items[i].SubItems[1].Text + "</td>";
            }
            s3 = "</tr></table>";
            // The loop runs zero times for an empty list, and this check then returns "" rather
            // than an empty table.
            if (feat.listView2.Items.Count == 0)
                return "";
            return s1 + s2 + s3;
        }

        /// <summary>
        /// Lists videos as a bold title followed by the embed text. An empty string means no
        /// videos, which makes CreatePreview2 cut the whole video block.
        /// </summary>
        public string createvideos()
        {
            string s2 = "";
            for (int i = 0; i < vid.listView2.Items.Count; i++)
            {
                // Each entry is the underlined bold title, a line break, then the embed text,
                // followed by a blank line. The embed text is inserted as raw HTML.
                s2 += "<u><b>" + vid.listView2.Items[i].SubItems[0].Text + ": </u></b><br>" + vid.listView2.Items[i].SubItems[1].Text + "<br><br>";
            }
            if (vid.listView2.Items.Count == 0)
                return "";
            return s2;
        }


        /// <summary>
        /// Testimonials come from feat.listView1. An empty result makes the caller remove the
        /// testimonials block from the template.
        /// </summary>
        public string createtesti()
        {
            string s1, s2 = "", s3;
            // Red-bordered, pale yellow table; createbonus uses the same styling.
            s1 = "<table style=\"BORDER-LEFT-COLOR: #cc0000; BORDER-BOTTOM-COLOR: #cc0000; BORDER-TOP-STYLE: solid; BORDER-TOP-COLOR: #cc0000; BORDER-RIGHT-STYLE: solid; BORDER-LEFT-STYLE: solid; BORDER-RIGHT-COLOR: #cc0000; BORDER-BOTTOM-STYLE: solid\" bordercolor=\"#cc0000\" cellspacing=\"0\" bordercolordark=\"#cc0000\" cellpadding=\"3\" width=\"98%\" bgcolor=\"#ffffcc\" bordercolorlight=\"#cc0000\" border=\"2\">";
            for (int i = 0; i < feat.listView1.Items.Count; i++)
            {
                s2 += "<tr><td style=\"BORDER-LEFT-COLOR: #ffffcc; BORDER-BOTTOM-COLOR: #ffffcc; BORDER-TOP-STYLE: solid; BORDER-TOP-COLOR: #ffffcc; BORDER-RIGHT-STYLE: solid; BORDER-LEFT-STYLE: solid; BORDER-RIGHT-COLOR: #ffffcc; BORDER-BOTTOM-STYLE: solid\" valign=\"top\" width=\"7%\">";
                // One row per testimonial: the name underlined and bold, then the text on the next
                // line.
                s2 += "<u><b>" + feat.listView1.Items[i].SubItems[0].Text + ": </u></b><br>" + feat.listView1.Items[i].SubItems[1].Text + "</td></tr>";
            }
            s3 = " </tbody></table>";
            if (feat.listView1.Items.Count == 0)
                return "";
            return s1 + s2 + s3;
        }

        /// <summary>
        /// Bonuses come from get.listView2. An empty result removes the bonus block.
        /// </summary>
        public string createbonus()
        {
            string s1, s2 = "", s3;
            s1 = "<table style=\"BORDER-LEFT-COLOR: #cc0000; BORDER-BOTTOM-COLOR: #cc0000; BORDER-TOP-STYLE: solid; BORDER-TOP-COLOR: #cc0000; BORDER-RIGHT-STYLE: solid; BORDER-LEFT-STYLE: solid; BORDER-RIGHT-COLOR: #cc0000; BORDER-BOTTOM-STYLE: solid\" bordercolor=\"#cc0000\" cellspacing=\"0\" bordercolordark=\"#cc0000\" cellpadding=\"3\" width=\"98%\" bgcolor=\"#ffffcc\" bordercolorlight=\"#cc0000\" border=\"2\">";
            for (int i = 0; i < get.listView2.Items.Count; i++)
            {
                s2 += "<tr><td style=\"BORDER-LEFT-COLOR: #ffffcc; BORDER-BOTTOM-COLOR: #ffffcc; BORDER-TOP-STYLE: solid; BORDER-TOP-COLOR: #ffffcc; BORDER-RIGHT-STYLE: solid; BORDER-LEFT-STYLE: solid; BORDER-RIGHT-COLOR: #ffffcc; BORDER-BOTTOM-STYLE: solid\" valign=\"top\" width=\"7%\">";
                // One row per bonus, laid out as in createtesti.
                s2 += "<u><b>" + get.listView2.Items[i].SubItems[0].Text + ": </u></b><br>" + get.listView2.Items[i].SubItems[1].Text + "</td></tr>";
            }
            s3 = " </tbody></table>";
            if (get.listView2.Items.Count == 0)
                return "";
            return s1 + s2 + s3;
        }


        public void InitializeControls()
        {
        }

        public static void RemakePreview()
        {

        }


        /// <summary>
        /// Each tab's editor is created lazily the first time the tab is shown. The case numbers
        /// are positions in tabControl1.TabPages, not the designer TabIndex values: 0 template, 1
        /// settings, 2 graphics, 3 headlines, 4 intros, 5 benefits, 6 features, 7 what you get, 8
        /// buy now, 9 closing, 10 videos, 11 generate. Reordering the pages means changing these
        /// cases.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only missing editors are created here; an editor already created keeps its content
            // when its tab is shown again.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    // temp is created by both constructors, so this branch runs only if the field
                    // has been set back to null.
                    if (temp == null)
                    {
                        temp = new ucwTemplate(this);
                        temp.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(temp);
                    }
                    break;
                // The order of the cases in the switch does not matter, because each case is keyed
                // by page position.
                case 2:
                    if (grap == null)
                    {
                        grap = new ucwGraphics(this);
                        // grap and sett also get this control through wn after construction, on
                        // top of the constructor argument.
                        grap.wn = this;
                        grap.Dock = DockStyle.Fill;
                        // The template is told about the graphics page before that page is shown,
                        // using temp, which both constructors always create.
                        temp.reset_template_to_graphics();
                        // The new editor fills the selected page, which is the page just opened.
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(grap);
                        // Opening a page adds its content and its own preview browser, so a
                        // preview is requested at once; the call after the switch is merged with
                        // this one.
                        CreatePreview();
                    }
                    break;
                case 1:
                    if (sett == null)
                    {
                        sett = new ucwSettings(this);
                        sett.wn = this;
                        sett.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(sett);
                        CreatePreview();
                    }
                    break;
                case 3:
                    if (head == null)
                    {
                        head = new ucwHeadlines(this);
                        head.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(head);
                        CreatePreview();
                    }
                    break;
                case 4:
                    if (intr == null)
                    {
                        intr = new ucwIntros(this);
                        intr.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(intr);
                        CreatePreview();
                    }
                    break;
                case 5:
                    if (bene == null)
                    {
                        bene = new ucwBenefits(this);
                        bene.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(bene);
                        CreatePreview();
                    }
                    break;
                case 6:
                    if (feat == null)
                    {
                        feat = new ucwFeatures(this);
                        feat.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(feat);
                        CreatePreview();
                    }
                    break;
                case 7:
                    if (get == null)
                    {
                        get = new ucwGet(this);
                        get.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(get);
                        CreatePreview();
                    }
                    break;
                case 8:
                    if (buy == null)
                    {
                        buy = new ucwBuyNow(this);
                        buy.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(buy);
                        CreatePreview();
                    }
                    break;
                case 9:
                    if (clo == null)
                    {
                        clo = new ucwClosing(this);
                        clo.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(clo);
                        CreatePreview();
                    }
                    break;
                case 10:
                    if (vid == null)
                    {
                        vid = new ucwVideos(this);
                        vid.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(vid);
                        CreatePreview();
                    }
                    break;
                case 11:
                    if (gen == null)
                    {
                        gen = new ucwGenerate(this);
                        gen.Dock = DockStyle.Fill;
                        tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(gen);
                        CreatePreview();
                    }
                    break;

            }
            // Every tab switch refreshes the preview, and the timer merges this call with any made
            // above.
            CreatePreview();
        }

        /// <summary>
        /// The timer is stopped first so each request rebuilds the page once, not every 200 ms.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Because the timer is stopped before the rebuild, a request made during
            // CreatePreview2 starts a fresh 200 ms wait.
            timer1.Stop();            
            CreatePreview2();
        }
    }
}

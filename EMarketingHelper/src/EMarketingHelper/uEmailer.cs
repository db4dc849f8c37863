/*
 * A WinForms control that gathers SMTP settings, a sender, a subject and a body, a CSV of
 * recipient addresses and an optional attachment folder, and then starts a send run. Start copies
 * the form fields into a Gui value and hands it, with this control, to a new email object, which
 * sends through sender. Each mailsent_done event from sender runs gui_update, which reads the
 * static progress count against the static Addresses list to move the bar and label. Most run
 * state is held in static fields, so every instance of the control shares it. The save and load
 * methods keep the settings and list rows in a line-per-field text file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using BrightIdeasSoftware;
using System.Drawing;
namespace EMarketingHelper
{
    public class uEmailer : UserControl
    {
        public List<websub> objects = new List<websub>();
        public bool paused = false;
        public bool stop = false;
        /// <summary>
        /// Static, so a cancel made in one instance is seen by every instance's gui_update until
        /// one of them clears it.
        /// </summary>
        public static bool is_canceled = false;
        /// <summary>
        /// Count of messages sent so far. This class only reads it, in gui_update, and compares it
        /// with Addresses.Count.
        /// </summary>
        public static int progress = 0;
        /// <summary>
        /// Static list of recipient strings filled by csvreader; its Count is the total that the
        /// label and progress bar measure against.
        /// </summary>
        public static ArrayList Addresses = new ArrayList();
        private string cvsPath;
        /// <summary>
        /// Full paths of the files in the chosen attachment folder, taken by button3_Click_1 when
        /// the folder is picked.
        /// </summary>
        public static string[] myattachments;
        /// <summary>
        /// Keeps 30 until trackBar1_Scroll first runs, either from the slider or from load.
        /// </summary>
        public static int number_of_mails_per_batch = 30;
        /// <summary>
        /// This flag and has_attachment_folder are set only by the Browse handlers, and both gate
        /// the Start and Stop branches of button1_Click.
        /// </summary>
        private bool has_csv_path = false;
        private bool has_attachment_folder = false;

        private IContainer components = null;
        private GroupBox groupBox1;
        public Button button1;
        private SplitContainer splitContainer1;
        private GroupBox groupBox2;
        private SplitContainer splitContainer2;
        private ListViewPrinter listViewPrinter1;
        public CheckBox checkBox1;
        private Button button3;
        private Button button4;
        private TextBox textBox3;
        private TextBox textBox2;
        private TrackBar trackBar1;
        private TextBox txtpswd;
        private Label label11;
        private Label label6;
        private TextBox txtsrvr;
        private TextBox txtport;
        private Label label7;
        private TextBox txtusrname;
        private Label label8;
        private Label label2;
        private Label label1;
        private SplitContainer splitContainer3;
        private TextBox txtbody;
        private TextBox txtsubj;
        private Label label10;
        private TextBox txtfromName;
        private Label label3;
        private TextBox txtfrom;
        private Label label4;
        private Label label5;
        private GroupBox groupBox3;
        private ObjectListView objectListView1;
        private OpenFileDialog openFileDialog1;
        private Label label9;
        private FolderBrowserDialog folderBrowserDialog1;
        private OLVColumn olvColumn1;
        public ProgressBar progressBar1;
        private OLVColumn olvColumn2;
        private OpenFileDialog openFileDialog2;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem loadBodyToolStripMenuItem;
        public Button button2;
        public Button button5;
        public CheckBox checkBox2;

        /// <summary>
        /// InitializeComponent must run first, because every later step reads or writes the
        /// controls it creates.
        /// </summary>
        public uEmailer()
        {
            InitializeComponent();
            InitializeControls();
            // Each instance adds its own handler to the shared event, so every open control gets
            // gui_update on every completion.
            sender.mailsent_done+=new mailsent(gui_update);
        }

        /// <summary>
        /// Writes one setting per line in a fixed order; load reads them back positionally, so both
        /// methods must change together.
        /// </summary>
        public void save(string file)
        {
            try
            {
                // StreamWriter replaces any existing file at this path.
                TextWriter tw = new StreamWriter(file);
                tw.WriteLine(txtsrvr.Text);
                tw.WriteLine(txtport.Text);
                tw.WriteLine(txtusrname.Text);
                // The password is written here and again below, encrypted for this user; load
                // reads both positions, so removing one shifts every later field.
                tw.WriteLine(Utils.Methods.Protect(txtpswd.Text));
                // The raw slider position from 1 to 11 is stored, not the batch size; load runs
                // the mapping again.
                tw.WriteLine(trackBar1.Value.ToString());
                tw.WriteLine(textBox2.Text);
                // bool.ToString writes "True" or "False", the forms bool.Parse accepts on load.
                tw.WriteLine(checkBox1.Checked.ToString());
                tw.WriteLine(textBox3.Text);
                tw.WriteLine(Utils.Methods.Protect(txtpswd.Text));
                tw.WriteLine(checkBox2.Checked.ToString());
                tw.WriteLine(txtfrom.Text);
                tw.WriteLine(txtfromName.Text);
                tw.WriteLine(txtsubj.Text);
                // The body may span many lines, so it is the last single-value field, and the
                // separator line marks where it ends.
                tw.WriteLine(txtbody.Text);
                // Each list row follows as two lines, the "No" subitem and then the email.
                tw.WriteLine("-----------------|||||---||||------||------");
                // Rows are written in the list's current order, so load adds them back in that
                // order.
                for (int i=0;i<objectListView1.Items.Count;i++)
                {
                    tw.WriteLine(objectListView1.Items[i].SubItems[0].Text);
                    tw.WriteLine(objectListView1.Items[i].SubItems[1].Text);
                }

                tw.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the file written by save, one field per line in the same order. Any parse failure,
        /// such as a track bar value outside 1 to 11 or text that is not "True" or "False", drops
        /// into the catch and leaves the fields read so far in place.
        /// </summary>
        public void load(string file)
        {
            try
            {
                TextReader tr = new StreamReader(file);
                txtsrvr.Text = tr.ReadLine();
                txtport.Text = tr.ReadLine();
                txtusrname.Text = tr.ReadLine();
                // This password line is passed through Unprotect, where save wrote it through
                // Protect.
                txtpswd.Text = Utils.Methods.Unprotect(tr.ReadLine());
                trackBar1.Value = int.Parse(tr.ReadLine());
                // Both arguments are null, which the handler can take because it never reads them.
                trackBar1_Scroll(null, null);
                textBox2.Text = tr.ReadLine();
                checkBox1.Checked = bool.Parse(tr.ReadLine());
                textBox3.Text = tr.ReadLine();
                // This second password read overwrites the first, so the box keeps only this
                // value.
                txtpswd.Text = Utils.Methods.Unprotect(tr.ReadLine());
                checkBox2.Checked = bool.Parse(tr.ReadLine());
                txtfrom.Text = tr.ReadLine();
                txtfromName.Text = tr.ReadLine();
                txtsubj.Text = tr.ReadLine();

                // Body lines are collected up to the separator and rejoined with CRLF between them,
                // so the saved body replaces the one in the box as it was.
                string line = "";
                // Body starts as null so the first line gets no leading CRLF; for the lines "Hi"
                // and "Bye" it becomes "Hi\r\nBye". If the separator comes right after the
                // subject, body stays null and the box ends up empty.
                string body = null;
                int exit = 0;
                while(exit==0)
                {
                    line = tr.ReadLine();
                    if (line == null)
                        break;
                    if (line != "-----------------|||||---||||------||------")
                        body = body == null ? line : body + "\r\n" + line;
                    else
                        exit = 1;
                }
                txtbody.Text = body;
                exit = 0;
                // Remaining lines are read in pairs (number, then email) until end of file or a
                // separator; a non-numeric number line stops the load with an error.
                while (exit == 0)
                {
                    if ((line = tr.ReadLine()) != null)
                    {
                        if (line != "-----------------|||||---||||------||------")
                        {
                            // If the file ends right after a number line, email is null and the
                            // row is still added.
                            string email = tr.ReadLine();
                            // The list is not cleared before loading, so loaded rows are added
                            // after any rows already shown.
                            addInList(int.Parse(line), email);
                        }
                        else
                            exit = 1;
                    }
                    else
                        break;
                }

                tr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// ProgressBar throws if Value goes past Maximum, so calls must not outnumber the Maximum
        /// set before sending.
        /// </summary>
        public void SetProgressPercent()
        {
            progressBar1.Value += 1;
        }

        public void SetMinMax(int arg)
        {
            // Only the upper bound changes. Value is left as it is, so it must not already be
            // above arg.
            progressBar1.Maximum = arg;
        }
        
        /// <summary>
        /// Restores the default 0 to 100 range with the bar empty.
        /// </summary>
        public void ResetProgressPercent()
        {
            progressBar1.Value = 0;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
        }

        public void InitializeControls()
        {
            
        }
        public void addInList(int No, string Email)
        {
            // The new emailsobj receives the list view and is not kept in any field here.
            new emailsobj(No, Email, objectListView1);
        }

        /// <summary>
        /// One button both starts and stops; its caption is the state flag.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The caption is compared exactly, so any change to the "Start" or "Stop" text must be
            // made here and in gui_update as well.
            if (button1.Text == "Start")
            {
                // Rows from the previous run are cleared and the list is sorted by email before
                // the new run begins.
                objectListView1.Items.Clear();
                objectListView1.Sort(olvColumn1, SortOrder.Ascending);
                // A CSV file is always required; an attachment folder is required only while
                // checkBox1 is ticked.
                if (has_csv_path && ((has_attachment_folder && checkBox1.Checked) || !checkBox1.Checked))
                {
                    button1.Text = "Stop";
                    button1.Image = Properties.Resources.play_stop;
                    paused = false;
                    // The label starts from the count csvreader already loaded. Addresses is not
                    // read again here.
                    label9.Text = "0 of " + Addresses.Count + " sent";
                    progressBar1.Value = 0;
                    button4.Enabled = true;
                    // Every field of myGui is assigned before it is used; a non-numeric port makes
                    // Convert.ToInt32 throw here.
                    Gui myGui;
                    myGui.senderEmail = txtfrom.Text;
                    myGui.senderName = txtfromName.Text;
                    myGui.Subject = txtsubj.Text;
                    myGui.Body = txtbody.Text;
                    myGui.server = txtsrvr.Text;
                    myGui.port = Convert.ToInt32(txtport.Text);
                    myGui.username = txtusrname.Text;
                    myGui.password = txtpswd.Text;
                    // email gets both the settings and this control. compose_messege then starts
                    // the run.
                    email anemail = new email(myGui, this);
                    anemail.compose_messege();
                }
                else
                {
                    string arg = "";
                    // Once a CSV is chosen, the only other way to fail is a ticked Attachments box
                    // with no folder, so the else-if picks the right message.
                    if (!has_csv_path) arg = " Please select the CSV file.";
                    else if (!has_attachment_folder) arg = " You checked the Attachements checkbox but you did not select a folder.";
                    MessageBox.Show(arg);
                }
            }
            else
            {
                // Stop only sets the flag and cancels the pending send; the controls are reset in
                // gui_update on the next completion callback.
                if (has_csv_path && ((has_attachment_folder && checkBox1.Checked) || !checkBox1.Checked))
                {
                    // The cancel goes to the client held by sender, which all instances share.
                    EMarketingHelper.sender.client.SendAsyncCancel();
                    button1.Text = "Start";
                    is_canceled = true;
                }
            }
            
        }

        
        
        /// <summary>
        /// Runs on each mailsent_done event from sender. A cancel is handled once and then cleared,
        /// so the next run reports progress normally.
        /// </summary>
        public void gui_update()
        {
          
            // A cancel resets the controls once and then clears the flag. Other instances that get
            // the same event later see it as false.
            if (is_canceled)
            {
                    progressBar1.Value = 0;
                    button1.Text = "Start";
                    button4.Enabled = true;
                    label9.Text = "Done.";
                    is_canceled = false;
                    progressBar1.Value = 0;
            }
            else
            {
                // Setting Value to progress works only while progress is at most Maximum, which
                // csvreader set to Addresses.Count.
                progressBar1.Value = progress;
                label9.Text = progress + " of " + Addresses.Count + " sent";
                // Progress equal to the address count marks the end of the run and restores the
                // Start state.
                if (progress == Addresses.Count)
                {
                    button1.Text = "Start";
                    button1.Enabled = true;
                    button4.Enabled = true;
                }
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            listViewPrinter1.PrintWithDialog();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            listViewPrinter1.PrintPreview();
        }

        private void objectListView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }

        private void txtpswd_TextChanged(object sender, EventArgs e)
        {

        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        private void txtusrname_TextChanged(object sender, EventArgs e)
        {

        }

        private void label7_Click(object sender, EventArgs e)
        {

        }

        private void txtsrvr_TextChanged(object sender, EventArgs e)
        {

        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void txtport_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Every CSV field containing "@" counts as an address, whatever column it is in, so one
        /// row can add several. Addresses is static and never cleared here, so choosing another
        /// file adds to the earlier list.
        /// </summary>
        public void csvreader()
        {
            // The using block disposes the reader even if a line fails to parse.
            using (CSVReader reader = new CSVReader(cvsPath))
            {
                string[] fields;
                while ((fields = reader.GetCSVLine()) != null)
                {
                    foreach (string f in fields)
                    {
                        if (f != "" && f.Contains("@"))
                        {
                            Addresses.Add(f);
                        }
                    }
                }
            }
            // The bar's maximum follows the address count so that gui_update can set Value to the
            // sent count directly.
            progressBar1.Maximum = Addresses.Count;
            label9.Text = "0 of " + Addresses.Count + " sent";
        }

        private void button4_Click_1(object sender, EventArgs e)
        {
            // This Filter replaces the one set in InitializeComponent, so only the .CSV pattern is
            // shown.
            openFileDialog1.InitialDirectory = "C:\\";
            openFileDialog1.Title = "Please Select a .CSV File";
            openFileDialog1.Filter = "Comma Separated Values|*.CSV";
            // Any result other than Cancel counts as a choice.
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                textBox2.Text = openFileDialog1.FileName;
                // cvsPath must be set before csvreader runs, because csvreader opens that path.
                cvsPath = textBox2.Text;
                csvreader();
                // The flag is set only after the file has been read; if the read throws, Start
                // still refuses to run.
                has_csv_path = true;
            }
            else
            {
                // Cancelling clears the path and the flag but leaves Addresses with whatever
                // earlier files added.
                textBox2.Text = "";
                has_csv_path = false;
            }
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() != DialogResult.Cancel)
            {
                textBox3.Text = folderBrowserDialog1.SelectedPath.ToString();
                // Takes only files directly in the folder, not subfolders.
                myattachments = Directory.GetFiles(textBox3.Text);
                has_attachment_folder = true;
            }
            else
            {
                textBox3.Text = "";
                // After a cancel, Start refuses to run while checkBox1 is ticked, even if
                // myattachments still holds an earlier folder's files.
                has_attachment_folder = false;
            }
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // Maps the slider range 1 to 11 onto batch sizes: 1 gives 1, and any other value v
            // gives (v - 1) * 10, so 2 gives 10 and 11 gives 100.
            if (trackBar1.Value == 1)
                number_of_mails_per_batch = 1;
            else
                number_of_mails_per_batch = (trackBar1.Value - 1) * 10;
            // A value set in code does not raise Scroll, so load calls this itself.
            label11.Text = "Recipients/Round (" + number_of_mails_per_batch.ToString() + ")";
        }

        private void loadBodyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The file's whole text replaces the body. Nothing is appended.
                txtbody.Text = File.ReadAllText(openFileDialog2.FileName);
            }
        }

        //import contact
        private void button2_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so this control waits until the import window closes.
            ImportContacts.ImportEmail iE = new ImportContacts.ImportEmail();
            iE.ShowDialog();
        }

        private void button5_Click_1(object sender, EventArgs e)
        {
            ImportHeaders.ImportHeaders iH = new ImportHeaders.ImportHeaders();
            iH.ShowDialog();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // The advice appears only when SSL is turned off. Turning it back on shows nothing.
            if (!checkBox2.Checked)
            {
                MessageBox.Show("We recommend using SSL checked. Email hosters like YahooMail, Gmail, Hotmal require SSL. If you can't import emails from your email account, then try doing that with SSL un-checked", "Informatio", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A closed tab stops listening, or its gui_update would clear is_canceled for the others.
            sender.mailsent_done -= new mailsent(gui_update);
            // components holds only the context menu. The other controls are disposed through the
            // Controls tree by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The slider runs from 1 to 11 starting at 2, the port box starts at
        /// "25", SSL starts ticked, and both Browse buttons and the SSL box are wired to the
        /// handlers above. Layout is suspended during setup and resumed at the end, so the controls
        /// are arranged once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            groupBox1 = new GroupBox();
            checkBox2 = new CheckBox();
            button5 = new Button();
            button2 = new Button();
            label2 = new Label();
            label1 = new Label();
            checkBox1 = new CheckBox();
            button3 = new Button();
            button4 = new Button();
            textBox3 = new TextBox();
            textBox2 = new TextBox();
            trackBar1 = new TrackBar();
            txtpswd = new TextBox();
            label11 = new Label();
            label6 = new Label();
            txtsrvr = new TextBox();
            txtport = new TextBox();
            label7 = new Label();
            txtusrname = new TextBox();
            label8 = new Label();
            button1 = new Button();
            splitContainer1 = new SplitContainer();
            groupBox2 = new GroupBox();
            splitContainer2 = new SplitContainer();
            splitContainer3 = new SplitContainer();
            label5 = new Label();
            txtbody = new TextBox();
            contextMenuStrip1 = new ContextMenuStrip(components);
            loadBodyToolStripMenuItem = new ToolStripMenuItem();
            txtsubj = new TextBox();
            label10 = new Label();
            txtfromName = new TextBox();
            label3 = new Label();
            txtfrom = new TextBox();
            label4 = new Label();
            groupBox3 = new GroupBox();
            objectListView1 = new ObjectListView();
            olvColumn2 = new OLVColumn();
            olvColumn1 = new OLVColumn();
            progressBar1 = new ProgressBar();
            label9 = new Label();
            listViewPrinter1 = new ListViewPrinter();
            openFileDialog1 = new OpenFileDialog();
            folderBrowserDialog1 = new FolderBrowserDialog();
            openFileDialog2 = new OpenFileDialog();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)trackBar1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            groupBox2.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            groupBox3.SuspendLayout();
            ((ISupportInitialize)objectListView1).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.BackColor = SystemColors.Window;
            groupBox1.Controls.Add(checkBox2);
            groupBox1.Controls.Add(button5);
            groupBox1.Controls.Add(button2);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(checkBox1);
            groupBox1.Controls.Add(button3);
            groupBox1.Controls.Add(button4);
            groupBox1.Controls.Add(textBox3);
            groupBox1.Controls.Add(textBox2);
            groupBox1.Controls.Add(trackBar1);
            groupBox1.Controls.Add(txtpswd);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(txtsrvr);
            groupBox1.Controls.Add(txtport);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(txtusrname);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(button1);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new Point(0, 0);
            groupBox1.Margin = new Padding(6);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(10);
            groupBox1.Size = new Size(194, 618);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Email Sender";
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Checked = true;
            checkBox2.CheckState = CheckState.Checked;
            checkBox2.Location = new Point(13, 323);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(144, 17);
            checkBox2.TabIndex = 53;
            checkBox2.Text = "Use SSL (recommended)";
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            // 
            // button5
            // 
            button5.Dock = DockStyle.Bottom;
            button5.Image = Properties.Resources.skins;
            button5.ImageAlign = ContentAlignment.MiddleLeft;
            button5.Location = new Point(10, 562);
            button5.Name = "button5";
            button5.RightToLeft = RightToLeft.No;
            button5.Size = new Size(174, 23);
            button5.TabIndex = 52;
            button5.Text = "Import Emails from Inbox";
            button5.TextAlign = ContentAlignment.MiddleRight;
            button5.UseVisualStyleBackColor = true;
            button5.Click += new EventHandler(button5_Click_1);
            // 
            // button2
            // 
            button2.Dock = DockStyle.Bottom;
            button2.Image = Properties.Resources.web_app;
            button2.ImageAlign = ContentAlignment.MiddleLeft;
            button2.Location = new Point(10, 585);
            button2.Name = "button2";
            button2.RightToLeft = RightToLeft.No;
            button2.Size = new Size(174, 23);
            button2.TabIndex = 51;
            button2.Text = "Import Contacts";
            button2.TextAlign = ContentAlignment.MiddleRight;
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ForeColor = SystemColors.ControlText;
            label2.Location = new Point(10, 274);
            label2.Name = "label2";
            label2.Size = new Size(78, 13);
            label2.TabIndex = 50;
            label2.Text = "6. Attachments";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ForeColor = SystemColors.ControlText;
            label1.Location = new Point(10, 228);
            label1.Name = "label1";
            label1.Size = new Size(87, 13);
            label1.TabIndex = 49;
            label1.Text = "5. CSV Email File";
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(13, 293);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(15, 14);
            checkBox1.TabIndex = 48;
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            button3.ForeColor = Color.Black;
            button3.Location = new Point(129, 288);
            button3.Name = "button3";
            button3.Size = new Size(54, 23);
            button3.TabIndex = 37;
            button3.Text = "Browse";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(button3_Click_1);
            // 
            // button4
            // 
            button4.ForeColor = Color.Black;
            button4.Location = new Point(129, 242);
            button4.Name = "button4";
            button4.Size = new Size(54, 23);
            button4.TabIndex = 35;
            button4.Text = "Browse";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button4_Click_1);
            // 
            // textBox3
            // 
            textBox3.AutoCompleteSource = AutoCompleteSource.HistoryList;
            textBox3.Location = new Point(39, 290);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(85, 20);
            textBox3.TabIndex = 38;
            // 
            // textBox2
            // 
            textBox2.AutoCompleteSource = AutoCompleteSource.HistoryList;
            textBox2.Location = new Point(11, 244);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(113, 20);
            textBox2.TabIndex = 36;
            // 
            // trackBar1
            // 
            trackBar1.Location = new Point(10, 193);
            trackBar1.Margin = new Padding(1);
            trackBar1.Maximum = 11;
            trackBar1.Minimum = 1;
            trackBar1.Name = "trackBar1";
            trackBar1.Size = new Size(173, 45);
            trackBar1.TabIndex = 46;
            trackBar1.TickStyle = TickStyle.None;
            trackBar1.Value = 2;
            trackBar1.Scroll += new EventHandler(trackBar1_Scroll);
            // 
            // txtpswd
            // 
            txtpswd.Location = new Point(10, 142);
            txtpswd.Name = "txtpswd";
            txtpswd.PasswordChar = '*';
            txtpswd.Size = new Size(173, 20);
            txtpswd.TabIndex = 43;
            txtpswd.TextChanged += new EventHandler(txtpswd_TextChanged);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.ForeColor = SystemColors.ControlText;
            label11.Location = new Point(7, 178);
            label11.Name = "label11";
            label11.Size = new Size(127, 13);
            label11.TabIndex = 47;
            label11.Text = "4. Recipients/Round (10)";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.ForeColor = SystemColors.ControlText;
            label6.Location = new Point(7, 34);
            label6.Name = "label6";
            label6.Size = new Size(168, 13);
            label6.TabIndex = 41;
            label6.Text = "1. SMTP Server                      Port";
            label6.Click += new EventHandler(label6_Click);
            // 
            // txtsrvr
            // 
            txtsrvr.Location = new Point(10, 49);
            txtsrvr.Name = "txtsrvr";
            txtsrvr.Size = new Size(119, 20);
            txtsrvr.TabIndex = 39;
            txtsrvr.TextChanged += new EventHandler(txtsrvr_TextChanged);
            // 
            // txtport
            // 
            txtport.Location = new Point(135, 49);
            txtport.Name = "txtport";
            txtport.Size = new Size(48, 20);
            txtport.TabIndex = 40;
            txtport.Text = "25";
            txtport.TextChanged += new EventHandler(txtport_TextChanged);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.ForeColor = SystemColors.ControlText;
            label7.Location = new Point(7, 79);
            label7.Name = "label7";
            label7.Size = new Size(67, 13);
            label7.TabIndex = 44;
            label7.Text = "2. Username";
            label7.Click += new EventHandler(label7_Click);
            // 
            // txtusrname
            // 
            txtusrname.AutoCompleteSource = AutoCompleteSource.HistoryList;
            txtusrname.Location = new Point(10, 95);
            txtusrname.Name = "txtusrname";
            txtusrname.Size = new Size(173, 20);
            txtusrname.TabIndex = 42;
            txtusrname.TextChanged += new EventHandler(txtusrname_TextChanged);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ForeColor = SystemColors.ControlText;
            label8.Location = new Point(7, 126);
            label8.Name = "label8";
            label8.Size = new Size(65, 13);
            label8.TabIndex = 45;
            label8.Text = "3. Password";
            label8.Click += new EventHandler(label8_Click);
            // 
            // button1
            // 
            button1.Image = Properties.Resources.play;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(13, 352);
            button1.Name = "button1";
            button1.RightToLeft = RightToLeft.No;
            button1.Size = new Size(137, 23);
            button1.TabIndex = 8;
            button1.Text = "Start";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new Point(6, 6);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(groupBox1);
            splitContainer1.Panel2.Controls.Add(groupBox2);
            splitContainer1.Size = new Size(764, 618);
            splitContainer1.SplitterDistance = 194;
            splitContainer1.SplitterWidth = 8;
            splitContainer1.TabIndex = 2;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(splitContainer2);
            groupBox2.Dock = DockStyle.Fill;
            groupBox2.Location = new Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.RightToLeft = RightToLeft.Yes;
            groupBox2.Size = new Size(562, 618);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = "Email Sender - Email Content";
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.FixedPanel = FixedPanel.Panel2;
            splitContainer2.IsSplitterFixed = true;
            splitContainer2.Location = new Point(3, 16);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = Orientation.Horizontal;
            splitContainer2.Panel1.Controls.Add(splitContainer3);
            splitContainer2.Panel1.RightToLeft = RightToLeft.Yes;
            splitContainer2.Panel2.Controls.Add(progressBar1);
            splitContainer2.Panel2.Controls.Add(label9);
            splitContainer2.Panel2.RightToLeft = RightToLeft.Yes;
            splitContainer2.Panel2MinSize = 15;
            splitContainer2.Size = new Size(556, 599);
            splitContainer2.SplitterDistance = 581;
            splitContainer2.SplitterWidth = 3;
            splitContainer2.TabIndex = 2;
            // 
            // splitContainer3
            // 
            splitContainer3.Dock = DockStyle.Fill;
            splitContainer3.FixedPanel = FixedPanel.Panel1;
            splitContainer3.IsSplitterFixed = true;
            splitContainer3.Location = new Point(0, 0);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = Orientation.Horizontal;
            splitContainer3.Panel1.Controls.Add(label5);
            splitContainer3.Panel1.Controls.Add(txtbody);
            splitContainer3.Panel1.Controls.Add(txtsubj);
            splitContainer3.Panel1.Controls.Add(label10);
            splitContainer3.Panel1.Controls.Add(txtfromName);
            splitContainer3.Panel1.Controls.Add(label3);
            splitContainer3.Panel1.Controls.Add(txtfrom);
            splitContainer3.Panel1.Controls.Add(label4);
            splitContainer3.Panel1.Margin = new Padding(3);
            splitContainer3.Panel1.Padding = new Padding(10);
            splitContainer3.Panel1.RightToLeft = RightToLeft.Yes;
            splitContainer3.Panel2.Controls.Add(groupBox3);
            splitContainer3.Panel2.RightToLeft = RightToLeft.Yes;
            splitContainer3.Size = new Size(556, 581);
            splitContainer3.SplitterDistance = 329;
            splitContainer3.TabIndex = 0;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = DockStyle.Top;
            label5.ForeColor = SystemColors.ControlText;
            label5.Location = new Point(10, 115);
            label5.Name = "label5";
            label5.Padding = new Padding(0, 5, 0, 0);
            label5.Size = new Size(31, 18);
            label5.TabIndex = 29;
            label5.Text = "Body";
            // 
            // txtbody
            // 
            txtbody.ContextMenuStrip = contextMenuStrip1;
            txtbody.Dock = DockStyle.Bottom;
            txtbody.Location = new Point(10, 134);
            txtbody.Multiline = true;
            txtbody.Name = "txtbody";
            txtbody.RightToLeft = RightToLeft.No;
            txtbody.ScrollBars = ScrollBars.Vertical;
            txtbody.Size = new Size(536, 185);
            txtbody.TabIndex = 24;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { loadBodyToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(136, 26);
            // 
            // loadBodyToolStripMenuItem
            // 
            loadBodyToolStripMenuItem.Name = "loadBodyToolStripMenuItem";
            loadBodyToolStripMenuItem.Size = new Size(135, 22);
            loadBodyToolStripMenuItem.Text = "&Load Body";
            loadBodyToolStripMenuItem.Click += new EventHandler(loadBodyToolStripMenuItem_Click);
            // 
            // txtsubj
            // 
            txtsubj.Dock = DockStyle.Top;
            txtsubj.Location = new Point(10, 95);
            txtsubj.Name = "txtsubj";
            txtsubj.RightToLeft = RightToLeft.No;
            txtsubj.Size = new Size(536, 20);
            txtsubj.TabIndex = 30;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Dock = DockStyle.Top;
            label10.ForeColor = SystemColors.ControlText;
            label10.Location = new Point(10, 79);
            label10.Name = "label10";
            label10.Padding = new Padding(0, 3, 0, 0);
            label10.Size = new Size(43, 16);
            label10.TabIndex = 31;
            label10.Text = "Subject";
            // 
            // txtfromName
            // 
            txtfromName.Dock = DockStyle.Top;
            txtfromName.Location = new Point(10, 59);
            txtfromName.Name = "txtfromName";
            txtfromName.RightToLeft = RightToLeft.No;
            txtfromName.Size = new Size(536, 20);
            txtfromName.TabIndex = 25;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Top;
            label3.ForeColor = SystemColors.ControlText;
            label3.Location = new Point(10, 43);
            label3.Name = "label3";
            label3.Padding = new Padding(0, 3, 0, 0);
            label3.Size = new Size(76, 16);
            label3.TabIndex = 28;
            label3.Text = "From ( NAME )";
            // 
            // txtfrom
            // 
            txtfrom.Dock = DockStyle.Top;
            txtfrom.Location = new Point(10, 23);
            txtfrom.Name = "txtfrom";
            txtfrom.RightToLeft = RightToLeft.No;
            txtfrom.Size = new Size(536, 20);
            txtfrom.TabIndex = 26;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Top;
            label4.ForeColor = SystemColors.ControlText;
            label4.Location = new Point(10, 10);
            label4.Name = "label4";
            label4.Size = new Size(77, 13);
            label4.TabIndex = 27;
            label4.Text = "From ( EMAIL )";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(objectListView1);
            groupBox3.Dock = DockStyle.Fill;
            groupBox3.Location = new Point(0, 0);
            groupBox3.Name = "groupBox3";
            groupBox3.RightToLeft = RightToLeft.Yes;
            groupBox3.Size = new Size(556, 248);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Submitted Emails";
            // 
            // objectListView1
            // 
            objectListView1.AllColumns.Add(olvColumn2);
            objectListView1.AllColumns.Add(olvColumn1);
            objectListView1.AlternateRowBackColor = Color.FromArgb(255, 224, 192);
            objectListView1.Columns.AddRange(new ColumnHeader[] { olvColumn2, olvColumn1 });
            objectListView1.Dock = DockStyle.Fill;
            objectListView1.EmptyListMsg = "Press Start to Send Emails";
            objectListView1.Location = new Point(3, 16);
            objectListView1.Name = "objectListView1";
            objectListView1.RightToLeft = RightToLeft.No;
            objectListView1.ShowGroups = false;
            objectListView1.Size = new Size(550, 229);
            objectListView1.TabIndex = 0;
            objectListView1.UseAlternatingBackColors = true;
            objectListView1.UseCompatibleStateImageBehavior = false;
            objectListView1.View = View.Details;
            // 
            // olvColumn2
            // 
            olvColumn2.AspectName = "No";
            olvColumn2.MaximumWidth = 60;
            olvColumn2.MinimumWidth = 60;
            olvColumn2.Text = "No";
            // 
            // olvColumn1
            // 
            olvColumn1.AspectName = "Email";
            olvColumn1.FillsFreeSpace = true;
            olvColumn1.Text = "Email Sent To";
            olvColumn1.Width = 600;
            // 
            // progressBar1
            // 
            progressBar1.Dock = DockStyle.Fill;
            progressBar1.Location = new Point(59, 0);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(497, 15);
            progressBar1.TabIndex = 1;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Dock = DockStyle.Left;
            label9.Location = new Point(0, 0);
            label9.Name = "label9";
            label9.Size = new Size(59, 13);
            label9.TabIndex = 2;
            label9.Text = "0 of 0 Sent";
            // 
            // listViewPrinter1
            // 
            listViewPrinter1.CellFormat.CanWrap = true;
            listViewPrinter1.CellFormat.Font = new Font("Microsoft Sans Serif", 9F);
            listViewPrinter1.FooterFormat.Font = new Font("Verdana", 10F, FontStyle.Italic);
            listViewPrinter1.GroupHeaderFormat.Font = new Font("Verdana", 10F, FontStyle.Bold);
            listViewPrinter1.HeaderFormat.Font = new Font("Verdana", 10F);
            listViewPrinter1.ListHeaderFormat.CanWrap = true;
            listViewPrinter1.ListHeaderFormat.Font = new Font("Verdana", 10F);
            listViewPrinter1.ListView = objectListView1;
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            openFileDialog1.Filter = "CSV|*.csv";
            // 
            // openFileDialog2
            // 
            openFileDialog2.FileName = "openFileDialog1";
            openFileDialog2.Filter = "TXT|*.txt";
            // 
            // uEmailer
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(splitContainer1);
            this.Name = "uEmailer";
            this.Padding = new Padding(6);
            this.Size = new Size(776, 630);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)trackBar1).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.Panel2.PerformLayout();
            splitContainer2.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel1.PerformLayout();
            splitContainer3.Panel2.ResumeLayout(false);
            splitContainer3.ResumeLayout(false);
            contextMenuStrip1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            ((ISupportInitialize)objectListView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Connects to a POP3 server, over TLS when the box is ticked, logs in, fetches each message with
 * RETR and scans its header for From fields, adding their addresses to the list through
 * ImportEmail.AddAddresses. command is the single request-and-reply step: it writes one line,
 * reads one reply line and throws unless the reply begins with +OK. Any rejected step therefore
 * ends the import in the click handler's catch, where the error is shown. reader and writer are
 * set for each connection and are shared by command and the message loop. Addresses found before a
 * failure stay in the list.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Windows.Forms;
using EMarketingHelper.ImportContacts;

namespace EMarketingHelper.ImportHeaders
{
    /// <summary>
    /// "Import Emails from Inbox": reads every message of a POP3 mailbox and takes the addresses
    /// of its From header, then saves them as a CSV file, one address a line, for step
    /// "5. CSV Email File". Messages stay on the server.
    /// </summary>
    public class ImportHeaders : Form
    {
        private Label label1;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label2;
        private TextBox textBox3;
        private Label label3;
        private TextBox textBox4;
        private CheckBox checkBox1;
        private Button button1;
        private Button button2;
        private ListBox listBox1;
        private SaveFileDialog saveFileDialog1;
        StreamReader reader;
        StreamWriter writer;

        public ImportHeaders()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null line sends nothing and only reads a reply, which is how the server's greeting is
        /// taken.
        /// </summary>
        string command(string line)
        {
            if (line != null)
                writer.WriteLine(line);
            string answer = reader.ReadLine();
            // A null reply means the connection was closed.
            if (answer == null || !answer.StartsWith("+OK"))
                throw new Exception("POP3: " + answer);
            return answer;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // A port that is not a number throws and is reported by the catch below; the using
                // closes the connection on every path.
                using (TcpClient tcp = new TcpClient(textBox1.Text, Convert.ToInt32(textBox2.Text)))
                {
                    Stream s = tcp.GetStream();
                    if (checkBox1.Checked)
                    {
                        SslStream ssl = new SslStream(s);
                        // The server name typed in is the name checked against the server's
                        // certificate.
                        ssl.AuthenticateAsClient(textBox1.Text);
                        s = ssl;
                    }
                    reader = new StreamReader(s);
                    writer = new StreamWriter(s);
                    // POP3 lines end in CR LF. AutoFlush sends each command at once; without it
                    // the ReadLine in command would wait for a reply to a command still sitting in
                    // the buffer.
                    writer.NewLine = "\r\n";
                    writer.AutoFlush = true;
                    command(null);
                    command("USER " + textBox3.Text);
                    command("PASS " + textBox4.Text);
                    // The STAT reply reads "+OK count size", so the second word is the message
                    // count; messages are numbered from 1 to count.
                    int count = Convert.ToInt32(command("STAT").Split(' ')[1]);
                    for (int i = 1; i <= count; i++)
                    {
                        command("RETR " + i);
                        // head stays true until the blank line that ends the header. from records
                        // whether the current header field, with its continuation lines, is From.
                        bool head = true, from = false;
                        string line;
                        // A reply of several lines ends with a line holding a single dot.
                        while ((line = reader.ReadLine()) != ".")
                        {
                            if (line == "")
                                head = false;
                            // A header line that starts with a blank continues the one before.
                            else if (head && !char.IsWhiteSpace(line[0]))
                                from = line.StartsWith("From:", StringComparison.OrdinalIgnoreCase);
                            // The From line and its continuation lines are both scanned, so
                            // addresses folded onto later lines are found; body lines never are.
                            if (head && from)
                                ImportEmail.AddAddresses(line, listBox1);
                        }
                    }
                    command("QUIT");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ImportEmail.SaveCSV(listBox1, saveFileDialog1);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            textBox1 = new TextBox();
            textBox2 = new TextBox();
            label2 = new Label();
            textBox3 = new TextBox();
            label3 = new Label();
            textBox4 = new TextBox();
            checkBox1 = new CheckBox();
            button1 = new Button();
            button2 = new Button();
            listBox1 = new ListBox();
            saveFileDialog1 = new SaveFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Text = "POP3 Server                                   Port";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(12, 25);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(200, 20);
            textBox1.TabIndex = 0;
            // 
            // textBox2
            // 
            textBox2.Location = new Point(218, 25);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(54, 20);
            textBox2.TabIndex = 1;
            textBox2.Text = "995";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 51);
            label2.Name = "label2";
            label2.Text = "Username";
            // 
            // textBox3
            // 
            textBox3.Location = new Point(12, 67);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(260, 20);
            textBox3.TabIndex = 2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(12, 93);
            label3.Name = "label3";
            label3.Text = "Password";
            // 
            // textBox4
            // 
            textBox4.Location = new Point(12, 109);
            textBox4.Name = "textBox4";
            textBox4.PasswordChar = '*';
            textBox4.Size = new Size(260, 20);
            textBox4.TabIndex = 3;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Checked = true;
            checkBox1.Location = new Point(12, 135);
            checkBox1.Name = "checkBox1";
            checkBox1.TabIndex = 4;
            checkBox1.Text = "Use SSL";
            // 
            // button1
            // 
            button1.Location = new Point(12, 160);
            button1.Name = "button1";
            button1.Size = new Size(120, 23);
            button1.TabIndex = 5;
            button1.Text = "Import";
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Location = new Point(152, 160);
            button2.Name = "button2";
            button2.Size = new Size(120, 23);
            button2.TabIndex = 6;
            button2.Text = "Save as CSV";
            button2.Click += new EventHandler(button2_Click);
            // 
            // listBox1
            // 
            listBox1.Location = new Point(12, 193);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(260, 160);
            listBox1.TabIndex = 7;
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.Filter = "Comma Separated Values|*.CSV";
            // 
            // ImportHeaders
            // 
            this.ClientSize = new Size(284, 365);
            this.Controls.Add(label1);
            this.Controls.Add(textBox1);
            this.Controls.Add(textBox2);
            this.Controls.Add(label2);
            this.Controls.Add(textBox3);
            this.Controls.Add(label3);
            this.Controls.Add(textBox4);
            this.Controls.Add(checkBox1);
            this.Controls.Add(button1);
            this.Controls.Add(button2);
            this.Controls.Add(listBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ImportHeaders";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Emails from Inbox";
            this.ResumeLayout(false);
        }
    }
}

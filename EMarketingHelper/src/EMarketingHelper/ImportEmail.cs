/*
 * Collects e-mail addresses from a chosen text file into a list box and writes the list out one
 * address per line. Opening a file reads all of its text and adds each pattern match that is not
 * already listed. Saving asks for a file name and writes every item. Both static helpers are also
 * used by the POP3 import form, so the two forms share the same pattern and output format.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EMarketingHelper.ImportContacts
{
    /// <summary>
    /// "Import Contacts": takes every e-mail address in a contacts file (a vCard, CSV or any text
    /// export of an address book) and saves them as a CSV file, one address a line, for step
    /// "5. CSV Email File".
    /// </summary>
    public class ImportEmail : Form
    {
        /// <summary>
        /// An address needs at least one dot after the @, so a bare name@host match is not taken.
        /// </summary>
        public const string AddressPattern = @"[\w.%+-]+@[\w-]+(\.[\w-]+)+";

        private Button button1;
        private Button button2;
        private ListBox listBox1;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;

        public ImportEmail()
        {
            InitializeComponent();
        }

        public static void AddAddresses(string text, ListBox list)
        {
            // Matches are checked as exact strings, so the same address in different letter case
            // is listed twice; the list grows across several opens.
            foreach (Match m in Regex.Matches(text, AddressPattern))
                if (!list.Items.Contains(m.Value))
                    list.Items.Add(m.Value);
        }

        public static void SaveCSV(ListBox list, SaveFileDialog dialog)
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Nothing is written unless the user confirms. Each item goes on its own line with
                // no quoting or commas added.
                TextWriter tw = new StreamWriter(dialog.FileName);
                foreach (object o in list.Items)
                    tw.WriteLine(o);
                tw.Close();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    AddAddresses(File.ReadAllText(openFileDialog1.FileName), listBox1);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SaveCSV(listBox1, saveFileDialog1);
        }

        private void InitializeComponent()
        {
            button1 = new Button();
            button2 = new Button();
            listBox1 = new ListBox();
            openFileDialog1 = new OpenFileDialog();
            saveFileDialog1 = new SaveFileDialog();
            this.SuspendLayout();
            // 
            // button1
            // 
            button1.Location = new Point(12, 12);
            button1.Name = "button1";
            button1.Size = new Size(120, 23);
            button1.TabIndex = 0;
            button1.Text = "Open Contacts File";
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Location = new Point(152, 12);
            button2.Name = "button2";
            button2.Size = new Size(120, 23);
            button2.TabIndex = 1;
            button2.Text = "Save as CSV";
            button2.Click += new EventHandler(button2_Click);
            // 
            // listBox1
            // 
            listBox1.Location = new Point(12, 45);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(260, 200);
            listBox1.TabIndex = 2;
            // 
            // openFileDialog1
            // 
            openFileDialog1.Filter = "Contacts (*.vcf;*.csv;*.txt;*.ldif)|*.vcf;*.csv;*.txt;*.ldif|All files|*.*";
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.Filter = "Comma Separated Values|*.CSV";
            // 
            // ImportEmail
            // 
            this.ClientSize = new Size(284, 257);
            this.Controls.Add(button1);
            this.Controls.Add(button2);
            this.Controls.Add(listBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ImportEmail";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Contacts";
            this.ResumeLayout(false);
        }
    }
}

/*
 * Asks the user to pick one product from listBox1, which the caller fills before showing the form.
 * OK, Enter or a double-click stores the selected index in i and closes the form with OK. Without
 * a selection they do nothing, and Cancel or Escape closes the form with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EMarketingHelper.Research
{
    /// <summary>
    /// Lets the user pick one marketplace product; i holds the chosen row and ShowDialog returns
    /// OK only when a product was chosen.
    /// </summary>
    public class ClickbankProducts : Form
    {
        /// <summary>
        /// Stays 0 when the dialog is cancelled, so callers must check the dialog result first.
        /// </summary>
        public int i = 0;
        public ListBox listBox1;
        private Button button1;
        private Button button2;
        private Label label1;

        public ClickbankProducts()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A double-click on the empty part of the list leaves no selection and is ignored.
            if (listBox1.SelectedIndex == -1)
                return;
            i = listBox1.SelectedIndex;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            listBox1 = new ListBox();
            button1 = new Button();
            button2 = new Button();
            label1 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Text = "Choose the product to find affiliates for:";
            // 
            // listBox1
            // 
            listBox1.Location = new Point(12, 28);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(360, 186);
            listBox1.TabIndex = 0;
            listBox1.DoubleClick += new EventHandler(button1_Click);
            // 
            // button1
            // 
            button1.Location = new Point(216, 224);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 1;
            button1.Text = "OK";
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(297, 224);
            button2.Name = "button2";
            button2.Size = new Size(75, 23);
            button2.TabIndex = 2;
            button2.Text = "Cancel";
            // 
            // ClickbankProducts
            // 
            this.AcceptButton = button1;
            this.CancelButton = button2;
            this.ClientSize = new Size(384, 259);
            this.Controls.Add(label1);
            this.Controls.Add(listBox1);
            this.Controls.Add(button1);
            this.Controls.Add(button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClickbankProducts";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ClickBank Products";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

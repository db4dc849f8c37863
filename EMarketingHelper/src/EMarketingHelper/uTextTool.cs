using System;
using System.IO;
using System.Windows.Forms;

namespace EMarketingHelper
{
    /// <summary>
    /// A tool whose content is kept in one text box and travels with the project.
    /// </summary>
    public class uTextTool : UserControl
    {
        protected TextBox textBox1;

        public uTextTool()
        {
            InitializeComponent();
        }

        public void save(string file)
        {
            try
            {
                TextWriter tw = new StreamWriter(file);
                tw.Write(textBox1.Text);
                tw.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void load(string file)
        {
            try
            {
                TextReader tr = new StreamReader(file);
                textBox1.Text = tr.ReadToEnd();
                tr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void InitializeComponent()
        {
            textBox1 = new TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Dock = DockStyle.Fill;
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ScrollBars = ScrollBars.Both;
            textBox1.WordWrap = false;
            // 
            // uTextTool
            // 
            this.Controls.Add(textBox1);
            this.Name = "uTextTool";
            this.Size = new System.Drawing.Size(776, 630);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

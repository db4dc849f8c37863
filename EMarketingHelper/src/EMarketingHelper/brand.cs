using System;
using System.IO;
using System.Windows.Forms;

namespace EMarketingHelper
{
    /// <summary>
    /// The "Brandable Softwares" tool: its content is kept in one text box and travels with the project,
    /// with the about image and icon that SaveClass carries from win.mdir + "temp".
    /// </summary>
    public class brand : uTextTool
    {
        private Panel panel1;
        private Button button1;
        private Button button2;
        private OpenFileDialog openFileDialog1;
        private OpenFileDialog openFileDialog2;

        public brand()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Directory.CreateDirectory(win.mdir + "temp");
                File.Copy(openFileDialog1.FileName, win.mdir + "temp\\about.jpg", true);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
            {
                Directory.CreateDirectory(win.mdir + "temp");
                File.Copy(openFileDialog2.FileName, win.mdir + "temp\\icon.ico", true);
            }
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            button1 = new Button();
            button2 = new Button();
            openFileDialog1 = new OpenFileDialog();
            openFileDialog2 = new OpenFileDialog();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(button1);
            panel1.Controls.Add(button2);
            panel1.Dock = DockStyle.Top;
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(776, 35);
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(6, 6);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(130, 23);
            button1.Text = "About Image...";
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Location = new System.Drawing.Point(142, 6);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(130, 23);
            button2.Text = "Icon...";
            button2.Click += new EventHandler(button2_Click);
            // 
            // openFileDialog1
            // 
            openFileDialog1.Filter = "JPEG image (*.jpg)|*.jpg";
            // 
            // openFileDialog2
            // 
            openFileDialog2.Filter = "Icon (*.ico)|*.ico";
            // 
            // brand
            // 
            this.Controls.Add(panel1);
            this.Name = "brand";
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

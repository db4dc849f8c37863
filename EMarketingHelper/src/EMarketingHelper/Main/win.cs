/*
 * Runs the main window: a tab control with a fixed start page, and a Tools menu built from a fixed
 * list of names. Picking a tool builds a cTabType from the item's text and this form and keeps it
 * in lTabs. The File menu hands the tab control to SaveClass to save or load a project, and closes
 * the selected tab.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EMarketingHelper.Main;

namespace EMarketingHelper
{
    /// <summary>
    /// The main window: a start page and one tab per opened tool, chosen from the Tools menu by
    /// the display names cTabType knows; projects are saved and opened through SaveClass.
    /// </summary>
    public class win : Form
    {
        // The program's folder, ending in a separator; temp and templates live under it.
        public static string mdir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;

        /// <summary>
        /// Every cTabType made from the Tools menu, in the order the tools were picked.
        /// </summary>
        public List<cTabType> lTabs = new List<cTabType>();

        public TabControl cTab;
        private TabPage tabPage1;
        private Label label1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openProjectToolStripMenuItem;
        private ToolStripMenuItem saveProjectToolStripMenuItem;
        private ToolStripMenuItem closeTabToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;

        public win()
        {
            InitializeComponent();
        }

        private void tool_Click(object sender, EventArgs e)
        {
            // The menu item's text is all that tells the tools apart, so renaming an entry in the
            // list in InitializeComponent changes what cTabType receives.
            lTabs.Add(new cTabType(((ToolStripItem)sender).Text, this));
        }

        private void openProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Loading also passes this form, while saving needs only the tab control.
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                SaveClass.load(cTab, openFileDialog1.FileName, this);
        }

        private void saveProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                SaveClass.save(cTab, saveFileDialog1.FileName);
        }

        // The start page (page 0) stays open.
        private void closeTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no tab is selected, which also fails this test; disposing
            // the page removes it from the tab control.
            if (cTab.SelectedIndex > 0)
                cTab.SelectedTab.Dispose();
        }

        /// <summary>
        /// All Tools entries share tool_Click, which tells them apart by their text alone.
        /// </summary>
        private void InitializeComponent()
        {
            cTab = new TabControl();
            tabPage1 = new TabPage();
            label1 = new Label();
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            openProjectToolStripMenuItem = new ToolStripMenuItem();
            saveProjectToolStripMenuItem = new ToolStripMenuItem();
            closeTabToolStripMenuItem = new ToolStripMenuItem();
            toolsToolStripMenuItem = new ToolStripMenuItem();
            openFileDialog1 = new OpenFileDialog();
            saveFileDialog1 = new SaveFileDialog();
            cTab.SuspendLayout();
            tabPage1.SuspendLayout();
            menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cTab
            // 
            cTab.Controls.Add(tabPage1);
            cTab.Dock = DockStyle.Fill;
            cTab.Name = "cTab";
            cTab.SelectedIndex = 0;
            cTab.TabIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(label1);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Text = "Start";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(20, 20);
            label1.Name = "label1";
            label1.Text = "Choose a tool from the Tools menu, or open a project from the File menu.";
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, toolsToolStripMenuItem });
            menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { openProjectToolStripMenuItem, saveProjectToolStripMenuItem, closeTabToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Text = "&File";
            // 
            // openProjectToolStripMenuItem
            // 
            openProjectToolStripMenuItem.Name = "openProjectToolStripMenuItem";
            openProjectToolStripMenuItem.Text = "&Open Project";
            openProjectToolStripMenuItem.Click += new EventHandler(openProjectToolStripMenuItem_Click);
            // 
            // saveProjectToolStripMenuItem
            // 
            saveProjectToolStripMenuItem.Name = "saveProjectToolStripMenuItem";
            saveProjectToolStripMenuItem.Text = "&Save Project";
            saveProjectToolStripMenuItem.Click += new EventHandler(saveProjectToolStripMenuItem_Click);
            // 
            // closeTabToolStripMenuItem
            // 
            closeTabToolStripMenuItem.Name = "closeTabToolStripMenuItem";
            closeTabToolStripMenuItem.Text = "&Close Tab";
            closeTabToolStripMenuItem.Click += new EventHandler(closeTabToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            toolsToolStripMenuItem.Text = "&Tools";
            foreach (string tool in new string[] { "Keyword Suggestions", "Analyze Backlinks", "Find Affiliates",
                "Page Analysis", "Plagiarism Detector", "Article Creator", "Synonyms/Content Spinner", "Translator",
                "W3C Test", "Sitemap Generator", "Create Website", "Website Submitter", "Email Sender",
                "Ebook Compiler", "Brandable Softwares" })
            {
                toolsToolStripMenuItem.DropDownItems.Add(tool, null, new EventHandler(tool_Click));
            }
            // 
            // win
            // 
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(cTab);
            this.Controls.Add(menuStrip1);
            this.MainMenuStrip = menuStrip1;
            this.Name = "win";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EMarketingHelper";
            cTab.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

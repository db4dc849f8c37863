namespace EMarketingHelper
{
    partial class FormMapper
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            wn.btnStart.Text = "Start";
            wn.btnStart.Image = EMarketingHelper.Properties.Resources.play;
            FormMapper_FormClosing();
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
            this.components = new System.ComponentModel.Container();
            this.label12 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelIndexed = new System.Windows.Forms.Label();
            this.labelQueue = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.timerStarting = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.labelWritten = new System.Windows.Forms.Label();
            this.timerCounters = new System.Windows.Forms.Timer(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.labelErrors = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(79, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Queued Links :";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(15, 67);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(389, 17);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // labelIndexed
            // 
            this.labelIndexed.Location = new System.Drawing.Point(118, 32);
            this.labelIndexed.Name = "labelIndexed";
            this.labelIndexed.Size = new System.Drawing.Size(44, 23);
            this.labelIndexed.TabIndex = 3;
            this.labelIndexed.Text = "0";
            // 
            // labelQueue
            // 
            this.labelQueue.Location = new System.Drawing.Point(12, 32);
            this.labelQueue.Name = "labelQueue";
            this.labelQueue.Size = new System.Drawing.Size(44, 23);
            this.labelQueue.TabIndex = 4;
            this.labelQueue.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(118, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Indexed Links :";
            // 
            // timerStarting
            // 
            this.timerStarting.Enabled = true;
            this.timerStarting.Interval = 200;
            this.timerStarting.Tick += new System.EventHandler(this.timerStarting_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(223, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Written Links :";
            // 
            // labelWritten
            // 
            this.labelWritten.Location = new System.Drawing.Point(223, 32);
            this.labelWritten.Name = "labelWritten";
            this.labelWritten.Size = new System.Drawing.Size(44, 23);
            this.labelWritten.TabIndex = 7;
            this.labelWritten.Text = "0";
            // 
            // timerCounters
            // 
            this.timerCounters.Interval = 500;
            this.timerCounters.Tick += new System.EventHandler(this.timerCounters_Tick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(328, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Errors Detected :";
            // 
            // labelErrors
            // 
            this.labelErrors.Location = new System.Drawing.Point(328, 32);
            this.labelErrors.Name = "labelErrors";
            this.labelErrors.Size = new System.Drawing.Size(44, 23);
            this.labelErrors.TabIndex = 9;
            this.labelErrors.Text = "0";
            // 
            // FormMapper
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelErrors);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelWritten);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelQueue);
            this.Controls.Add(this.labelIndexed);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label12);
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.Name = "FormMapper";
            this.Size = new System.Drawing.Size(423, 112);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label labelIndexed;
        private System.Windows.Forms.Label labelQueue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timerStarting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelWritten;
        private System.Windows.Forms.Timer timerCounters;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelErrors;
    }
}

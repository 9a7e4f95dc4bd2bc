namespace Utility
{
    partial class DialogTripleSingleChange
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.progressBarStatus = new System.Windows.Forms.ProgressBar();
            this.labelStatus = new System.Windows.Forms.Label();
            this.bgUpdater = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // progressBarStatus
            // 
            this.progressBarStatus.Location = new System.Drawing.Point(62, 50);
            this.progressBarStatus.Name = "progressBarStatus";
            this.progressBarStatus.Size = new System.Drawing.Size(169, 14);
            this.progressBarStatus.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarStatus.TabIndex = 0;
            this.progressBarStatus.Value = 1;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(62, 31);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(46, 13);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.Text = "Status...";
            // 
            // bgUpdater
            // 
            this.bgUpdater.WorkerReportsProgress = true;
            this.bgUpdater.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgUpdater_DoWork);
            this.bgUpdater.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgUpdater_ProgressChanged);
            this.bgUpdater.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgUpdater_RunWorkerCompleted);
            // 
            // DialogTripleSingleChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 104);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBarStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogTripleSingleChange";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Breaker Operation Re-Initialization";
            this.Load += new System.EventHandler(this.DialogTripleSingleChange_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBarStatus;
        private System.Windows.Forms.Label labelStatus;
        public System.ComponentModel.BackgroundWorker bgUpdater;
    }
}

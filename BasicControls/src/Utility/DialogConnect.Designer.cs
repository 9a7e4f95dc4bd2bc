namespace Utility
{
    partial class DialogConnect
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
            this.components = new System.ComponentModel.Container();
            this.labelAttempt = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bgConnector = new System.ComponentModel.BackgroundWorker();
            this.progressBarConnect = new System.Windows.Forms.ProgressBar();
            this.timerConnect = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelAttempt
            // 
            this.labelAttempt.AutoSize = true;
            this.labelAttempt.Location = new System.Drawing.Point(83, 22);
            this.labelAttempt.Name = "labelAttempt";
            this.labelAttempt.Size = new System.Drawing.Size(35, 13);
            this.labelAttempt.TabIndex = 0;
            this.labelAttempt.Text = "label1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(108, 57);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // bgConnector
            // 
            this.bgConnector.WorkerReportsProgress = true;
            this.bgConnector.WorkerSupportsCancellation = true;
            this.bgConnector.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgConnector_DoWork);
            this.bgConnector.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgConnector_ProgressChanged);
            this.bgConnector.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgConnector_RunWorkerCompleted);
            // 
            // progressBarConnect
            // 
            this.progressBarConnect.Location = new System.Drawing.Point(12, 42);
            this.progressBarConnect.Maximum = 10;
            this.progressBarConnect.Name = "progressBarConnect";
            this.progressBarConnect.Size = new System.Drawing.Size(263, 10);
            this.progressBarConnect.Step = 1;
            this.progressBarConnect.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarConnect.TabIndex = 2;
            // 
            // timerConnect
            // 
            this.timerConnect.Tick += new System.EventHandler(this.timerConnect_Tick);
            // 
            // DialogConnect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(287, 92);
            this.Controls.Add(this.progressBarConnect);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labelAttempt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogConnect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connecting";
            this.Load += new System.EventHandler(this.DialogConnect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelAttempt;
        private System.Windows.Forms.Button btnCancel;
        public System.ComponentModel.BackgroundWorker bgConnector;
        private System.Windows.Forms.ProgressBar progressBarConnect;
        private System.Windows.Forms.Timer timerConnect;
    }
}

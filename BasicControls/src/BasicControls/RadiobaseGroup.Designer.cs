namespace BasicControls
{
    partial class RadiobaseGroup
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
            this.m_Group = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            this.m_Group.AutoSize = true;
            this.m_Group.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Group.Location = new System.Drawing.Point(0, 0);
            this.m_Group.Name = "m_Group";
            this.m_Group.Size = new System.Drawing.Size(115, 29);
            this.m_Group.TabIndex = 0;
            this.m_Group.TabStop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.m_Group);
            this.Name = "RadiobaseGroup";
            this.Size = new System.Drawing.Size(115, 29);
            this.Load += new System.EventHandler(this.RadiobaseGroup_Load);
            this.Resize += new System.EventHandler(this.Radiosbase_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public System.Windows.Forms.GroupBox m_Group;

    }
}

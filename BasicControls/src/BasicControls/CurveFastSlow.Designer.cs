namespace BasicControls
{
    partial class CurveFastSlow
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

        private void InitializeComponent()
        {
            this.custDropDown = new BasicControls.CustDropDownExt();
            this.SuspendLayout();
            // 
            // custDropDown
            // 
            this.custDropDown.BoxWidth = 140;
            this.custDropDown.Caption = "Curve";
            this.custDropDown.Location = new System.Drawing.Point(0, 0);
            this.custDropDown.Name = "custDropDown";
            this.custDropDown.Offset = 0;
            this.custDropDown.SelectedIndex = -1;
            this.custDropDown.Size = new System.Drawing.Size(202, 29);
            this.custDropDown.TabIndex = 0;
            this.custDropDown.ControlChanged += new Utility.Event_ControlChanged(this.Curve_ControlChanged);
            // 
            // CurveFastSlow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.custDropDown);
            this.Name = "CurveFastSlow";
            this.Size = new System.Drawing.Size(202, 29);
            this.Resize += new System.EventHandler(this.CurveFastSlow_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        private CustDropDownExt custDropDown;
    }
}

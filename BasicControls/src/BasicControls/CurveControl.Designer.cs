namespace BasicControls
{
    partial class CurveControl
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

        private void InitializeComponent()
        {
            this.Curve = new CustomDropDown();
            this.label1 = new System.Windows.Forms.Label();
            this.CurveFam = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // Curve
            // 
            this.Curve.BoxWidth = 110;
            this.Curve.Caption = "Curve";
            this.Curve.Location = new System.Drawing.Point(1, 23);
            this.Curve.Name = "Curve";
            this.Curve.Offset = 0;
            this.Curve.SelectedIndex = -1;
            this.Curve.Size = new System.Drawing.Size(192, 21);
            this.Curve.TabIndex = 74;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 73;
            this.label1.Text = "Curve Family";
            // 
            // CurveFam
            // 
            this.CurveFam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CurveFam.DropDownWidth = 110;
            this.CurveFam.FormattingEnabled = true;
            this.CurveFam.Items.AddRange(new object[] {
            "IEC",
            "ANSI",
            "US",
            "IEEE",
            "Recloser"});
            this.CurveFam.Location = new System.Drawing.Point(81, 0);
            this.CurveFam.Name = "CurveFam";
            this.CurveFam.Size = new System.Drawing.Size(110, 21);
            this.CurveFam.TabIndex = 72;
            this.CurveFam.SelectedIndexChanged += new System.EventHandler(this.CurveFam_SelectedIndexChanged);
            // 
            // CurveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Curve);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CurveFam);
            this.Name = "CurveControl";
            this.Size = new System.Drawing.Size(216, 45);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CustomDropDown Curve;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CurveFam;
    }
}

namespace BasicControls
{
    partial class Curve
    {
        private System.ComponentModel.IContainer components;
        private CustomDropDown Curve1;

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
            this.components = new System.ComponentModel.Container();
            this.Curve1 = new BasicControls.CustomDropDown();
            this.SuspendLayout();
            // 
            // Curve1
            // 
            this.Curve1.BackColor = System.Drawing.Color.Transparent;
            this.Curve1.BoxWidth = 142;
            this.Curve1.Caption = "Curve";
            this.Curve1.DualVTOffset = 0;
            this.Curve1.Location = new System.Drawing.Point(3, 1);
            this.Curve1.Name = "Curve1";
            this.Curve1.Offset = 0;
            this.Curve1.SelectedIndex = -1;
            this.Curve1.Size = new System.Drawing.Size(186, 21);
            this.Curve1.TabIndex = 75;
            this.Curve1.update_OffsetValue += new BasicControls.Update_OffsetValue(this.Curve1_update_OffsetValue);
            this.Curve1.ControlChanged += new Utility.Event_ControlChanged(this.Curve1_ControlChanged);
            // 
            // Curve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Curve1);
            this.Name = "Curve";
            this.Size = new System.Drawing.Size(195, 25);
            this.Resize += new System.EventHandler(this.Curve_Resize);
            this.ResumeLayout(false);
        }
    }
}

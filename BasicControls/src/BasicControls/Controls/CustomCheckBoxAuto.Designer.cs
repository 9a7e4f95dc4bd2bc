namespace BasicControls.Controls
{
    partial class CustomCheckBoxAuto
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
            this.SuspendLayout();
            this.CheckedChanged += new System.EventHandler(this.CustomCheckBox_CheckedChanged);
            this.ResumeLayout(false);
        }
    }
}

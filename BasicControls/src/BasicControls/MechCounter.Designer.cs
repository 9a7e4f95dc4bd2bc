using Utility;
namespace BasicControls
{
	partial class MechCounter
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxReset = new System.Windows.Forms.CheckBox();
            this.buttonPreset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.MinimumSize = new System.Drawing.Size(200, 90);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 90);
            this.panel1.TabIndex = 0;
            // 
            // checkBoxReset
            // 
            this.checkBoxReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxReset.AutoSize = true;
            this.checkBoxReset.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.checkBoxReset.Location = new System.Drawing.Point(3, 63);
            this.checkBoxReset.Name = "checkBoxReset";
            this.checkBoxReset.Size = new System.Drawing.Size(53, 17);
            this.checkBoxReset.TabIndex = 0;
            this.checkBoxReset.Text = "Reset";
            this.checkBoxReset.UseVisualStyleBackColor = false;
            // 
            // buttonPreset
            // 
            this.buttonPreset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPreset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonPreset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonPreset.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.buttonPreset.Location = new System.Drawing.Point(119, 61);
            this.buttonPreset.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPreset.Name = "buttonPreset";
            this.buttonPreset.Size = new System.Drawing.Size(40, 18);
            this.buttonPreset.TabIndex = 1;
            this.buttonPreset.Text = "Preset";
            this.buttonPreset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonPreset.UseVisualStyleBackColor = true;
            this.buttonPreset.Click += new System.EventHandler(this.buttonPreset_Click);
            // 
            // MechCounter
            // 
            this.Controls.Add(this.buttonPreset);
            this.Controls.Add(this.checkBoxReset);
            this.Name = "MechCounter";
            this.Size = new System.Drawing.Size(160, 80);
            this.Load += new System.EventHandler(this.MechCounter_Load);
            this.Resize += new System.EventHandler(this.MechCounter_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBoxReset;

        public System.Windows.Forms.Button buttonPreset;
	}
}

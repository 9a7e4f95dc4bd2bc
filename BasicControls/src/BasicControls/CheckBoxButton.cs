/*
 * Layers a disabled check box over a button that fills the control. Text reads and writes the
 * button's caption, Checked reads and writes the check box, and a button click is raised again as
 * this control's Click.
 */
using System;
using System.Windows.Forms;

namespace BasicControls
{
	public class CheckBoxButton : UserControl
	{
		private System.ComponentModel.IContainer components;
		private Button button;
		private CheckBox checkBox;

		public CheckBoxButton()
		{
			InitializeComponent();
			// InitializeComponent first adds the check box to this control. Reparenting it onto
			// the button makes it draw on the button's face, at its designer location (9, 9).
			checkBox.Parent = button;
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
		[System.ComponentModel.Bindable(true)]
		public override string Text
		{
			get { return button.Text; }
			set { button.Text = value; }
		}

		public bool Checked
		{
			get { return checkBox.Checked; }
			set { checkBox.Checked = value; }
		}

		private void button_Click(object sender, EventArgs e)
		{
			// Because the check box is disabled, a click reaches the button and comes out here;
			// nothing in this code toggles Checked on a click, so callers set it.
			OnClick(e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.button = new System.Windows.Forms.Button();
			this.checkBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// button
			// 
			this.button.BackColor = System.Drawing.SystemColors.Control;
			this.button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.button.Location = new System.Drawing.Point(0, 0);
			this.button.Name = "button";
			this.button.Size = new System.Drawing.Size(89, 32);
			this.button.TabIndex = 0;
			this.button.Text = "Button";
			this.button.UseVisualStyleBackColor = true;
			this.button.Click += new System.EventHandler(this.button_Click);
			// 
			// checkBox
			// 
			this.checkBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.checkBox.AutoSize = true;
			this.checkBox.BackColor = System.Drawing.SystemColors.ControlLight;
			this.checkBox.Enabled = false;
			this.checkBox.Location = new System.Drawing.Point(9, 9);
			this.checkBox.Margin = new System.Windows.Forms.Padding(0);
			this.checkBox.Name = "checkBox";
			this.checkBox.Size = new System.Drawing.Size(15, 14);
			this.checkBox.TabIndex = 1;
			this.checkBox.TabStop = false;
			this.checkBox.UseVisualStyleBackColor = true;
			// 
			// CheckBoxButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.checkBox);
			this.Controls.Add(this.button);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "CheckBoxButton";
			this.Size = new System.Drawing.Size(89, 32);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

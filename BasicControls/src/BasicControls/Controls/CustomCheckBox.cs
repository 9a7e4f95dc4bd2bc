/*
 * A check box tied to one bit of a setpoint. Bind or RefreshBox sets Checked from that bit, and
 * the CheckedChanged handler writes the user's change back to Value32 and raises ControlChanged.
 * The m_bind flag stops the handler from writing back while Bind itself sets Checked.
 * SkipChangeEvent lets Undo flip the box without raising the event.
 */
using System;
using System.Windows.Forms;
using Utility;
using Setpoint;

namespace BasicControls.Controls
{
	public class CustomCheckBox : System.Windows.Forms.CheckBox
	{
		private Setpoint.CSetpoint Setpoint;
		private int m_Bit;
		protected bool m_bind;


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
		System.ComponentModel.Browsable(false)]
		public bool SkipChangeEvent
		{
			get { return this.m_skipChangEvent; }
			set { this.m_skipChangEvent = value; }
		}
		public event Event_ControlChanged ControlChanged;
		/// <summary>
		/// Value given to Checked when the bound bit is 1; a derived class can set it false so that
		/// a set bit still shows as unchecked.
		/// </summary>
		protected bool secBitCheck = true;
		public CustomCheckBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public void Bind(CSetpoint setpoint1, int bit1)
		{
			m_bind = true;
			Setpoint = setpoint1;
			m_Bit = bit1;
			// Bind reads Value32 here, while RefreshBox reads DeviceValue instead.
			if (Setpoint != null && ((Setpoint.Value32 >> m_Bit) & 1) == 1)
			{
				this.Checked = secBitCheck;
			}
			else
			{
				this.Checked = false;
			}
			m_bind = false;
		}
		public virtual void RefreshBox()
		{
			if (Setpoint != null && ((Setpoint.DeviceValue >> m_Bit) & 1) == 1)
			{
				this.Checked = secBitCheck;
			}
			else
			{
				this.Checked = false;
			}
		}
		protected virtual void CustomCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (Setpoint != null)
				if (!m_bind)
				{
					// For m_Bit 3 the mask is 8: checking ORs 8 into Value32, and unchecking
					// clears only that bit.
					if (this.Checked)
						Setpoint.Value32 |= (1 << m_Bit);
					else
						Setpoint.Value32 &= ~(1 << m_Bit);
					if (ControlChanged != null && !this.SkipChangeEvent)
						ControlChanged(this);

				}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.SuspendLayout();
			// 
			// CustomCheckBox
			// 
			this.CheckedChanged += new System.EventHandler(this.CustomCheckBox_CheckedChanged);
			this.ResumeLayout(false);

		}
		#endregion
		private bool m_skipChangEvent = false;

		public void Undo()
		{
			// The handler still writes the toggled bit back to the setpoint; only ControlChanged
			// is held back while the flag is set.
			SkipChangeEvent = true;
			this.Checked = !this.Checked;
			SkipChangeEvent = false;
		}

	}
}

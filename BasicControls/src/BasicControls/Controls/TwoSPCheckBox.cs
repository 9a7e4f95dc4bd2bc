/*
 * Extends the bound check box with a second setpoint bit. The box shows as checked only while bit2
 * of setpoint2 equals setBit, and checking it forces that bit to setBit before the base writes
 * bit1.
 */
using System;
using Utility;
using Setpoint;

namespace BasicControls.Controls
{
	public class TwoSPCheckBox : CustomCheckBox
	{
		private CSetpoint setpoint2;
		private int bit2;
		private bool setBit;

		public void Bind(CSetpoint setpoint1, int bit1,CSetpoint setpoint2, int bit2, bool setBit)
		{
			this.setpoint2 = setpoint2;
			this.setBit = setBit;
			this.bit2 = bit2;
			// Computed before the base Bind so that Checked uses it; unchecking the box never
			// changes setpoint2.
			this.secBitCheck =  ((this.setpoint2.Value >> bit2) & 1) == ((this.setBit)?1:0);
			this.Bind(setpoint1, bit1);
		}

		public override void RefreshBox()
		{
			this.secBitCheck = ((this.setpoint2.Value >> bit2) & 1) == ((this.setBit)?1:0);
			base.RefreshBox ();
		}

		protected override void CustomCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.m_bind) 
			{
				if (this.Checked) 
				{
					if (setBit)
					{
						this.setpoint2.Value |= (1 << bit2);
					}
					else
					{
						this.setpoint2.Value &= ~(1 << bit2);
					}
				} 
			}
			base.CustomCheckBox_CheckedChanged(sender, e);
		}
	}
}

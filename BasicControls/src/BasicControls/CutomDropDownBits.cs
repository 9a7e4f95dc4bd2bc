/*
 * Shows a 16-bit setpoint as a choice of one bit: binding selects the highest set bit, and a new
 * selection writes a value with only that bit set, so index 4 gives 16.
 */
using System;
using System.Windows.Forms;
using Setpoint;

namespace BasicControls
{
public partial class CutomDropDownBits : CustomDropDownBase
{
	#region "Functions"
	public CutomDropDownBits()
	{
		InitializeComponent();
	}
	public void Bind(CSetpoint setpoint)
	{
		this.Setpoint = setpoint;
		try {
			this.Setpoint = setpoint;
			for (int i = 0; i <= 15; i++) {
				if (((setpoint.Value >> i) & 0x1) == 0x1) {
					comboBox1.SelectedIndex = i;
				}
			}
		} catch {
			setpoint.Value = 0;
			comboBox1.SelectedIndex = 0;
		}
	}
	#endregion
	#region "Events"
	protected override void SelectedValueChanged(object sender, EventArgs e)
	{
		this.Setpoint.Value = 1 << (comboBox1.SelectedIndex);
	}
	#endregion
}
}

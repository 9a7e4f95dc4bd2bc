/*
 * Ties a radio-button group to setpoints in one of two modes, chosen by the group string. In
 * "Input" mode one bit of a setpoint's value is shown as Radios[0] (clear) or Radios[1] (set), and
 * radio changes write that bit back. In "Output" mode Setpoints[Bit].Value holds 0, 1 or 2, one
 * value per radio, while bits 0 and 1 just check Radios[2]. The array overload must run first for
 * the single-setpoint overload's Output branch to act.
 */
using System.Windows.Forms;
using Setpoint;

namespace BasicControls
{
public partial class CustomRadioBaseGrp : RadiobaseGroup
{
	#region "Variables/Properties"
	CSetpoint Setpoint;
	int Bit;
	CSetpoint[] Setpoints;
	string group;
	#endregion
	#region "Functions"
	public CustomRadioBaseGrp()
	{
		InitializeComponent();
	}

	public void BindSetpointBit(CSetpoint setpoint1, int bit1, string Group)
	{
		group = Group;
		this.Setpoint = setpoint1;
		Bit = bit1;
		if (group == "Input") {
			if (((this.Setpoint.Value >> Bit) & 0x1) == 0x1) {
				Radios[1].Checked = true;
				Radios[0].Checked = false;
			} else {
				Radios[1].Checked = false;
				Radios[0].Checked = true;
			}
		} else if (Bit != 0 && Bit != 1 && group == "Output" && Setpoints != null) {
			Radios[0].Checked = Setpoints[Bit].Value == 0;
			Radios[1].Checked = Setpoints[Bit].Value == 1;
			Radios[2].Checked = Setpoints[Bit].Value == 2;
		}
	}

	public void BindSetpointBit(CSetpoint[] setpoint, int bit1, string Group)
	{
		group = Group;
		Bit = bit1;
		// Copies the references into a new array, so later changes to the caller's array are not
		// seen.
		this.Setpoints = new CSetpoint[setpoint.Length];
		for (int i = 0; i < Setpoints.Length; i++) {
			Setpoints[i] = setpoint[i];
		}
		if (group == "Input") {
			// Checks the radio of the first setpoint whose bit is set and unchecks the rest. If no
			// bit is set, the radios are left as they are.
			for (int i = 0; i < Setpoints.Length; i++) {
				if (((Setpoints[i].Value >> Bit) & 0x1) == 0x1) {
					Radios[i].Checked = true;
					for (int j = 0; j < Setpoints.Length; j++) {
						if (j != i) {
							Radios[j].Checked = false;
						}
					}
					break;
				}
			}
		}

		if (Bit != 0 && Bit != 1 && group == "Output") {
			Radios[0].Checked = Setpoints[Bit].Value == 0;
			Radios[1].Checked = Setpoints[Bit].Value == 1;
			Radios[2].Checked = Setpoints[Bit].Value == 2;
		} else if (Bit == 0 || (Bit == 1 && group == "Output")) {
			Radios[2].Checked = true;
		}
	}
	#endregion
	#region "Events"


	protected override void On_Radio_Changed(RadioButton radio)
	{

		if (group == "Input") {
			// Example with Bit 3 and value 0x01: a "SET" tag gives 0x09, any other tag clears bit
			// 3, and no tag toggles it.
			if (radio.Tag != null) {
				if (((string)radio.Tag == "SET")) {
					this.Setpoint.Value |= 1 << Bit;
				} else {
					this.Setpoint.Value &= ~(1 << Bit);
				}
			} else {
				this.Setpoint.Value ^= 1 << Bit;
			}
		}
		if (group == "Output") {
			if (Bit != 0 && Bit != 1) {
				if (Setpoints == null) return;
				// If 2 radios checks.. it should set one 'one'
				if (Setpoints[Bit].Value == 0 && Radios[0].Checked) {
					Setpoints[Bit].Value = 0;
				} else if (Setpoints[Bit].Value == 1 && Radios[1].Checked) {
					Setpoints[Bit].Value = 1;
				} else if (Setpoints[Bit].Value == 2 && Radios[2].Checked) {
					Setpoints[Bit].Value = 2;
				}
				// If the radio for the current value and one other radio are both unchecked, the
				// value moves to the third radio's number. For example, 0 with Radios[0] and
				// Radios[1] unchecked becomes 2. The checks run in order, so a value changed by
				// one check is tested again by the checks after it.
				if (Setpoints[Bit].Value == 0 && (!Radios[0].Checked && !Radios[1].Checked)) {
					Setpoints[Bit].Value = 2;
				}
				if (Setpoints[Bit].Value == 0 && (!Radios[0].Checked && !Radios[2].Checked)) {
					Setpoints[Bit].Value = 1;
				}
				if (Setpoints[Bit].Value == 1 && (!Radios[1].Checked && !Radios[0].Checked)) {
					Setpoints[Bit].Value = 2;
				}
				if (Setpoints[Bit].Value == 1 && (!Radios[1].Checked && !Radios[2].Checked)) {
					Setpoints[Bit].Value = 0;
				}
				if (Setpoints[Bit].Value == 2 && (!Radios[2].Checked && !Radios[1].Checked)) {
					Setpoints[Bit].Value = 0;
				}
				if (Setpoints[Bit].Value == 2 && (!Radios[2].Checked && !Radios[0].Checked)) {
					Setpoints[Bit].Value = 1;
				}
			} else {
				Radios[2].Checked = true;
			}
		}
	}

	#endregion
}
}

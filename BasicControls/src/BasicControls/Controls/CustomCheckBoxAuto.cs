/*
 * A WinForms check box that mirrors three adjacent bits of a bound setpoint's integer value. Bind
 * reads those bits to set the initial check state, and each later toggle writes all three back.
 * The edited value is then compared with the device value, which sets Changed and can raise
 * ControlChanged.
 */
using System;
using System.Windows.Forms;
using Utility;


namespace BasicControls.Controls
{
    public partial class CustomCheckBoxAuto : CheckBox
    {
        private Setpoint.CSetpoint Setpoint;
        private int Bit;

        /// <summary>
        /// Bind keeps this false while it sets Checked, so the handler does not write back during
        /// binding.
        /// </summary>
        private bool Initial;
        private bool changed;

        public event Utility.Event_ControlChanged ControlChanged;

        public CustomCheckBoxAuto()
        {
            InitializeComponent();

            changed = false;
        }

        public void Bind(Setpoint.CSetpoint setpoint1, int bit1)
        {
            Initial = false;
            Setpoint = setpoint1;
            Bit = bit1;

            // Checked only if bits Bit, Bit+1 and Bit+2 are all 1. With Bit 2, Value 28 (11100)
            // checks the box, but Value 12 (01100) does not.
            if (setpoint1 != null && ((setpoint1.Value >> Bit) & 1) == 1 && ((setpoint1.Value >> (Bit + 1)) & 1) == 1 && ((setpoint1.Value >> (Bit + 2)) & 1) == 1)
            {
                this.Checked = true;
            }
            else
            {
                this.Checked = false;
            }
            Initial = true;
            return;
        }

        public bool Changed
		{
            get
			{
                return this.changed;
			}
		}

        //Input setpoint's value changes with check CheckBox.
        private void CustomCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (Setpoint != null && Initial)
            {
                if (Checked)
                {
                    // All three bits move together, so a partial device pattern becomes all-set or
                    // all-clear after any toggle.
                    Setpoint.Value |= (int)(1 << Bit);
                    Setpoint.Value |= (int)(1 << (Bit + 1));
                    Setpoint.Value |= (int)(1 << (Bit + 2));
                }
                else
                {
                    Setpoint.Value &= ~(int)(1 << Bit);
                    Setpoint.Value &= ~(int)(1 << (Bit + 1));
                    Setpoint.Value &= ~(int)(1 << (Bit + 2));
                }
                // Reflects only the latest toggle: going back to the device value clears the flag
                // and raises no event.
                if(this.Setpoint.Value != this.Setpoint.DeviceValue)
				{
                    this.changed = true;
				}
				else
				{
                    this.changed = false;
				}
                if(ControlChanged != null && changed)
				{
                    ControlChanged(this);
				}
            }
        }
    }
}

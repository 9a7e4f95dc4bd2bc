/*
 * Drop-down for a one-hot field of a setpoint: one bit within offset to range stands for the
 * chosen item, and position 0 means no bit is set. The change handler writes the selection back to
 * the setpoint. It skips the first event after binding through FirstBind, and only calls the base
 * handler when the value differs from DeviceValue. The empty SelectedValueChanged override keeps
 * the base selection path from writing.
 */
using System;
using System.Windows.Forms;
using DeviceDataSet;


namespace BasicControls
{
    public class CustomDropDown_RangeBit : CustomDropDownBase
    { 
        int range = 15;
    int adjust;
    
        public void Bind(Setpoint.CSetpoint setpoint1, int Offset, int Range, int Adjust)
        {
            Setpoint = setpoint1;
            offset = Offset;
            range = Range;
            adjust = Adjust;
            try
            {
                comboBox1.SelectedIndex = NonOffsetValue;
            }
            catch
            {
                comboBox1.SelectedIndex = 0;
            }
        }

        int Mask
        {
            get
            {
                int mask = 0;
                for (int i = offset; i <= range; i++)
                {
                    mask |= (1 << i);
                }
                return mask;
            }
        }

        int NonOffsetValue
        {
            get
            {
                if (Setpoint != null)
                {
                    int i, ret = 0;
                    // The highest set bit wins, since later matches overwrite ret. For example,
                    // offset 0, range 7, Adjust 0 and value 0b100 give i = 2, which returns 3.
                    for (i = offset; i <= range; i++)
                    {
                        if ((Setpoint.Value & (1 << i)) == (1 << i))
                        {
                            ret = (i + 1) - Adjust;
                        }
                    }
                    return ret;
                }
                else
                {
                    return 0;
                }
            }

        }

     
        /// <summary>
        /// Keeps the current offset, range and Adjust. When setValNow is false, only the setpoint
        /// reference changes.
        /// </summary>
        public void Bind(Setpoint.CSetpoint setpoint1, bool setValNow)
        {
            Setpoint = setpoint1;
            if (setValNow)
            {
                try
                {
                    comboBox1.SelectedIndex = NonOffsetValue;
                }
                catch
                {
                    comboBox1.SelectedIndex = 0;
                }
            }
        }

        public int Adjust
        {
            get
            {
                return adjust;
            }
            set
            {
                adjust = value;
            }

        }





        /// <summary>
        /// Clears the whole field, then sets bit (position - 1) shifted by Adjust. For example,
        /// position 3 with Adjust 4 sets bit 6, and position 0 leaves the field empty.
        /// </summary>
        protected override void CustomDropDown_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!FirstBind)
            {
                Setpoint.Value &= ~Mask;
                if (comboBox1.SelectedIndex != 0)
                    Setpoint.Value |= (1 << (comboBox1.SelectedIndex - 1)) << Adjust;

                if (Setpoint.Value != Setpoint.DeviceValue)
                    changed = true;
                else
                    changed = false;

                if (changed)
                    base.CustomDropDown_SelectedValueChanged(sender, e);
            }
            else
            {
                FirstBind = false;
            }
        }

        protected override void SelectedValueChanged(object sender, EventArgs e)
        {
        }
    }
}

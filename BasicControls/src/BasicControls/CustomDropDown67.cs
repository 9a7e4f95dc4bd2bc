/*
 * Drop-down bound to a bit field of a setpoint, made of the bits from offset to range inclusive.
 * The list position is the field value minus m_ADJUST. Bind picks the position from the stored
 * value, and each selection writes position plus m_ADJUST back into the field, leaving the other
 * bits as they were.
 */
using System;
using System.Windows.Forms;
using DeviceDataSet;

namespace BasicControls
{
    public class CustomDropdown67 : CustomDropDownBase
    {
        public event Update_OffsetValue update_OffsetValue;
        int range = 15;
       private int m_ADJUST=3;

        public void Bind(Setpoint.CSetpoint setpoint1, int Offset, int Range, int adjust=3)
        {
            Setpoint = setpoint1;
            offset = Offset;
            range = Range;


            m_ADJUST = adjust;
            try
            {
                // Example: field value 5 with adjust 3 selects position 2. A position out of range
                // raises, and the catch selects position 0.
                comboBox1.SelectedIndex = NonOffsetValue - m_ADJUST;

            }
            catch
            {
                comboBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds the mask from the inclusive bit range. Offset 4 and range 7 give 0xF0.
        /// </summary>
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
                    return (Setpoint.Value & Mask) >> Offset;
                }
                else
                {
                    return 0;
                }
            }

        }


        /// <summary>
        /// update_OffsetValue runs before the write, so subscribers act first. The field is cleared
        /// and then set, so earlier field bits never stay.
        /// </summary>
        protected override void SelectedValueChanged(object sender, EventArgs e)
        {
            if (update_OffsetValue != null)
            {
                update_OffsetValue(this);
            }
            Setpoint.Value &= ~Mask;
            Setpoint.Value |= (comboBox1.SelectedIndex + m_ADJUST) << Offset;
        }
    }
}

/*
 * A drop-down that stores its selection in a setpoint as a run of set bits starting at bit Offset.
 * Index n sets n bits from Offset upward and clears the rest up to bit 15. Bind reads the index
 * back from the highest set bit at or above Offset. The change handler writes the bits, compares
 * the whole value with the device value, and passes the event to the base handler only when they
 * differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Setpoint;

namespace BasicControls
{
    public class CustomDropDown_Offset:CustomDropDownBase
    {
        
        public void Bind(CSetpoint setpoint1, int offset)
        {

            this.Setpoint = setpoint1;
            this.Offset = offset;
            comboBox1.SelectedIndex = getIndex();
            

        }

        /// <summary>
        /// For Offset 4 with bits 4 to 6 set, the downward scan meets bit 6 first and returns 3.
        /// With no set bit from Offset to 15, it returns 0.
        /// </summary>
        private int getIndex()
        {
            for (int i = 15; i > (Offset - 1); i--)
            {
                
                if (((this.Setpoint.Value >> i) & 1) == 1)
                {
                    return i - Offset + 1;
                }
            }
            return 0;
        }

        public override bool AddRange(object[] itemsToAdd)
        {
            if ((itemsToAdd.Length + comboBox1.Items.Count) > (16 - Offset))
            {
                return false;
            }
            comboBox1.Items.AddRange(itemsToAdd);
            return true;
        }

        public override bool Add(object itemtoAdd)
        {
            if ((1 + comboBox1.Items.Count) > (16 - Offset))
            {
                return false;
            }
            comboBox1.Items.Add(itemtoAdd);
            return true;

        }

        protected override void CustomDropDown_SelectedValueChanged(object sender, EventArgs e)
        {

            // While FirstBind is set, a change only clears the flag and writes nothing, so a
            // selection such as the one Bind makes does not alter the setpoint.
            if (!FirstBind)
            {
                for (int i = Offset; i < 16; i++)
                {
                    if (this.SelectedIndex > i - Offset)
                    {
                        this.Setpoint.Value |= (1 << i);
                    }
                    else
                    {
                        this.Setpoint.Value &= ~(1 << i);
                    }
                }
                if (this.Setpoint.Value != this.Setpoint.DeviceValue)
                {
                    changed = true;

                }
                else
                {
                    changed = false;
                }
                if (changed)
                {

                    base.CustomDropDown_SelectedValueChanged(sender, e);

                }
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

/*
 * A two-item drop-down tied to one bit of a setpoint: index 1 means the bit is set, index 0 that
 * it is clear, and each selection change writes the bit back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Setpoint;

namespace BasicControls
{
    public class CustomDropDown_Bitwise:CustomDropDownBase
    {

        private int bitNum;

        public void Bind(CSetpoint setpoint1, int bit)
        {
            this.Setpoint = setpoint1;
            bitNum = bit;
            comboBox1.SelectedIndex = (setpoint1.Value >> bit) & 1;
            
        }

        public void Bind(CSetpoint setpoint1, int bit, bool setValNow)
        {
            this.Setpoint = setpoint1;
            bitNum = bit;
            if (setValNow)
            {
                comboBox1.SelectedIndex = (setpoint1.Value >> bit) & 1;
            }

        }

        /// <summary>
        /// The list is capped at two items in total, so AddRange refuses the whole batch if it
        /// would pass that, and Add refuses once two items exist.
        /// </summary>
        public override bool AddRange(object[] itemsToAdd)
        {
            if ((itemsToAdd.Length + comboBox1.Items.Count) > 2)
            {
                return false;
            }
            comboBox1.Items.AddRange(itemsToAdd);
            return true;
        }

        public override bool Add(object itemtoAdd)
        {
            if(comboBox1.Items.Count > 1)
            {
                return false;
            }
            comboBox1.Items.Add(itemtoAdd);
            return true;

        }

        /// <summary>
        /// Values of 2 or more are ignored; smaller values, including negatives, are passed to the
        /// list.
        /// </summary>
        public override int SelectedIndex
        {
            get
            {
                return comboBox1.SelectedIndex;
            }
            set
            {
                if (value < 2)
                {
                    comboBox1.SelectedIndex = value;
                }
            }
        }

        protected override void SelectedValueChanged(object sender, EventArgs e)
        {
            // Any index other than 1, including -1 for no selection, clears the bit; for bit 3,
            // index 1 ORs in 8.
            if (comboBox1.SelectedIndex == 1)
            {
                this.Setpoint.Value |= (1 << bitNum);
            }
            else
            {
                this.Setpoint.Value &= ~(1 << bitNum);
            }
        }
    }
}

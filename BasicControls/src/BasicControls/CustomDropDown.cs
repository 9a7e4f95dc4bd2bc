/*
 * A drop-down that maps its selected index to a setpoint value by adding an offset, with a
 * separate shift for VT setpoints above 2 (above 1 with LLLG). Bind turns the stored value into an
 * index and sets both to 0 if that fails. SelectedValueChanged raises update_OffsetValue and then
 * writes the reverse mapping back.
 */
using System;
using System.Windows.Forms;
using Setpoint;

namespace BasicControls
{
    public class CustomDropDown:CustomDropDownBase
    {
        private int dvtoffset;
        private bool isVT;
        private bool isLLLG;
        public event Update_OffsetValue update_OffsetValue;
        /// <summary>
        /// A call with only a setpoint picks this overload over the one with optional parameters,
        /// so isVT and isLLLG keep their earlier values. Any exception while setting the index,
        /// such as an index outside the list, sets both the setpoint and the index to 0.
        /// </summary>
        public void Bind(CSetpoint setpoint1)
        {
            
            this.Setpoint = setpoint1;
            if (this.Setpoint != null)
            {
                try
                {
                    comboBox1.SelectedIndex = this.Setpoint.Value - offset;
                }
                catch
                {

                    this.Setpoint.Value = 0;
                    comboBox1.SelectedIndex = 0;
                }
            }
            
        }

        /// <summary>
        /// DualVTOffset must be set before this call because the shift uses it. For example, with
        /// no LLLG, both offsets 0 and a stored value of 5, the index becomes 3, and
        /// SelectedValueChanged maps index 3 back to 5.
        /// </summary>
        public void Bind(CSetpoint setpoint1, bool IsVT = false, bool IsDualVT = false, bool LLLG = false)
        {
            this.Setpoint = setpoint1;
            this.isVT = IsVT;
            this.isLLLG = LLLG;
            
            if (this.Setpoint != null)
            {
                try
                {
                    if (IsVT) // Just a VT
                    {
                        if (!LLLG && this.Setpoint.Value > 2)
                        {
                            comboBox1.SelectedIndex = this.Setpoint.Value - 2 - offset - dvtoffset;

                        }
                        else if (LLLG && this.Setpoint.Value > 1)
                        {
                            comboBox1.SelectedIndex = this.Setpoint.Value - 1 - offset - dvtoffset;
                        }
                        else
                        {
                            comboBox1.SelectedIndex = this.Setpoint.Value - offset;
                        }
                    }
                    else
                    {
                        comboBox1.SelectedIndex = this.Setpoint.Value - offset;
                    }
                    
                }
                catch
                {

                    this.Setpoint.Value = 0;
                    comboBox1.SelectedIndex = 0;
                }
            }
        }

        public int DualVTOffset
        {
            get { return dvtoffset; }
            set { dvtoffset = value; }
        }

        protected override void SelectedValueChanged(object sender, EventArgs e)
        {
            // The event is raised before the value is computed, so a subscriber that changes
            // DualVTOffset affects the value written below.
            if (update_OffsetValue != null)
            {
                update_OffsetValue.Invoke(this);
            }
            if (this.Setpoint != null)
            {
                if (this.isVT && comboBox1.SelectedIndex > 0)
                {
                    // For a VT, index 1 with both offsets 0 stores 3 (2 with LLLG); index 0 always
                    // stores just offset.
                    this.Setpoint.Value = comboBox1.SelectedIndex + (this.isLLLG ? 1 : 2) + offset + dvtoffset;
                }
                else
                {
                    this.Setpoint.Value = comboBox1.SelectedIndex + offset;
                }
                
            }


        }
    }
}

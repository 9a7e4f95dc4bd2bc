/*
 * Drop-down for a plain integer field inside Value32, made of the bits from offset to range. The
 * list position is the field value minus IndexAdjust. Bind works out the mask and selects the
 * position, and each user selection clears the field, writes position plus IndexAdjust, and
 * compares the result with DeviceValue to set changed.
 */
using System;
using System.Windows.Forms;
using DeviceDataSet;

namespace BasicControls
{
    public class CustomDropDown_RangeNonBit : CustomDropDownBase
    {
        int range = 15;
        int Mask;
        int indexAdjust = 0;

        public int IndexAdjust
        {
            get
            {
                return indexAdjust;
            }
            set
            {
                indexAdjust = value;
            }
        }

        public event Update_OffsetValue update_OffsetValue;

        public void Bind(Setpoint.CSetpoint setpoint1, int Offset, int Range)
        {
        Setpoint = setpoint1;
        offset = Offset;
        range = Range;
        // setMask ORs into the existing Mask without clearing it, so bits from an earlier Bind
        // stay in the mask.
        setMask();
        try
        {
            comboBox1.SelectedIndex = NonOffsetValue;
        }
        catch
        {
            Utility.CMessages.ShowDebugErrorMessage("CustomDropDown Bind error");
        }

        // Cleared after selecting, so the next selection, made by the user, is written back.
        FirstBind = false;
        }

        private void setMask()
        {
            for (int i = offset; i <= range; i++)
            {
                Mask |= (1 << i);
            }
        }

        int NonOffsetValue
        {
            get
            {
                if (Setpoint != null)
                {
                        // IndexAdjust is subtracted after the shift, so it counts in units of the
                        // shifted field; this matches the
                        // +IndexAdjust on write.
                        return ((Setpoint.Value32 & Mask) >> Offset) - indexAdjust;
                   
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Does not call setMask, so it uses the mask left by an earlier three-argument Bind.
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
            FirstBind = false;
        }

        protected override void CustomDropDown_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no bound setpoint, selections are ignored.
            if (this.Setpoint == null)
            {
                return;
            }
            if (!this.FirstBind)
            {
                if (this.update_OffsetValue != null)
                {
                    this.update_OffsetValue(this);
                }
                this.Setpoint.Value32 &= ~this.Mask;
                // Worked through with the numbers above: position 4 + 1 = 5, and 5 << 4 = 0x50
                // goes back into the cleared field.
                this.Setpoint.Value32 |= (this.comboBox1.SelectedIndex + this.IndexAdjust) << this.Offset;// this.IndexAdjust  is required to make generic /unsigned (0 based) indexes
                if (this.Setpoint.Value32 != this.Setpoint.DeviceValue)
                    this.changed = true;
                else
                    this.changed = false;
                // The base handler runs only when the new value differs from the device's.
                if (!this.changed)
                    return;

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

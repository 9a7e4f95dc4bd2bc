/*
 * Drop-down whose items are KeyValuePair<string, int> pairs from SetRange: the Key is shown and
 * the Value is stored in the setpoint. Bind selects the item whose Value equals the setpoint, and
 * each selection writes the selected Value back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DeviceDataSet;


namespace BasicControls
{
    public class CustomDropDownTextValue : CustomDropDownBase
    {
        public event Update_OffsetValue update_OffsetValue;

        public void Bind(Setpoint.CSetpoint setpoint1)
        {
            Setpoint = setpoint1;

            if (Setpoint != null)
            {
                try
                {
                    // Every item is checked, so with duplicate values the last match is the one
                    // selected. With no match, the selection is left as it was.
                    for (int i = 0; i < comboBox1.Items.Count; i++)
                    {
                        if (((KeyValuePair<string, int>)comboBox1.Items[i]).Value == Setpoint.Value)
                        {
                            comboBox1.SelectedIndex = i;
                        }
                    }
                }
                catch
                {
                    // Runs when an item is not a KeyValuePair<string, int>. The setpoint is then
                    // reset to 0 along with the selection.
                    Setpoint.Value = 0;
                    comboBox1.SelectedIndex = 0;
                }
            }
        }
        public void SetRange(object items)
        {
            // Needs to be called before Bind, which reads the items this data source provides.
            comboBox1.DataSource = new BindingSource(items, null);
            comboBox1.DisplayMember = "Key";
            comboBox1.ValueMember = "Value";
        }

        protected override void SelectedValueChanged(object sender, EventArgs e)
        {
            // Subscribers are told before the setpoint is written.
            if (update_OffsetValue != null)
            {
                update_OffsetValue(this);
            }

            if (Setpoint != null)
            {
                Setpoint.Value = ((KeyValuePair<string, int>)comboBox1.SelectedItem).Value;
            }

        }
    }
}

/*
 * Drop-down whose items each name a value for one setpoint and, optionally, a value for a second
 * setpoint. Choosing an item writes those values into the setpoints and raises
 * SetpointValueChanged. init works the other way, selecting the first item whose values match the
 * setpoints' current values. Every Add overload ends in the index-based Add, which appends for -1
 * or any index past the end and inserts otherwise.
 */
using System;

using System.Windows.Forms;

using Setpoint;
using Utility;

namespace BasicControls
{
    public class CustDropDownExt : CustomDropDownBase
    {
        public event Event_ControlChanged SetpointValueChanged;

        public CustDropDownExt() : base()
        {
            // Both members point at the item's Id, so the list displays each item's Id.
            this.comboBox1.DisplayMember = "Id";
            this.comboBox1.ValueMember = "Id";
        }
        public void Add(string id, CSetpoint setpoint, int spValue, CSetpoint setpoint2 = null, int sp2Value = 0)
        {
            this.Add(-1, id, setpoint, spValue, setpoint2, sp2Value);
        }

        public void Add(string id, CSetpoint setpoint, int spValue, object addon)
        {
            Add(-1, id, setpoint, spValue, null, 0, addon);
        }

        public void Add(int index, string id, CSetpoint setpoint, int spValue, object addon)
        {
            Add(index, id, setpoint, spValue, null, 0, addon);
        }

        public void Add(int index, string id, CSetpoint setpoint, int spValue, CSetpoint setpoint2 = null, int sp2Value = 0, object addon = null)
        {
            ComboItem newItem = new ComboItem(id, setpoint, spValue, setpoint2, sp2Value, addon);
            if (index == -1 || index >= this.comboBox1.Items.Count)
                this.comboBox1.Items.Add(newItem);
            else
                this.comboBox1.Items.Insert(index, newItem);
        }

        public void init()
        {
            bool itemFound = false;

            foreach (ComboItem item in this.comboBox1.Items)
            {
                // An item matches when its setpoint holds spValue and, if it has a second
                // setpoint, that one holds sp2Value; the first match in list order wins, so
                // duplicates after it are never chosen.
                if (item.setpoint.Value == item.spValue)
                {
                    if (item.setpoint2 == null ||  item.setpoint2.Value == item.sp2Value)
                    {
                        this.comboBox1.SelectedItem = item;
                        itemFound = true;
                        break;
                    }
                }
            }
            // With no match, the first entry is selected as a fallback; an empty list is left
            // untouched.
            if (!itemFound && Items.Count > 0)
            {
                comboBox1.SelectedIndex = 0;
                comboBox1.SelectedItem = this.Items[0];
            }
        }

        /// <summary>
        /// Falls back to the first item's Id when nothing is selected.
        /// </summary>
        public override string SelectedText { get { return ((ComboItem)(comboBox1.SelectedItem != null ? comboBox1.SelectedItem : Items[0])).Id; } }
        public object SelectedMiscObj
        {
            get
            {
                object ret = null;
                if (comboBox1.SelectedItem != null)
                    ret = ((CustDropDownExt.ComboItem)comboBox1.SelectedItem).misc;
                return ret;
            }
        }


        protected override void SelectedValueChanged(object sender, EventArgs e)
        {
            Object selectedItem = ((ComboBox)sender).SelectedItem;
            // Items that are not ComboItem objects store their list position as the value of the
            // control's own Setpoint.
            if (selectedItem is ComboItem)
            {
                ComboItem item = (ComboItem)selectedItem;
                item.setpoint.Value = item.spValue;
                if (item.setpoint2 != null)
                    item.setpoint2.Value = item.sp2Value;
            }
            else
                this.Setpoint.Value = ((ComboBox)sender).SelectedIndex;
            
            if (SetpointValueChanged != null)
                SetpointValueChanged(this);
        }
        public string[] getItemsArray()
        {
            string[] ret = new string[comboBox1.Items.Count];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = ((CustDropDownExt.ComboItem)comboBox1.Items[i]).ToString();
            return ret;
        }


        public class ComboItem
        {
            private string id;
            public CSetpoint setpoint;
            public CSetpoint setpoint2;
            public int spValue;
            public int sp2Value;
            /// <summary>
            /// Data supplied as addon; it is returned by SelectedMiscObj and not otherwise read
            /// here.
            /// </summary>
            public object misc;

            public ComboItem(string id, CSetpoint setpoint, int spValue, CSetpoint setpoint2 = null, int sp2Value = 0, object addon = null)
            {
                this.Id = id;
                this.setpoint = setpoint;
                this.spValue = spValue;
                this.setpoint2 = setpoint2;
                this.sp2Value = sp2Value;
                this.misc = addon;
            }

            public string Id
            {
                get { return id; }
                set { id = value; }
            }

            public override string ToString()
            {
                return Id;
            }
        }
    }

}

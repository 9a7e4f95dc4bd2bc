/*
 * Drop-down whose options together encode one choice in a set of setpoints, as a bit at a chosen
 * position, as whole values, or as both. Bind stores the bit position and selects the first item
 * whose check passes, testing items that reference more setpoints first. A later selection change
 * first clears every item's encoding and then writes the chosen item's, so options that share
 * setpoints leave no earlier bits or values behind. checkNullSetpoints filters items before they
 * reach the list, and controlValidating flags an empty selection on the caption.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Setpoint;
using Utility;
using System;

namespace BasicControls
{
    public class CustDropDownSetup : CustomDropDownBase
    {
        /// <summary>
        /// BIT_ITEM uses one bit in each setpoint, and VALUE_ITEM writes fixed values.
        /// BIT_VALUE_ITEM uses the bit plus values in the second list. BIT_CHECK_VALUE_SET checks
        /// the bit but writes only the value at the bit position in the second list.
        /// BIT_ITEM_CHECK_ONLY is tested but never written.
        /// </summary>
        public enum ItemType
        {
            BIT_ITEM = 0,
            VALUE_ITEM = 1,
            BIT_VALUE_ITEM = 2,
            BIT_CHECK_VALUE_SET = 3,
            BIT_ITEM_CHECK_ONLY = 4,
        };

        public class ComboItem
        {
            /// <summary>
            /// Orders items by descending total count of setpoints in both lists; an item with two
            /// setpoints and one second setpoint sorts before one with a single setpoint, and
            /// Array.Sort does not keep insertion order among equal counts.
            /// </summary>
            public static System.Comparison<ComboItem> comparison = (i1, i2) =>
            {
                int i1Length = i1.setpoints.Length + (i1.setpoints2 != null ? i1.setpoints2.Length : 0);
                int i2Length = i2.setpoints.Length + (i2.setpoints2 != null ? i2.setpoints2.Length : 0);
                return i2Length.CompareTo(i1Length);
            };

            public ItemType type;

            private string m_itemText;
            public CSetpoint[] setpoints = null;
            public CSetpoint[] setpoints2 = null;
            /// <summary>
            /// For BIT_CHECK_VALUE_SET this array is indexed by bit position; for the other types,
            /// element i pairs with setpoint i of the list being written or checked.
            /// </summary>
            public int[] spValue = null;
            private object misc;
            /// <summary>
            /// Extra left shift added to the bit position; only the constructor that takes
            /// maskShift sets it, and the others leave it at 0.
            /// </summary>
            public int m_maskShift;
            /// <summary>
            /// When true, the bit must be set in every setpoint for a match; when false, it must be
            /// clear in every one.
            /// </summary>
            private bool m_checkValIsSet = true;

            public ComboItem(string itemText, ItemType itemType, CSetpoint setpoint, object addon)
            {
                init(itemText, itemType, new CSetpoint[] { setpoint }, new int[] { -1 }, null, true, addon);
            }

            /// <summary>
            /// Leaves spValue null, so value checks on this item pass and value writes are skipped.
            /// </summary>
            public ComboItem(string itemText, ItemType itemType, CSetpoint[] setpoints, bool checkValIsSet, object addon = null)
            {
                init(itemText, itemType, setpoints, null, null, checkValIsSet, addon);
            }

            public ComboItem(string itemText, ItemType itemType, CSetpoint setpoint, int spValue = -1, CSetpoint setpoint2 = null, object addon = null)
            {
                init(itemText, itemType, new CSetpoint[] { setpoint }, new int[] { spValue },
                (setpoint2 != null ? new CSetpoint[] { setpoint2 } : null), true, addon);
            }

            public ComboItem(string itemText, ItemType itemType, CSetpoint[] setpoints, int spValue = -1, CSetpoint setpoint2 = null, object addon = null)
            {
                init(itemText, itemType, setpoints, new int[] { spValue },
                (setpoint2 != null ? new CSetpoint[] { setpoint2 } : null), true, addon);
            }

            public ComboItem(string itemText, ItemType itemType, CSetpoint cSetpoint, int[] spValue, CSetpoint[] setpoint2, int maskShift = 0)
            {
                // Unlike the other constructors, this one bypasses init, so m_checkValIsSet stays
                // true and MiscData stays null.
                System.Diagnostics.Debug.Assert(maskShift >= 0 && maskShift <= 32);
                this.type = itemType;
                this.m_itemText = itemText;
                this.setpoints       = new CSetpoint[] { cSetpoint };
                this.spValue         = spValue;
                this.m_maskShift = maskShift;
                this.setpoints2      = setpoint2;
            }

            private void init(string itemText, ItemType itemType, CSetpoint[] setpoint, int[] spValue, CSetpoint[] setpoint2, bool checkValIsSet, object addon)
            {
                this.type = itemType;
                this.m_itemText = itemText;
                this.setpoints       = setpoint;
                this.setpoints2      = setpoint2;
                this.spValue         = spValue;
                this.m_checkValIsSet = checkValIsSet;
                this.misc            = addon;
            }

            public string Text
            {
                get { return m_itemText; }
                set { m_itemText = value; }
            }

            public override string ToString()
            {
                return Text;
            }

            public object MiscData
            {
                get { return misc; }
                set { misc = value; }
            }

            public void setItemValue(int bitPos, bool set)
            {
                int bitMask = getBitMask(bitPos);
                switch (this.type)
                {
                    case ItemType.BIT_ITEM:
                        setAllBits(bitMask, set);
                        break;
                    case ItemType.VALUE_ITEM:
                        setAllValues(setpoints, this.spValue, set);
                        break;
                    case ItemType.BIT_VALUE_ITEM:
                        // When clearing, the second-list values are reset to 0 only if setAllBits
                        // reports the bit was set beforehand; when setting, setAllBits returns
                        // true and the values are always written.
                        if (setAllBits(bitMask, set))                    
                            setAllValues(setpoints2, this.spValue, set);
                        break;
                    // Writes only the value paired with this bit position and leaves bits
                    // untouched; bitPos must be a valid index into both setpoints2 and spValue.
                    case ItemType.BIT_CHECK_VALUE_SET:
                        if (setpoints2 != null)
                            setValue(setpoints2[bitPos], this.spValue[bitPos], set);
                        break;
               }
            }

            public bool checkItemValue(int bitPos)
            {
                int bitMask = getBitMask(bitPos);
                bool selectionFlag = false;
                switch (this.type)
                {
                    case ItemType.BIT_ITEM:
                    // BIT_ITEM_CHECK_ONLY shares the bit test but has no case in setItemValue, so
                    // selecting or clearing it writes nothing.
                    case ItemType.BIT_ITEM_CHECK_ONLY:
                        selectionFlag =  checkAllBits(bitMask);
                        break;
                    case ItemType.VALUE_ITEM:
                        selectionFlag =  checkAllValues(setpoints, this.spValue);
                        break;
                    case ItemType.BIT_VALUE_ITEM:
                        selectionFlag =  checkAllBits(bitMask);
                        selectionFlag = selectionFlag && checkAllValues(setpoints2, this.spValue);
                        break;
                    case ItemType.BIT_CHECK_VALUE_SET:
                        selectionFlag = checkAllBits(bitMask);
                        if (setpoints2 != null)
                            selectionFlag = selectionFlag && checkValue(setpoints2[bitPos], this.spValue[bitPos]);
                        break;
                }
                return selectionFlag;
            }

            private int getBitMask(int bitPos)
            {
                // For bitPos 2 and a shift of 3 the mask is 1 << 5, which is 32; C# uses only the
                // low five bits of an int shift count.
                return 1 << (bitPos + m_maskShift);
            }
            private bool checkAllBits(int bitMask)
            {
                // Starts false, so a null list, an empty list or a list holding only null entries
                // never matches; otherwise null entries are skipped.
                bool flag = false;
                if (setpoints != null)
                {
                    foreach (CSetpoint sp in setpoints)
                    {
                        if (sp != null)
                        {
                            if (m_checkValIsSet)
                            {
                                // Stops at the first setpoint that fails, leaving flag false.
                                if ((flag = (sp.Value32 & bitMask) != 0) == false) break;
                            }
                            else
                                if ((flag = (sp.Value32 & bitMask) == 0) == false) break;
                        }
                    }
                }
                return flag;
            }

            private bool checkAllValues(CSetpoint[] setpoints, int[] spValues)
            {
                // Starts true, so a null array on either side or an empty one counts as a match;
                // only the shorter of the two lengths is compared.
                bool bitSelected = true;
                if (setpoints != null && spValues != null)
                {
                    for (int i = 0; i < setpoints.Length && i < spValues.Length; i++)
                    {
                        if ((bitSelected = setpoints[i].Value32 == spValues[i]) == false)
                            break;
                    }
                }
                return bitSelected;
            }

            private bool checkValue(CSetpoint cSetpoint, int val)
            {
                return cSetpoint.Value32 == val;
            }

            private bool setAllBits(int bitMask, bool set)
            {
                // When clearing, prevVal is overwritten for each setpoint and so reports whether
                // the bit was set in the last one; when setting, it stays true.
                bool prevVal = set;
                foreach (CSetpoint sp in setpoints)
                {
                    if (set)
                        sp.Value32 |= bitMask;
                    else
                    {
                        prevVal = (sp.Value32 & bitMask) == bitMask;
                        sp.Value32 &= ~bitMask;
                    }
                }
                return prevVal;
            }
            private void setAllValues(CSetpoint[] setpoints, int[] spValues, bool set)
            {
                if (setpoints != null && spValues != null)
                {
                    // Clearing writes 0 to each paired setpoint instead of restoring any earlier
                    // value.
                    for (int i = 0; i < setpoints.Length && i < spValues.Length; i++)
                        setpoints[i].Value32 = set ? spValues[i] : 0;
                }
            }
            private void setValue(CSetpoint setpoint, int spValue, bool set)
            {
                if (setpoint != null)
                    setpoint.Value32 = set ? spValue : 0;
            }
        } // class ComboItem

        public CustDropDownSetup() : base()
        {
            this.comboBox1.DisplayMember = "Text";
            this.comboBox1.ValueMember = "Text";
        }

        public void AddBitItem(string itemText, CSetpoint setpoint, object addon = null)
        {
            AddItem(-1, itemText, CustDropDownSetup.ItemType.BIT_ITEM, setpoint, -1, addon);
        }

        public void AddBitValueItem(string itemText, CSetpoint setpoint, CSetpoint setpoint2, int sp2Value, object addon = null)
        {
            AddBitValueItem(itemText, new CSetpoint[] { setpoint }, setpoint2, sp2Value, addon);
        }

        public void AddBitValueItem(string itemText, CSetpoint[] setpoints, CSetpoint setpoint2, int sp2Value, object addon = null)
        {
            ComboItem newItem = new ComboItem(itemText, CustDropDownSetup.ItemType.BIT_VALUE_ITEM, setpoints, sp2Value, setpoint2, addon);
            // Items with missing setpoints are dropped without notice.
            if (checkNullSetpoints(newItem))
                Items.Add(newItem);
        }


        public void AddValueItem(string itemText, CSetpoint setpoint, int spValue, object addon = null)
        {
            AddItem(-1, itemText, CustDropDownSetup.ItemType.VALUE_ITEM, setpoint, spValue, addon);
        }

        public void AddItem(int index, string itemText, ItemType itemType, CSetpoint setpoint, int spValue, object addon)
        {
            ComboItem newItem = new ComboItem(itemText, itemType, setpoint, spValue, null, addon);
            Add(index, newItem);
        }

        public override bool AddRange(object[] itemsToAdd)
        {
            foreach (object item in itemsToAdd)
                Add(item);
            return true;
        }
        public void Add(int index, CustDropDownSetup.ComboItem newItem)
        {
            if (checkNullSetpoints(newItem))
            {
                // -1 or an index past the end appends the item.
                if (index == -1 || index >= this.Items.Count)
                    this.Items.Add(newItem);
                else
                    this.Items.Insert(index, newItem);
            }
        }
        public override bool Add( Object itemToAdd)
        {
            // Returns true even when the item was rejected.
            if (checkNullSetpoints(itemToAdd))
                base.Add(itemToAdd);
            return true;
        }
        private bool checkNullSetpoints(Object objItem)
        {
            ComboItem item = objItem as ComboItem;
            if (item != null)
            {
                // Rejects items with no first list, BIT_VALUE_ITEM items without a second list
                // and, below, any null entry in the first list; objects of any other type are
                // rejected too.
                if (item.setpoints == null || (item.type == ItemType.BIT_VALUE_ITEM && item.setpoints2 == null))
                {
                    return false;
                }
                foreach (CSetpoint cSetpoint in item.setpoints)
                {
                    if (cSetpoint == null)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        #region //Getters

        /// <summary>
        /// Both getters fall back to the first item when nothing is selected.
        /// </summary>
        public override string SelectedText { get { return ((ComboItem)(this.SelectedItem != null ? this.SelectedItem : this.Items[0])).Text; } }
        public object SelectedMiscObj { get { return ((ComboItem)(this.SelectedItem != null ? this.SelectedItem : this.Items[0])).MiscData; } }
        public object PrevSelectedMiscObj
        {
            get
            {
                // PreviousSelectedIndex comes from the base class; -1, or an index no longer in
                // the list, yields null.
                if (this.PreviousSelectedIndex != -1 && this.PreviousSelectedIndex < this.Items.Count)
                    return ((ComboItem)this.Items[this.PreviousSelectedIndex]).MiscData;
                else
                    return null;
            }
        }

        private ComboItem[] getSortedItemsArray()
        {
            ComboItem[] ret = new ComboItem[this.Items.Count];
            this.Items.CopyTo(ret, 0);
            Array.Sort(ret, ComboItem.comparison);
            return ret;
        }
        #endregion

        public void updateSelectedValue()
        {
            // Reapplies the current selection to the setpoints by running the change handler
            // directly on the inner combo box.
            this.SelectedValueChanged(this.comboBox1, null);
        }

        protected override void SelectedValueChanged(object sender, EventArgs e)
        {
            // Any selection that is not a ComboItem, including no selection, shows an error
            // message instead of writing.
            ComboItem selectedItem = ((ComboBox)sender).SelectedItem as ComboItem;
            if (selectedItem != null)
            {
                // Every item is cleared before the selected one is written, because items can
                // share setpoints and a clear that ran afterwards would undo the write.
                foreach (ComboItem i in getSortedItemsArray())
                {
                    i.setItemValue(m_bitPos, false);
                }
                selectedItem.setItemValue(m_bitPos, true);
            }
            else
                CMessages.ShowErrorMessage("Wrong usage of CustDropDownSetup control.", "");
        }

        /// <summary>
        /// Bit position shared by Bind and SelectedValueChanged; it stays 0 until Bind is called.
        /// </summary>
        private int m_bitPos;
        public void Bind(int bitPos)
        {
            m_bitPos = bitPos;
            // When no item matches, the current selection is kept as it is.
            ComboItem item = getSelectedItem(m_bitPos, getSortedItemsArray());
            if (item != null)
                this.SelectedItem = item;
            // Validation runs at once, so an empty selection is flagged on the caption at bind
            // time; the Cancel flag it sets is not read here.
            this.controlValidating(this.comboBox1, new System.ComponentModel.CancelEventArgs());
        }

        public static ComboItem getSelectedItem(int bitPos, ComboItem[] comboItems)
        {
            ComboItem ret = null;
            // The first item that passes its check wins, so Bind passes the sorted array to test
            // items with more setpoints first; null is returned when none match.
            foreach (ComboItem item in comboItems)
            {
                if (item.checkItemValue(bitPos))
                {
                    ret = item;
                    break;
                }
            }
            return ret;
        }

        protected override void controlValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hidden or disabled controls never show the error, and any earlier error on the
            // caption is cleared.
            if (this.Enabled && this.Visible)
            {
                if (this.SelectedIndex == -1)
                {
                    errorProvider2.SetError(this.m_Caption, BasicControls.Resources.Resources.StringComboEmptyValueError);
                    e.Cancel = true;
                }
                else
                    errorProvider2.SetError(this.m_Caption, "");
            }
            else
                errorProvider2.SetError(this.m_Caption, "");
        }
    }

}

/*
 * Lets the user pick a protection curve in two steps: a family combo box, then a CustomDropDown
 * that lists that family's curves. Bind reads the setpoint's number and chooses the family from
 * its range. It then fills the curve list and sets its offset before binding the drop-down. Value
 * adds the drop-down's offset to its selected index to give the curve number. A family change
 * after the first one rebuilds the list and raises ControlChanged, and a curve change updates
 * changed and raises it too.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using Setpoint;
using Utility;

namespace BasicControls
{
    public partial class CurveControl : UserControl
    {
        CSetpoint setpoint;
        public event Event_ControlChanged ControlChanged;
        /// <summary>
        /// True until CurveFam raises its first SelectedIndexChanged, which Bind's own family
        /// selection normally causes. That first event is swallowed, so binding neither rebuilds
        /// the curve list a second time nor reports a change.
        /// </summary>
        bool firstBind;

        public bool changed;

        public CurveControl()
        {
            InitializeComponent();
            firstBind = true;
            Curve.ControlChanged += new Event_ControlChanged(curveChanged);
            changed = false;
        }

        public void Bind(CSetpoint sp)
        {
            setpoint = sp;
            // Fills Curve's items and offset before Curve is bound to the same setpoint.
            comboIndexSel(setpoint.Value, Curve, CurveFam);
            Curve.Bind(sp);
        }

        public bool Changed
        {
            get { return changed; }
        }

        void curveChanged(object sender)
        {
            // Mirrors the drop-down's own flag, so changed can also go back to false.
            if (Curve.Changed)
            {
                changed = true;
            }
            else
            {
                changed = false;
            }
            if (ControlChanged != null)
            {
                ControlChanged(this);
            }
        }

        public int Value
        {
            // Example: the US family (offset 10) with its second entry selected gives 10 + 1 = 11.
            get { return Curve.Offset + Curve.SelectedIndex; }
        }

        /// <summary>
        /// Ranges: below 6 is IEC, 6-9 is ANSI, 10-14 is US, 15-17 is IEEE, and 18 or more is
        /// Recloser. For example, 12 selects family index 2 (US).
        /// </summary>
        void comboIndexSel(int setVal, CustomDropDown customDrop, ComboBox comboBox)
        {
            //gets the index of the combo box that should be selected given the curve
            if (setVal < 6)
            {
                comboBox.SelectedIndex = 0;
            }
            else if (setVal < 10 && setVal > 5)
            {
                comboBox.SelectedIndex = 1;
            }
            else if (setVal < 15 && setVal > 9)
            {
                comboBox.SelectedIndex = 2;
            }
            else if (setVal < 18 && setVal > 14)
            {
                comboBox.SelectedIndex = 3;
            }
            else
            {
                comboBox.SelectedIndex = 4;
            }
            setComboItems(comboBox.SelectedIndex, customDrop);
        }

        void setComboItems(int setIndex, CustomDropDown customDrop)
        {
            //adds curves to sub drop downs and add offsets.
            string[] IEC_Curves = { "IEC Standard", "IEC Very", "IEC Extremely", "IEC Short Time", "IEC Long Time" };
            string[] ANSI_Curve = { "ANSI Moderately", "ANSI Very", "ANSI Extremely" };
            string[] US_Curve = { "US Moderately", "US Standard", "US Very", "US Extremely", "US Short time" };
            string[] IEEE_Curve = { "IEEE Moderately", "IEEE Very", "IEEE Extremely" };
            string[] Recloser_Curve = { "101", "102", "103", "104", "105", "106", "107", "111", "112", "113", "114", "115", "116", "117", "118", "119", "120",
                                        "121", "122", "131", "132", "133", "134" , "135", "136", "137", "138", "139", "140", "141", "142", "151", "152",
                                        "161", "162", "163", "164", "165", "200", "201", "202"};
            // Clearing first leaves exactly one family's curves after each call. Any index other
            // than 0-3, including -1, falls to the Recloser list.
            customDrop.Clear();
            if (setIndex == 0)
            {
                customDrop.AddRange(IEC_Curves);
                customDrop.Offset = 0;
            }
            else if (setIndex == 1)
            {
                customDrop.AddRange(ANSI_Curve);
                customDrop.Offset = 7;
            }
            else if (setIndex == 2)
            {
                customDrop.AddRange(US_Curve);
                customDrop.Offset = 10;
            }
            else if (setIndex == 3)
            {
                customDrop.AddRange(IEEE_Curve);
                customDrop.Offset = 15;
            }
            else
            {
                customDrop.AddRange(Recloser_Curve);
                customDrop.Offset = 22;
            }
            // A rebuild always leaves the family's first curve selected.
            customDrop.SelectedIndex = 0;
        }

        private void CurveFam_SelectedIndexChanged(object sender, EventArgs e)
        {
            // After the first event, a family change rebuilds the curve list at its first entry
            // and notifies listeners.
            if (!firstBind)
            {
                setComboItems(CurveFam.SelectedIndex, Curve);
                if (ControlChanged != null)
                {
                    ControlChanged(this);
                }
            }
            else
            {
                firstBind = false;
            }
        }
    }
}

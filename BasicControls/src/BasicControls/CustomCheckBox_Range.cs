/*
 * A check box that mirrors a run of bits in one setpoint. It shows checked only when every bit in
 * the run is set, and checking or unchecking it sets or clears the whole run. Bind builds the mask
 * and loads the initial state while write-back is off. The CheckedChanged handler wired in
 * InitializeComponent then writes the bits, compares them with the device value under the mask,
 * and raises ControlChanged when they differ.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Setpoint;
using Utility;

namespace BasicControls
{
    public class CustomCheckBox_Range: CheckBox
    {
        private CSetpoint Setpoint;
        private int Bit1;
        private int Bit2;
        private bool Initial;
        private bool changed;
        private int Mask;
        private IContainer components;
        public event Event_ControlChanged ControlChanged;

        public CustomCheckBox_Range()
        {
            InitializeComponent();
            changed = false;
        }

        /// <summary>
        /// The run is bit1 up to but not including bit2; for example bit1 2 and bit2 5 covers bits
        /// 2, 3 and 4, giving a mask of 28. If bit2 is not above bit1, the loops do nothing and
        /// Checked keeps its previous state.
        /// </summary>
        public void Bind(CSetpoint setpoint1, int bit1, int bit2)
        {
            // Initial stays false while Checked is assigned below, so the handler that fires for
            // that assignment does not write back to the setpoint.
            Initial = false;
            this.Setpoint = setpoint1;
            Bit1 = bit1;
            Bit2 = bit2;
            for (int i = 0; i < (bit2 - bit1); i++)
            {
                Mask |= 1 <<(bit1 + i);
            }

            for (int i = 0; i < (bit2 - bit1); i++)
            {

                if (((setpoint1.Value >> (i + Bit1)) & 1) == 1)
                {
                    this.Checked = true;
                }
                else
                {
                    this.Checked = false;
                    break;
                }
                
            }
            Initial = true;

        }

        public bool Changed
        {
            get { return changed; }
        }

        private void CustomCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Setpoint != null && Initial)
            {
                if (this.Checked)
                {
                    for (int i = 0; i < (Bit2 - Bit1); i++)
                    {
                        this.Setpoint.Value |= 1 << (Bit1 + i);
                    }
                    
                }
                else
                {
                    for (int i = 0; i < (Bit2 - Bit1); i++)
                    {
                        this.Setpoint.Value &= ~(1 << (Bit1 + i));
                    }
                    
                }
                // Only the bits in the run are compared, so other bits that differ from the device
                // value do not count as a change.
                if ((this.Setpoint.Value & Mask) != (this.Setpoint.DeviceValue & Mask))
                {
                    this.changed = true;
                }
                else
                {
                    this.changed = false;
                }
                if(ControlChanged != null && changed)
                {
                    ControlChanged.Invoke(this); 
                }
            }
            
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.CheckedChanged += new System.EventHandler(this.CustomCheckBox_CheckedChanged);
            this.ResumeLayout(false);
        }
    }
}

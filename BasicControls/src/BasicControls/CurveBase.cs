/*
 * Serves as a base Windows Forms control for curve selection, holding the setpoint collections,
 * enum set and prefixes that derived controls fill in. refreshCurvesList checks that m_Sps and
 * m_sp are assigned, then calls the virtual setCurvesList, which is empty here and can be
 * overridden by derived classes. The two offset methods turn a selected list index into an offset
 * chosen by the fast/slow curve flags.
 */
using System;
using System.ComponentModel;

namespace BasicControls
{
    /// <summary>
    /// Summary description for CurveBase.
    /// </summary>
    public class CurveBase : System.Windows.Forms.UserControl
    {

        public bool changed;
        protected bool m_isFastSlowCurve;
        public bool _addGroundFastSlowCurve;
        public bool _addPhaseFastSlowCurve;
        protected Setpoint.CEnumsSet m_Enums;
        protected string m_Prefix;
        protected string m_Pref79;
        protected Setpoint.CSetpoints m_Sps, m_79Sps;
        protected Setpoint.CSetpoint m_sp;
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Picks one of two resource string lists by release number and splits it on
        /// Environment.NewLine, giving one name per line; StringSplitOptions.None keeps empty lines
        /// as empty entries.
        /// </summary>
        protected string[] m_CurvesFastSlow = (DeviceDataSet.ContextStaticVaris.Release_NumberAsInt >= 28) ?
            Resources.Resources.StringArrayCurveFastSlowNew.Split(new string[] { Environment.NewLine }, StringSplitOptions.None) :
            Resources.Resources.StringArrayCurveFastSlow.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

        protected const int FS_OFFSET = 22;

        public CurveBase()
        {
            InitializeComponent();
        }

        public virtual void refreshCurvesList() {
            // m_79Sps is not checked, so only m_Sps and m_sp must be set before this call.
            if ( m_Sps == null || m_sp == null) {
                throw new InvalidOperationException("The object was not properly initialised.");
            }
            setCurvesList();
        }

        protected virtual void setCurvesList() {
        }

        public int getIndexOffset(int currSelect)
        {
            int ret = 0;
            if(!m_isFastSlowCurve){
                if(_addPhaseFastSlowCurve ||_addGroundFastSlowCurve){
                    // Later checks overwrite earlier ones, so the highest matching threshold wins:
                    // with both flags set, 25 gives 9 and 70 gives 70, while indices 0 to 2 give
                    // -2.
                    if ( currSelect > 2 ) {
                        ret = 5;
                        if ( currSelect > 21)
                            ret = 9;
                        if ( _addPhaseFastSlowCurve && currSelect > 67)
                            ret = 68;
                        if ( _addGroundFastSlowCurve && currSelect > 69)
                            ret = 70;
                    }
                    else{
                        ret = -2;
                    }
                }
                else {// no fast and slow curves at all
                    if ( currSelect > 2 ) {
                        ret = 7;
                        if ( currSelect > 21)
                            ret = 11;
                        if ( _addGroundFastSlowCurve && currSelect > 67 )
                            ret = 13;
                    }
                    else{
                        ret = 0;						
                    }
                }
            }
            else {
                // A fast/slow curve control gets the fixed FS_OFFSET of 22 whatever the selection.
                ret = FS_OFFSET;
            }
            return ret;
        }

        /// <summary>
        /// Matches the no-flag branch of getIndexOffset but ignores the phase flag, and the ground
        /// flag still applies, so 68 gives 13 when it is set.
        /// </summary>
        public int getIndexOffsetFastSlowSel(int currSelect) {
            int ret = 0;
            if(!m_isFastSlowCurve){
                if ( currSelect > 2 ) {
                    ret = 7;
                    if ( currSelect > 21)
                        ret = 11;
                    if ( _addGroundFastSlowCurve && currSelect > 67 )
                        ret = 13;
                }
                else{
                    ret = 0;						
                }
            }
            else {
                ret = FS_OFFSET;
            }
            return ret;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // CurveBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CurveBase";
            this.Size = new System.Drawing.Size(193, 40);
            this.ResumeLayout(false);

        }
    }
}

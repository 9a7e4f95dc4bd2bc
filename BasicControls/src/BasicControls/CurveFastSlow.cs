/*
 * User control that offers no curve, the BFCP curve or the BSCP curve in a single drop-down, each
 * choice writing 0, 68 or 69 into the bound setpoint. initComboItems stores the setpoint and the
 * group passed as setpoints79 and builds the items. refreshCurvesList rebuilds them from the
 * current curve settings and reselects the entry that matches the setpoint. Selection changes
 * update the tooltip and raise ControlChanged with this control as the argument.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using Setpoint;
using Utility;
using System.Windows.Forms;

namespace BasicControls
{
    public partial class CurveFastSlow : CurveBase
    {
        private CustDropDownExt.ComboItem m_None = null;
        private CustDropDownExt.ComboItem m_BFCP = null;
        private CustDropDownExt.ComboItem m_BSCP = null;

        public event Event_ControlChanged ControlChanged = null;

        public int BoxWidth { get { return custDropDown.BoxWidth; } set { custDropDown.BoxWidth = value; } }

        public CurveFastSlow()
        {
            InitializeComponent();
            _addGroundFastSlowCurve     = false;
            _addPhaseFastSlowCurve      = false;
        }

        public void initComboItems(CSetpoint setpoint, CSetpoints setpoints79, int instance79)
        {
            m_sp = setpoint;
            m_79Sps = setpoints79;
            // The prefix is the text before the first dot of the group's first setpoint ID,
            // followed by the instance number; the curve settings are later looked up under this
            // prefix plus ".BFCP.CRV" and ".BSCP.CRV".
            m_Pref79 = String.Format("{0}.{1}", m_79Sps[0].ID.Split('.')[0], instance79); // "3AR.1"

            if (m_sp != null)
                setCurvesList();
        }

        protected override void setCurvesList()
        {
            // Each label names the curve that the related setting currently selects; the setting
            // minus getIndexOffset of itself is used as the index into m_CurvesFastSlow.
            int bfcpSetting = m_79Sps[m_Pref79 + ".BFCP.CRV"].Value;
            int bscpSetting = m_79Sps[m_Pref79 + ".BSCP.CRV"].Value;
            m_None  = new CustDropDownExt.ComboItem("None", m_sp, 0);
            m_BFCP  = new CustDropDownExt.ComboItem("BFCP - " + m_CurvesFastSlow[bfcpSetting - getIndexOffset(bfcpSetting)], m_sp, 68);
            m_BSCP  = new CustDropDownExt.ComboItem("BSCP - " + m_CurvesFastSlow[bscpSetting - getIndexOffset(bscpSetting)], m_sp, 69);

            // The items are replaced as a whole, and this alone does not reselect anything;
            // refreshCurvesList follows with Bind to do that.
            custDropDown.Clear();
            custDropDown.AddRange(new CustDropDownExt.ComboItem[] { m_None, m_BFCP, m_BSCP });
        }

        public override void refreshCurvesList()
        {
            // Stops use before initComboItems has supplied a setpoint, since setCurvesList and
            // Bind both rely on it.
            if (m_sp == null)
                throw new System.InvalidOperationException("The object was not properly initialised.");

            setCurvesList();
            Bind();
        }


        public void Bind()
        {
            custDropDown.init();
            //ToolTip
            if (custDropDown.SelectedItem != null)
                custDropDown.setToolTip(toolTip1, custDropDown.SelectedText);
        }

        public int Value    { get { return m_sp.Value; } }
        public string Caption { get { return custDropDown.Caption; } set { custDropDown.Caption = value; } }
        public int SelectedIndex { get { return custDropDown.SelectedIndex; } set { custDropDown.SelectedIndex = value; } }

        public string SelectedText { get { return custDropDown.SelectedText; } }

        private void Curve_ControlChanged(Control control)
        {
            custDropDown.setToolTip(toolTip1, custDropDown.SelectedText);

            if (ControlChanged != null)
                ControlChanged(this);
        }

        private void CurveFastSlow_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();
            // Keeps the drop-down right-aligned with a 2-pixel margin; with a width of 250 and a
            // drop-down 202 wide, X becomes 250 - 204 = 46.
            int newX = this.Size.Width;
            newX -= custDropDown.Size.Width + 2;
            Point newLocation = custDropDown.Location;
            newLocation.X = newX;
            custDropDown.Location = newLocation;
            this.ResumeLayout(false);
        }
    }
}

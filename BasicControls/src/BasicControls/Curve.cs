/*
 * Shows curve names in a CustomDropDown for one curve setpoint and keeps the drop-down's Offset
 * set so that list positions line up with stored values. initComboItems stores the setpoint sets
 * and the prefix, and builds the 79 prefix. It then calls setCurvesList, which decides from the
 * release number, the autoreclose option, the prefix text and the 79 setpoints found whether to
 * put a phase or ground fast/slow pair at the top of the list. Bind then sets the Offset from the
 * current value. Each later selection reruns Curve1_update_OffsetValue before the inner control
 * reports a change, which Curve1_ControlChanged passes on as ControlChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DeviceDataSet;

namespace BasicControls
{
    public partial class Curve : CurveBase
    {
        /// <summary>
        /// Set once initExtraComboItems has filled the list, so Bind builds a default list only
        /// when nothing has been built before.
        /// </summary>
        private bool inited = false;
        public int Row;
        public int Column;

        /// <summary>
        /// Raised with this control as sender, after changed and the tooltip have been updated from
        /// the inner drop-down.
        /// </summary>
        public event Utility.Event_ControlChanged ControlChanged;

        public Curve() : this(false)
        {
        }

        public Curve(bool isFastSlowCurve = false)
        {
            // Must come first: setupItems clears and fills Curve1, which InitializeComponent
            // creates.
            this.InitializeComponent();
        setupItems(isFastSlowCurve);

    }

        /// <summary>
        /// Resets changed, records the mode and replaces every item with the base list from
        /// getComboItems, without custom or fast/slow entries.
        /// </summary>
        public void setupItems(bool isFastSlowCurve)
        {
            changed = false; 
            m_isFastSlowCurve = isFastSlowCurve;
            Curve1.Clear();
            Curve1.AddRange(getComboItems());
        }


        private string[] getComboItems()
        {
            // StringSplitOptions.None keeps empty entries, so a blank line in the resource string
            // becomes an empty item and still takes up a list position.
            if (m_isFastSlowCurve) return m_CurvesFastSlow;
            else return Resources.Resources.StringArrayCurveItems.Split(new String[] { System.Environment.NewLine }, StringSplitOptions.None);
        }

        public int BoxWidth
        {
            get
            {
                return Curve1.BoxWidth;
            }
            set
            {
                Curve1.BoxWidth = value;
            }
        }

        public int Value
        {
            // Reads m_sp, which Bind sets, so this has to be bound first.
            get
            {
                return m_sp.Value;
            }
        }

        public void setItems(object[] itemsToAdd)
        {
            Curve1.Clear();
            Curve1.AddRange(itemsToAdd);
        }

        public string Caption
        {
            get
            {
                return Curve1.Caption;
            }
            set
            {
                Curve1.Caption = value;
            }
        }


        public bool FastSlowCurve
        {
            // Only records the mode; the items change the next time getComboItems is used by
            // setupItems or initExtraComboItems.
            set
            {
                m_isFastSlowCurve = value;
            }
        }
        /// <summary>
        /// Rebuilds the list through the base class, then works out the Offset from the current
        /// value again before rebinding, so the selected position matches the new list.
        /// </summary>
        public override void refreshCurvesList()
        {
            base.refreshCurvesList();
            Curve1.Offset = getIndexOffset(m_sp.Value);
            Curve1.Bind(m_sp);
        }

        protected override void setCurvesList()
        {
            // Fast/slow pairs are only considered at release 22 or higher with the autoreclose
            // option on. Otherwise just the plain list for the CRV setpoint is built.
            if ((DeviceDataSet.ContextStaticVaris.Release_NumberAsInt >= 22) && DeviceDataSet.ContextStaticVaris.bAutorecloseOption == true)
            {
                // Holds the fast and slow curve values, in that order, read from the 79 setpoints.
                // They are used to label the two entries put at the top of the list.
                int[] arr = new int[2];
                if ((m_Prefix.Contains("51G") || m_Prefix.Contains("51N")||m_Prefix.Contains("51GS") || m_Prefix.Contains("HLT.51N")|| m_Prefix.Contains("HLT.51G")) && !(m_Prefix.Contains("CLDLD")))
                {
                    // HLT prefixes below release 34 skip the pair and fall through to the next
                    // group.
                    if (!(m_Prefix.Contains("HLT") && DeviceDataSet.ContextStaticVaris.Release_NumberAsInt < 34))
                    {   
                        if ((m_79Sps[m_Pref79 + ".BSCG.CRV"] != null) && (m_79Sps[m_Pref79 + ".BFCG.CRV"] != null))
                        {
                            arr[0] = m_79Sps[m_Pref79 + ".BFCG.CRV"].Value;
                            arr[1] = (m_79Sps[m_Pref79 + ".BSCG.CRV"]).Value;
                            // Ground group: AddFastSlowCurves goes in as the ground flag and the
                            // phase flag is false.
                            initExtraComboItems(m_Sps[m_Prefix + ".CRV"].Max,false, AddFastSlowCurves,arr);
                            return;
                        }
                    }
                }
                // Phase group: 51Q always qualifies. 51A/51B/51C and .51P prefixes qualify only
                // when the mode is not Unbalanced79. CLDLD and CLPU prefixes are excluded.
                if ((m_Prefix.Contains("51Q")
                     || (DeviceDataSet.CDataSet.DataSet.Device.OperationMode != OpMode.Unbalanced79 && (m_Prefix.StartsWith("51A") || m_Prefix.StartsWith("51B") || m_Prefix.StartsWith("51C") || m_Prefix.EndsWith(".51P"))))
                     && !(m_Prefix.Contains("CLDLD") || m_Prefix.Contains("CLPU")))
                {
                    if (!(m_Prefix.Contains("HLT") && DeviceDataSet.ContextStaticVaris.Release_NumberAsInt < 34))
                    {   
                        if ((m_79Sps[m_Pref79 + ".BFCP.CRV"] != null) && (m_79Sps[m_Pref79 + ".BSCP.CRV"] != null))
                        {
                            arr[0] = m_79Sps[m_Pref79 + ".BFCP.CRV"].Value;
                            arr[1] = m_79Sps[m_Pref79 + ".BSCP.CRV"].Value;
                            // Phase group: AddFastSlowCurves goes in as the phase flag.
                            initExtraComboItems(m_Sps[m_Prefix + ".CRV"].Max,  AddFastSlowCurves,false,arr);
                            return;
                        }
                    }
                }
                if ((m_Prefix.Contains("67G") || m_Prefix.Contains("67N"))&& !m_Prefix.Contains("CLDLD"))
                 {
                    if (!(m_Prefix.Contains("HLT") && DeviceDataSet.ContextStaticVaris.Release_NumberAsInt < 34))
                    {    
                        if ((m_79Sps[m_Pref79 + ".BSCG.CRV"] != null) && (m_79Sps[m_Pref79 + ".BFCG.CRV"] != null))
                        {
                            arr[0] = m_79Sps[m_Pref79 + ".BFCG.CRV"].Value;
                            arr[1] = (m_79Sps[m_Pref79 + ".BSCG.CRV"]).Value;
                            initExtraComboItems(m_Sps[m_Prefix + ".CRV"].Max, false, AddFastSlowCurves,arr);
                            return;
                        }
                    }
                }
                // The mode test stands alone in the OR, so when the mode is not Unbalanced79 any
                // prefix without CLDLD or CLPU reaches this branch.
                if ((m_Prefix.Contains("67P") || m_Prefix.Contains("67Q")||DeviceDataSet.CDataSet.DataSet.Device.OperationMode != OpMode.Unbalanced79)
                    && !(m_Prefix.Contains("CLDLD") || m_Prefix.Contains("CLPU")))
                {
                    if (!(m_Prefix.Contains("HLT") && DeviceDataSet.ContextStaticVaris.Release_NumberAsInt < 34))
                    {
                    if ((m_79Sps[m_Pref79 + ".BFCP.CRV"] != null) && (m_79Sps[m_Pref79 + ".BSCP.CRV"] != null))
                    {
                            arr[0] = m_79Sps[m_Pref79 + ".BFCP.CRV"].Value;
                            arr[1] = m_79Sps[m_Pref79 + ".BSCP.CRV"].Value;
                            initExtraComboItems(m_Sps[m_Prefix + ".CRV"].Max,  AddFastSlowCurves, false, arr);
                            return;
                        }
                    }

                }

                // Used when no group applied or its 79 setpoints were missing: custom curves may
                // still be added, but no pair.
                if (m_Sps[m_Prefix + ".CRV"] != null)
                {

                    initExtraComboItems(m_Sps[m_Prefix + ".CRV"].Max);
                }
                 
             }
            else
            {
                if (m_Sps[m_Prefix + ".CRV"] != null)
                {
                    initExtraComboItems(m_Sps[m_Prefix + ".CRV"].Max);
              
                }

            }
        }
        /// <summary>
        /// Must run before Bind for the fast/slow entries to appear, since Bind only builds a
        /// default list when none exists.
        /// </summary>
        public void initComboItems(string prefix, Setpoint.CSetpoints setpoints, Setpoint.CSetpoints setpoints79, Setpoint.CEnumsSet enums, int poleNum)
        {
        
            m_Enums = enums;
            m_Prefix = prefix;
            m_Sps = setpoints;
            m_79Sps = setpoints79;

            // Uses the first 79 setpoint's ID, so setpoints79 needs at least one entry. For
            // example, ID "A.B.C" gives "A"; with poleNum 2 this becomes "A.2", and the lookups
            // become "A.2.BFCP.CRV" and so on.
            String[] Pref79 = m_79Sps[0].ID.Split(new char[] { '.' });
            m_Pref79 = Pref79[0];

          if (poleNum > 0)
          {
              m_Pref79 += "." + poleNum.ToString();
          }
            setCurvesList();
        }

        /// <summary>
        /// Builds the base list, adds the four custom curves when spMax exceeds 63, and when spMax
        /// also exceeds 67 puts two pair entries at positions 0 and 1 (phase is preferred over
        /// ground). Then replaces the drop-down items.
        /// </summary>
        private void initExtraComboItems(int spMax, bool addPhaseFastSlowCurve = false, bool addGroundFastSlowCurve = false, int [] fastSlowActualCurves =null)
        {
            List<string> list = getComboItems().ToList<String>();
            // Stored before the spMax checks, so Curve1_update_OffsetValue uses these flags
            // whatever spMax is.
            _addGroundFastSlowCurve = addGroundFastSlowCurve;
            _addPhaseFastSlowCurve = addPhaseFastSlowCurve;
            if (!m_isFastSlowCurve && spMax > 63)
            {
                list.AddRange(new string[] { "Custom Curve 1", "Custom Curve 2", "Custom Curve 3", "Custom Curve 4" });
                try
                {
                    if ((spMax > 67))
                    {
                        if (addPhaseFastSlowCurve)
                        {
                            // Each label takes its name from m_CurvesFastSlow at the curve value
                            // minus 22 (below release 28) or minus getIndexOffsetFastSlowSel. For
                            // example, value 25 at release 27 uses entry 3, giving "BFCP-" plus
                            // that name.
                            list.InsertRange(0,new string[] { fastSlowActualCurves==null ? "BFCP" : "BFCP-" + m_CurvesFastSlow[fastSlowActualCurves[0]-(DeviceDataSet.ContextStaticVaris.Release_NumberAsInt >= 28 ? getIndexOffsetFastSlowSel(fastSlowActualCurves[0]) : 22)],
                            fastSlowActualCurves==null ? "BSCP" :"BSCP-" + m_CurvesFastSlow[fastSlowActualCurves[1]-(DeviceDataSet.ContextStaticVaris.Release_NumberAsInt >= 28 ? getIndexOffsetFastSlowSel(fastSlowActualCurves[1]) : 22)]});
                        }
                        else if (_addGroundFastSlowCurve)
                        {
                            list.InsertRange(0, new string[] { fastSlowActualCurves == null ? "BFCG" : "BFCG-" + m_CurvesFastSlow[fastSlowActualCurves[0] - (DeviceDataSet.ContextStaticVaris.Release_NumberAsInt >= 28 ? getIndexOffsetFastSlowSel(fastSlowActualCurves[0]) : 22)],
                            fastSlowActualCurves==null ? "BSCG" : "BSCG-" + m_CurvesFastSlow[fastSlowActualCurves[1]-(DeviceDataSet.ContextStaticVaris.Release_NumberAsInt >= 28 ? getIndexOffsetFastSlowSel(fastSlowActualCurves[1]) : 22)]});
                        }
                    }
                }
                catch
                {
                    // Both names are worked out before InsertRange runs, so on a bad index no pair
                    // is inserted. Clearing the flags keeps the offset mapping on the plain-list
                    // path.
                    _addGroundFastSlowCurve = false;
                    _addPhaseFastSlowCurve = false;
                    Utility.CMessages.ShowDebugErrorMessage("Error in with 79 FastSlow curves"); 
                }
            }
            object[] items = list.ToArray();
            setItems(items);
            inited = true;
        }

        /// <summary>
        /// Sets the Offset from the stored value before Curve1.Bind, so the inner control selects
        /// the list position that matches the value.
        /// </summary>
        public void Bind(Setpoint.CSetpoint sp)
        {
            m_sp = sp;
            if (!inited)
            {
                // A list built here never has a fast/slow pair, because both flags are passed as
                // false.
                initExtraComboItems(sp.Max);
            }
            Curve1.Offset = getIndexOffset(sp.Value);
            Curve1.Bind(sp);
            if (Curve1.SelectedItem != null)
            {
                Curve1.setToolTip(toolTip1, (string)Curve1.SelectedItem);
            }
        }

        public string[] Items
        {
            get
            {
                return Curve1.Items.Cast<string>().ToArray<string>();
            }
        }

        public string getSelectedText()
        {
       
                return Curve1.SelectedText;
        }

        public bool Changed
        {
            get
            {
                return changed;
            }
        }
        /// <summary>
        /// Later checks overwrite earlier ones, so the highest threshold passed wins. With a pair
        /// at the top: positions 0–1 give 68 (phase) or 70 (ground), 2–4 give -2, 5–12 give 5, and
        /// above 12 give 9. Without a pair: 0–2 give 0, 3–10 give 7, and above 10 give 11.
        /// </summary>
        private void Curve1_update_OffsetValue(Control sender)
        {
            if (!m_isFastSlowCurve)
            {

                if (_addPhaseFastSlowCurve || _addGroundFastSlowCurve)
                {
                    if (_addPhaseFastSlowCurve&& Curve1.SelectedIndex < 2) Curve1.Offset = 68;
                    if (_addGroundFastSlowCurve && Curve1.SelectedIndex < 2) Curve1.Offset = 70;
                    if (Curve1.SelectedIndex > 1) Curve1.Offset = -2;
                    if (Curve1.SelectedIndex > 4) Curve1.Offset = 5;
                    if (Curve1.SelectedIndex > 12) Curve1.Offset = 9;
                }

                else
                {
                    if (Curve1.SelectedIndex > 2)
                    {
                        Curve1.Offset = 7;
                        if (Curve1.SelectedIndex > 10) Curve1.Offset = 11;
                        if ((Curve1.SelectedIndex > 56) && _addGroundFastSlowCurve)
                        {
                            Curve1.Offset = 13;
                        }
                    }
                    else Curve1.Offset = 0;
                }
            }
            else
            {
                // In fast/slow mode every position uses the same offset.
                Curve1.Offset = 22;//special case fast/slow curves
            }
        }

        private void Curve1_ControlChanged(Control control)
        {
            // Copies the inner control's Changed so Changed on this control matches it.
            if (Curve1.Changed)
                changed = true;
            else
                changed = false;

            Curve1.setToolTip(toolTip1, (string)Curve1.SelectedItem);

            if (ControlChanged != null)
            {
                ControlChanged(this);
            }

        }

        /// <summary>
        /// Right-aligns the drop-down with a 2-pixel margin. For example, width 195 with a 186-wide
        /// drop-down puts it at X = 195 - 188 = 7.
        /// </summary>
        private void Curve_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();
            int w = this.Size.Width;
            w = w - (Curve1.Size.Width + 2);
            Point pt = Curve1.Location;
            pt.X = w;
            Curve1.Location = pt;
            this.ResumeLayout(false);
        }
 
        public bool AddFastSlowCurves
        {
            get
            {

                 // RecloserIndependentPhases or the default OpMode always allow the pair. Any
                 // other mode needs the SECTIONALIZER function in use, its SECT.ENABLE not equal
                 // to 1, and inputs 1–2 not general. That setpoint set is found from the first two
                 // characters of m_Sps.ID followed by ".SECTIONALIZER".
                 if ((DeviceDataSet.CDataSet.DataSet.Device.OperationMode == DeviceDataSet.OpMode.RecloserIndependentPhases)||(DeviceDataSet.CDataSet.DataSet.Device.OperationMode == default(DeviceDataSet.OpMode)))
                    return true;
                 else
     
                    return  DeviceDataSet.CDataSet.DataSet.Device.isFunctionUsed("SECTIONALIZER") &&
                   DeviceDataSet.CDataSet.DataSet.SetpointsSet[m_Sps.ID.Substring(0,2)+ ".SECTIONALIZER"]["SECT.ENABLE"].Value != 1
                      && (!DeviceDataSet.CDataSet.DataSet.Device.inputs1_2AreGeneral(DeviceDataSet.CDataSet.DataSet.SetpointsSet["INPUT"]));
            }
        }

    }
}

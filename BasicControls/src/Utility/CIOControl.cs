/*
 * Draws and edits the input/output assignment grid for a regular device. Each row is one function
 * from m_IOAssigns; output columns come first and input columns follow, and a set bit in the row's
 * value places an icon in that column. DrawIO paints one row using the enabled or disabled icon
 * set. OnIOMouseClick maps a left click to a row and a column and applies per-function rules to
 * decide whether the bit may change. It then XORs that bit in the chosen setpoint, marks the grid
 * changed and repaints only that row. The 79.B and 79.C recloser rows follow the enabled state of
 * the 79.A row above them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BasicControls;
using BasicControls.Resources;
using DeviceDataSet;
using Setpoint;
namespace Utility
{
    /// <summary>
    /// Describes a control suitable for representing of inpust and outputs of the device.
    /// This class is for regular devices.
    /// </summary>
    public class CIOControl : CIOControlBase
    {
        #region ctor
        public CIOControl()
            : base()
        { }
        #endregion

        /// <summary>
        /// Draws the assigned icons of row index. Errors are caught and shown as a debug message
        /// instead of reaching the paint caller.
        /// </summary>
        protected override void DrawIO(int index, Graphics g)
        {
            bool is79IO = false;
            try
            {
                CIOAssign ioAssign = m_IOAssigns[index];
                if (!ioAssign.DisplayIO)
                    return;

                // The 79.B and 79.C rows sit one and two rows below 79.A and copy its
                // FunctionEnabled, so they render enabled or disabled together with it. If such a
                // row were at index 0 or 1, the lookup would throw and land in the catch.
                if (ioAssign.InputSetpoint.ID == "79.B.RECENA")
                {
                    is79IO = m_IOAssigns[index - 1].FunctionEnabled;
                    ioAssign.FunctionEnabled = is79IO;
                }
                if (ioAssign.InputSetpoint.ID == "79.C.RECENA")
                {
                    is79IO = m_IOAssigns[index - 2].FunctionEnabled;
                    ioAssign.FunctionEnabled = is79IO;
                }

                Bitmap[] inputIcons;
                Bitmap[] outputIcons;
                if (ioAssign.FunctionEnabled || is79IO)
                {
                    inputIcons = m_Input;
                    outputIcons = m_Output;
                }
                else
                {
                    inputIcons = m_DisabledInput;
                    outputIcons = m_DisabledOutput;
                }

                //draw inputs
                int assignedInputs = ioAssign.InputsValue;
                // Input icon i goes in column m_OutputCount + i because outputs take the leftmost
                // columns. Each icon is centred on its X and vertically within the DY-high row.
                for (int i = 0; i < m_InputCount; i++)
                {
                    if ((assignedInputs & CIOAssign.InputsBitMask[i]) != 0)
                    {
                        g.DrawImageUnscaled(inputIcons[i], X[i + m_OutputCount] - ioSize.Width / 2,
                            Y[index] + (DY - ioSize.Height) / 2);
                    }
                }

                //draw outputs
                int assignedOutputs = ioAssign.OutputsValue;
                for (int i = 0; i < m_OutputCount; i++)
                {
                    if ((assignedOutputs & CIOAssign.OutputsBitMask[i]) != 0)
                    {
                        g.DrawImageUnscaled(outputIcons[i], X[i] - ioSize.Width / 2,
                            Y[index] + (DY - ioSize.Height) / 2);
                    }
                }
            }
            catch
            {
                CMessages.ShowDebugErrorMessage(@"DrawIO failed");
            }
        }

        /// <summary>
        /// Returns the position of the function mapped as "79", or m_ioFunctions.Count when there
        /// is none, which is past every valid index.
        /// </summary>
        private int FindIndexOf79Function()
        {
            int functionIndex = m_ioFunctions.Count; // default is out of boundary

            for (int i = 0; i < m_ioFunctions.Count; i++)
                if (m_ioFunctions[i].strIOMapName == "79")
                {
                    functionIndex = i;
                    break;
                }
            return functionIndex;
        }

        /// <param name="is3t3LO">use alternative settings for 3P3LO</param>
        public override void OnIOMouseClick(MouseEventArgs e, bool is3t3LO, bool enableVirtualInputs = true, String profile = "")
        {
            // Each set bit marks an input that may be toggled. The function rules below narrow
            // this, and it stays all ones when none of them applies.
            uint maxInputsMask = uint.MaxValue; //Default mask
            try
            {
                if (e.Button != MouseButtons.Left)
                    return;


                int ioIndex;
                // functionIndex keeps the raw row for m_IOAssigns, while ioIndex is the row used
                // for m_ioFunctions.
                ioIndex = e.Y / DY;
                int functionIndex = ioIndex;
                // On triple-single devices, rows after the 79 function are looked up two positions
                // earlier in m_ioFunctions. For example, with 79 at position 5, a click on row 8
                // checks m_ioFunctions[6].
                if (CDataSet.DataSet.Device.IsTripleSingle && ioIndex > FindIndexOf79Function())
                {
                    // shift the index to skip 79B_RECENA and 79C_RECENA on curve control panel
                    ioIndex = ioIndex - 2;
                }
                if (!m_ioFunctions[ioIndex].Enabled)
                    return;

                // calculate an input or output index by X axis
                CIOAssign ioAssign = m_IOAssigns[functionIndex];
                // Columns below m_OutputCount are outputs and the rest are inputs.
                int point = e.X / DX;

                // make sure if the function is set up for the device by User
                if (ioAssign.InputSetpoint.ID == "79.A.RECENA")
                {
                    if (!ioAssign.FunctionEnabled)
                        return;
                }
                else if (ioAssign.InputSetpoint.ID == "79.B.RECENA")
                {
                    // With is3t3LO the 79.B row is read-only in both halves, so a click only shows
                    // why. Otherwise it is editable only while the 79.A row one above is enabled.
                    if (is3t3LO)
                    {
                        if (point >= m_OutputCount)
                        {
                            MessageBox.Show(@"Input cannot be changed.
Check the function settings."
                                );
                            return;
                        }
                        else
                        {
                            MessageBox.Show(@"Outputs are not selectable for this function");
                            return;
                        }
                    }      // is3t3LO = true
                    else if (!m_IOAssigns[functionIndex - 1].FunctionEnabled)
                        return;
                }
                else if (ioAssign.InputSetpoint.ID == "79.C.RECENA")
                {
                    // Same rule as 79.B, but it checks the 79.A row two above.
                    if (is3t3LO)
                    {
                        if (point >= m_OutputCount)
                        {
                            MessageBox.Show(@"Input cannot be changed.
Check the function settings.");
                            return;
                        }
                        else
                        {
                            MessageBox.Show(@"Outputs are not selectable for this function");
                            return;
                        }
                    }        // is3t3LO = true
                    else if (!m_IOAssigns[functionIndex - 2].FunctionEnabled)
                        return;
                }
                else
                {
                    // Hot line tag rows are read-only for both inputs and outputs.
                    if (ioAssign.InputSetpoint.ID.Contains("HLT"))     // hot line tag mode
                    {
                        MessageBox.Show("Outputs and Inputs are not selectable for this function.");
                        return;
                    }
                    if (!ioAssign.FunctionEnabled)
                        return;
                }

                Setpoint.CSetpoint inputSetpoint;
                if (point >= m_OutputCount)
                {
                    // The setpoint holding the input bits is found by walking back from
                    // InputSetpoint; the distance depends on the function and the release. For 79,
                    // SECT, CLOSEBLOCK and LS it is two back from release 30 and one back before
                    // that. For other functions it is three back from release 30 and two back
                    // before that.
                    if (ioAssign.InputSetpoint.ID.Contains("79") || ioAssign.InputSetpoint.ID.Contains("SECT")
                        || ioAssign.InputSetpoint.ID.StartsWith("CLOSEBLOCK.") || ioAssign.InputSetpoint.ID.StartsWith("LS."))    // 79 or SECT or CLOSEBLOCK or LS functions
                    {
                        if (ContextStaticVaris.Release_NumberAsInt >= 30)
                        {
                            inputSetpoint = ioAssign.InputSetpoint.Previous.Previous;                                                // Release 30 and newer
                        }
                        else
                            inputSetpoint = ioAssign.InputSetpoint.Previous;                                                     // Release 29 and older
                    }
                    else if (ioAssign.InputSetpoint.ID.Contains("CLDLD")) // CLP function
                    {
                        // CLP inputs come from the next setpoint, and from release 28 on they
                        // cannot be edited at all.
                        inputSetpoint = ioAssign.InputSetpoint?.Next;
                        if (ContextStaticVaris.Release_NumberAsInt >= 28)                                                // Release 28 and newer
                        {
                            CMessages.ShowInformationMessage(Resources.StringInsAreNotSelectable, "CLP");
                            return;
                        }
                    }
                    else if (ContextStaticVaris.Release_NumberAsInt >= 30)
                        inputSetpoint = ioAssign.InputSetpoint.Previous.Previous.Previous;                                   // Release 30 and newer
                    else
                        inputSetpoint = ioAssign.InputSetpoint.Previous.Previous;                                            // Release 29 and older

                    // 60FL always clears bit 12 (0xFFFF_EFFF) plus every bit already set in
                    // 60FL.INPUTINIT. A non-local data flow first reloads that setpoint from the
                    // device, so the mask reflects its current value.
                    if(ioAssign.InputSetpoint.ID.Contains("60FL"))
                    {
                        CSetpoint specialSt = CDataSet.DataSet.SetpointsSet["60FL"]["60FL.INPUTINIT"];
                        if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                        {
                            maxInputsMask = 0xFFFF_EFFF & ~(uint)specialSt.Value32;
                        }
                        else
                        {
                            CCommDataFlow dataFlow = CDataSet.DataSet.DataFlow as CCommDataFlow;
                            dataFlow.LoadData(specialSt);
                            maxInputsMask = 0xFFFF_EFFF & ~(uint)specialSt.Value32;
                        }

                    }
                    if (ioAssign.InputSetpoint.ID.Contains("50BF"))
                    {
                        // 50BF locks every input set in its INPUTINIT setpoint under the profile's
                        // 50BF group. For example, INPUTINIT 0x3 gives mask 0xFFFFFFFC.
                        CSetpoint specialSt = CDataSet.DataSet.SetpointsSet[profile + "50BF"]["50BF.INPUTINIT"];
                        if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                        {
                            maxInputsMask = (uint)(~specialSt.Value32);
                        }
                        else
                        {
                            CCommDataFlow dataFlow = CDataSet.DataSet.DataFlow as CCommDataFlow;
                            dataFlow.LoadData(specialSt);
                            maxInputsMask = (uint)(~specialSt.Value32);
                        }
                    }
                    // TCM locks bit 1 and CCM locks bit 0. Unlike a narrowing AND, these
                    // assignments replace any mask set earlier.
                    if(ioAssign.InputSetpoint.ID.Contains("TCM"))
                        maxInputsMask = 0XFFFFFFFD;

                    if (ioAssign.InputSetpoint.ID.Contains("CCM"))
                        maxInputsMask = 0XFFFFFFFE;

                    if (ioAssign.InputSetpoint.ID.Contains("SECT"))
                        maxInputsMask &= uint.MaxValue;

                    // LS rows reset the mask so that every input is allowed.
                    if (ioAssign.InputSetpoint.ID.StartsWith("LS."))
                        maxInputsMask = uint.MaxValue;

                    // With LEL enabled and a nonzero 67DIR, a 67P row whose ID contains "."
                    // followed by that value is locked. For example, 67DIR = 2 blocks any 67P ID
                    // containing ".2".
                    if (ioAssign.InputSetpoint.ID.Contains("67P") && CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.67DIR"] != null && CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.67DIR"].Value != 0)
                    {
                        if (ioAssign.InputSetpoint.ID.Contains("."+ CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.67DIR"].Value.ToString()) && CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.ENABLE"].Value == 1)
                        {
                            MessageBox.Show(
                                "Inputs are not selectable for this function because they are controlled by LEL function");
                            return;
                        }
                    }

                    // BT#8662 - 79 -> 69LOCKOUT
                    if (ioAssign.InputSetpoint.ID.Contains("79"))
                    {
                        int inputGeneralValue = 0;
                        int inputLOValue = 0;
                        string[] inputsLO = { "Input.69LOCKOUT.A", "Input.69LOCKOUT.B", "Input.69LOCKOUT.C" };
                        // Column offset within the inputs, counted from 0. Only offsets 2 to 4
                        // take part in the 69 lockout check; any other offset on a 79 row resets
                        // the mask to all ones.
                        int point79 = point - m_OutputCount;
                        if (point79 > 1 && point79 < 5) // 1 based (1 is first!). 1 - RS(reclose) input, 5 - RCL defined by LOGIC. 
                        {
                            if (CDataSet.DataSet.Device.IsTripleSingle)
                            {
                                // Clears bits 2, 3 and 4, the three columns covered by the lockout
                                // check.
                                uint lockoutMask = 0xFFFF_FFE3;
                                UInt32 pointBitMask = Convert.ToUInt32(1 << point79);
                                // With LOType_69, offsets 2, 3 and 4 check the lockout inputs of
                                // phases A, B and C; otherwise all three use phase A.
                                String lockOutInputName = ContextStaticVaris.LOType_69 ? inputsLO[point79 - 2] : "Input.69LOCKOUT.A"; // BT#12434
                                if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                                {
                                    CSetpoint inputGeneralSt = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.General"];
                                    CSetpoint inputLOSt = CDataSet.DataSet.SetpointsSet["INPUT"][lockOutInputName];
                                    inputGeneralValue = inputGeneralSt.Value32;
                                    inputLOValue = inputLOSt.Value32;
                                }
                                else
                                {
                                    CCommDataFlow dataFlow = CDataSet.DataSet.DataFlow as CCommDataFlow;
                                    // Each remote value is a single register. A failed read counts
                                    // as 0, so no lockout is detected and the mask stays as it
                                    // was.
                                    int[] tempBuffer = new int[1];
                                    int inputReg = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.General"].Register;
                                    if (dataFlow.LoadData(inputReg, tempBuffer, 0, 1))
                                    {
                                        inputGeneralValue = tempBuffer[0];
                                    }
                                    else
                                    {
                                        inputGeneralValue = 0;
                                    }

                                    inputReg = CDataSet.DataSet.SetpointsSet["INPUT"][lockOutInputName].Register;
                                    if (dataFlow.LoadData(inputReg, tempBuffer, 0, 1))
                                    {
                                        inputLOValue = tempBuffer[0];
                                    }
                                    else
                                    {
                                        inputLOValue = 0;
                                    }
                                }
                                // If the clicked column's bit is clear in Input.General but set in
                                // the lockout input, offsets 2 to 4 are all locked. For example,
                                // offset 3 with General 0x0 and lockout 0x8 refuses the change.
                                if ((inputGeneralValue & pointBitMask) != (pointBitMask) && ((inputLOValue & pointBitMask) == (pointBitMask)))
                                {
                                    maxInputsMask = lockoutMask; // allow pick/drop only one input
                                }
                            }
                            else
                            {
                                if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                                {
                                    CSetpoint inputGeneralSt = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.General"];
                                    CSetpoint inputLOSt = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.69LOCKOUT"];
                                    inputGeneralValue = inputGeneralSt.Value;
                                    inputLOValue = inputLOSt.Value;
                                }
                                else
                                {
                                    CCommDataFlow dataFlow = CDataSet.DataSet.DataFlow as CCommDataFlow;
                                    // Here each value spans two 16-bit registers, low word first:
                                    // registers 0x0004 and 0x0001 combine to 0x00010004.
                                    int[] tempBuffer = new int[2];
                                    int inputReg = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.General"].Register;
                                    if (dataFlow.LoadData(inputReg, tempBuffer, 0, 2))
                                    {
                                        inputGeneralValue = tempBuffer[0] + (tempBuffer[1] << 16);
                                    }
                                    else
                                    {
                                        inputGeneralValue = 0;
                                    }

                                    inputReg = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.69LOCKOUT"].Register;
                                    if (dataFlow.LoadData(inputReg, tempBuffer, 0, 2))
                                    {
                                        inputLOValue = tempBuffer[0] + (tempBuffer[1] << 16);
                                    }
                                    else
                                    {
                                        inputLOValue = 0;
                                    }
                                }
                                // Only bit 2 is tested and cleared here, whichever of offsets 2 to
                                // 4 was clicked, so offsets 3 and 4 stay editable.
                                if ((inputGeneralValue & 0x4) != 0x4 && ((inputLOValue & 0x4) == 0x4))
                                {
                                    maxInputsMask = 0xFFFF_FFFB; // allow pick/drop only one input
                                }
                            }

                        }
                        else
                            maxInputsMask = uint.MaxValue;
                    }

                    // The breaker monitor locks every input claimed by any phase's INPUTINIT. For
                    // example, PHA 0x1, PHB 0x4 and PHC 0x0 give mask 0xFFFFFFFA, which locks
                    // inputs 0 and 2.
                    if (ioAssign.InputSetpoint.ID.Contains("BM"))
                    {
                        int latchValuePa = 0;
                        int latchValuePb = 0;
                        int latchValuePc = 0;
                        CSetpoint latchSetSt = CDataSet.DataSet.SetpointsSet[profile + "BREAKERMONITOR"]["BM.INPUTINIT_PHA"];
                        CSetpoint latchResetSt = CDataSet.DataSet.SetpointsSet[profile + "BREAKERMONITOR"]["BM.INPUTINIT_PHB"];
                        CSetpoint latchPhaseCSt = CDataSet.DataSet.SetpointsSet[profile + "BREAKERMONITOR"]["BM.INPUTINIT_PHC"];
                        if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                        {
                            latchValuePa = latchSetSt.Value32;
                            latchValuePb = latchResetSt.Value32;
                            latchValuePc = latchPhaseCSt.Value32;
                            maxInputsMask = (uint)(~(latchValuePa | latchValuePb | latchValuePc));
                        }
                        else
                        {
                            CCommDataFlow dataFlow = CDataSet.DataSet.DataFlow as CCommDataFlow;
                            dataFlow.LoadData(latchSetSt);
                            dataFlow.LoadData(latchResetSt);
                            dataFlow.LoadData(latchPhaseCSt);
                            latchValuePa = latchSetSt.Value32;
                            latchValuePb = latchResetSt.Value32;
                            latchValuePc = latchPhaseCSt.Value32;
                            maxInputsMask = (uint)(~(latchValuePa | latchValuePb | latchValuePc));
                        }
                    }

                    // Keeps only inputs 0 to 12.
                    if (!enableVirtualInputs)
                        maxInputsMask = maxInputsMask & 0x1FFF;

                    // convert X axis to input index and display checkbox
                    point = (e.X - 4) / DX;
                    point -= m_OutputCount;

                    if (point < 0)
                        point = 0;
                    if (point >= m_InputCount)
                        point = m_InputCount - 1;

                    const uint BIT = 1;
                    // Permission is taken from bit point of the mask. Without an
                    // OnChangeInputValue handler, the toggle itself is also masked. With a
                    // handler, it may veto the change; otherwise the full InputsBitMask entry is
                    // flipped.
                    if (inputSetpoint != null && ((BIT << point) & maxInputsMask) != 0)
                    {
                        // using * Hyperlink * mechanism to collect information about 
                        // memory values from the device
                        if (OnChangeInputValue == null)
                        {
                            inputSetpoint.Value32 ^= (int)(CIOAssign.InputsBitMask[point] & maxInputsMask);
                        }
                        else
                        {
                            if (OnChangeInputValue(this, inputSetpoint, point) == false)
                                return; // blocked
                            inputSetpoint.Value32 ^= CIOAssign.InputsBitMask[point];
                        }
                    }
                    else
                    {
                        MessageBox.Show(@"Input cannot be changed.
Check the function settings.");
                        return;
                    }
                }
                else
                    //outputs
                {
                    bool arcFlashChecked = false;

                    arcFlashChecked = ioAssign.InputSetpoint.ID.Contains("ARCFLASH");
                    // Output columns 12 and up can be edited only on ARCFLASH rows; elsewhere the
                    // click is ignored without a message.
                    if ((point >= 12) && !arcFlashChecked)
                        return;
                    if (ioAssign.InputSetpoint.ID.Contains("79") || ioAssign.InputSetpoint.ID.Contains("CLDLD")
                        || ioAssign.InputSetpoint.ID.Contains("SECT") || ioAssign.InputSetpoint.ID.StartsWith("CLOSEBLOCK.")
                        || ioAssign.InputSetpoint.ID.StartsWith("LS."))  // 79 or CLDLD or SECT or Close Block Output modification are NOT allowed
                    {
                        MessageBox.Show(@"Outputs are not selectable for this function.");
                        return;
                    }

                    if (ioAssign.InputSetpoint.ID.Contains("67P"))
                    {
                        if (CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.67DIR"] != null && CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.67DIR"].Value != 0)
                        {
                            if (ioAssign.InputSetpoint.ID.Contains("." + CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.67DIR"].Value.ToString()) && CDataSet.DataSet.SetpointsSet[profile + "LEL"]["LEL.ENABLE"].Value == 1)
                            {
                                MessageBox.Show(
                                    "Outputs are not selectable for this function because they are controlled by LEL function");
                                return;
                            }
                        }
                        // For every function, the output bits live in the setpoint just before
                        // InputSetpoint.
                        inputSetpoint = ioAssign.InputSetpoint.Previous;

                    }
                    else
                        inputSetpoint = ioAssign.InputSetpoint.Previous;
                    // As with inputs, a handler can veto the change. Otherwise the bit is flipped
                    // with XOR, so a second click clears it.
                    if (OnChangeOutputValue == null)
                    {

                        inputSetpoint.Value32 ^= CIOAssign.OutputsBitMask[point];
                    }
                    else
                    {
                        if (OnChangeOutputValue(this, inputSetpoint, point) == false)
                            return; // blocked
                        inputSetpoint.Value32 ^= CIOAssign.OutputsBitMask[point];
                    }
                }

                // Stores the raw row and flags the grid as modified. Only this row's background
                // strip is redrawn before its icons, avoiding a full repaint.
                LastChangedIOIndex = functionIndex;         // new line for correct IO refresh 
                m_IOChanged = true;
                Graphics g = CreateGraphics();
                g.DrawImageUnscaled(m_Background, 0, Y[functionIndex]);
                DrawIO(functionIndex, CreateGraphics());
                g.Dispose();
            }
            catch
            {
                // Any failure, such as a missing setpoint or a row outside the lists, ends here
                // with a debug message and no exception for the caller.
                CMessages.ShowDebugErrorMessage(@"OnIOMouseClick failed");
            }
        }
    }
}

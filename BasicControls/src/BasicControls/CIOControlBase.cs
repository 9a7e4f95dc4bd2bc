/*
 * Draws a grid of output and input cells, one row per assignment, and lets a left click toggle the
 * matching bit in that row's outputs or inputs setpoint, then repaints the row. init sizes the
 * coordinate and bitmap arrays and builds the cell bitmaps; ChangeSize computes the column centres
 * X, the row tops Y and a one-row background strip. OnPaint tiles that strip down the control and
 * overlays a cell bitmap for every set bit. CreateIOSetpointList must run before rows are painted
 * or clicked, and ChangeSize, reached through the Size setter, must run before anything uses DX,
 * DY or the background. Mouse moves restart a timer whose tick maps the pointer to a cell and
 * shows its tooltip when that cell's bit is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DeviceDataSet;
using Setpoint;
using Communication;
using Utility;
using BasicControls.Resources;

namespace BasicControls
{
    /// <summary>
    /// A PictureBox whose whole surface is painted by this class. Rows come from m_IOAssigns, and
    /// columns are the outputs followed by the inputs.
    /// </summary>
    public class CIOControlBase : PictureBox 
    {
        /// <summary>
        /// When assigned, OnPaint calls this instead of drawing each row with DrawIO; the grid
        /// strips are still drawn first.
        /// </summary>
        public System.EventHandler OnDrawIOs;
        /// <summary>
        /// Called before an output bit toggles; a false result cancels the toggle.
        /// </summary>
        public ChangeIOValueEvent OnChangeOutputValue;
        /// <summary>
        /// When assigned, it replaces the built-in input toggle: it gets the setpoint and the
        /// clamped input column, and no XOR is applied here.
        /// </summary>
        public ChangeIOValueEvent OnChangeInputValue;
        /// <summary>
        /// Pixels subtracted from the width before it is split into columns, and from the click X
        /// when an input column is resolved.
        /// </summary>
        public const int m_IOSpace = 4;

        /// <summary>
        /// Indexed by GetInputNumber of the hovered input column; while null, no input tooltips
        /// appear.
        /// </summary>
        public string[] InputTooltips
        {
            set { m_inputTooltips = value; }
        }

        /// <summary>
        /// Indexed directly by the hovered output column.
        /// </summary>
        public string[] OutputTooltips
        {
            set { m_outputTooltips = value; }
        }
        
        /// <summary>
        /// One assignment per row, built by CreateIOSetpointList; the row index is the list index.
        /// </summary>
        protected List<CIOAssign> m_IOAssigns;

        /// <summary>
        /// Y always holds RowCount + 1 entries, the last one being the bottom edge.
        /// </summary>
        protected int m_RowCount=4;
        protected CFunctions m_ioFunctions;
        protected int m_OutputCount;
        protected int m_InputCount;

        /// <summary>
        /// Bit mask built by init from CFunction.SetpointEnableBitField.
        /// </summary>
        protected int m_EnableBitMask;
        /// <summary>
        /// Set to true by OnIOMouseClick once a bit has toggled; only the public setter clears it.
        /// </summary>
        protected bool m_IOChanged;

        public bool IOChanged
        {
            get { return m_IOChanged; }
            set { m_IOChanged = value; }
        }

        /// <summary>
        /// A single strip, one row high and as wide as the control, redrawn by ChangeSize and
        /// blitted at every row top.
        /// </summary>
        protected Bitmap m_Background;
        /// <summary>
        /// Per-column cell images; DrawIO uses these or the disabled set depending on the
        /// assignment's FunctionEnabled.
        /// </summary>
        protected Bitmap[] m_Output;
        protected Bitmap[] m_Input;
        protected Bitmap[] m_DisabledOutput;
        protected Bitmap[] m_DisabledInput;

        /// <summary>
        /// X holds the centre x of each column, outputs first and then inputs; Y holds the top of
        /// each row.
        /// </summary>
        protected int[] X;
        protected int[] Y;
        /// <summary>
        /// Column width and row height, both 0 until ChangeSize runs.
        /// </summary>
        protected int DX;
        protected int DY;

        protected System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Delays tooltips until the pointer rests; m_toolTipShowing becomes true when a tooltip
        /// pops up and false when the pointer leaves that cell.
        /// </summary>
        private System.Windows.Forms.Timer ToolTipTimer;
        private bool m_toolTipShowing;

        /// <summary>
        /// OnIOMouseClick checks m_ioFunctions[row].Enabled before anything else, so this must be
        /// set before the first click.
        /// </summary>
        public CFunctions IOFuntions
        {
            set { m_ioFunctions = value; }
        }

        /// <summary>
        /// oBrush fills enabled output cells and iBrush fills enabled input cells; both are
        /// disposed with the control.
        /// </summary>
        protected Brush oBrush = new SolidBrush(Color.Navy);
        protected Brush iBrush = new SolidBrush(Color.Black);

        /// <summary>
        /// Size of each cell bitmap; assigning ControlSize rebuilds every bitmap at the new size.
        /// </summary>
        protected Size ioSize = new Size(18, 15);

        /// <summary>
        /// Contsructor
        /// </summary>
        public CIOControlBase()
        {
            // Creates the tooltip and the timer and hooks MouseMove before any cells exist.
            InitializeComponent();
            // Defaults to 12 outputs and 15 inputs; a caller can run init again with other counts.
            init(12, 15);
        }

        public int InputsCount
        {
            get { return m_InputCount; }
        }

        /// <summary>
        /// Initialize output and input bitmaps
        /// </summary>
        /// <param name="outputCount"> Output count </param>
        /// <param name="inputCount"> Input count </param>
        public void init(int outputCount, int inputCount)
        {
            m_OutputCount = outputCount;
            m_InputCount = inputCount;
            // Shifting 1 left by the field number gives a one-bit mask, so a field of 3 would give
            // 8.
            m_EnableBitMask = 1 << CFunction.SetpointEnableBitField;
            // One slot per column plus one; ChangeSize fills the column slots.
            X = new int[m_OutputCount + m_InputCount + 1];
            // The extra slot receives the bottom edge from ChangeSize.
            Y = new int[m_RowCount + 1];
            m_Output = new Bitmap[m_OutputCount];
            m_Input = new Bitmap[m_InputCount];
            m_DisabledOutput = new Bitmap[m_OutputCount];
            m_DisabledInput = new Bitmap[m_InputCount];
            // Runs last because CreateIO fills the bitmap arrays just allocated, and getInputNames
            // may depend on m_InputCount.
            this.CreateIO(ioSize.Width, ioSize.Height);
        }


        /// <summary>
        /// ColumnCount property
        /// </summary>
        public int ColumCount
        {
            // Total number of columns, outputs plus inputs.
            get { return m_OutputCount + m_InputCount; }
        }

        public int OutputColumnsWidth
        {
            // Pixel width of the output block plus a small border; with DX 20 and 12 outputs this
            // is 243. InputColumnsWidth below works the same way.
            get { return DX * m_OutputCount + 2 + 1; }
        }

        public int InputColumnsWidth
        {
            get { return DX * m_InputCount + 2 + 1; }
        }

        /// <summary>
        /// IOAssign by index property
        /// </summary>
        /// <param name="index"> IOAssign index </param>
        public CIOAssign this[int index]
        {
            get
            {
                // An index at or past the end gives null instead of throwing.
                if (index >= m_IOAssigns.Count)
                    return null;
                return (CIOAssign)m_IOAssigns[index];
            }
        }

        /// <summary>
        /// Component destructor
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Cell bitmaps, brushes and the background are released before the base PictureBox is
            // disposed.
            DisposeBitmaps();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize IO list according to the setpoint list
        /// </summary>
        /// <param name="setpoints"> IO setpoint list </param>
        public virtual void CreateIOSetpointList(CSetpoints setpoints)
        {
            // Replaces the whole assignment list, so call it after init so each new assignment
            // gets the current input and output counts.
            int count = setpoints.Count;
            m_IOAssigns = new List<CIOAssign>();

            for (int i = 0; i < count; i++)
            {
                // Each row binds to the setpoint at the same position in the list.
                m_IOAssigns.Add(new CIOAssign(m_InputCount, m_OutputCount));
                m_IOAssigns[i].BindingSetpoint(setpoints[i], 0, false);
            }
        }

        /// <summary>
        /// Cell position property, Used from form to create but list region
        /// </summary>
        public int[] CellPositions
        {
            // Returns the live Y array, so ChangeSize updates are visible to callers, but a
            // RowCount change swaps in a new array.
            get { return Y; }
        }

        /// <summary>
        /// Cell size property
        /// </summary>
        public Size ControlSize
        {
            get { return ioSize; }
            set
            {
                ioSize = value;
                // The cell bitmaps are rebuilt at once so the next paint uses the new cell size.
                this.CreateIO(ioSize.Width, ioSize.Height);
            }
        }

        /// <summary>
        /// Cell height  property
        /// </summary>
        public int CellHeight
        {
            get { return DY; }
        }


        /// <summary>
        /// Row count property
        /// </summary>
        public int RowCount 
        {
            get { return m_RowCount; }
            set
            {
                m_RowCount = value;
                // The new array is all zeros until ChangeSize runs again, and DY still reflects
                // the old row count until then.
                Y = new int[m_RowCount + 1];
            }
        }

        #region Painting
        /// <summary>
        /// On paint method
        /// </summary>
        /// <param name="e"> paint args </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The grid goes first because OnPaintBackground does nothing, so the strips must cover
            // the surface before icons are laid on top.
            ShowIOMapGrid(0, e.Graphics);
            if (OnDrawIOs == null)
            {
                if (m_IOAssigns != null)
                    for (int i = 0; i < m_IOAssigns.Count; i++)
                        DrawIO(i, e.Graphics);
            }
            else OnDrawIOs(this, e);
        }

        /// <summary>
        /// Update one IOAssign according to index
        /// </summary>
        /// <param name="rowInd"> index of IOAssign to be redraw </param>
        public void UpdateIOMap(int rowInd)
        {
            // Draws outside the paint cycle, so the row's strip is redrawn first to erase the old
            // icons before DrawIO adds the current ones.
            Graphics g = this.CreateGraphics();
            if (m_IOAssigns != null)
            {
                g.DrawImageUnscaled(m_Background, 0, Y[rowInd]);
                DrawIO(rowInd, g);
            }
            g.Dispose();
        }

        /// <summary>
        /// Draw whole function grid
        /// </summary>
        /// <param name="leftMargin"> left side offset </param>
        /// <param name="g"> drawing graphic </param>
        public void ShowIOMapGrid(int leftMargin, Graphics g)
        {
            // The number of strips comes from m_RowCount rather than the assignment count, so rows
            // without an assignment still show an empty grid.
            for (int i = 0; i < m_RowCount; i++)
                g.DrawImageUnscaled(m_Background, leftMargin, Y[i]);
        }

        /// <summary>
        /// Rwo drawnig method
        /// </summary>
        /// <param name="index"> index of IOAssign to be redraw </param>
        /// <param name="g"> drawing graphic </param>
        protected virtual void DrawIO(int index, Graphics g)
        {
            // Draws one icon per set bit of the row's inputs and outputs, centred on the column
            // line.
            Bitmap[] input;
            Bitmap[] output;
            bool ignoreFunctionState = false;
            try
            {
                CIOAssign IOAssign = (CIOAssign)m_IOAssigns[index];
                // A hidden row keeps only its background strip.
                if (!IOAssign.DisplayIO) return;
                // A disabled function shows the grey images so its bits remain visible but look
                // inactive.
                if (IOAssign.FunctionEnabled || ignoreFunctionState)
                {
                    input = m_Input;
                    output = m_Output;
                }
                else
                {
                    input = m_DisabledInput;
                    output = m_DisabledOutput;
                }
                // Input column i tests the bit chosen by GetInputNumber(i), so a subclass can map
                // columns to other bits. The icon is centred in the row: with DY 20 and a cell
                // height of 15 the offset is 5 / 2 = 2.
                int value = IOAssign.InputsValue;
                for (int i = 0; i < m_InputCount; i++) //inputs
                    if ((value & CIOAssign.InputsBitMask[GetInputNumber(i)]) != 0)
                        g.DrawImageUnscaled(input[i], X[i + m_OutputCount] - ioSize.Width / 2, Y[index] + (DY - ioSize.Height) / 2);
                // Output column i tests OutputsBitMask[i] directly, with no remapping.
                value = IOAssign.OutputsValue;
                for (int i = 0; i < m_OutputCount; i++) //outputs
                    if ((value & CIOAssign.OutputsBitMask[i]) != 0)
                        g.DrawImageUnscaled(output[i], X[i] - ioSize.Width / 2, Y[index] + (DY - ioSize.Height) / 2);
            }
            catch
            {
                // Any failure leaves the row partly drawn and only shows a debug message.
                CMessages.ShowDebugErrorMessage("DrawIO failed");
            }
        }
        #endregion

        #region Supporting methods
        /// <summary>
        /// Change size property
        /// </summary>
        public new Size Size
        {
            // This hides the base Size with new, so only assignments made through this type
            // recompute the grid; setting Size through a Control reference skips ChangeSize.
            get { return base.Size; }
            set
            {
                base.Size = value;
                // Passes the size the base control actually accepted.
                ChangeSize(Size.Width, Size.Height);
            }

        }

        /// <summary>
        /// Change size method
        /// </summary>
        /// <param name="width"> function grid width </param>
        /// <param name="height"> function grid height </param>
        public void ChangeSize(int width, int height)
        {
            // Example: width 544 with 27 columns gives (544 - 4) / 27 = 20; height 81 with 4 rows
            // gives 80 / 4 = 20. Any remainder is left unused.
            DX = (width - m_IOSpace) / (m_OutputCount + m_InputCount);
            DY = (height - 1) / m_RowCount;
            if (m_Background != null) m_Background.Dispose();

            // Guarded because a Bitmap cannot have zero height, which happens when the control is
            // shorter than one row.
            m_Background = new Bitmap(width, DY == 0 ? 1 : DY);

            Graphics g = Graphics.FromImage(m_Background);
            // Grey fill with a three-line groove across the middle of the row.
            g.FillRectangle(Brushes.LightGray, 0, 0, width, DY);
            g.DrawLine(Pens.White, 0, DY / 2 - 1, width, DY / 2 - 1);
            g.DrawLine(Pens.Gray, 0, DY / 2, width, DY / 2);
            g.DrawLine(Pens.DarkGray, 0, DY / 2 + 1, width, DY / 2 + 1);

            // Each output column gets a three-line vertical groove on its centre.
            for (int i = 0; i < m_OutputCount; i++)
            {
                // With DX 20: X[0] = 10, X[1] = 30 and so on.
                X[i] = DX * i + DX / 2;
                g.DrawLine(Pens.White, X[i] - 1, 0, X[i] - 1, DY);
                g.DrawLine(Pens.Gray, X[i], 0, X[i], DY);
                g.DrawLine(Pens.DarkGray, X[i] + 1, 0, X[i] + 1, DY);
            }

            for (int i = m_OutputCount; i < m_OutputCount + m_InputCount; i++)
            {
                // Input centres sit 4 pixels further right, opening a gap after the outputs; with
                // 12 outputs and DX 20, X[12] = 240 + 10 + 4 = 254.
                X[i] = DX * i + DX / 2 + 4;
                g.DrawLine(Pens.White, X[i] - 1, 0, X[i] - 1, DY);
                g.DrawLine(Pens.Gray, X[i], 0, X[i], DY);
                g.DrawLine(Pens.DarkGray, X[i] + 1, 0, X[i] + 1, DY);
            }

            // With DY 20 and 4 rows the tops are 0, 20, 40 and 60.
            for (int i = 0; i < m_RowCount; i++)
                Y[i] = DY * i;
            // The bottom edge goes in the extra slot; here it would be 80.
            Y[m_RowCount] = DY * m_RowCount;
            g.Dispose();
        }

        private void DisposeBitmaps()
        {
            // Entries are null-checked because not every array slot may have been filled.
            foreach (Bitmap bmp in m_Output)
                if (bmp != null)
                    bmp.Dispose();
            foreach (Bitmap bmp in m_Input)
                if (bmp != null)
                    bmp.Dispose();
            foreach (Bitmap bmp in m_DisabledOutput)
                if (bmp != null)
                    bmp.Dispose();
            foreach (Bitmap bmp in m_DisabledInput)
                if (bmp != null)
                    bmp.Dispose();
            // The brushes go too, so the control cannot redraw its cells after this.
            iBrush.Dispose();
            oBrush.Dispose();
            // The background exists only after ChangeSize has run, so it is disposed only when
            // present.
            if (m_Background != null) m_Background.Dispose();
        }

        /// <summary>
        /// Input name list virtual method
        /// </summary>
        /// <returns> name list </returns>
        public virtual string[] getInputNames()
        {
            // Default labels are "1" to "N". CreateIO reads one entry per input column, so an
            // override must return at least m_InputCount names.
            List<String> names = new List<string>();
            for (int i = 1; i <= m_InputCount; i++) names.Add(i.ToString());
            return names.ToArray();
        }

        /// <summary>
        /// Builds an enabled and a disabled image for every output and input cell at the given
        /// size; only the enabled output and input images differ in fill colour.
        /// </summary>
        protected virtual void CreateIO(int dx, int dy)
        {
            for (int i = 0; i < m_OutputCount; i++)
            {
                m_Output[i] = new Bitmap(dx, dy);
                Graphics g = Graphics.FromImage(m_Output[i]);
                g.FillRectangle(oBrush, 0, 0, dx, dy);
                g.DrawRectangle(Pens.Navy, 0, 0, dx - 1, dy - 1);

                int k = i + 1;
                // Labels are 1-based; columns 0 to 8 carry one-digit numbers and start 3 pixels
                // in, while later columns start at 0 so two digits fit.
                g.DrawString((k).ToString(), this.Font, Brushes.White, (float)(i < 9 ? 3 : 0), (float)1);

                m_DisabledOutput[i] = new Bitmap(dx, dy);
                g = Graphics.FromImage(m_DisabledOutput[i]);
                g.FillRectangle(Brushes.LightGray, 0, 0, dx, dy);
                g.DrawRectangle(Pens.Gray, 0, 0, dx - 1, dy - 1);

                k = i + 1;
                g.DrawString((k).ToString(), this.Font, Brushes.Gray, (float)(i < 9 ? 3 : 0), (float)1);
                // Only the Graphics on the disabled image is disposed here; the one on the enabled
                // image is replaced before disposal.
                g.Dispose();
            }
            string[] inputNames = getInputNames();
            for (int i = 0; i < m_InputCount; i++)
            {
                m_Input[i] = new Bitmap(dx, dy);
                Graphics g = Graphics.FromImage(m_Input[i]);
                g.FillRectangle(iBrush, 0, 0, dx, dy);
                g.DrawRectangle(Pens.Navy, 0, 0, dx - 1, dy - 1);
                // The text offset depends on the column position, not on how long the name is.
                g.DrawString(inputNames[i], this.Font, Brushes.White, (float)(i < 9 ? 3 : 0), (float)1);

                m_DisabledInput[i] = new Bitmap(dx, dy);
                g = Graphics.FromImage(m_DisabledInput[i]);
                g.FillRectangle(Brushes.LightGray, 0, 0, dx, dy);
                g.DrawRectangle(Pens.Gray, 0, 0, dx - 1, dy - 1);
                g.DrawString(inputNames[i], this.Font, Brushes.Gray, (float)(i < 9 ? 3 : 0), (float)1);
                g.Dispose();
            }
        }

        /// <summary>
        /// Disable background painting for this control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #endregion

        #region Mouse click
        /// <summary>
        /// Getter for last click index
        /// </summary>
        /// <returns> last clicked function index </returns>
        public int GetLastChangedIOIndex()
        {
            // Row of the most recent successful change, or 0 before any.
            return LastChangedIOIndex;
        }
        protected int LastChangedIOIndex = 0;

        

        /// <summary>
        /// Filled only through the write-only InputTooltips and OutputTooltips properties.
        /// </summary>
        private string[] m_inputTooltips;
        private string[] m_outputTooltips;

        /// <summary>
        /// Handles a left click: it finds the row and column, checks the function and masks,
        /// toggles one bit in the inputs or outputs setpoint (or hands it to a handler), then
        /// redraws that row. The profile text is prefixed to the breaker-monitor setpoint set name.
        /// </summary>
        public virtual void OnIOMouseClick(MouseEventArgs e, bool is3t3LO, bool enableVirtualInputs = true, string profile = "")
        {
            // inputCheck holds one bit per input column that may be toggled, and virtualMask
            // filters the bits the XOR may flip; both start as all ones, so nothing is restricted
            // unless a branch below narrows them.
            uint inputCheck = uint.MaxValue;
            uint virtualMask = uint.MaxValue;

            try
            {
                // Right and middle clicks are ignored.
                if (e.Button != MouseButtons.Left) return;
                int DY = this.DY;
                int DX = this.DX;

                int ind, index;
                // With DY 20 a click at y = 45 selects row 2; ind starts as the row and is later
                // reused for the input column.
                ind = index = e.Y / DY;


                // The per-row function entry must be enabled before any message or change.
                if (!m_ioFunctions[ind].Enabled) return;

                CIOAssign IOAssign = (CIOAssign)m_IOAssigns[index];
                // With neither setpoint bound, the row has nothing to toggle and the user is told
                // so.
                if (IOAssign.InputSetpoint == null && IOAssign.OutputSetpoint == null)
                {
                    MessageBox.Show("Outputs and Inputs are not selectable for this function.");
                    return;
                }
                if (!IOAssign.FunctionEnabled) return;
                CSetpoint changeSetpoint;
                // Column found without the gap offset: with DX 20, x = 250 gives 12, the first
                // input when there are 12 outputs.
                int coordinates = e.X / DX;
                if (coordinates >= m_OutputCount)  //input clicked
                {


                    // Inputs bound to an ID containing "BM" read two init setpoints from the
                    // profile's breaker-monitor set. With a local data flow their stored values
                    // are used; otherwise each is reloaded through the communication data flow
                    // first.
                    changeSetpoint = IOAssign.InputsSetpoint;
                    if (IOAssign.InputSetpoint.ID.Contains("BM"))
                    {
                        int inputInitA = 0;
                        int inputInitB = 0;
                        CSetpoint inputInitASetpoint = CDataSet.DataSet.SetpointsSet[profile + "BREAKERMONITOR"]["BM.INPUTINIT_PHA"];
                        CSetpoint inputInitBSetpoint = CDataSet.DataSet.SetpointsSet[profile + "BREAKERMONITOR"]["BM.INPUTINIT_PHB"];
                        if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                        {
                            inputInitA = inputInitASetpoint.Value32;
                            inputInitB = inputInitBSetpoint.Value32;
                        }
                        else
                        {
                            CCommDataFlow dataFlow = CDataSet.DataSet.DataFlow as CCommDataFlow;
                            dataFlow.LoadData(inputInitASetpoint);
                            dataFlow.LoadData(inputInitBSetpoint);
                            inputInitA = inputInitASetpoint.Value32;
                            inputInitB = inputInitBSetpoint.Value32;
                        }

                        // Low 12 bits are kept; bits from 12 up are moved down one position and
                        // placed back at bit 12, and the result is inverted. Example: init 0x2000
                        // becomes 0x1000, so inputCheck clears bit 12 and blocks input column 12.
                        int inputInit = inputInitA | inputInitB;
                        uint tripContacts = (uint)(((inputInit >> 12) & 0xFFFFF) >> 1);
                        inputCheck = (uint) ~(((uint)(inputInit & 0xFFF)) | tripContacts << 12);

                        // The XOR for these inputs is limited to the assignment's own input mask.
                        virtualMask = IOAssign.InputsMask;

                    }
                    else if (IOAssign.InputSetpoint.ID.Contains("79"))
                    {
                        // For IDs containing "79", only input columns 2, 3 and 4 consult the
                        // lockout settings; the other columns use the assignment's input mask.
                        int ind2 = coordinates - m_OutputCount; int lockoutIndex = ind2;

                        if (lockoutIndex > 1 && lockoutIndex < 5)
                        {
                            int generalInputSettings = 0;
                            int phaseInputSettingsEnable = 0;

                            // Column 2 reads the A setting, 3 reads B and 4 reads C, via
                            // lockoutIndex - 2.
                            string[] lockSpNames = new string[] { "Input.69LOCKOUT.A", "Input.69LOCKOUT.B", "Input.69LOCKOUT.C" };
                            uint notLockedMask = 0xffffffe3u; // not locked virtual input
                            // Column 3 gives mask 8, the bit tested in both settings.
                            uint bitMask = Convert.ToUInt32(1 << lockoutIndex);
                            string lockSPPhaseName = lockSpNames[lockoutIndex - 2];
                            if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                            {
                                CSetpoint generalInputSP = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.General"];
                                CSetpoint phaseInputSP = CDataSet.DataSet.SetpointsSet["INPUT"][lockSPPhaseName];
                                generalInputSettings = generalInputSP.Value32;
                                phaseInputSettingsEnable = phaseInputSP.Value32;
                            }
                            else
                            {
                                // Remotely, each setting is read as one register; a failed read
                                // counts as 0, which blocks the notLockedMask case.
                                CCommDataFlow dataFlow = CDataSet.DataSet.DataFlow as CCommDataFlow;
                                int[] buffer = new int[1];

                                int generalInputReg = CDataSet.DataSet.SetpointsSet["INPUT"]["Input.General"].Register;

                                if (dataFlow.LoadData(generalInputReg, buffer, 0, 1))
                                    generalInputSettings = buffer[0];
                                else generalInputSettings = 0;

                                generalInputReg = CDataSet.DataSet.SetpointsSet["INPUT"][lockSPPhaseName].Register;
                                if (dataFlow.LoadData(generalInputReg, buffer, 0, 1))
                                    phaseInputSettingsEnable = buffer[0];
                                else phaseInputSettingsEnable = 0;
                            }

                            // notLockedMask applies only when the column's bit is clear in the
                            // general setting but set in the phase setting; otherwise inputCheck
                            // stays all ones.
                            if (((generalInputSettings & bitMask) != bitMask) && (phaseInputSettingsEnable & bitMask) == bitMask)
                            {
                                inputCheck = notLockedMask;
                            }
                        }
                        else
                        {
                            inputCheck = IOAssign.InputsMask;
                            virtualMask = IOAssign.InputsMask;
                        }
                    }
                    else
                    {
                        // Ordinary inputs are limited by the assignment's own input mask for both
                        // the check and the XOR.
                        inputCheck = IOAssign.InputsMask;
                        virtualMask = IOAssign.InputsMask;
                    }

                    // Recomputed with the gap removed to match the input centres in ChangeSize: x
                    // = 250 with DX 20 gives 246 / 20 = 12, then 12 - 12 = 0. The result is
                    // clamped into the input range.
                    ind = (e.X - m_IOSpace) / DX;
                    ind -= m_OutputCount;

                    if (ind < 0) ind = 0;
                    if (ind >= m_InputCount) ind = m_InputCount - 1;
                    // Shift binds tighter than &, so this tests bit ind of inputCheck.
                    if (changeSetpoint != null && (1 << ind & inputCheck) != 0)
                    {
                        // Without a handler the mapped bit is flipped, filtered by virtualMask.
                        if (OnChangeInputValue != null) OnChangeInputValue(this, changeSetpoint, ind);
                        else changeSetpoint.Value32 ^= (int)(CIOAssign.InputsBitMask[GetInputNumber(ind)] & virtualMask);
                    }
                    else
                    {
                        // A refused change returns before the redraw, so IOChanged and
                        // LastChangedIOIndex stay as they were.
                        CMessages.ShowInformationMessage("Input cannot be changed.\r\nCheck the function settings.", Resources.Resources.StringInformation);
                        return;
                    }
                }
                else //output clicked
                {
                    // Outputs need their own setpoint even when the row has an input setpoint.
                    if (IOAssign.OutputsSetpoint == null)
                    {
                        CMessages.ShowInformationMessage("Outputs are not selectable for this function.", Resources.Resources.StringInformation);
                        return;
                    }

                    changeSetpoint = IOAssign.OutputsSetpoint;
                    // As for inputs, this tests bit coordinates of the assignment's output mask.
                    if (changeSetpoint != null && (1 << coordinates & IOAssign.OutputsMask) != 0)
                    {
                        // Without a handler the bit flips at once; with one, the flip happens only
                        // when the handler returns true.
                        if (OnChangeOutputValue == null) changeSetpoint.Value32 ^= CIOAssign.OutputsBitMask[coordinates];
                        else
                        {
                            if (!OnChangeOutputValue(this, changeSetpoint, coordinates)) return;
                            changeSetpoint.Value32 ^= CIOAssign.OutputsBitMask[coordinates];
                        }
                    }
                    else
                    {
                        CMessages.ShowInformationMessage("Output cannot be changed.\r\nCheck the function settings.", Resources.Resources.StringInformation);
                        return;
                    }
                }
                // Reached only after a toggle or after an input handler was called.
                LastChangedIOIndex = index;
                m_IOChanged = true;
                // Redraws just this row at once instead of waiting for a full paint.
                Graphics g = this.CreateGraphics();
                g.DrawImageUnscaled(m_Background, 0, Y[index]);
                DrawIO(index, g);
                g.Dispose();
            }
            catch
            {
                // Any exception above ends the click with a debug message and no redraw; a
                // setpoint change already made is kept.
                CMessages.ShowDebugErrorMessage("OnIOMouseClick failed");
            }
        }

        /// <summary>
        /// Maps an input column to its bit index for InputsBitMask and tooltip lookups; the default
        /// is the identity.
        /// </summary>
        public virtual int GetInputNumber(int index)
        {
            return index;
        }

        /// <summary>
        /// Converts the cursor's screen position to client coordinates; on any exception it returns
        /// (0, 0).
        /// </summary>
        private Point getMousePosition()
        {
            Point pos = new Point();
            try
            {
                Point position = Cursor.Position;

                pos = this.PointToClient(position);
            }
            catch { }

            return pos;
        }

        /// <summary>
        /// Returns (column, row). Input columns are found with the gap removed, the same way
        /// OnIOMouseClick does it, so tooltips and clicks agree on columns.
        /// </summary>
        private Point getMouseCoordinats()
        {
            int DY = this.DY;
            int DX = this.DX;
            Point mousePos = getMousePosition();
            int index = mousePos.Y / DY;

            int coord = mousePos.X / DX;
            if (coord >= m_OutputCount)
            {
                coord = (mousePos.X - m_IOSpace) / DX;
            }
            return new Point(coord, index);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ToolTipTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // ToolTipTimer
            // 
            this.ToolTipTimer.Interval = 500;
            this.ToolTipTimer.Tag = true;
            this.ToolTipTimer.Tick += new System.EventHandler(this.ToolTipTimer_Tick);
            // 
            // CIOControlBase
            // 
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CIOControlBase_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// 
        /// MOUSE MOVE EVENT
        /// 
        /// </summary>
        /// <param name="sender">The object sender</param>
        /// <param name="e">The mouse event args</param>
        private void CIOControlBase_MouseMove(object sender, MouseEventArgs e)
        {
            //Reset the timer
            ToolTipTimer.Stop();
            //Check if there are any Tooltips to show (We don't want to call the timer on something that has no tooltip)
            if (this.m_outputTooltips != null || this.m_inputTooltips != null)
                //Start the timer at the cords
                ToolTipTimer.Start();
            //This is a hack so that when the mouse hovers over the tooltip and another item in here is in the same 
            //position (cords) and it has a tooltip it displays!!
            if (this.toolTip1.Tag != null && this.m_toolTipShowing)
            {
                //check if mouse is above the last cordinates
                if (!this.getMouseCoordinats().Equals((Point)this.toolTip1.Tag))
                {
                    //Hide
                    this.toolTip1.Hide(this);
                    // Tag still holds the old cell, so after the pointer moves away the tick shows
                    // a tooltip only for a different cell.
                    this.m_toolTipShowing = false;
                }
            }
        }

        /// <summary>
        /// Fires after the pointer rests for the timer interval and stops the timer, so each rest
        /// gives one check. Tag is updated to the new cell even when no tooltip is shown.
        /// </summary>
        private void ToolTipTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                //Stop the Timer
                this.ToolTipTimer.Stop();
                //Get mouse position
                Point coordinates = this.getMouseCoordinats();
                //Check to see if param is null or not equal to cordinates
                if ((this.toolTip1.Tag == null || !((Point)this.toolTip1.Tag).Equals(coordinates)))
                {
                    //check if coordinates are within the row range
                    if (coordinates.Y >= 0 && coordinates.Y < this.m_IOAssigns.Count)
                    {
                        //Cast to param
                        this.toolTip1.Tag = coordinates;
                        //get the IO assign
                        CIOAssign IOAssign = (CIOAssign)m_IOAssigns[coordinates.Y];
                        // An empty result means no tooltip for this cell, for example when its bit
                        // is clear.
                        string tooltip = "";
                        //check if x coordinates  are higher then outputCount and input tooltips exist
                        if (coordinates.X >= this.m_OutputCount && this.m_inputTooltips != null)
                        {

                            // Input column relative to the first input, clamped like the click
                            // handler.
                            int inputCoord = coordinates.X - m_OutputCount;
                            Console.WriteLine("Coordinates: X= " + inputCoord.ToString());

                            if (inputCoord < 0) inputCoord = 0;
                            if (inputCoord >= m_InputCount) inputCoord = m_InputCount - 1;
                            //check if ioAssign.inputs are null
                            if ((IOAssign.InputsSetpoint != null) && ((IOAssign.InputsSetpoint.Value32 & CIOAssign.InputsBitMask[GetInputNumber(inputCoord)]) != 0))
                            {
                                //check the tooltip index is in range
                                if (GetInputNumber(inputCoord) <= this.m_inputTooltips.Length - 1)
                                    tooltip = this.m_inputTooltips[GetInputNumber(inputCoord)];
                            }
                        }
                        else
                        {
                            //check tooltip is not null and outputsetpoint in IOAssign isn't null
                            if (this.m_outputTooltips != null && IOAssign.OutputsSetpoint != null && (IOAssign.OutputsSetpoint.Value32 >> coordinates.X & 1) != 0)
                            {
                                //check coords.X is less then length
                                if (coordinates.X <= this.m_outputTooltips.Length - 1)
                                    tooltip = this.m_outputTooltips[coordinates.X];
                            }
                        }
                        //make sure tooltip isn't empty
                        if (!string.IsNullOrEmpty(tooltip))
                        {
                            //get mouse position
                            Point pos = this.getMousePosition();
                            //Show tooltip
                            this.toolTip1.Show(tooltip, this, pos.X, pos.Y + 20, 4000);
                        }
                    }
                }
            }
            catch
            {
                // Any failure during the tick is written to the console and otherwise ignored.
                Console.WriteLine("Object disposed");

            }
        }

        /// <param name="sender">The object sendder</param>
        /// <param name="e">The popup event args</param>
        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
            // Tells MouseMove a tooltip is up, so moving off its cell hides it.
            this.m_toolTipShowing = true;
        }
        #endregion
    }
}

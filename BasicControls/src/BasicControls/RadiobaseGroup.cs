/*
 * Lays out a caller-supplied array of radio buttons in a grid inside a group box and ties the
 * checked button to a bit field of a bound setpoint value. Assigning Radios adds the buttons and
 * hooks their CheckedChanged. BindingSetpoint sets the field's offset and width, builds the mask
 * and checks the button whose TabIndex equals the field. Checking a button writes its TabIndex
 * back into that field and raises ControlChanged and On_Radio_Changed. Resize, Load and the Radios
 * setter all rerun the grid layout.
 */
using System;
using Utility;

namespace BasicControls
{
    public partial class RadiobaseGroup : System.Windows.Forms.UserControl
    {
        protected int m_DisableMask = 0;
        private int m_offset = 0;

        protected Utility.CValueBinding m_Binding;
        /// <summary>
        /// Set last in the constructor, so Resize events raised while InitializeComponent sizes the
        /// control skip layout until construction is done.
        /// </summary>
        protected bool m_bCreated = false;
        protected System.Windows.Forms.RadioButton[] m_Radios;

        // Default to False
        protected System.Boolean m_bControlUseOwnColor = false;
        /// <summary>
        /// Read only when Radios is assigned, so it must be set before that for the buttons to keep
        /// their own ForeColor instead of Navy.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public System.Boolean ControlUseOwnColor
        {
            get { return m_bControlUseOwnColor; }
            set { m_bControlUseOwnColor = value; }
        }

        protected int m_CountPerRow = 2;
        protected int m_Height = 16;

        // Margins are used to adjust the radio buttons within the group
        protected int m_LeftMargin = 12;
        protected int m_RightMargin = 4;
        protected int m_TopMargin = 10;
        protected bool m_AutoSize = true;

        [System.ComponentModel.DefaultValue(true)]
        public System.Boolean ControlAutoSize
        {
            get { return m_AutoSize; }
            set { m_AutoSize = value; }
        }

        [System.ComponentModel.DefaultValue(12)]
        public int LeftMargin
        {
            get { return m_LeftMargin; }
            set { m_LeftMargin = value; }
        }
        [System.ComponentModel.DefaultValue(4)]
        public int RightMargin
        {
            get { return m_RightMargin; }
            set { m_RightMargin = value; }
        }
        [System.ComponentModel.DefaultValue(10)]
        public int TopMargin
        {
            get { return m_TopMargin; }
            set { m_TopMargin = value; }
        }
        [System.ComponentModel.DefaultValue(16)]
        public int RadioHeight
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public string Caption
        {
            get { return m_Group.Text; }
            set { m_Group.Text = value; }
        }

        public int RadiosCount
        {
            get
            {
                if (m_Radios != null) return m_Radios.Length;
                return 0;
            }
        }

        public event Utility.Event_ControlChanged ControlChanged;

        // Constructor
        public RadiobaseGroup()
        {
            this.InitializeComponent();
            this.m_Binding = new Utility.CValueBinding();
            this.m_bCreated = true;
        }
        private void Radiosbase_Resize(object sender, System.EventArgs e)
        {
            if ((!this.m_bCreated) || (!this.m_AutoSize)) return;
            this.SuspendLayout();
            this.m_Group.SuspendLayout();

            System.Drawing.Point radioLocation = new System.Drawing.Point();
            this.m_Group.Size = new System.Drawing.Size(this.Size.Width, this.Height - 1);
            // Columns are spaced evenly across the width between the margins, and rows are
            // RadioHeight apart. Example: width 115, margins 12 and 4, and two per row give
            // xSpacing 49, so button 3 goes to (61, 26).
            Int32 xSpacing = (this.Size.Width - this.LeftMargin - this.RightMargin) / this.m_CountPerRow;
            if (xSpacing > 0)
            {
                for (int i = 0; i < this.RadiosCount; i++)
                {
                    radioLocation.X = this.LeftMargin + (i % this.m_CountPerRow) * xSpacing;
                    radioLocation.Y = this.TopMargin + (i / this.m_CountPerRow) * this.RadioHeight;
                    this.m_Radios[i].Location = radioLocation;
                }
            }
            this.m_Group.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public int CountPerRow
        {
            get { return this.m_CountPerRow; }
            set { this.m_CountPerRow = value; }               // allow to be set from inherited classes
        }

        public System.Windows.Forms.RadioButton[] Radios
        {
            get { return this.m_Radios; }
            set
            {
                // A null array is ignored and the current buttons stay. Otherwise the group's
                // children are replaced by the new buttons, which are then laid out at once.
                if (value != null)
                {
                    this.SuspendLayout();
                    this.m_Group.SuspendLayout();
                    this.m_Radios = value;
                    this.m_Group.Controls.Clear();
                    for (int i = 0; i < this.m_Radios.Length; i++)
                    {
                        this.m_Group.Controls.Add(this.m_Radios[i]);
                        this.m_Radios[i].AutoSize = true;
                        if (!this.m_bControlUseOwnColor)
                        {
                            this.m_Radios[i].ForeColor = System.Drawing.Color.Navy;
                        }
                        this.m_Radios[i].UseVisualStyleBackColor = false;
                        this.m_Radios[i].CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
                    }
                    this.m_Group.ResumeLayout(false);
                    this.ResumeLayout(false);
                    this.Radiosbase_Resize(null, null);
                }
            }
        }

        /// <summary>
        /// -1 means no bit count was given. setMask then leaves m_mask as it is, and its starting
        /// value of -1 selects all bits.
        /// </summary>
        protected int m_bitSize = -1;
        int m_mask = -1;
        protected bool m_isCombinedReg = true;

        public Setpoint.CSetpoint BindingSetpoint(Setpoint.CSetpoint s, int bitsNum = -1, int offset = 0)
        {

            m_offset = offset;
            m_bitSize = bitsNum;
            bool bFoundMatch = false;
            setMask();

            this.m_Binding.BindingSetpoint(s);
            for (int i = 0; i < this.RadiosCount; i++)
            {
                // The field value is the masked bits shifted down by m_offset, compared with each
                // button's TabIndex. Changing Checked on a hooked button raises
                // Radio_CheckedChanged, which writes the checked button's index back into
                // m_Binding.Value and raises ControlChanged.
                if (m_Radios[i].TabIndex == ((m_Binding.Value & m_mask) >> m_offset))
                {
                    m_Radios[i].Checked = bFoundMatch = true;

                }
                else
                {
                    m_Radios[i].Checked = false;
                }
            }
            // If no TabIndex matched, the first button is checked, and through
            // Radio_CheckedChanged its TabIndex is written into the field.
            if ((RadiosCount > 0) && (!bFoundMatch))
            {
                m_Radios[0].Checked = true;
            }
            return s;
        }

        /// <summary>
        /// Builds m_bitSize low one-bits and shifts them up by m_offset. Example: size 3 and offset
        /// 4 give 0b111, then 0x70.
        /// </summary>
        private void setMask()
        {
            if (this.m_bitSize != -1)
            {
                this.m_mask = 0;
                for (int i = 0; i < m_bitSize; i++)
                {
                    this.m_mask <<= 1;
                    this.m_mask |= 1;
                }
                this.m_mask <<= m_offset;
            }
        }

        /// <summary>
        /// Returns the whole bound value, not just the field this group controls.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int Value { get { return (this.m_Binding.Value); } }

        private void Radio_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton r = (System.Windows.Forms.RadioButton)sender;
            // CheckedChanged also fires for the button being cleared, and only the newly checked
            // one acts. The field is replaced and the other bits are kept: value 0x15, mask 0x70,
            // offset 4 and TabIndex 2 give 0x05 | 0x20 = 0x25.
            if (r.Checked)
            {
                this.m_Binding.Value = (this.m_Binding.Value & ~this.m_mask) | (r.TabIndex << this.m_offset);

                if (this.ControlChanged != null) this.ControlChanged(r);
                this.On_Radio_Changed(r);
            }
        }

        // Force a layout
        private void RadiobaseGroup_Load(object sender, System.EventArgs e)
        {
            this.Radiosbase_Resize(null, null);
        }
        
        /// <summary>
        /// Hook for derived classes, called after ControlChanged each time a button becomes
        /// checked.
        /// </summary>
        protected virtual void On_Radio_Changed(System.Windows.Forms.RadioButton radio)
        { }
    }
}

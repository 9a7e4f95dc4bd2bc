/*
 * Edits an integer held in a CValueBinding while showing and accepting it as a decimal, where the
 * typed number times Scaled is the stored value, with the range shown in labels beside the box.
 * Keystrokes are screened in m_Edit_KeyPress, and m_Edit_TextChanged then parses the text into the
 * binding. Property setters and setpoint binding write formatted text back with m_bSkipEvent set,
 * so that the write is not parsed again. Binding a CSetpoint pulls in its range and unit, and
 * range changes later arrive through updateRange. Validating keeps focus while the value is out of
 * range, and Resize lays the child controls out from the right edge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using System.Threading;
using Setpoint;


namespace BasicControls
{
    /// <summary>
    /// An edit box with maximum and minimum value
    /// The developer does not need to worry about conversion between integer and float.	
    /// </summary>
    public partial class EditBox_Range : System.Windows.Forms.UserControl, ISpEventSubscriber
    {
        /// <summary>
        /// Shared by every instance; when false, EditControl_Validating neither shows the error nor
        /// cancels focus change for an invalid value.
        /// </summary>
        public static bool InvalidValueWarning = true;
        protected CValueBinding m_Binding;
        protected string m_Unit;
        protected int m_MinimumUnitWidth;
        protected int m_OriginalValue;
        protected bool m_bSkipEvent;
        protected EditBox_Range m_Next;
        protected bool m_bCreated;
        /// <summary>
        /// Taken from the current thread's culture when the control is built; both text handlers
        /// search for this character to find the fractional part.
        /// </summary>
        private char m_decChar = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);


        public event Event_ControlChanged ControlChanged;
        public EditBox_Range()
        {
            InitializeComponent();
            
            m_Binding = new CValueBinding();
            m_Unit = "";
            m_MinimumUnitWidth = 68;
            m_bSkipEvent = false;
            // EditControl_Resize does nothing until this flag is set, so layout runs only once
            // construction has finished.
            m_bCreated = true;
        }

        /// <summary>
        /// Components added here join the designer container and are disposed with it in Dispose;
        /// the container is created first if none exists.
        /// </summary>
        public void addComponent(System.ComponentModel.IComponent unsubscriber)
        {
            if (components == null)
                components = new System.ComponentModel.Container();

            components.Add(unsubscriber);
        }

        #region public methods

        #region Exposed UI Properties

        [DefaultValue(8)]
        public Int32 MaxTextLength { get { return m_Edit.MaxLength; } set { m_Edit.MaxLength = value; } }

        [DefaultValue(34)]
        public int MintTextWidth
        {
            get
            {
                return m_textMin.Size.Width;
            }
            set
            {
                System.Drawing.Size size = m_textMin.Size;
                size.Width = value;
                m_textMin.Size = size;
            }
        }


        [DefaultValue(0)]
        public Int32 Value
        {
            get
            {
                return m_Binding.Value;
            }
            set
            {
                // SetValue stores the value again and refreshes the text and colour, so this first
                // store is repeated.
                m_Binding.Value = value;
                SetValue(value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public double RealValue
        {
            get
            {
                return m_Binding.getRealValue();
            }
        }

        public bool IsChanged
        {
            get
            {
                return m_Binding.IsChanged;
            }
        }

        public int DeviceValue
        {
            get { return m_Binding.DeviceValue; }
        }
        public System.Drawing.Color GetTextColor
        {
            get { return m_Edit.ForeColor; }
        }

        /// <summary>
        /// Clamps without changing the stored value; for example, with Min 0, Max 500 and Value 620
        /// it returns 500 while Value stays 620.
        /// </summary>
        public int GetValidatedValue()
        {
            if (m_Binding.Value > m_Binding.Max)
                return m_Binding.Max;
            else if (m_Binding.Value < m_Binding.Min)
                return m_Binding.Min;
            return m_Binding.Value;
        }

        private void SetValue(int value)
        {
            m_Binding.Value = value;

            m_bSkipEvent = true;

            m_bSkipEvent = true;
            // The TextBox raises TextChanged only when the text actually differs; the flag makes
            // that handler clear itself and return instead of reparsing the formatted text.
            m_Edit.Text = m_Binding.GetFormattedValue(this.Value);
            m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
            if (ControlChanged != null)
                ControlChanged(this);
            // Resets the flag in case no TextChanged fired because the text was unchanged.
            m_bSkipEvent = false;
        }

        private void SetScroll()
        {
            // With no setpoint bound, the labels show fixed placeholder limits, whatever Min and
            // Max hold.
            if (m_Binding.Setpoint == null)
            {
                this.m_textMin.Text = "0";
                this.m_textMax.Text = "1000";
                return;
            }

            this.m_textMin.Text = m_Binding.GetFormattedValue(m_Binding.Min);
            this.m_textMax.Text = m_Binding.GetFormattedValue(m_Binding.Max) + ( this.m_Unit.Length == 0 ? "" : " (" + this.m_Unit + ")");
        }

        public bool IsValid
        {
            get
            {
                return m_Binding.IsValid;
            }
        }
        /// <summary>
        /// Writes all four values straight into the binding, bypassing the Min/Max setters'
        /// cross-adjustment, then refreshes the labels and reformats the current value under the
        /// new scale.
        /// </summary>
        public void SetSettings(Int32 min, Int32 max, Int32 scaled, Int32 increment)
        {
            m_Binding.Min = min;
            m_Binding.Max = max;
            m_Binding.Scale = scaled;
            m_Binding.Increment = increment;

            SetScroll();
            SetValue(this.Value);
        }
        [DefaultValue(0)]
        public Int32 Min
        {
            get
            {
                return m_Binding.Min;
            }
            set
            {
                m_Binding.Min = value;
                this.m_textMin.Text = m_Binding.GetFormattedValue(m_Binding.Min);
                m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
                // Keeps Min not above Max; for example, setting Min to 200 while Max is 100 raises
                // Max to 200, and that nested Max setter stops because Min is no longer greater.
                if (this.Max < value)
                    this.Max = value;
            }
        }
        [DefaultValue(65535)]
        public Int32 Max
        {
            get
            {
                return m_Binding.Max;
            }
            set
            {
                m_Binding.Max = value;
                
                this.m_textMax.Text = m_Binding.GetFormattedValue(m_Binding.Max) + (this.m_Unit.Length == 0 ? "" : " (" + this.m_Unit + ")");
                m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
                if (this.Min > value)
                    this.Min = value;
            }
        }
        [DefaultValue(1)]
        public Int32 Scaled
        {
            get
            {
                return m_Binding.Scale;
            }
            set
            {
                m_Binding.Scale = value;

                SetScroll();
                SetValue(this.Value);
            }
        }
        [DefaultValue(1)]
        public Int32 Increment
        {
            get
            {
                return m_Binding.Increment;
            }
            set
            {
                m_Binding.Increment = value;
                SetScroll();
                // Integer division rounds the value toward zero onto a multiple of the increment:
                // 47 with increment 5 gives 45, and -47 gives -45. An increment of 0 throws
                // DivideByZeroException.
                SetValue(m_Binding.Value / value * value);
            }
        }
        public String Caption
        {
            get
            {
                return this.m_Caption.Text;
            }
            set
            {
                this.m_Caption.Text = value;
            }
        }
        [DefaultValue("")]
        public String Unit
        {
            get
            {
                return m_Unit;
            }
            set
            {
                this.m_Unit = value;
                
                this.m_textMax.Text = m_Binding.GetFormattedValue(m_Binding.Max) + (this.m_Unit.Length == 0 ? "" : " (" + this.m_Unit + ")");
            }
        }
        [DefaultValue(64)]
        public Int32 MinimumUnitWidth
        {
            get
            {
                return m_MinimumUnitWidth;
            }
            set
            {
                m_MinimumUnitWidth = value;
            }
        }
        /// <summary>
        /// Maps to the inner edit box, so assigning Text passes through m_Edit_TextChanged and
        /// updates the bound value.
        /// </summary>
        public override string Text
        {
            set
            {
                m_Edit.Text = value;
            }
            get
            {
                return m_Edit.Text;
            }
        }
        /// <summary>
        /// A null setpoint is ignored. Otherwise the range and unit come from the setpoint, the
        /// text is refreshed with the skip flag set, and updateRange is subscribed for later range
        /// changes.
        /// </summary>
        public void BindingSetpoint(CSetpoint setpoint)
        {
            if (setpoint != null)
            {
                m_Binding.BindingSetpoint(setpoint);
                this.m_Unit = setpoint.Unit;
                this.SetScroll();
                this.m_bSkipEvent = true;
                this.m_OriginalValue = this.Value;

                this.m_bSkipEvent = true;
                this.m_Edit.Text = m_Binding.GetFormattedValue(this.Value);
                this.m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
                if (ControlChanged != null)
                    ControlChanged(this);

                setpoint.OnEvents.subscribeOnSetpointRangeChanged(this, new Setpoint_RangeChangedEvent(updateRange));

                m_bSkipEvent = false;
            }
        }

        /// <summary>
        /// Called when the bound setpoint's range changes; reloads the range into the binding, then
        /// refreshes the unit, labels and displayed value.
        /// </summary>
        private void updateRange(CSetpoint sender)
        {
            m_Binding.setRange();
            this.m_Unit = sender.Unit;
            this.SetScroll();
            this.SetValue(this.Value);
        }
        /// <summary>
        /// Same refresh as the single-argument overload, but it passes the scale factor to the
        /// binding, has no null check, and does not subscribe to range changes.
        /// </summary>
        public void BindingSetpoint(CSetpoint setpoint, int scaleFactorFix)
        {
            m_Binding.BindingSetpoint(setpoint, scaleFactorFix);
            this.m_Unit = setpoint.Unit;
            this.SetScroll();
            this.m_bSkipEvent = true;
            this.m_OriginalValue = this.Value;

            this.m_bSkipEvent = true;
            this.m_Edit.Text = m_Binding.GetFormattedValue(this.Value);
            this.m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
            if (ControlChanged != null)
                ControlChanged(this);

            m_bSkipEvent = false;
        }
        public Setpoint.CSetpoint GetAssociatedSetpoint()
        {
            return m_Binding.Setpoint;
        }
        public string FormatString
        {
            get
            {
                return m_Binding.FormatString;
            }
        }
        public void ReArrange()
        {
            this.EditControl_Resize(null, null);
        }
        #endregion

        #endregion

        /// <summary>
        /// Places the controls right to left from the control's width. Example: width 355, max
        /// label 52 (raised to the 68 minimum) puts it at 287; dash 13 gives 274; min label 46
        /// gives 228; edit box 79 plus 2 gives 147; caption 35 plus 4 gives 108.
        /// </summary>
        private void EditControl_Resize(object sender, EventArgs e)
        {
            if (!m_bCreated)
                return;

            this.SuspendLayout();
            Int32 iTemp = this.Size.Width;
            System.Drawing.Point point = m_textMax.Location;


            iTemp -= (m_textMax.Width > m_MinimumUnitWidth) ? m_textMax.Width : m_MinimumUnitWidth;
            point.X = iTemp;
            m_textMax.Location = point;

            iTemp -= label1.Width;
            point = label1.Location;
            point.X = iTemp;
            label1.Location = point;

            iTemp -= m_textMin.Width;
            point = m_textMin.Location;
            point.X = iTemp;
            m_textMin.Location = point;


            iTemp -= m_Edit.Size.Width + 2;
            point = m_Edit.Location;
            // Without a caption, the edit box is pinned to x = 1; otherwise its position is kept
            // at least 1 so it never goes off the left edge.
            if (m_Caption.Text == "")
                iTemp = 1;
            else
                iTemp = (iTemp > 1) ? iTemp : 1;
            point.X = iTemp;
            m_Edit.Location = point;

            if (m_Caption.Text != "")
            {
                iTemp -= m_Caption.Size.Width + 4;
                point = m_Caption.Location;
                point.X = iTemp;
                m_Caption.Location = point;
            }

            point = m_Edit.Location;
            point.X = point.X + m_Edit.Width;
            this.ResumeLayout(false);
        }

        protected void m_Edit_TextChanged(object sender, EventArgs e)
        {
            if (m_bSkipEvent)
            {
                m_bSkipEvent = false;
                return;
            }
            try
            {
                if (m_Edit.Text.Length == 0)
                {
                    m_bSkipEvent = false;
                    return;
                }
                String sText = m_Edit.Text;
                int index = sText.IndexOf(m_decChar);
                int tmp;
                // tmp is how many characters to keep from the separator onward: the separator and
                // one digit when Scaled is 10, the separator and two digits for any other Scaled
                // above 1.
                if (this.Scaled > 1)
                    tmp = this.Scaled == 10 ?   2 : 3;
                else
                    tmp = 1;

                if (index >= 0)
                {
                    Int32 scaleNum = (int)Math.Log10(this.Scaled);
                    // Example: Scaled 100 and text "1.234" gives a separator at index 1 and three
                    // fraction digits, more than log10(100) = 2, so the text becomes "1.23". With
                    // Scaled 1, "12.5" becomes "12". Writing Text here re-enters this handler,
                    // which parses the shortened text before this call continues.
                    if ((sText.Length - index - 1) > scaleNum)
                    {
                        if (this.Scaled > 1)
                            m_Edit.Text = (m_Edit.Text).Remove(index + tmp, m_Edit.Text.Length - (index + tmp));

                        else 
                            m_Edit.Text = (m_Edit.Text).Remove(index, m_Edit.Text.Length - index);

                    }
                }
                // The multiplication is in decimal and the cast truncates toward zero, so "1.23"
                // with Scaled 100 stores 123. Text that does not parse, such as a lone "-", throws
                // and the catch turns the text red.
                decimal value = Convert.ToDecimal(m_Edit.Text) * this.Scaled;
				
                m_Binding.Value = (Int32)value;
                m_bSkipEvent = true;
                // Min and Max are raw stored values, so they are compared with the scaled value,
                // not with the displayed text.
                m_Edit.ForeColor = (value < Min || value > Max) ? System.Drawing.Color.Red : System.Drawing.Color.Blue;
                if (ControlChanged != null)
                    ControlChanged(this);
                m_bSkipEvent = false;
            }
            catch
            {
                m_Edit.ForeColor = System.Drawing.Color.Red;
            }
        }
        protected void m_Edit_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Raises this control's own KeyPress first so that subscribers can mark the key
                // handled before the checks below.
                OnKeyPress(e);
                if (!this.Enabled)
                {
                    e.Handled = true;
                    System.Windows.Forms.MessageBox.Show("Property is Read Only");
                    return;
                }
                if (e.Handled)
                    return;
                // Only digits, control keys, the decimal separator and '-' get through; the
                // separator is refused when Scaled is 1 because whole numbers have no fraction.
                if ((char.IsDigit(e.KeyChar) == false) && (!char.IsControl(e.KeyChar)) && (e.KeyChar != m_decChar) && (e.KeyChar != '-'))
                    e.Handled = true;
                else if (e.KeyChar == m_decChar && Scaled == 1)
                    e.Handled = true;
                else if (e.KeyChar == '-')
                {
                    // A minus sign is accepted only when Min is negative and the box is empty or
                    // fully selected, so it can only be the first character.
                    if (this.Min >= 0)
                        e.Handled = true;
                    else if (m_Edit.Text.Length != 0 && m_Edit.SelectionLength != m_Edit.Text.Length)
                        e.Handled = true;
                }
                else if (!char.IsControl(e.KeyChar))
                {
                    // The first character typed into an empty box is accepted without a range
                    // check.
                    if (m_Edit.Text.Length == 0)
                        return;
                    // Builds the text as it would look after this key, replacing any selection, so
                    // the checks below judge the result rather than the current text.
                    String str;
                    if (m_Edit.SelectionLength > 0)
                    {
                        str = (m_Edit.Text).Remove(m_Edit.SelectionStart, m_Edit.SelectionLength);
                        str = str.Insert(m_Edit.SelectionStart, e.KeyChar.ToString());
                    }
                    else
                        str = (m_Edit.Text).Insert(m_Edit.SelectionStart, e.KeyChar.ToString());


                    if (this.Scaled > 1)
                    {
                        int index = str.IndexOf(m_decChar);
                        // A separator that would become the first character replaces the whole
                        // text with a zero and the separator, puts the caret after them, and drops
                        // the key.
                        if (e.KeyChar == m_decChar && index == 0)
                        {
                            m_Edit.Text = "0" + m_decChar;
                            m_Edit.Select(2, 0);
                            e.Handled = true;
                            return;
                        }
                        if (index >= 0)
                        {
                            Int32 scaleNum = (int)Math.Log10(this.Scaled);
                            if ((str.Length - index - 1) > scaleNum)
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                    decimal iTemp = Convert.ToDecimal(str) * this.Scaled;
                    // Only a positive Max and a negative Min are enforced while typing, so a value
                    // below a positive Min, such as "1" on the way to "15", can still be entered;
                    // Validating checks it later.
                    if ((this.Max > 0 && iTemp > this.Max) || ((iTemp < this.Min) && this.Min < 0))
                        e.Handled = true;
                }
            }
            catch
            {
                // Any parse failure on the prospective text, for example a lone separator after a
                // minus, rejects the key.
                e.Handled = true;
            }

        }

        /// <summary>
        /// Clamps through the Value setter, so the text and colour are refreshed too.
        /// </summary>
        public void ValidateValue()
        {
            if (this.Value < this.Min)
                this.Value = this.Min;
            else if (this.Value > this.Max)
                this.Value = this.Max;
        }

        [DefaultValue(null)]
        public EditBox_Range Next
        {
            get
            {
                return m_Next;
            }
            set
            {
                m_Next = value;
            }
        }

        private void EditControl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Pending messages are processed before the value is checked.
            Application.DoEvents();

            if (this.Visible)
            {
                // Reformats the stored value back into the box, so typed text such as "1.2" is
                // shown in the binding's format before validity is checked.
                SetValue(m_Binding.Value);
                if (!m_Binding.IsValid)
                {
                    if (InvalidValueWarning)
                    {
                        // Limits are shown in display units; for example, Min 0, Max 5000 and
                        // Scaled 100 read "Min= 0 ; Max= 50". Cancelling keeps focus in the
                        // control until the value is corrected.
                        errorProvider1.SetError(m_Edit, "  Error: Invalid input. {Min= " + System.Convert.ToString((float)Min / (float)Scaled) + " ; Max= " + System.Convert.ToString((float)Max / (float)Scaled) + "}");

                        e.Cancel = true;
                    }
                }
                else 
                    errorProvider1.Clear();
            }

        }

        private void EditControl_Leave(object sender, EventArgs e)
        {
            // Clears any error icon once focus has left the control.
            errorProvider1.Clear();
        }
    }
}

/*
 * A numeric entry row lets the user edit one integer value through a text box or a horizontal
 * scroll bar, with labels showing the minimum and the maximum plus its unit. The value, its range,
 * scale and increment are held by a CValueBinding, which can be bound to a CSetpoint. The
 * displayed text is the stored integer divided by Scaled. Any change from code, typing or
 * scrolling is written to the binding, then mirrored into the other input and raised through
 * ControlChanged. The shared flag m_bSkipEvent makes the TextChanged and ValueChanged handlers
 * ignore updates that this class makes itself.
 */
using System;
using System.Windows.Forms;
using Setpoint;
using Utility;
using System.Drawing;
using System.ComponentModel;
using System.Threading;

namespace BasicControls
{
    /// <summary>
    /// Text and scroll input are kept in step through the binding, and text turns red when the
    /// binding reports the value as invalid. Resize lays out the child controls from right to left.
    /// </summary>
    public class EditControl : UserControl, ISpEventSubscriber
    {
        /// <summary>
        /// Static, so turning it off stops the validation error and focus lock for every instance
        /// at once.
        /// </summary>
        public static bool InvalidValueWarning = true;
        
        /// <summary>
        /// Holds the value, range, scale, increment and format; every property below reads or
        /// writes through it.
        /// </summary>
        protected CValueBinding m_Binding;	
        
        protected string m_Unit;
        /// <summary>
        /// Recorded when a setpoint is bound.
        /// </summary>
        protected int m_OriginalValue;
        /// <summary>
        /// Set true just before this class assigns m_Scroll.Value or m_Edit.Text; the next change
        /// handler to run sees it, clears it and returns, so programmatic updates are not parsed
        /// back in as user input.
        /// </summary>
        protected bool m_bSkipEvent;
        /// <summary>
        /// Lower bound for the width reserved for the max label in EditControl_Resize, so the
        /// scroll bar does not shift when the label text is short.
        /// </summary>
        protected int m_MinimumUnitWidth;

        /// <summary>
        /// Read once from the culture of the thread that first touches the class, and shared by all
        /// instances for key filtering and decimal trimming.
        /// </summary>
        private static char m_decChar = 
                    Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        protected EditControl m_Next;
        /// <summary>
        /// Set only at the end of the constructor, so any resize during InitializeComponent skips
        /// the layout code.
        /// </summary>
        protected bool     m_bCreated;  
        
        private Label m_Caption;
        private TextBox m_Edit;
        private HScrollBar m_Scroll;
        private Label m_textMin;
        private Label m_textMax;
        private Label labelReadOnlyUnit;
        private System.ComponentModel.IContainer components;
        private ErrorProvider errorProvider1;

        public EditControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_Binding       = new CValueBinding();
            m_Unit          = "";
            m_MinimumUnitWidth = 64;
            m_bSkipEvent    = false;
            m_bCreated      = true;
        }

        /// <summary>
        /// Components added here are disposed together with the control in Dispose.
        /// </summary>
        public void addComponent(System.ComponentModel.IComponent unsubscriber)
        {
            if (components == null)
                components = new System.ComponentModel.Container();

            components.Add(unsubscriber);
        }



        [DefaultValue(8)]
        public int MaxTextLength
        {
            get
            {
                return m_Edit.MaxLength;
            }
                
            set
            {
                m_Edit.MaxLength = value;    
            }

        }


        [DefaultValue(34)]
        public int MintTextWidth
        {
            get
            {
                return (m_textMin.Size.Width);
            }
                
            // The min label and labelReadOnlyUnit are given the same width because they occupy the
            // same slot in the layout.
            set
            {
                Size s = m_textMin.Size;
                s.Width = value;
                m_textMin.Size = s;
                labelReadOnlyUnit.Size = s;
            }

        }

        [DefaultValue(80)]
        public int ScrollbarWidth
        {
            get
            {
                return (m_Scroll.Size.Width);
            }
                
            // Also moves the scroll bar so that it starts at the right edge of the min label.
            set
            {
                Size s = m_Scroll.Size;
                s.Width = value;
                m_Scroll.Size = s;
                m_Scroll.Location = new Point(m_textMin.Location.X + m_textMin.Size.Width, m_Scroll.Location.Y);
            }

        }

        [DefaultValue(192)]
        public int ScrollbarLocX
        {
            get
            {
                return (m_Scroll.Location.X);
            }
                
            set
            {
                m_Scroll.Location = new Point(value, m_textMin.Location.Y);
            }

        }

        


        [DefaultValue(0)]
        public int Value
        {
            get
            {
                return m_Binding.Value;
            }

            // Writes the binding first, then SetValue refreshes the scroll bar, text and colour
            // and raises ControlChanged.
            set
            {
                m_Binding.Value = value;
                SetValue(value);
            }
        }



        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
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
            get
            {
                return m_Binding.DeviceValue;
            }
        }                   

        public System.Drawing.Color GetTextColor
        {
            get
            {
                return (m_Edit.ForeColor);
            }
        }

        /// <summary>
        /// Clamps to Min..Max without changing the stored value, e.g. Value 120 with Max 100
        /// returns 100.
        /// </summary>
        public Int32 GetValidatedValue()
        {
            if (m_Binding.Value > m_Binding.Max) return m_Binding.Max;
            if (m_Binding.Value < m_Binding.Min) return m_Binding.Min;
            return m_Binding.Value;
        }

        /// <summary>
        /// The skip flag is set twice because the scroll assignment raises ValueChanged, which
        /// clears the flag, only if the position actually changes; the second set covers the text
        /// update. If a handler leaves the flag set, the last line still clears it.
        /// </summary>
        private void SetValue(int value)
        {
            m_Binding.Value = value;

            m_bSkipEvent = true;
            // The scroll position is clamped to the bar's own bounds, while the binding keeps the
            // unclamped value.
            m_Scroll.Value  = Value < m_Scroll.Minimum ? m_Scroll.Minimum : Value > m_Scroll.Maximum ? m_Scroll.Maximum : Value;
            
            m_bSkipEvent = true;
            m_Edit.Text     = m_Binding.GetFormattedValue(Value);

            m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;


            if(ControlChanged != null) ControlChanged(this);

            m_bSkipEvent    = false;
        }

        /// <summary>
        /// With no setpoint bound, the labels show fixed placeholder text and the bar gets a range
        /// of 0..10.
        /// </summary>
        private void SetScroll()
        {
            if (m_Binding.Setpoint == null)
            {
                m_textMin.Text      = "0";
                m_textMax.Text      = "1000";
                m_Scroll.Maximum    = 10; 
                m_Scroll.Minimum    = 0;
                m_Scroll.SmallChange= 1; 
                m_Scroll.LargeChange= 10; 
            }
            else
            {   
                m_textMin.Text      = m_Binding.GetFormattedValue(m_Binding.Min);    
                m_textMax.Text      = m_Binding.GetFormattedValue(m_Binding.Max)+(m_Unit.Length == 0 ? "" : " (" + m_Unit + ")");

                // A WinForms scroll bar can only be dragged to Maximum - LargeChange + 1, so the
                // padding keeps the top within reach: with Increment 1 and Max 100, Maximum is
                // 109, LargeChange is 10, and the reachable top is 100.
                m_Scroll.Maximum    = Max + (Increment <= 1 ? 9 : 10) * Increment; 
                m_Scroll.Minimum    = Min;
                m_Scroll.SmallChange= Increment; 
                m_Scroll.LargeChange= Increment * 10; 
            }
        }

        public bool IsValid
        {
            get
            {
                return m_Binding.IsValid;
            }
        }

        /// <summary>
        /// Applies the whole range before SetScroll and SetValue run, so neither of them sees a
        /// partly updated range.
        /// </summary>
        public void SetSettings(int min, int max, int scaled, int increment)
        {
            m_Binding.Min = min;
            m_Binding.Max = max;
            m_Binding.Scale = scaled;
            m_Binding.Increment = increment;
            SetScroll();
            SetValue(Value);
        }


        [DefaultValue(0)]        
        public int Min
        {
            get
            {
                return m_Binding.Min;
            }

            // Raising Min above Max also raises Max to the same value through its setter, which
            // also updates the max label and the scroll maximum.
            set
            {
                m_Binding.Min   = value;
                m_textMin.Text  = m_Binding.GetFormattedValue(m_Binding.Min);
                m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
                if (Max < value) Max = value;
                m_Scroll.Minimum= Min;
            }
        }
        [DefaultValue(65535)]
        public int Max
        {
            get
            {
                return m_Binding.Max;
            }

            // Lowering Max below Min pulls Min down with it; the scroll maximum gets the same
            // padding as in SetScroll.
            set
            {
                m_Binding.Max   = value;
                m_textMax.Text  = m_Binding.GetFormattedValue(m_Binding.Max) + (m_Unit.Length == 0 ? "" : " (" + m_Unit + ")");
                m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
                if (Min > value) Min = value;
                m_Scroll.Maximum= Max + (Increment <= 1 ? 9 : 10) * Increment;
            }
        }


        [DefaultValue(1)]
        public int Scaled
        {
            get
            {
                return m_Binding.Scale;
            }
                
            set
            {
                m_Binding.Scale = value;
                SetScroll();
                SetValue(Value);
            }

        }

        [DefaultValue(1)]
        public int Increment
        {
            get
            {
                return m_Binding.Increment;
            }

            // The current value is rounded toward zero to a multiple of the new increment, e.g. 47
            // with increment 5 becomes 45.
            set
            {
                m_Binding.Increment = value;
                SetScroll();
                SetValue((m_Binding.Value / value) * value);
            }
        }



        public string Caption
        {
            get
            {
                return m_Caption.Text;
            }

            set
            {
                m_Caption.Text  = value;
            }
        }

        [DefaultValue("")]
        public string Unit
        {
            get
            {
                return (m_Unit);
            }

            // Only the max label is refreshed; call ReArrange if its new width should move the
            // other controls.
            set
            {
                m_Unit          = value;
                m_textMax.Text  = m_Binding.GetFormattedValue(m_Binding.Max) + (m_Unit.Length == 0 ? "" : " (" + m_Unit + ")");
            }
        }

        [DefaultValue(64)]
        public int MinimumUnitWidth
        {
            get
            {
                return (m_MinimumUnitWidth);
            }

            // Takes effect on the next resize or ReArrange.
            set
            {
                m_MinimumUnitWidth = value;
            }
        }

        public override string Text
        {
            get
            {
                return m_Edit.Text;
            }

            // This sets the text box directly, so TextChanged parses the new text into the
            // binding.
            set
            {
                m_Edit.Text = value;
            }
        }

        /// <summary>
        /// A null setpoint is ignored. Besides loading range, unit and value, this overload
        /// subscribes updateRange to the setpoint's range changes.
        /// </summary>
        public void BindingSetpoint(CSetpoint setpoint)
        {
            if (setpoint != null)
            {
                m_Binding.BindingSetpoint(setpoint);

                m_Unit = setpoint.Unit;

                SetScroll();
                m_bSkipEvent = true;
                m_Scroll.Value  = Value < m_Scroll.Minimum ? m_Scroll.Minimum : Value > m_Scroll.Maximum ? m_Scroll.Maximum : Value;
                m_OriginalValue     = Value;
                m_bSkipEvent = true;

                m_Edit.Text         = m_Binding.GetFormattedValue(Value);

                m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
                if(ControlChanged != null) ControlChanged(this);

                setpoint.OnEvents.subscribeOnSetpointRangeChanged(this, new Setpoint_RangeChangedEvent(updateRange));

                m_bSkipEvent        = false;
            }
        }

        /// <summary>
        /// Runs when a bound setpoint's range changes; it reloads the range and unit, then redraws
        /// the scroll bar and value.
        /// </summary>
        private void updateRange(CSetpoint sender)
        {
            m_Binding.setRange();
            m_Unit = sender.Unit;

            SetScroll();
            SetValue(Value);
        }

        /// <summary>
        /// Unlike the other overload, this one clamps the scroll position to Min..Max instead of
        /// the bar's bounds and does not subscribe to range changes.
        /// </summary>
        public void BindingSetpoint(CSetpoint setpoint, int scaleFactorFix)
        {
            m_Binding.BindingSetpoint(setpoint, scaleFactorFix);

            m_Unit              = setpoint.Unit;

            SetScroll();
            m_bSkipEvent = true;
            m_Scroll.Value      = Value < Min ? Min : Value > Max ? Max : Value;
            m_OriginalValue     = Value;
            m_bSkipEvent = true;

            m_Edit.Text         = m_Binding.GetFormattedValue(Value);
            m_Edit.ForeColor = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
            if (ControlChanged != null) ControlChanged(this);

            m_bSkipEvent        = false;
        }

        public CSetpoint GetAssociatedSetpoint()
        {
            return m_Binding.Setpoint;
        } 

        public string    FormatString
        {
            get
            {
                return m_Binding.FormatString;
            }
        }

        public void ReArrange()
        {
            EditControl_Resize(null, null);
        }

        /// <summary>
        /// Places the controls from the right edge leftward. Example at width 368 with default
        /// sizes: the max label is given 64 (its width 40 is below the minimum), so it starts at
        /// x=304; the scroll bar (106 + 2) moves to 196, the min label to 146, the edit box (64 +
        /// 2) to 80 and the caption (28 + 4) to 48.
        /// </summary>
        private void EditControl_Resize(object	sender, System.EventArgs e)
        {
            int x;
 
            if (!m_bCreated) return;

            this.SuspendLayout();
        	x =this.Size.Width;

            Point	loc = m_textMax.Location;
			x-=( m_textMax.Width > m_MinimumUnitWidth ? m_textMax.Width : m_MinimumUnitWidth);
			loc.X	= x;
			m_textMax.Location = loc;

			x-= m_Scroll.Size.Width+2;

			loc = m_Scroll.Location;
			loc.X	= x;
			m_Scroll.Location = loc;

			x-= m_textMin.Width;
			loc = m_textMin.Location;
			loc.X	= x;
			m_textMin.Location = loc;
            labelReadOnlyUnit.Location = loc;

			x-= m_Edit.Size.Width+2;
			loc = m_Edit.Location;
            // Without a caption, the edit box moves to the left edge; otherwise it is kept at x 1
            // or more, while the caption may still go negative.
            if (m_Caption.Text == "")
                x = 1;
            else
			    x = x > 1 ? x : 1;
			loc.X	= x;
			m_Edit.Location = loc;

			if (m_Caption.Text != "")
			{
				x-= (m_Caption.Size.Width + 4);
				loc = m_Caption.Location;
				loc.X = x;
				m_Caption.Location = loc;
			}
            // The read-only unit label is moved just right of the edit box, not into the min
            // label's slot set above.
            Point newPosition = m_Edit.Location;
            newPosition.X = newPosition.X + m_Edit.Width;
            labelReadOnlyUnit.Location = newPosition;
            
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Parses the typed text, scales it into the binding's integer and moves the scroll bar to
        /// match. Empty text returns without touching the binding, and text that fails to parse
        /// only turns red.
        /// </summary>
        protected void m_Edit_TextChanged(object sender, System.EventArgs e)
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
                String  s   = m_Edit.Text;
                int     di  = s.IndexOf(m_decChar);
                int     i;
                // i counts the separator plus the decimals kept: 2 for Scaled 10 and 3 for any
                // other scale above 1.
                if (Scaled > 1)
                {
                    i   = (Scaled == 10 ? 2 : 3);
                }
                else
                {
                    i = 1;
                }
                decimal r;
                if (di >= 0)
                {
                    int decimals = (int) Math.Log10(Scaled);
                    if (s.Length - di - 1 > decimals)
                    {

                        // Example with Scaled 100 and text "1.234": the separator is at 1, there
                        // are 3 decimals where 2 are allowed, so the text is cut from index 4 to
                        // "1.23". Since the skip flag is clear, this assignment re-enters the
                        // handler with the shortened text.
                        if (Scaled > 1)
                            m_Edit.Text = m_Edit.Text.Remove(di + i, m_Edit.Text.Length - (di + i));
                        else
                            m_Edit.Text = m_Edit.Text.Remove(di, m_Edit.Text.Length - di);
                    }
                }
                // Example: "1.23" times 100 stores 123 in the binding.
                r = decimal.Parse(m_Edit.Text) * Scaled;
                m_Binding.Value			= (int) r;
                m_bSkipEvent			= true;
                m_Edit.ForeColor        = r < Min || r > Max ? System.Drawing.Color.Red : System.Drawing.Color.Blue;
                // An out-of-range value is shown at the nearer end of the bar, while the binding
                // keeps the typed value.
                m_Scroll.Value          = m_Binding.IsValid ? m_Binding.Value : m_Binding.Value < Min ? Min : Max;

                if(ControlChanged != null) ControlChanged(this);
                m_bSkipEvent			= false;
            }
            catch
            {
                m_Edit.ForeColor         = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Filters keystrokes before they reach the text box by checking the text that would
        /// result. base.OnKeyPress first raises this control's own KeyPress, so outside handlers
        /// can reject a key before these rules run.
        /// </summary>
        protected void m_Edit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                base.OnKeyPress(e);

                if (!Enabled)
                {
                    e.Handled = true;
                    MessageBox.Show("Property is Read Only");
                    return;
                }
                
                if (e.Handled) return;

                if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != m_decChar && e.KeyChar != '-') e.Handled = true;
                else if (e.KeyChar ==  m_decChar && Scaled == 1) e.Handled = true;
                else if (e.KeyChar == '-')
                {
                    // A minus sign is allowed only when Min is negative and the box is empty or
                    // fully selected, so it can only appear at the front.
                    if (Min >= 0) e.Handled = true;
                    else if(m_Edit.Text.Length != 0 &&  m_Edit.SelectionLength != m_Edit.Text.Length) 
                        e.Handled = true;
                }
                else if (!char.IsControl(e.KeyChar))
                {
                    // The first character typed into an empty box is accepted without the range
                    // check.
                    if (m_Edit.Text.Length == 0) return;

                    String s;
                    if (m_Edit.SelectionLength > 0)
                    {
                        s = m_Edit.Text.Remove(m_Edit.SelectionStart, m_Edit.SelectionLength);
                        s = s.Insert(m_Edit.SelectionStart, e.KeyChar.ToString());
                    }
                    else
                    {
                        s = m_Edit.Text.Insert(m_Edit.SelectionStart, e.KeyChar.ToString());
                    }

                    decimal r;
               
                    if (Scaled > 1)
                    {
                        int di = s.IndexOf(m_decChar);
                        // A separator that would stand first becomes "0" plus the separator, with
                        // the caret placed after it.
                        if (e.KeyChar == m_decChar && di == 0)
                        {
                            m_Edit.Text = "0" + m_decChar.ToString();
                            m_Edit.Select(2, 0);
                            e.Handled = true;
                            return;
                        }
                        else if (di >= 0)
                        {
                            int decimals = (int)Math.Log10(Scaled);
                            if (s.Length - di - 1 > decimals)
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                    }

                    r = decimal.Parse(s) * Scaled;
                    // Example with Scaled 10 and Max 500: typing '1' after "49" gives 4910, which
                    // is above 500, so the key is rejected. The upper limit applies only when Max
                    // is positive, and the lower limit only when Min is negative.
                    if ((Max > 0 && r > Max) || (r < Min && Min < 0)) e.Handled = true;
                }
            }
            catch
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns false for empty text. Otherwise it trims extra decimals from the box, as the
        /// TextChanged handler does, and reports whether the text without the current selection
        /// lies inside the allowed range.
        /// </summary>
        private bool m_Edit_Remove_Extra_Decimal()
        {
            String s = m_Edit.Text.Remove(m_Edit.SelectionStart, m_Edit.SelectionLength);
            if (m_Edit.Text.Length == 0)
            {
                return false;
            }

            if (m_Edit.SelectionLength > 0)
            {
                s = m_Edit.Text.Remove(m_Edit.SelectionStart, m_Edit.SelectionLength);
            }

            if (Scaled > 1)
            {
                int di = s.IndexOf(m_decChar);
                int i = (Scaled == 10 ? 2 : 3);

                if (di >= 0)
                {
                    int decimals = (int)Math.Log10(Scaled);
                    if (s.Length - di - 1 > decimals)
                    {
                        m_Edit.Text = m_Edit.Text.Remove(di + i, m_Edit.Text.Length - (di + i));
                    }
                }
            }
            else if (Scaled == 1)
            {
                int di2 = s.IndexOf(m_decChar);
                if (di2 >= 0)
                {
                    int decimals = (int)Math.Log10(Scaled);
                    if (s.Length - di2 - 1 > decimals)
                    {
                        m_Edit.Text = m_Edit.Text.Remove(di2, m_Edit.Text.Length - di2);
                    }
                }
            }

            decimal r         = decimal.Parse(s) * Scaled;
            if ((Max > 0 && r > Max) || (r < Min && Min < 0)) return false;
            return true;
        }

        /// <summary>
        /// Clamps through the Value setter, so the display and ControlChanged are updated as well.
        /// </summary>
        public void ValidateValue()
        {
            if (Value < Min)
            {
                Value = Min;
                return;
            }

            if (Value > Max)
            {
                Value = Max;
            }
        }



		/// <summary>
		/// The scroll position is clamped into Min..Max, since the bar's maximum carries padding,
		/// and is then written back into the text box with the skip flag set, so TextChanged does
		/// not parse it again.
		/// </summary>
		protected void m_Scroll_ValueChanged(object sender, System.EventArgs e)
		{
            if (m_bSkipEvent)
			{
				m_bSkipEvent = false;
				return;
			}

            m_Binding.Value         = m_Scroll.Value < Min ? Min : m_Scroll.Value > Max ? Max : m_Scroll.Value;
			m_bSkipEvent			= true;

			m_Edit.Text             = m_Binding.GetFormattedValue(Value);

			m_Edit.ForeColor         = IsValid ? System.Drawing.Color.Blue : System.Drawing.Color.Red;

            // ControlChanged is raised only when the bound setpoint reports a change or the
            // position differs from the last one seen here.
            bool changed = (m_Binding.Setpoint != null && m_Binding.Setpoint.IsChanged) || m_lastScrollValue != m_Scroll.Value;
            m_lastScrollValue = m_Scroll.Value;
            
            if (ControlChanged != null && changed) ControlChanged(this);
			m_bSkipEvent			= false;
		}

        /// <summary>
        /// Last scroll position handled by m_Scroll_ValueChanged, used to drop repeated events for
        /// the same position.
        /// </summary>
        private int m_lastScrollValue = 0;
        /// <summary>
        /// Raised after SetValue, after either BindingSetpoint overload, after parsed text and
        /// after effective scroll changes.
        /// </summary>
        public event Event_ControlChanged ControlChanged;

        [DefaultValue(null)]
        public EditControl Next
        {
            get
            {
                return (m_Next);
            }

            set
            {
                m_Next = value;
            }
        }

        /// <summary>
        /// When the control is visible, this re-applies the value. If it is invalid and warnings
        /// are on, it shows the range in display units and cancels, keeping focus here; e.g. Min 0,
        /// Max 500 and Scaled 10 show "Min= 0 ; Max= 50".
        /// </summary>
        private void EditControl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Application.DoEvents();
            if (Visible)
            {
                SetValue(m_Binding.Value);
                if (m_Binding.IsValid == false)
                {
                    if (EditControl.InvalidValueWarning)
                    {
                        this.errorProvider1.SetError(m_Edit, "  Error: Invalid input. {Min= " + ((float)Min / Scaled).ToString() + " ; Max= " + ((float)Max / Scaled).ToString() + "}");
                        e.Cancel = true;
                    }
                }
                else
                {
                    this.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// The error mark is cleared whenever focus leaves the control, even though Validating may
        /// set it again.
        /// </summary>
        private void EditControl_Leave(object sender, System.EventArgs e)
        {
            this.errorProvider1.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls at their initial positions, hooks the text, key, scroll,
        /// resize, leave and validating handlers, and creates the component container that
        /// addComponent adds to.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_Caption = new System.Windows.Forms.Label();
            this.m_Edit = new System.Windows.Forms.TextBox();
            this.m_Scroll = new System.Windows.Forms.HScrollBar();
            this.m_textMin = new System.Windows.Forms.Label();
            this.m_textMax = new System.Windows.Forms.Label();
            this.labelReadOnlyUnit = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Caption
            // 
            this.m_Caption.AutoSize = true;
            this.m_Caption.Location = new System.Drawing.Point(43, 2);
            this.m_Caption.Name = "m_Caption";
            this.m_Caption.Size = new System.Drawing.Size(28, 13);
            this.m_Caption.TabIndex = 0;
            this.m_Caption.Text = "Text";
            this.m_Caption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_Edit
            // 
            this.m_Edit.ForeColor = System.Drawing.Color.Blue;
            this.m_Edit.Location = new System.Drawing.Point(75, 0);
            this.m_Edit.MaxLength = 8;
            this.m_Edit.Name = "m_Edit";
            this.m_Edit.Size = new System.Drawing.Size(64, 20);
            this.m_Edit.TabIndex = 1;
            this.m_Edit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_Edit.TextChanged += new System.EventHandler(this.m_Edit_TextChanged);
            this.m_Edit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_KeyPress);
            // 
            // m_Scroll
            // 
            this.m_Scroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Scroll.Location = new System.Drawing.Point(196, 1);
            this.m_Scroll.Name = "m_Scroll";
            this.m_Scroll.Size = new System.Drawing.Size(106, 16);
            this.m_Scroll.TabIndex = 2;
            this.m_Scroll.ValueChanged += new System.EventHandler(this.m_Scroll_ValueChanged);
            // 
            // m_textMin
            // 
            this.m_textMin.ForeColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.m_textMin.Location = new System.Drawing.Point(142, 3);
            this.m_textMin.Margin = new System.Windows.Forms.Padding(0);
            this.m_textMin.Name = "m_textMin";
            this.m_textMin.Size = new System.Drawing.Size(50, 13);
            this.m_textMin.TabIndex = 3;
            this.m_textMin.Text = "0";
            this.m_textMin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_textMax
            // 
            this.m_textMax.AutoSize = true;
            this.m_textMax.ForeColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.m_textMax.Location = new System.Drawing.Point(301, 3);
            this.m_textMax.Margin = new System.Windows.Forms.Padding(0);
            this.m_textMax.Name = "m_textMax";
            this.m_textMax.Size = new System.Drawing.Size(40, 13);
            this.m_textMax.TabIndex = 4;
            this.m_textMax.Text = "100.00";
            // 
            // labelReadOnlyUnit
            // 
            this.labelReadOnlyUnit.ForeColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.labelReadOnlyUnit.Location = new System.Drawing.Point(159, 4);
            this.labelReadOnlyUnit.Margin = new System.Windows.Forms.Padding(0);
            this.labelReadOnlyUnit.Name = "labelReadOnlyUnit";
            this.labelReadOnlyUnit.Size = new System.Drawing.Size(50, 13);
            this.labelReadOnlyUnit.TabIndex = 5;
            this.labelReadOnlyUnit.Text = "0";
            this.labelReadOnlyUnit.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelReadOnlyUnit.Visible = false;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // EditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.m_Scroll);
            this.Controls.Add(this.m_textMax);
            this.Controls.Add(this.m_textMin);
            this.Controls.Add(this.m_Edit);
            this.Controls.Add(this.m_Caption);
            this.Controls.Add(this.labelReadOnlyUnit);
            this.Name = "EditControl";
            this.Size = new System.Drawing.Size(368, 21);
            this.Leave += new System.EventHandler(this.EditControl_Leave);
            this.Resize += new System.EventHandler(this.EditControl_Resize);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.EditControl_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BasicControls
{
	/// <summary>
	/// Restriced TextBox for entering fixed point numerical values.
	/// </summary>
	public class EdBox : System.Windows.Forms.TextBox
	{   
        /// <summary>
        /// Static, so all boxes share it. After one warning, no box warns again until some box
        /// passes validation with a valid value.
        /// </summary>
        public static bool InvalidValueWarning = true;
        /// <summary>
        /// Holds the value as a scaled integer together with Min, Max, Scale, Increment and
        /// validity.
        /// </summary>
        protected Utility.CValueBinding m_Binding = null;               //Binding to Setpoint / Data
        protected bool m_bValidValue = true;                 //keyboard input is valid
        /// <summary>
        /// Set around code-driven Text writes so _TextChanged does not parse the formatted text
        /// back. The handler clears it on the first event it sees.
        /// </summary>
        protected bool m_bSkipEvent = false;                 //skip events
        protected EditBox m_Next = null;                            //Pass focus to the next edit box
        protected string m_Unit = "";

        //decimal point character to use
        private static char m_decChar = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        /// <summary>
        /// OnControlChanged Event
        /// </summary>
        public event Utility.Event_ControlChanged ControlChanged;

		///<summary>constructs an editbox</summary>
        public EdBox():base()
			{
                //This call is required by the Windows.Forms Designer.
				InitializeComponent();
                m_Binding = new Utility.CValueBinding();
                m_bSkipEvent = false;
                m_bValidValue = true;
                m_Unit = "";
			}

        /// <summary>
        /// Next
		/// Pass focus to the next edit box (Set by Tab Order) by pressing the return key.
        /// </summary>
        [DefaultValue(null)]
        public EditBox Next
		    {
			    get { return m_Next;}
			    set { m_Next = value; }
		    }
        /// <summary>
        /// Editbox value
        /// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get
			{	return m_Binding.Value;}

			set
			{
                m_Binding.Value = value;
                SetValue(value);
			}
		}		
        /// <summary>
        /// Unit to display
        /// </summary>
        [DefaultValue("")]
        public string Unit
		{
			get
			{	return m_Unit;}

			set
			{
                m_Unit = value;
                // The text shows the formatted Value.
                SetValue(Value);
                
			}
		}		
		private void SetValue(int value)
		{
			m_Binding.Value = value;
            m_bSkipEvent = true;
            Text = m_Binding.GetFormattedValue(Value);
            // Blue means the bound value is valid; red means it is not.
            ForeColor = IsValid ? Color.Blue : Color.Red;
            if (ControlChanged != null)
                ControlChanged(this);
            m_bSkipEvent = false;
        }
        /// <summary>
        /// Indicate editbox content is valid
        /// </summary>
        public bool IsValid
        {
            get { return m_Binding.IsValid; }
        }
        /// <summary>
        /// SetSettings
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="scaled"></param>
        /// <param name="increment"></param>
        public void SetSettings(int min, int max, int scaled, int increment)
        {
            m_Binding.Min = min;
            m_Binding.Max = max;
            m_Binding.Scale = scaled;
            m_Binding.Increment = increment;
            SetValue(Value);
        }
        /// <summary>
        /// Min field
        /// </summary>

        [DefaultValue(0)]
        public int Min
        {
            // Min and Max are raw values, like Value, so with Scale 10 a Max of 50 reads back as
            // 50.
            get { return m_Binding.Min; }
            set
            {
                m_Binding.Min = value;
                SetValue(Value);
                // Raises Max so that Min never exceeds it. The Max setter lowers Min in the same
                // way.
                if (Max < value) Max = value;
            }
        }
        /// <summary>
        /// Max field
        /// </summary>
        [DefaultValue(65535)]
        public int Max
        {
            get { return m_Binding.Max; }
            set
            {
                m_Binding.Max = value;
                SetValue(Value);
                if (Min > value) Min = value;
            }
        }
        /// <summary>
        /// Scaled value of <code>value</code>.
		/// For example,
		/// display scale = 10 would show an incoming integer value of 1234 as "123.4";
		/// display scale = 100 would show an incoming integer value of 123 as "1.23";
		/// display scale = 1000 displays an incoming integer value of 321 as ".321".
        /// Must be a value 10 ** n, with n >= 0
        /// </summary>
		[DefaultValue(1)]
		public int Scaled
		{
			get { return m_Binding.Scale; }
			set
			{
                m_Binding.Scale = value;
                SetValue(Value);
            }
		}
        /// <summary>
        /// Increment value
        /// </summary>
        [DefaultValue(1)]
        public int Increment
        {
            get
            { return m_Binding.Increment; }
            set
            {
                m_Binding.Increment = value;
                // Rounds the value down to a multiple of the increment, e.g. 47 with increment 5
                // gives 45. An increment of 0 throws DivideByZeroException.
                SetValue((m_Binding.Value / value) * value);
            }
        }

        /// <summary>
        /// Binding data source/destination
        /// </summary>
        public void BindingSetpoint(Setpoint.CSetpoint setpoint)
        {
            m_Binding.BindingSetpoint(setpoint);
            m_bSkipEvent = true;
            Text = m_Binding.GetFormattedValue(Value);
            ForeColor = IsValid ? Color.Blue : Color.Red;
            if (ControlChanged != null)
                ControlChanged(this);
            m_bSkipEvent = false;
        }

        /// <summary>
        /// Retrieve binding destination
        /// </summary>
        public Setpoint.CSetpoint GetAssociatedSetpoint()
        {
            return m_Binding.Setpoint;
        }

		/// <summary>
        /// _TextChanged
		/// Internal method used to update the data when the text has changed.
        /// </summary>
        protected void _TextChanged(object sender, EventArgs e)
        {
            if (m_bSkipEvent)
            {
                m_bSkipEvent = false;
                return;
            }

            try
            {
                // Empty text marks the input invalid and leaves the bound value unchanged.
                if (this.Text.Length == 0)
                {
                    m_bValidValue = false;
                    m_bSkipEvent = false;
                    return;
                }

                // Parsed with the current culture and scaled, e.g. "12.5" with Scaled 10 gives
                // 125. The int cast drops any digits finer than the scale.
                decimal val = decimal.Parse(this.Text) * Scaled;
                m_Binding.Value = (int)val;

                m_bSkipEvent = true;
                ForeColor = val < Min || val > Max ? Color.Red : Color.Blue;
                if (ControlChanged != null)
                    ControlChanged(this);
                m_bSkipEvent = false;
                m_bValidValue = true;
            }
            catch
            {
                // Unparsable text such as a lone "-" leaves the bound value unchanged and turns
                // the text red.
                m_bValidValue = false;
                ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// this_KeyPress
		/// Internal method used to screen keys as they are entered.  This method allows only digits,  
		/// control characters, the minus sign and the decimal point to be entered.  It also uses 
		/// the values of Scaled, Min and Max to determine the precision and range of the values
		/// that it allows to be entered.
        /// </summary>
        protected void this_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any exception in this block rejects the key, e.g. a second minus sign that makes the
			// text unparsable.
			try
			{	

				//don't allow invalid chars to get through
                if (!Char.IsDigit(e.KeyChar) && !(Char.IsControl(e.KeyChar)) && e.KeyChar != m_decChar && e.KeyChar != '-')
					e.Handled = true;
               
				//see if end result cause overflow/underflow
                else if (e.KeyChar == m_decChar && Scaled == 1)
				{
					// A decimal point is rejected when Scaled is 1. A minus sign is accepted only
					// when Min is negative.
					e.Handled = true;
				}
                else if (e.KeyChar == '-' && Min >= 0)
                    e.Handled = true;
                else if (!Char.IsControl(e.KeyChar))
                {
                    // The first character typed into an empty box is not range-checked.
                    if (this.Text.Length == 0)
                        return;
                                        
                    string str;

                    //clear selection
                    if (this.SelectionLength > 0)
                    {
                        // Builds the text as it would read after this key, with any selection
                        // replaced.
                        str = this.Text.Remove(this.SelectionStart, this.SelectionLength);
                        str = str.Insert(this.SelectionStart, e.KeyChar.ToString());
                    }
                    else
                    {
                        str = this.Text.Insert(this.SelectionStart, e.KeyChar.ToString());
                    }

                    decimal val; 
                    if (Scaled > 1)
					{
                        int nDec = str.IndexOf(m_decChar);
                        if (nDec >= 0)
                        {
                            //retrieve neccessary decimals
                            int decimals = (int)Math.Log10(Scaled);
                            // Scaled 100 allows two decimals, so typing a third digit into "1.23"
                            // is rejected.
                            if (str.Length - nDec - 1 > decimals)
                            {
                                e.Handled = true;
                                return;
                            }
                        }
					}
					
                    val = decimal.Parse(str) * Scaled;

                    // The upper bound is checked only when Max is positive, and the lower bound
                    // only when Min is negative. A positive Min is therefore not enforced while
                    // typing, since the partial entry may still be smaller.
                    if ((Max > 0 && val > Max) || (val < Min && Min < 0))
                    {
                        e.Handled = true;
                    }
                }
			}
			catch
			{
				//if we get an exception, don't let the char through
				e.Handled = true;
			}
		}
        /// <summary>
        /// ValidateValue
        /// </summary>
        public void ValidateValue()
        {
            // Clamping goes through the Value setter, which also refreshes the text and colour.
            if (Value < Min)
                Value = Min;
            else if (Value > Max)
                Value = Max;
        }

		/// <summary>
        /// _Validating
		/// Event handler for the Validating event, which is fired
		/// right before focus is lost.  This method validates
		/// the value in the box, and will cancel the focus
		/// loss event if the value is invalid.
        /// </summary>
        protected void _Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Hidden overlay editors skip validation, so hiding them never blocks a focus change.
            if (!this.Visible)
                return;

            // The warning appears once and cancels the focus change. On the next attempt the
            // warning flag is off, so focus can leave and the text is reset from the bound value.
            if ((!m_bValidValue || !m_Binding.IsValid) && InvalidValueWarning)
			{
                Utility.CMessages.ShowErrorMessage("  Error: Invalid input. {Min= " + string.Format("{0:0.00}", (float)Min / (float)Scaled) + " ; Max= " + string.Format("{0:0.00}", (float)Max / (float)Scaled) + "}", "");
                InvalidValueWarning = false;
                m_bValidValue = true;
                e.Cancel = true;
			}
			else
			{
				//make sure the text is valid
			   SetValue(m_Binding.Value);
               // Re-arms the warning for the next invalid entry in any box.
               InvalidValueWarning=true;
			}
		}
        #region Designer Generated Code

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            // EdBox
            KeyPress += new KeyPressEventHandler(this_KeyPress);
            Validating += new CancelEventHandler(_Validating);
            TextChanged += new EventHandler(_TextChanged);
            ResumeLayout(false);
        }
        
        #endregion
        #endregion
    }
}

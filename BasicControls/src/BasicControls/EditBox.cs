/*
 * A WinForms text box that edits an integer held by a CValueBinding, showing it divided by Scaled
 * with decimals and colouring it blue when the binding reports it valid and red otherwise. Typed
 * text is filtered by this_KeyPress, parsed and range-checked by _TextChanged, and committed to
 * the binding by _Validating, which can keep focus when the value is invalid. Setters and SetValue
 * write the binding and rewrite Text under m_bSkipEvent so the resulting TextChanged is not parsed
 * again. ControlChanged reports value changes and ControlRangeChanged reports limit or scale
 * changes; BindingSetpoint also subscribes to the setpoint's range changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Setpoint;
using Utility;

namespace BasicControls
{
	/// <summary>
	/// Summary description for EditBox.
	/// </summary>
	public class EditBox : System.Windows.Forms.TextBox, ISpEventSubscriber
	{
		protected CValueBinding m_Binding;
		protected bool m_bSkipEvent;
		protected EditBox m_Next;
		/// <summary>
		/// Last scaled value parsed from the text, which may lie outside Min..Max; _Validating
		/// commits it through SetValue.
		/// </summary>
		private int m_Value;

		public event Event_ControlChanged ControlChanged;
		public event Event_RangeChanged ControlRangeChanged;
		public int Column;
		public int Row;

		public EditBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_Binding = new CValueBinding();
			m_bSkipEvent = false;
		}

		public void addComponent(System.ComponentModel.IComponent unsubscriber)
		{
			if (this.components == null)
				this.components = new System.ComponentModel.Container();

			// Components added here are disposed with the container in Dispose.
			this.components.Add(unsubscriber);
		}

		[DefaultValue(null)]
		public EditBox Next
		{
			get {return m_Next;}
			set {m_Next = value;}
		}

		[DefaultValue(0)]
		public int Value
		{
			get {return m_Binding.Value;}
			set {SetValue(value);}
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

		private void SetValue(int value)
		{
			m_Value = value;
			m_Binding.Value = value;
			// The TextChanged caused by the next line clears this flag and returns; if the text is
			// unchanged no event fires and the flag is cleared below instead.
			m_bSkipEvent = true;
			Text = m_Binding.GetFormattedValue(Value);
			ForeColor = IsValid ? Color.Blue : Color.Red;
			if(ControlChanged!=null)
				ControlChanged(this);
			
			m_bSkipEvent = false;
		}

		public bool IsValid
		{
			get {return m_Binding.IsValid;}
		}

		public void SetSettings(int min, int max, int scaled, int increment)
		{
			m_Binding.Min = min;
			m_Binding.Max = max;
			m_Binding.Scale = scaled;
			m_Binding.Increment = increment;
			SetValue(Value);
			
			if(ControlRangeChanged!=null)
				ControlRangeChanged(this);
		}

		public void updateRange(Setpoint.CSetpoint sp)
		{
			m_Binding.setRange();
			
			SetValue(Value);
			if(ControlRangeChanged!=null)
				ControlRangeChanged(this);
		}

		[DefaultValue(0)]
		public int Min
		{
			get {return m_Binding.Min;}
			// Raising Min above Max drags Max up with it, and Max's setter then raises its own
			// range event.
			set {int oldvalue = m_Binding.Min; m_Binding.Min = value; ForeColor = IsValid ? Color.Blue : Color.Red;
				if(Max < value)
					Max = value;
				if(oldvalue!=value && ControlRangeChanged!=null )
					ControlRangeChanged(this);}
		}

		/// <summary>
		/// Unlike the Min setter, this neither adjusts Max nor refreshes Text.
		/// </summary>
		public void updateMin(int min)
		{
			int oldvalue = m_Binding.Min;
			m_Binding.Min = min;
			ForeColor = IsValid ? Color.Blue : Color.Red;
			if(oldvalue!=min && ControlRangeChanged!=null)
				ControlRangeChanged(this);
		}

		[DefaultValue(65535)]
		public int Max
		{
			get {return m_Binding.Max;}
			// Lowering Max pulls Value and Min down to it, so the range stays ordered.
			set {int oldvalue = m_Binding.Max; m_Binding.Max = value; if (Value > value) Value = value; if (Min > value) Min = value; ForeColor = IsValid ? Color.Blue : Color.Red;
				if(oldvalue!=value && ControlRangeChanged!=null)
					ControlRangeChanged(this);}			
		}

		public void updateMax(int max)
		{
			int oldvalue = m_Binding.Max;
			m_Binding.Max = max;
			ForeColor = IsValid ? Color.Blue : Color.Red;
			if(oldvalue!=max && ControlRangeChanged!=null)
				ControlRangeChanged(this);
		}

		[DefaultValue(1)]
		public int Scaled
		{
			get {return m_Binding.Scale;}
			set {m_Binding.Scale = value; SetValue(Value);
				if(ControlRangeChanged!=null)
					ControlRangeChanged(this);}
		}
		[DefaultValue(1)]
		public int Increment
		{
			get {return m_Binding.Increment;}
			// Integer division rounds the value toward zero to a multiple of the increment, e.g.
			// 17 with increment 5 becomes 15; an increment of 0 throws DivideByZeroException.
			set {m_Binding.Increment = value; SetValue(m_Binding.Value / value * value);}
		}

		public void BindingSetpoint(CSetpoint setpoint)
		{
			m_Binding.BindingSetpoint(setpoint);
			m_Value = Value;
			m_bSkipEvent = true;
			Text = m_Binding.GetFormattedValue(Value);
			ForeColor = IsValid ? Color.Blue : Color.Red;
			if(ControlChanged!=null)
				ControlChanged(this);
			if(ControlRangeChanged!=null)
				ControlRangeChanged(this);
			if(setpoint!=null)
				setpoint.OnEvents.subscribeOnSetpointRangeChanged(this, new Setpoint.Setpoint_RangeChangedEvent(updateRange));
			m_bSkipEvent = false;
		}
				
		public CSetpoint GetAssociatedSetpoint()
		{
			return m_Binding.Setpoint;
		}

		#region Event Handling
		protected void _TextChanged(object sender, System.EventArgs e)
		{
			if (m_bSkipEvent)
			{
				m_bSkipEvent = false;
				return;
			}
			try
			{
				if (Text.Length != 0)
				{
					// The displayed text is in scaled units, e.g. "12.5" with Scaled 10 gives 125;
					// a parse failure lands in the catch and turns the text red.
					m_Value = (int)(decimal.Parse(Text) * Scaled);
					// Text out of range reaches the binding only when the box is validated.
					if (m_Value >= Min && m_Value <= Max) m_Binding.Value = m_Value;
					// Keeps any Text change made by ControlChanged subscribers from being parsed
					// again.
					m_bSkipEvent = true;
					ForeColor = (m_Value < Min || m_Value > Max) ? Color.Red : Color.Blue;
					if(ControlChanged!=null)
						ControlChanged(this);
					m_bSkipEvent = false;
				}
			}
			catch
			{
				ForeColor = Color.Red;
			}
		}


		/// <summary>
		/// Read once from the culture of the thread that first uses the type; Convert.ToChar throws
		/// if the separator is not exactly one character.
		/// </summary>
		static char m_decChar = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

		protected void this_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != m_decChar && e.KeyChar != '-')
					e.Handled = true;
				else if (e.KeyChar == m_decChar && Scaled == 1)
					e.Handled = true;
				else if (e.KeyChar == '-' && Min >= 0)
					e.Handled = true;
				else if (!char.IsControl(e.KeyChar))
				{
					// The first character typed into an empty box skips the decimal-place and
					// range checks.
					if (Text.Length == 0)
						return;

					string tmp;
					if (SelectionLength > 0)
					{
						tmp = Text.Remove(SelectionStart, SelectionLength);
						if (tmp == "")
							return;
						tmp = tmp.Insert(SelectionStart, e.KeyChar.ToString());
					}
					else
						tmp = Text.Insert(SelectionStart, e.KeyChar.ToString());

					if (Scaled > 1)
					{
						int decSep = tmp.IndexOf(m_decChar);
						if (decSep >= 0)
						{
							// Scaled 100 allows two decimals, so typing a third digit after the
							// separator in "1.23" is refused.
							int decPlaces = (int)Math.Log10(Scaled); // This should not return a fractional number in this case
							if (tmp.Length - decSep - 1 > decPlaces)
							{
								e.Handled = true;
								return;
							}
						}
					}

					decimal val = Convert.ToDecimal(tmp) * Scaled;
					// The candidate text is scaled before comparing, e.g. with Scaled 10 and Max
					// 1000, typing "5" after "12" gives 1250 and is refused.
					if ((Max > 0 && val > Max) || (val < Min && Min < 0))
						e.Handled = true;
				}
			}
			catch
			{
				// Unparsable candidates such as a lone separator are refused.
				e.Handled = true;
			}
		}

		public void ValidateValue()
		{
            if (Value < Min)
                Value = Min;
            else if (Value > Max)
                Value = Max;
		}

		public string getMinMaxRange()
		{
			return string.Format("Min = {0} & Max = {1}", m_Binding.GetFormattedValue(Min), m_Binding.GetFormattedValue(Max));
		}

		public string FormatString
		{
			get {return m_Binding.FormatString;}
		}

		static public bool InvalidValueWarning = true;//let the user choose what will happen to an invalid value

		protected void _Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.Visible)
			{
				// Pushes the typed value into the binding, refreshing Text and colour, so its
				// validity can be checked.
				SetValue(m_Value);
				if (!m_Binding.IsValid)
				{
					if(InvalidValueWarning)
					{
						errorProvider1.SetError(this, "  Error: Invalid input. {Min= " + m_Binding.GetFormattedValue(Min) + " ; Max= " + m_Binding.GetFormattedValue(Max) + "}");
						// Cancelling keeps focus in the box until the value is corrected.
						e.Cancel = true;
					}
				}
				else
				{
					errorProvider1.Clear();
				}
			}
		}
		#endregion
		
		private void EditBox_Leave(object sender, System.EventArgs e)
		{
			// Clears the error icon when focus leaves, including leaving without validation.
			errorProvider1.Clear();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ErrorProvider errorProvider1;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			// 
			// EditBox
			// 
			this.TextChanged += new System.EventHandler(this._TextChanged);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.this_KeyPress);
			this.Leave += new System.EventHandler(this.EditBox_Leave);
			this.Validating += new System.ComponentModel.CancelEventHandler(this._Validating);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * Clickable label that shows and toggles one bit of a bound setpoint through a bit binding,
 * displaying TrueCaption or FalseCaption to match the bit's state. Each click flips the bit, and
 * each call to BindingSetpoint refreshes the caption; both then raise ControlChanged with a null
 * argument.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Setpoint;
using Utility;

namespace BasicControls
{
	/// <summary>
	/// Summary description for COptionLabel.
	/// </summary>
	public class COptionLabel : System.Windows.Forms.Label
	{
		public event Event_ControlChanged ControlChanged = null;

	
		//////////////////////////////////////////////////////////////
		public COptionLabel() : base()
		{
			m_Binding = new CBitBinding(1);
			base.Cursor = Cursors.Hand;
			base.BorderStyle = BorderStyle.FixedSingle;
			base.ForeColor = Color.Blue;
			this.Click +=new EventHandler(Control_Click);
		}
		//////////////////////////////////////////////////////////////
		private void Control_Click(object sender, EventArgs e)
		{
			this.Value = !this.Value;		
			if (ControlChanged != null)
			{
				ControlChanged(null);
			}
		}

		//////////////////////////////////////////////////////////////
		CBitBinding		m_Binding;
		/// <summary>
		/// Index of the bit inside the binding that Value reads and writes; changing it does not
		/// refresh Text until Value is next assigned.
		/// </summary>
		int				m_BitField = 0;
		string			m_FalseCaption;
		string			m_TrueCaption;


		//////////////////////////////////////////////////////////////

		public CSetpoint BindingSetpoint(CSetpoint s)
		{
			m_Binding.BindingSetpoint(s);
			// Assigning the bit just read runs the Value setter, and that setter is what updates
			// Text to the caption for the newly bound setpoint.
			this.Value = m_Binding[m_BitField];
			if (ControlChanged != null)
			{
				ControlChanged(null);
			}
			return s;
		}

		//////////////////////////////////////////////////////////////
		[DefaultValue("")]
		public string FalseCaption{
			get{return m_FalseCaption;}
			set{m_FalseCaption = value;}
		}

		[DefaultValue("")]
		public string TrueCaption{
			get{return m_TrueCaption;}
			set{m_TrueCaption = value;}
		}

		[DefaultValue(0)]
		public int BitField{
			get{return m_BitField;}
			set{m_BitField = value;}
		}

		[DefaultValue(false)]
		public bool Value{
			get{return m_Binding[m_BitField];}
			set{
				m_Binding[m_BitField] = value;
				Text = value ? m_TrueCaption : m_FalseCaption;
			}
		}
	}
}

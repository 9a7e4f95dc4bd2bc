/*
 * Combo box that maps between its item positions and integer setpoint values, optionally through a
 * lookup table and a constant offset. BindingSetpoint attaches a setpoint, may reload the items
 * from an enum table, and selects the entry that matches the setpoint's value. After that, every
 * selection change writes the mapped value back through the value binding. GetSelectedIndex and
 * GetSelectedValue undo each other whenever the value is found in the table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


using Setpoint;
using Utility;

namespace BasicControls
{
	/// <summary>
	/// Summary description for CComboBoxWithArray.
	/// </summary>
	public class CComboBoxWithArray : ComboBox
	{
		//////////////////////////////////////////////////////////////////////////////////////
		
		public CComboBoxWithArray() : base()
		{
			m_Binding = new CValueBinding();
		}


		//////////////////////////////////////////////////////////////////////////////////////

		int[]						m_Values;
		protected CValueBinding		m_Binding;
		/// <summary>
		/// Added to every value read from the selection and subtracted before lookup; with base 1
		/// and table {0, 5}, selecting index 1 yields 5 + 1 = 6, and GetSelectedIndex(6) searches
		/// for 5 and returns 1.
		/// </summary>
		int							m_ValueBase = 0;
		protected CComboBoxWithArray m_Next = null;
		public int[]		   Values
		{
			get{return m_Values;}
			set{m_Values = value;}
		}

		[DefaultValue(0)]
		public int	   ValueBase
		{
			get{return m_ValueBase;}
			set{m_ValueBase = value;}
		}

		[DefaultValue(null)]
		public CComboBoxWithArray  Next
		{
			get{return m_Next;}
			set{m_Next = value;}
		}

		//////////////////////////////////////////////////////////////////////////////////////

		public int	Value{
			get{
				if (this.SelectedIndex >= 0)
				{
					return this.GetSelectedValue();
				}
				// With no selection the value reads as 0, not the base-adjusted fallback that
				// GetSelectedValue would give.
				return 0;

			
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////

		public int GetSelectedIndex( int value )
		{
			int result = 0;
			try 
			{
				value -= m_ValueBase;
				if ( (m_Values == null)  ||  (m_Values.Length < 1) )
				{
					// Without a table the index is the value itself, clamped to the range of
					// existing entries.
					return Math.Min(Math.Max(value, 0), Items.Count - 1);
				}
					
				// Only positions present in both the table and the item list are searched; a value
				// that is not found leaves the result at 0, so the first entry is selected.
				for (int i = 0;  (i < m_Values.Length)  &&  (i < Items.Count);  i++)
				{
					if (value == m_Values[i])
					{
						result = i;
						break;
					}
				}
			}
			catch
			{
			}

			return result;
		}

		//////////////////////////////////////////////////////////////////////////////////////

		public int  GetSelectedValue()
		{
			if ( (m_Values == null)  ||  (m_Values.Length < 1) )
			{
				// Without a table the value is the index plus the base, so with nothing selected
				// this gives the base minus one.
				return this.SelectedIndex + m_ValueBase;
			}
			try
			{
				return m_Values[this.SelectedIndex] + m_ValueBase;
			}
			catch
			{
				// Reached when the index falls outside the table, for example -1 when nothing is
				// selected.
				return m_ValueBase;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////

		public void BindingSetpoint(CSetpoint setpoint,  bool useEnum = false ){
			
			if( setpoint != null )
			{
				try
				{
					// Only with useEnum and a setpoint whose Ref is "ENUM" and whose Table is
					// named are the items replaced by that table's entries; otherwise the existing
					// items stay.
					if( useEnum && (setpoint.Ref == "ENUM") && (string.IsNullOrEmpty(setpoint.Table) == false) )
                    {
						this.Items.Clear();
						this.Items.AddRange(DeviceDataSet.CDataSet.DataSet.SetpointsSet.Enums[setpoint.Table]);
					}

					// The binding is switched before SelectedIndex is assigned, because that
					// assignment fires OnSelectedIndexChanged, which writes the mapped value into
					// whichever setpoint is bound at that moment.
					m_Binding.BindingSetpoint(setpoint);
					int value = GetSelectedIndex(setpoint.Value);
					this.SelectedIndex = value;
				}
				catch
				{
					CMessages.ShowDebugErrorMessage("Error bind CComboBoxWithArray control.");
				}
				
			}
		}
		public CSetpoint GetAssociatedSetpoint()
		{
			return m_Binding.Setpoint;
		}

		//////////////////////////////////////////////////////////////////////////////////////

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			m_Binding.Value = GetSelectedValue();
		}
		//////////////////////////////////////////////////////////////////////////////////////
	}
}

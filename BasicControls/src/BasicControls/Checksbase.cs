/*
 * Shows a grid of check boxes, each tied to one bit of the setpoints bound through CBitBinding. A
 * box's TabIndex is its bit number. Value packs slot 1 into the high 16 bits and slot 0 into the
 * low 16, and the masks enable or hide boxes by the same bit. Code that changes the boxes sets
 * m_bDisableEvent so their CheckedChanged calls are ignored. RaiseControlChanged then clears the
 * flag and notifies listeners and subclasses. On resize, the boxes are laid out CountPerRow to a
 * row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Setpoint;
using Utility;

namespace BasicControls
{
	public class Checksbase : UserControl
	{
		protected int m_CountPerRow = 8;
		protected int m_LeftMargin = 1;
		protected int m_RightMargin = 4;
		protected int m_TopMargin = 1;
		protected int m_Height = 18;
		protected int m_DisableMask;
		protected int m_UnvisibleMask;
		protected bool m_bDisableEvent;
		protected bool m_bCreated;
		protected bool m_AutoSize = true;

		protected CBitBinding	m_Binding;
		protected CheckBox[]	m_Checks;
		protected Checksbase	m_Next;
		protected bool			m_bControlUseOwnColor;

		#region Evnet Defines

		public event Event_ControlChanged ControlChanged;

		#endregion

		private System.ComponentModel.IContainer components;

		public Checksbase()
		{
			InitializeComponent();

			m_Binding			= new CBitBinding(2);
			m_bDisableEvent		= false;
			// Set only after InitializeComponent, so a Resize raised while the designer sizes the
			// control returns before any boxes exist.
			m_bCreated			= true;
		}

		public void SetAutoCheck(bool autoCheck)
		{
			for (int i=0; i<m_Checks.Length; i++)
			{
				m_Checks[i].AutoCheck = autoCheck;
			}
		}

		[DefaultValue(null)]
		public Checksbase Next
		{
			get { return m_Next; }
			set	{ m_Next = value; }
		}

		[DefaultValue(true)]
		public bool	ControlAutoSize
		{
			get { return m_AutoSize; }
		    set { m_AutoSize = value; }
		}

		[DefaultValue(false)]
		public bool	ControlUseOwnColor
		{
			get { return m_bControlUseOwnColor; }
			set { m_bControlUseOwnColor = value; }
		}

		[DefaultValue(4)]
		public int RightMargin
		{
			// The getters scale the stored value by the device auto-scale factor, but the setters
			// store it unscaled; at factor 1.5 the default 4 reads back as 6.
			get	{ return (int)(m_RightMargin * DeviceDataSet.CDeviceContext.AutoScaleFactor); }
			set { m_RightMargin = value; }
		}

		[DefaultValue(1)]
		public int LeftMargin
		{
			get	{ return (int)(m_LeftMargin * DeviceDataSet.CDeviceContext.AutoScaleFactor); }
			set { m_LeftMargin = value; }
		}

		[DefaultValue(18)]
		public int CheckHeight
		{
			get	{ return (int)(m_Height * DeviceDataSet.CDeviceContext.AutoScaleFactor); }
			set { m_Height = value; }
		}

		[DefaultValue(1)]
		public int TopMargin
		{
			get	{ return (int)(m_TopMargin * DeviceDataSet.CDeviceContext.AutoScaleFactor); }
			set { m_TopMargin = value; }
		}

		public int ChecksCount
		{
			get 
			{
				if (m_Checks != null)
					return m_Checks.Length;
				else
					return 0;
			}
		}

		public CheckBox[] Checks
		{
			get { return m_Checks; }
			set 
			{ 
				if (value == null)
					return;

				// Each box is hooked to checkBox_CheckedChanged here, so its TabIndex must already
				// hold its bit number, or be set through BitGroup, before Value or the masks are
				// used.
				SuspendLayout();
				m_Checks = value;
				for (int i=0; i<m_Checks.Length; i++)
				{
					Controls.Add(m_Checks[i]); 

					if (!m_bControlUseOwnColor)
					{
						m_Checks[i].ForeColor = Color.Navy;
					}

					m_Checks[i].UseVisualStyleBackColor = false;
					m_Checks[i].BringToFront();
					m_Checks[i].CheckedChanged += new EventHandler(checkBox_CheckedChanged);
				}
				ResumeLayout(false); 
			}
		}
		
		[DefaultValue(null)]
		public virtual int[] BitGroup
		{
			get { return null; }
			set 
			{
				if (value == null)
					return;

				// Writes value[i] as box i's bit number, stopping at the shorter of the two
				// arrays.
				for (int i=0; i<ChecksCount && i<value.Length; i++)
					m_Checks[i].TabIndex = value[i];
			}
		}

		[DefaultValue(8)]
		public int CountPerRow
		{
			get { return m_CountPerRow; }
			set { m_CountPerRow = value; }
		}
		
		[DefaultValue(0)]
		public int DisableMask
		{
			get { return m_DisableMask; }
			set 
			{
				m_DisableMask = value;
				// A box is enabled only while its bit is clear; a mask of 0x5 disables the boxes
				// with TabIndex 0 and 2.
				for (int i=0; i<ChecksCount; i++)
					m_Checks[i].Enabled = ((m_DisableMask & (1<<m_Checks[i].TabIndex)) == 0);
			}
		}

		[DefaultValue(0)]
		public int UnvisileMask
		{
			get { return m_UnvisibleMask; }
			set 
			{
				m_UnvisibleMask = value;
				for (int i=0; i<ChecksCount; i++)
					m_Checks[i].Visible = ((m_UnvisibleMask & (1<<m_Checks[i].TabIndex)) == 0);
			}
		}

		public CSetpoint BindingSetpoint(CSetpoint s)
		{
			// Suppresses user-change handling while the boxes are synced. RaiseControlChanged
			// clears the flag, so it has to run last.
			m_bDisableEvent = true;
			
			m_Binding.BindingSetpoint(s);
			uint val = Value;
			for (int i=0; i<ChecksCount; i++)
				m_Checks[i].Checked = ((val & (1<<m_Checks[i].TabIndex)) != 0);

			RaiseControlChanged(true);
			return s;
		}

		public CSetpoint[] BindingSetpoint(CSetpoint s1, CSetpoint s2)
		{
			m_bDisableEvent = true;

			CSetpoint[] val = m_Binding.BindingSetpoint(s1, s2);
			uint val2 = Value;
			for (int i=0; i<ChecksCount; i++)
				m_Checks[i].Checked = ((val2 & (1<<m_Checks[i].TabIndex)) != 0);

			RaiseControlChanged(true);
			return val;
		}

		public CSetpoint GetAssociatedSetpoint()
		{
			return m_Binding.Setpoints[0];
		}

		[DefaultValue(typeof(UInt32), "0")]
		public uint Value
		{
			// If slot 1 reads 0x0001 and slot 0 reads 0x8000, Value is 0x00018000.
			get	{ return ((uint)(m_Binding.GetValue(1))) << 16 | ((uint)(m_Binding.GetValue(0))); }
			set
			{
				// Captured before the writes, so ControlChanged fires only when the packed value
				// actually differs; On_Check_Changed runs either way.
				uint oldVal = Value;
				m_bDisableEvent = true;
				for (int i=0; i<ChecksCount; i++)
				{
					bool bChecked = ((value & (1<<m_Checks[i].TabIndex)) != 0);
					m_Binding[m_Checks[i].TabIndex] = bChecked;
					m_Checks[i].Checked = bChecked;
				}

				RaiseControlChanged(oldVal != Value);
			}
		}

		#region Event Handlers

		protected void Checksbase_Resize(object sender, EventArgs e)
		{
			if (!m_bCreated)
				return;

			if (!m_AutoSize)
				return;

			SuspendLayout();

			Point p = new Point();

			Size sz = this.Size;
			sz.Width  -= 1;
			sz.Height -= 1;

			// At factor 1 with width 229, margins 1 and 4, and 8 per row, the column width is
			// (229-1-4)/8 = 28. Each box is 30 wide, and box 8 starts row 1 at (1, 19).
			int width = (this.Size.Width - LeftMargin - RightMargin) / m_CountPerRow;
			sz.Width = width + 2;
			sz.Height = CheckHeight;
			for (int i=0; i<ChecksCount; i++)
			{
				m_Checks[i].Size = sz;
				p.X = LeftMargin + (i % m_CountPerRow) * width;
				p.Y = TopMargin + (i / m_CountPerRow) * CheckHeight;
				m_Checks[i].Location = p;
			}

			ResumeLayout(false);
		}

		protected void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			if (m_bDisableEvent)
				return;

			CheckBox check = (CheckBox)sender;
			// The box's TabIndex selects the bit. Passing the box tells listeners which one
			// changed, whereas null from RaiseControlChanged marks a bulk update.
			m_Binding[check.TabIndex] = check.Checked;

			if (ControlChanged != null)
				ControlChanged(check);

			On_Check_Changed(check);
		}


		protected void RaiseControlChanged(bool raiseEvent)
		{
			if (raiseEvent && ControlChanged != null)
				ControlChanged(null);

			On_Check_Changed(null);

			m_bDisableEvent = false;
		}

		/// <summary>
		/// Override to react after each change; the argument is the toggled box, or null after
		/// Value or BindingSetpoint.
		/// </summary>
		protected virtual void On_Check_Changed(CheckBox check)
		{}
		#endregion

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

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Checksbase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "Checksbase";
			this.Size = new System.Drawing.Size(229, 49);
			this.Resize += new System.EventHandler(this.Checksbase_Resize);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

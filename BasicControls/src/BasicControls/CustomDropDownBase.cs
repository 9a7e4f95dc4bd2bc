/*
 * A user control that pairs a caption label with a drop-down-list combo box and wraps the combo's
 * item list and selection. Selection changes arrive through the combo's events. An index change
 * raises IndexChanged and then records the index. A value change is ignored once while firstBind
 * is set; after that it calls the overridable SelectedValueChanged hook, runs validation and
 * raises ControlChanged unless validation cancels. Resizing right-aligns the combo and places the
 * caption to its left, and setting Caption or BoxWidth re-runs that layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using Setpoint;
using System.ComponentModel;

namespace BasicControls
{

	/// <summary>
	/// Summary description for CustomDropDownBase.
	/// </summary>
	public class CustomDropDownBase : System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.Label m_Caption;
		protected System.Windows.Forms.ComboBox comboBox1;
		protected Setpoint.CSetpoint Setpoint;
		protected System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ToolTip toolTip1;
		protected int offset;

		public event Event_ControlChanged ControlChanged;

		protected System.Windows.Forms.ErrorProvider errorProvider2;

		/// <summary>
		/// Starts true in the constructor. The first SelectedValueChanged event only clears it, and
		/// the public setter lets callers re-arm it before rebinding.
		/// </summary>
		private bool firstBind;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool FirstBind
		{
			get { return firstBind; }
			set { firstBind = value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set only after InitializeComponent, so the resize layout does nothing until the
		/// constructor has finished building the child controls.
		/// </summary>
		protected bool m_bCreated;
		/// <summary>
		/// Holds -1 until the first index change. It is updated after IndexChanged handlers run, so
		/// during IndexChanged it still holds the index from before the change.
		/// </summary>
		private int m_prevSelectedIndex = -1;
		protected bool changed;

		public CustomDropDownBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.firstBind = true;
			this.m_bCreated = true;
			this.changed = false;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public int PreviousSelectedIndex { get { return this.m_prevSelectedIndex; } }

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool Changed { get { return this.changed; } }

		public int Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		#region methods wrapping the combobox

		public virtual bool AddRange(object[] itemsToAdd)
		{
			this.comboBox1.Items.AddRange(itemsToAdd);
			return true;
		}

		public virtual bool Add(object itemtoAdd)
		{
			comboBox1.Items.Add(itemtoAdd);
			return true;
		}

		public virtual void Insert(
			int index,
			object itemtoAdd)
		{
			comboBox1.Items.Insert(index, itemtoAdd);
		}

		public virtual void Remove(
			object itemToRemove
			)
		{
			comboBox1.Items.Remove(itemToRemove);
		}

		public virtual void RemoveAt(
			int index
			)
		{
			comboBox1.Items.RemoveAt(index);
		}

		public ComboBox.ObjectCollection Items
		{
			get
			{
				return comboBox1.Items;
			}
		}

		public void Clear()
		{
			comboBox1.Items.Clear();
		}

		public int ItemIndex(string itemName)
		{
			// IndexOf compares with Equals, so only items equal to this string match; it returns
			// -1 when none does.
			return comboBox1.Items.IndexOf(itemName);
		}

		public virtual int SelectedIndex
		{
			get
			{
				return this.comboBox1.SelectedIndex;
			}
			set
			{
				// Values at or beyond Count are silently ignored. Negative values pass through to
				// the ComboBox, where -1 clears the selection.
				if (value < comboBox1.Items.Count)
				{
					this.comboBox1.SelectedIndex = value;
				}
			}
		}

		[DefaultValue(null)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public virtual object SelectedValue
		{
			get
			{
				return this.comboBox1.SelectedValue;
			}
		}

		[DefaultValue(null)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public virtual object SelectedItem
		{
			get
			{
				return this.comboBox1.SelectedItem;
			}
			set
			{
				this.comboBox1.SelectedItem = value;
			}
		}

		[DefaultValue(null)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public virtual string SelectedText
		{
			get
			{
				return this.comboBox1.Text;
			}
		}

		#endregion

		#region properties wrapping the label

		public override Color ForeColor
		{
			get
			{
				return this.comboBox1.ForeColor;
			}
			set
			{
				// Colour is applied to the combo box, not to the caption label.
				this.comboBox1.ForeColor = value;
			}
		}
		#region Caption

		public string Caption
		{
			get
			{
				return this.m_Caption.Text;
			}
			set
			{
				this.m_Caption.Text = value;
				// The label is AutoSize, so new text can change its width; re-running the layout
				// keeps it flush against the combo. The handler ignores its arguments, so nulls
				// are passed.
				CustomDropDown_Resize(null, null);
			}
		}
		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public int TotalCount
		{
			get
			{
				return this.comboBox1.Items.Count;
			}
		}

		#region BoxWidth
		[Browsable(true)]
		public int BoxWidth
		{
			get
			{
				return this.comboBox1.Width;
			}
			set
			{
				this.comboBox1.Width = value;
				CustomDropDown_Resize(null, null);
			}
		}
		#endregion


		#endregion

		public event EventHandler IndexChanged;
		private void CustomDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.IndexChanged != null)
				this.IndexChanged(this, e);
			this.m_prevSelectedIndex = this.comboBox1.SelectedIndex;

		}

		protected virtual void SelectedValueChanged(object sender, System.EventArgs e)
		{
		}
		protected virtual void CustomDropDown_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// The first value change, typically raised while binding fills the list, is swallowed
			// so it is not reported as a user edit.
			if (this.firstBind == false)
			{
				this.SelectedValueChanged(sender, e);
				// OnValidating raises this control's Validating event so subscribers can set
				// Cancel. A cancel only suppresses ControlChanged; the hook has already run and
				// the selection stays changed.
				System.ComponentModel.CancelEventArgs cancel = new System.ComponentModel.CancelEventArgs();
				this.OnValidating(cancel);
				if (!cancel.Cancel)
					if (this.ControlChanged != null)
						this.ControlChanged(this);

			}
			else
				this.firstBind = false;
		}


		private void CustomDropDown_Resize(object sender, System.EventArgs e)
		{
			if (this.m_bCreated == false)
				return;

			this.SuspendLayout();
			// With the default sizes, width 191 and combo width 98 give combo X = 191 - 100 = 93.
			// Caption width 28 then gives caption X = 93 - 33 = 60. Only X is changed and Y is
			// kept.
			int x = this.Size.Width;

			// set the right edge of the combo box
			x -= this.comboBox1.Size.Width + 2;
			Point ptPos = this.comboBox1.Location;
			ptPos.X = x;
			this.comboBox1.Location = ptPos;

			// set the length and position of the label
			x -= this.m_Caption.Size.Width + 5;
			ptPos = this.m_Caption.Location;
			ptPos.X = x;
			this.m_Caption.Location = ptPos;

			this.ResumeLayout(false);

		}

		public void SetError(string message)
		{
			// The error icon is attached to the caption label, not the combo box.
			this.errorProvider1.SetError(m_Caption, message);
		}

		public void ClearError()
		{
			this.errorProvider1.Clear();
		}

		private void m_Caption_TextChanged(object sender, System.EventArgs e)
		{

		}

		public void setToolTip(ToolTip tooltip, string text)
		{
			// Uses the caller's ToolTip rather than this control's own toolTip1.
			tooltip.SetToolTip(this.comboBox1, text);
		}

		private void comboBox1_DropDown(object sender, System.EventArgs e)
		{
			ComboBox senderComboBox = (ComboBox)sender;
			System.Drawing.Graphics g = senderComboBox.CreateGraphics();
			System.Drawing.Font f = senderComboBox.Font;
			// Room for a scroll bar is added only when the items exceed MaxDropDownItems, because
			// only then does the list scroll.
			int vertScrollBarWidth =
				(senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
				? SystemInformation.VerticalScrollBarWidth : 0;

			// Starting from the current DropDownWidth means the list only ever widens. If it is 98
			// and the widest item measures 120 plus a 17-pixel scroll bar, it becomes 137.
			int newWidth = senderComboBox.DropDownWidth;
			foreach (Object obj in ((ComboBox)sender).Items)
			{
				int itemWidth = (int)g.MeasureString(obj.ToString(), f).Width
					+ vertScrollBarWidth;

				if (newWidth < itemWidth)
					newWidth = itemWidth;
			}
			senderComboBox.DropDownWidth = newWidth;
		}

		private void comboBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Forwards to the overridable hook, which does nothing unless a subclass overrides it.
			this.controlValidating(sender, e);
		}
		protected virtual void controlValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_Caption = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
			this.SuspendLayout();
			// 
			// m_Caption
			// 
			this.m_Caption.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_Caption.AutoSize = true;
			this.m_Caption.Location = new System.Drawing.Point(56, 8);
			this.m_Caption.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
			this.m_Caption.Name = "m_Caption";
			this.m_Caption.Size = new System.Drawing.Size(28, 13);
			this.m_Caption.TabIndex = 1;
			this.m_Caption.Text = "Text";
			this.m_Caption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_Caption.TextChanged += new System.EventHandler(this.m_Caption_TextChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(90, 5);
			this.comboBox1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(98, 21);
			this.comboBox1.TabIndex = 2;
			this.comboBox1.DropDown += new System.EventHandler(this.comboBox1_DropDown);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.CustomDropDown_SelectedIndexChanged);
			this.comboBox1.SelectedValueChanged += new System.EventHandler(this.CustomDropDown_SelectedValueChanged);
			this.comboBox1.Validating += new System.ComponentModel.CancelEventHandler(this.comboBox1_Validating);
			// 
			// errorProvider1
			// 
			this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this.errorProvider1.ContainerControl = this;
			this.errorProvider2.ContainerControl = this;
			// 
			// CustomDropDownBase
			// 
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.m_Caption);
			this.Name = "CustomDropDownBase";
			this.Size = new System.Drawing.Size(191, 30);
			this.Resize += new System.EventHandler(this.CustomDropDown_Resize);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}

/*
 * A ListView in Details view whose rows can be dragged to reorder them or moved between lists of
 * this type, and whose cells can be edited by showing a separate control on top of them.
 * OnItemDrag starts the drag with the item under the cursor. OnDragOver scrolls near the edges,
 * and OnDragDrop clones the source list's selected items into this list, then removes the
 * originals depending on the flags. The Associate methods store editor controls in column or
 * sub-item Tags. A click places the right editor over the clicked cell, and the editor's handlers
 * write the text back through m_CurrentItem and m_SubitemIndex.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BasicControls
{ 
    public class DragDropListView : System.Windows.Forms.ListView
	{
        /// <summary>
        /// Raised with the edited item and column index after an editor writes a value back into a
        /// cell.
        /// </summary>
        public event BasicControls.SubItemChanged OnSubItemChanged;
        /// <summary>
        /// A handler returning false stops the dropped items from being inserted; a refused move
        /// within this list then removes nothing. Removal from another source list is decided
        /// separately by the delete flag.
        /// </summary>
        public event BasicControls.BeforeDropItem OnBeforeDropItem;
        /// <summary>
        /// Raised once for each clone added by a drop, before UseParentForeColor recolours it.
        /// </summary>
        [Description("Called when new item is added to the list"), Category("Misc")]
        public event BasicControls.NewDropItemAdded OnNewDropItemAdded;
        public event BasicControls.LinkClicked OnLinkClicked;
        

        // Editable collocated controls
        private ListViewItem m_CurrentItem;
		/// <summary>
		/// Column of the cell under the last click, found by OnDoubleClick together with the row
		/// kept in m_CurrentItem; every editor handler writes to this pair, so it always targets
		/// whichever cell was clicked last.
		/// </summary>
		private int m_SubitemIndex;
		/// <summary>
		/// Client coordinates of the last mouse press, kept by OnMouseDown because the Click event
		/// that opens an editor carries no position.
		/// </summary>
		private Point m_Location;
		private System.ComponentModel.IContainer components = null;

        protected bool m_EnableDeleteExternalItem;
        protected bool m_UseParentForeColor;             
		/// <summary>
		/// A DataObject holding a plain object stores it under its type's full name, so this format
		/// finds the ListViewItem passed to DoDragDrop in OnItemDrag.
		/// </summary>
		private string m_DataFormat = "System.Windows.Forms.ListViewItem";

        protected bool m_EnableAddExternalItem = true;
        protected bool m_EnableUpDownMove = true;
        
        /// <summary>
        /// Scroll messages handled in WndProc so an open editor is not left over rows that have
        /// moved.
        /// </summary>
        private const int WM_HSCROLL = 0x114;   // See MSDN WM_HSCROLL message
        private const int WM_VSCROLL = 0x115;
                
		#region Initialize

        /// <summary>Public Constructor</summary>
        public DragDropListView():base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Initialize();
		}

        /// <summary>Public Constructor</summary>
        /// <param name="container">IContainer</param>
        public DragDropListView(System.ComponentModel.IContainer container):base()
		{
			// Registers the list with the container so the container disposes it.
			container.Add(this);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Initialize();
		}

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// InitializeComponent
        /// </summary>
		private void InitializeComponent()
		{
            SuspendLayout();
			Activation = ItemActivation.OneClick;
			Click += new System.EventHandler(OnDoubleClick); // all mouse Click activate one
            ResumeLayout(false);
        }

        /// <summary>
        /// Initialize
        /// </summary>
		public void Initialize()
		{
			m_SubitemIndex = 0;
			View = View.Details;
			FullRowSelect = true;
			// Records the press position that the Click handler later uses to find the clicked
			// cell.
			MouseDown += new MouseEventHandler(OnMouseDown);
			AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }
		#endregion

		#region Drag N Drop
        /// <summary>
        /// OnItemDrag
        /// </summary>
        /// <param name="e"></param>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			// Only the item under the cursor is placed in the data, but OnDragDrop copies every
			// selected item of that item's list.
			DoDragDrop(e.Item, DragDropEffects.Move);
			base.OnItemDrag (e);
		}
        /// <summary>
        /// OnDragEnter
        /// </summary>
        /// <param name="drgevent"></param>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			// Every entering drag is offered as a move; OnDragOver then refuses data that holds no
			// ListViewItem.
			drgevent.Effect = DragDropEffects.Move;
			base.OnDragEnter (drgevent);
		}

        /// <summary>
        /// EnableDeleteExternalItem. (Delete external item after list->OnDragDrop / default = false )
        /// </summary>
		[DefaultValue(false)]
		public bool EnableDeleteExternalItem
		{ 
			get{return m_EnableDeleteExternalItem;}
			set{m_EnableDeleteExternalItem = value;}
		}
		/// <summary>
        /// EnableAddExternalItem. (Add external item after list->OnDragDrop / default = true )
        /// </summary>
		[DefaultValue(true)]
		public bool EnableAddExternalItem
		{ 
			get{return m_EnableAddExternalItem;}
			set{m_EnableAddExternalItem = value;}
		}
        /// <summary>
        /// EnableUpDownMove. (Move item inside ListView / default = true )
        /// </summary>
		[DefaultValue(true)]
		public bool EnableUpDownMove
		{ 
			get{return m_EnableUpDownMove;}
			set{m_EnableUpDownMove = value;}
		}
		/// <summary>
		/// Indicate if the item foreground color is forced to same then parent.
        /// </summary>
		[DefaultValue(false)]
		public bool UseParentForeColor
		{ 
			get{return m_UseParentForeColor;}
			set{m_UseParentForeColor = value;}
		}

        
		/// <summary>
		/// OnDragDrop
		/// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
		{
			// Drop coordinates are in screen space and must be converted before GetItemAt.
			Point cp = PointToClient(new Point(drgevent.X, drgevent.Y));
			if (drgevent.Data.GetDataPresent(m_DataFormat, false))
			{
				ListViewItem hoverItem = drgevent.Data.GetData(m_DataFormat) as ListViewItem;
				ListView lst=hoverItem.ListView;
				if (hoverItem == null || lst==null) 
					return;
                // EnableUpDownMove only blocks reordering inside this list; drops from other lists
                // still go on.
                if (!m_EnableUpDownMove && lst == this)
                    return;

				// When the source is this list, BeginUpdate runs twice and is balanced by the two
				// EndUpdate calls below.
				BeginUpdate();
				lst.BeginUpdate();
				bool accepted = false;

				// A null result means the drop landed below the last row or on empty space, so the
				// clones are appended in selection order.
				ListViewItem dragToItem = GetItemAt(cp.X, cp.Y);
				if (dragToItem == null)
				{
                    if (m_EnableAddExternalItem || lst == this)
                    {// Add new item
                        if(OnBeforeDropItem==null || OnBeforeDropItem(lst, this)==true)
                        {
                            accepted = true;
                            foreach (ListViewItem item in lst.SelectedItems)
                            {
                                // Clones are added while the originals stay in place until the
                                // removal step, so a move within this list sends the rows to the
                                // end.
                                ListViewItem t = Items.Add((ListViewItem)item.Clone());
                                if (OnNewDropItemAdded != null)
                                    OnNewDropItemAdded(t);

                                if (m_UseParentForeColor) t.ForeColor = this.ForeColor;
                            }
                        }
                    }
                    if (lst == this ? accepted : m_EnableDeleteExternalItem)
                    {// Remove dragged item from its existing position
                        foreach (object item in lst.SelectedItems)
                            ((ListViewItem)item).Remove();
                    }
                }
                else
                {
					// Example: rows A,B,C,D,E, dragging B (index 1) onto D (index 3) gives 4;
					// clone B' goes in at 4 giving A,B,C,D,B',E, then removing B leaves
					// A,C,D,B',E, so B lands just after D.
					int dragToIndex = dragToItem.Index;

					// If we're dragging an item from the same control, move the drop point
					// So that we can drag to the top item. Only one item can be dragged at a time so index+1 is ok.
					if (hoverItem.ListView == dragToItem.ListView && hoverItem.Index < dragToIndex)
						dragToIndex += 1;

					
                    if (m_EnableAddExternalItem || lst == this)
                    {// Add new item
                        if (OnBeforeDropItem == null || OnBeforeDropItem(lst, this) == true)
                        {//Insert selected item from highter index
                            accepted = true;
                            // Inserting from the highest selected index down at the same position
                            // keeps the original order: selected X,Y at index 2 puts Y at 2, then
                            // X at 2 pushes Y to 3.
                            for (int i = lst.SelectedItems.Count - 1; i >= 0; i--)
                            {
                                ListViewItem t = Items.Insert(dragToIndex, (ListViewItem)lst.SelectedItems[i].Clone());
                                if (OnNewDropItemAdded != null)
                                    OnNewDropItemAdded(t);

                                if (m_UseParentForeColor) t.ForeColor = this.ForeColor;
                            }
                        }
                    }
					
                    if (lst == this ? accepted : m_EnableDeleteExternalItem)
                    {// Remove dragged item from its existing position
                        foreach (object item in lst.SelectedItems)
                            ((ListViewItem)item).Remove();
                    }
                }
				EndUpdate();
				lst.EndUpdate();
			}

            base.OnDragDrop(drgevent);
		}

        /// <summary>
        /// Get item of current mouse position
        /// </summary>
        /// <param name="e"></param>
        public ListViewItem GetDragItem(DragEventArgs e)
        {
            // Returns null when the drag holds no ListViewItem, letting outside handlers inspect
            // the dragged row without knowing the data format.
            ListViewItem item = null;
            if (e.Data.GetDataPresent(m_DataFormat, false))
                item = e.Data.GetData(m_DataFormat) as ListViewItem;
            return item;
        }
        /// <summary>
        /// OnDragOver
        /// </summary>
        /// <param name="drgevent"></param>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(m_DataFormat, false))
			{
				// Returns without calling the base handler, so the effect set on entry stays as it
				// was.
				if (!(drgevent.Data.GetData(m_DataFormat) is ListViewItem))
					return;

                Point cp = PointToClient(new Point(drgevent.X, drgevent.Y));
				ListViewItem item = GetItemAt(cp.X, cp.Y);
				

				// Over empty space the effect is left unchanged, which keeps the Move set in
				// OnDragEnter and allows appending at the end.
				if (item != null)
				{
					int index = item.Index;
					// Scroll if necessary
					if(cp.Y < 4 && index > 0)
					{
						// Within 4 pixels of the top edge, revealing the previous row scrolls the
						// list up while dragging.
						EnsureVisible(index - 1);
					}
					else
					{
						// Example: with a height of 200, a cursor at Y 197 is past 196, so the
						// next row is brought into view if there is one.
						if(cp.Y > Size.Height-4 && index + 1 < Items.Count)
						{
							EnsureVisible(index + 1);
						}
						else
						{
							EnsureVisible(index);
						}
					}

					drgevent.Effect = DragDropEffects.Move;
					
				}
				
			}
			else
			{
				// Data without the ListViewItem format cannot be dropped here.
				drgevent.Effect = DragDropEffects.None;
			}				
			
			base.OnDragOver (drgevent);
		}
        #endregion

        #region EdBox

        /// <summary>
        /// Make sure the editable controls will receive focus 
        /// when the mouse wheel is used. Focus messages are only generated when the mouse 
        /// cursor is inside the bounds of any editable collocated controls.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            // Taking focus makes an open editor lose focus, so its LostFocus or Validated handler
            // hides it or commits it before the rows scroll under it.
            if (msg.Msg == WM_VSCROLL || msg.Msg == WM_HSCROLL)
            {
                this.Focus();
            }
            base.WndProc(ref msg);
        }
        /// <summary>
        /// SelectedSubItemText
        /// </summary>
        public string SelectedSubItemText
        {
            get
            {
                // Empty when no cell has been clicked yet or the clicked column is beyond this
                // row's sub-items.
                if (m_CurrentItem == null || m_SubitemIndex >= m_CurrentItem.SubItems.Count)
                    return "";
                return m_CurrentItem.SubItems[m_SubitemIndex].Text;
            }
            set
            {
                if (m_CurrentItem != null && m_SubitemIndex < m_CurrentItem.SubItems.Count)
                    m_CurrentItem.SubItems[m_SubitemIndex].Text = value;

            }
        }


        /// <summary>
        /// Associate one column to combo box
        /// </summary>
        public void Associate(int index, ComboBox c)
	    {
		    // A column Tag serves every row of that column, and OnDoubleClick looks at it before
		    // any per-cell editor stored on a sub-item.
		    Columns[index].Tag = c;
		    c.Hide();
		    // Combo selection is written in OnComboSelectedIndexChanged, so losing focus only
		    // needs to hide the box.
		    c.LostFocus+=new EventHandler(OnControlLostFocus);
		    c.SelectedIndexChanged+=new EventHandler(OnComboSelectedIndexChanged);
		    c.BringToFront();
	    }
        /// <summary>
        /// Associate one column to list box
        /// </summary>
        public void Associate(int index, ListBox c)
	    {
		    Columns[index].Tag = c;
		    c.Hide();
		    c.LostFocus+=new EventHandler(OnControlLostFocus);
		    c.SelectedIndexChanged+=new EventHandler(OnListboxSelectedIndexChanged);
		    c.BringToFront();
	    }
        /// <summary>
        /// Associate one column to text box
        /// </summary>
        public void Associate(int index, TextBox c)
	    {
		    Columns[index].Tag = c;
		    c.Hide();
		    // Validated rather than LostFocus, so OnTextLostFocus commits the text only after
		    // validation lets focus leave.
		    c.Validated+=new EventHandler(OnTextLostFocus);
		    c.KeyPress+=new KeyPressEventHandler(OnControlKeyPress);
		    c.BringToFront();
	    }
        /// <summary>
        /// Associate one column to NumericUpDown
        /// </summary>
        public void Associate(int index, NumericUpDown c)
	    {
		    Columns[index].Tag = c;
		    c.Hide();
		    // Without a KeyPress handler, Enter and Escape do not close this editor; it commits
		    // only when validation passes on focus loss.
		    c.Validated+=new EventHandler(OnTextLostFocus);
		    c.BringToFront();
	    }
	
        

        /// <summary>
        /// Associate one unique row's column to text box
        /// </summary>
        public void AssociateRow(int column, int row, TextBox c)
	    {
		    // Columns[column].ListView is this list; the editor is used only for that one cell,
		    // and only while the column has no column-wide editor in its Tag.
		    Columns[column].ListView.Items[row].SubItems[column].Tag = c;
		    c.Hide();
		    c.Validated+=new EventHandler(OnTextLostFocus);
		    c.KeyPress+=new KeyPressEventHandler(OnControlKeyPress);
		    c.BringToFront();
	    }

        /// <summary>
        /// Associate one unique row's column's subitem to binded editbox
        /// </summary>
        public void AssociateSubitem(int column, int row, int index, EditBox c)
	    {
            // The two Tags link both ways: OnDoubleClick finds the editor from the sub-item, and
            // OnControlTextChanged finds the sub-item from the editor.
            ListViewItem.ListViewSubItem sub = Columns[column].ListView.Items[row].SubItems[index];
            sub.Tag = c;
            c.Tag = sub;
		
		    c.Column = column;
		    c.Row = row;
		    c.Hide();
		    // Validated only hides the box, because OnControlTextChanged has already copied each
		    // change into the cell.
		    c.Validated+=new EventHandler(OnControlLostFocus);
		    c.KeyPress+=new KeyPressEventHandler(OnControlKeyPress);
            c.TextChanged += new EventHandler(OnControlTextChanged);
		    c.BringToFront();
	    }
        /// <summary>
        /// Copies every text change straight into the linked sub-item without raising
        /// OnSubItemChanged; that event comes from OnControlKeyPress when Enter is pressed on a
        /// valid value.
        /// </summary>
        void OnControlTextChanged(object sender, EventArgs e)
        {
            ListViewItem.ListViewSubItem sub = ((Control)sender).Tag as ListViewItem.ListViewSubItem;
            if (sub != null)
                sub.Text = ((Control)sender).Text;

        }
	    /// <summary>
        /// Associate one unique row's column's subitem to curve
        /// </summary>
        public void AssociateSubitem(int column, int row, int index, Curve c)
	    {
            Columns[column].ListView.Items[row].SubItems[index].Tag = c;
            c.Tag = Columns[column].ListView.Items[row].SubItems[index];
		
		    c.Row = row;
		    c.Column = column;
		    c.Hide();
		    c.Validated+=new EventHandler(OnControlLostFocus);
            // The curve reports changes through ControlChanged, and OnSelectedTextChanged copies
            // its selected text into the linked cell.
            c.ControlChanged += new Utility.Event_ControlChanged(OnSelectedTextChanged);
		    c.BringToFront();
	    }
        private void OnSelectedTextChanged(Control sender)
        {
            ListViewItem.ListViewSubItem sub = sender.Tag as ListViewItem.ListViewSubItem;
            if(sub != null)
                sub.Text = ((Curve)sender).getSelectedText();

            // Reports the last clicked cell, not the row and column stored on the curve.
            if (OnSubItemChanged != null)
                OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
        }
	    
	    
	    /// <summary>
	    /// Serves combo, list, edit box, curve and link editors, whose values are either written
	    /// elsewhere or not edited, so hiding loses nothing.
	    /// </summary>
	    private void OnControlLostFocus(Object sender, EventArgs e)
	    {
		    ((Control)sender).Hide();
	    }
        /// <summary>
        /// Associate one unique row's column's subitem to link label
        /// </summary>
        public void AssociateSubitem(int column, int row, int index, LinkLabel c)
        {
            ListViewItem.ListViewSubItem sub = Columns[column].ListView.Items[row].SubItems[index];
            sub.Tag = c;
            c.Tag = sub;
            c.Hide();
            c.Validated += new EventHandler(OnControlLostFocus);
            c.BringToFront();
            // The label shows a link rather than editable text; OnDoubleClick shows it and raises
            // OnLinkClicked.
            c.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }
	    private void OnTextLostFocus(Object sender, EventArgs e)
	    {
		    // Writes into the last clicked cell, so it relies on a click having set m_CurrentItem
		    // before the editor was shown.
		    m_CurrentItem.SubItems[m_SubitemIndex].Text = ((Control)sender).Text;
		    ((Control)sender).Hide();
		    if(OnSubItemChanged!=null)
			    OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
	    }
	    private void OnControlKeyPress(Object sender, KeyPressEventArgs e)
	    {
		    // Character 27 is Escape: the editor is hidden and the cell keeps its old text.
		    if(e.KeyChar == 27)
		    {
			    ((Control)sender).Hide();
		    }
		    else if(e.KeyChar == '\r')
		    {
			    ((Control)sender).Hide();
                // On Enter the box is hidden first; an EditBox reporting an invalid value is shown
                // again and nothing is written.
                bool isvalid = true;
                if (sender is EditBox)
                    isvalid = ((EditBox)sender).IsValid;
                if (isvalid)
                {
                    m_CurrentItem.SubItems[m_SubitemIndex].Text = ((Control)sender).Text;
                    if (OnSubItemChanged != null)
                        OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
                }
                else
                    ((Control)sender).Show();
		    }
	    }

	    
	    private void OnComboSelectedIndexChanged(Object sender, EventArgs e)
	    {
		    ComboBox cmb = (ComboBox)sender;
		    // A cleared selection gives -1, so nothing is written, but the box is still hidden.
		    if(cmb.SelectedIndex >=0)
		    {
			    m_CurrentItem.SubItems[m_SubitemIndex].Text = cmb.Items[cmb.SelectedIndex].ToString();
			    if(OnSubItemChanged!=null)
				    OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
		    }
		    cmb.Hide();
		    // Returns keyboard focus to the list once the choice is made.
		    Focus();
	    }

	    private void OnListboxSelectedIndexChanged(Object sender, EventArgs e)
	    {
		    ListBox lst = (ListBox)sender;
		    if(lst.SelectedIndex >=0)
		    {
			    m_CurrentItem.SubItems[m_SubitemIndex].Text = lst.Items[lst.SelectedIndex].ToString();
			    if(OnSubItemChanged!=null)
				    OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
		    }
		    lst.Hide();
		    Focus();
	    }

	    /// <summary>
        /// OnMouseDown
        /// </summary>
	    public void OnMouseDown(Object sender, MouseEventArgs e)
	    {
		    m_Location.X = e.X;
		    m_Location.Y = e.Y;
	    }

	    /// <summary>
        /// OnDoubleClick
        /// </summary>
	    public void OnDoubleClick(Object sender, EventArgs e)
	    {
		    // Runs on every single click, because InitializeComponent wires Click to it, using the
		    // press position saved by OnMouseDown.
		    m_CurrentItem = GetItemAt(m_Location.X,m_Location.Y);
		
		    if(m_CurrentItem==null)
			    return;

		    m_SubitemIndex = 0;
		    int total = 0;
            int width = 0;
		    // Example: column widths 100, 80, 120 and an offset of 150: column 0 fails since 150
		    // is not below 100, total becomes 100, and column 1 matches with 100 < 150 < 180,
		    // leaving index 1 and total 100.
		    int offset = m_Location.X-m_CurrentItem.Bounds.Left;
            m_SubitemIndex = 0;
            while (m_SubitemIndex < Columns.Count)
            {
                width = Columns[m_SubitemIndex].Width;
                // Columns 2 pixels wide or less are skipped, and a click exactly on a boundary
                // matches no column, leaving the index equal to Columns.Count.
                if (width > 2 && offset > total && offset < total + width)
                    break;

                total += width;
                m_SubitemIndex++;
            }

		    // Converts the matched column's start back to client x, which is negative when the
		    // list is scrolled right.
		    offset = total + m_CurrentItem.Bounds.Left;
		    // A column starting more than 4 pixels left of the visible area is mostly scrolled
		    // away, so no editor is opened.
		    if(offset < -4)
                return;

            // Also stops when the click matched no column or the column is narrower than 8 pixels.
            if (m_SubitemIndex >= Columns.Count || width < 8)
                return;

            //------------- EditBox/Curves-------------
            if (Columns[m_SubitemIndex].Tag == null)
            {
                // Without a column-wide editor, the per-cell editor is read from the clicked row's
                // sub-item Tag.
                Control ctrl = (Control)Columns[m_SubitemIndex].ListView.Items[m_CurrentItem.Index].SubItems[m_SubitemIndex].Tag;
                if (ctrl is LinkLabel)
                {
                    // The link is sized to the first column and placed 3 pixels inside the row's
                    // position, whatever column was clicked.
                    ctrl.Size = new Size(this.Columns[0].Width, 16);
                    ctrl.Location = new Point(this.Columns[m_SubitemIndex].ListView.Items[m_CurrentItem.Index].Position.X + 3, this.Columns[m_SubitemIndex].ListView.Items[m_CurrentItem.Index].Position.Y + 3);
                    ctrl.Show();
                    ctrl.Focus();
                    if (OnLinkClicked != null)
                        OnLinkClicked((LinkLabel)ctrl);
                    
                }
                else
                {
                    if (ctrl != null && ctrl.Enabled)
                    {
                        ctrl.Size = new Size(width - 2, ctrl.Size.Height);
                        // Location is the list's place in its parent, so the editor lands over the
                        // cell only if it shares the list's parent.
                        ctrl.Location = new Point(Location.X + offset + 4, Location.Y + m_CurrentItem.Bounds.Y);
                        // A row with fewer sub-items than columns has nothing to edit here, so the
                        // editor is placed but not shown.
                        if (m_SubitemIndex > m_CurrentItem.SubItems.Count - 1)
                            return;
                        ctrl.Text = m_CurrentItem.SubItems[m_SubitemIndex].Text;
                        ctrl.Show();
                        ctrl.Focus();
                    }
                }
            }
            else
            {
                // A column-wide editor is shown for any row without checking its Enabled state.
                Control ctrl = (Control)Columns[m_SubitemIndex].Tag;
                ctrl.Size = new Size(width - 2, ctrl.Size.Height);
                ctrl.Location = new Point(Location.X + offset + 4, Location.Y + m_CurrentItem.Bounds.Y);
                if (m_SubitemIndex > m_CurrentItem.SubItems.Count - 1)
                    return;
                ctrl.Text = m_CurrentItem.SubItems[m_SubitemIndex].Text;
                ctrl.Show();
                ctrl.Focus();
            }
	    }
        #endregion
    }
}

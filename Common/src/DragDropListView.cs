/*
 * A details-mode ListView that moves or copies rows by drag and drop, within one list or between
 * lists, and edits a cell in place through a ComboBox, ListBox, TextBox or NumericUpDown attached
 * to its column. A drag starts in OnItemDrag, OnDragOver scrolls near the edges, and OnDragDrop
 * clones the source list's selected rows into this list and then may remove the originals. For
 * editing, OnMouseDown records the click point and OnDoubleClick turns it into m_CurrentItem and
 * m_SubitemIndex. It then shows the column's control over that cell. The control's handlers write
 * the text back into that same cell and raise OnSubItemChanged, so they depend on the double-click
 * having run first.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Common
{
    //OnSubItemChanged delegate
    public delegate void SubItemChanged(ListViewItem item, Int32 subitemindex);

    public class DragDropListView : ListView
    {
        /// <summary>
        /// Raised after an editor control writes a new value into a cell, with the row and the
        /// column index that changed.
        /// </summary>
        public event SubItemChanged OnSubItemChanged;

        //Drag and Drop
        private string m_DataFormat = typeof(ListViewItem).ToString();
        /// <summary>
        /// When true, dropping rows from another list removes them from that list, so the drop is a
        /// move and not a copy.
        /// </summary>
        protected bool m_EnableDeleteExternalItem = false;
        /// <summary>
        /// When false, rows dragged in from another list are not added here.
        /// </summary>
        protected bool m_EnableAddExternalItem = true;
        /// <summary>
        /// When false, any drop whose dragged row already belongs to this list is ignored, so rows
        /// cannot be reordered.
        /// </summary>
        protected bool m_EnableUpDownMove = true;
        /// <summary>
        /// When true, rows added by a drop take this list's ForeColor instead of the colour copied
        /// from the source.
        /// </summary>
        protected bool m_UseParentForeColor = false;


        /// <summary>
        /// The row and column picked by the last double-click; every editor handler reads and
        /// writes this cell.
        /// </summary>
        private ListViewItem m_CurrentItem;
        private Int32 m_SubitemIndex;
        /// <summary>
        /// Client coordinates of the last mouse press, used by OnDoubleClick because DoubleClick
        /// carries no position.
        /// </summary>
        private Point m_Location;
        private System.ComponentModel.IContainer components;


        //consts
        private const int WM_HSCROLL = 276;
        private const int WM_VSCROLL = 277;


        public DragDropListView()
        {
            this.DoubleBuffered = true;
            InitializeComponent();
            // Initialize subscribes the mouse handlers, so each call adds another subscription.
            Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        // ------------------------------------------------------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public DragDropListView(IContainer container)
        {
            this.DoubleBuffered = true;
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Initialize();
        }

        public void Initialize()
        {
            m_SubitemIndex = 0;

            View = View.Details;
            FullRowSelect = true;
            this.MouseDown += new MouseEventHandler(OnMouseDown);
            this.DoubleClick += new EventHandler(OnDoubleClick);
        }

        /// <summary>
        /// DoDragDrop blocks until the drop ends, so OnDragOver and OnDragDrop run before
        /// base.OnItemDrag.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // Set the drag data.

            DoDragDrop(e.Item, DragDropEffects.Move);

            base.OnItemDrag(e);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Any data is accepted on entry; OnDragOver and OnDragDrop decide whether it is really
            // a row.
            drgevent.Effect = DragDropEffects.Move;
            base.OnDragEnter(drgevent);
        }

        [DefaultValue(false)]
        public bool EnableDeleteExternalItem
        {
            get { return m_EnableDeleteExternalItem; }
            set { m_EnableDeleteExternalItem = value; }
        }

        [DefaultValue(true)]
        public bool EnableAddExternalItem
        {
            get { return m_EnableAddExternalItem; }
            set { m_EnableAddExternalItem = value; }
        }

        [DefaultValue(true)]
        public bool EnableUpDownMove
        {
            get { return m_EnableUpDownMove; }
            set { m_EnableUpDownMove = value; }
        }
        [DefaultValue(false)]
        public bool UseParentForeColor
        {
            get { return m_UseParentForeColor; }
            set { m_UseParentForeColor = value; }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {

            // Drag coordinates are in screen space and GetItemAt needs client coordinates.
            Point w_CP = PointToClient(new Point(drgevent.X, drgevent.Y));
            // Ensure that the list item is dragged.

            if (drgevent.Data.GetDataPresent(m_DataFormat, false))
            {

                ListViewItem w_Source = (drgevent.Data.GetData(m_DataFormat)) as ListViewItem;

                // Despite its name, w_Destination is the list that owns the dragged row, so it is
                // the source of the drop.
                ListView w_Destination = (w_Source == null) ? null : w_Source.ListView;

                if (w_Source == null || w_Destination == null)
                    return;
                if ((EnableUpDownMove == false) && (w_Destination == this))
                    return;

                // When the source is this list, both calls lock the same control, and the two
                // EndUpdate calls below balance them.
                BeginUpdate();
                w_Destination.BeginUpdate();
                ListViewItem w_DestinationItem = GetItemAt(w_CP.X, w_CP.Y);

                // A drop on empty space appends the rows at the end, so reordering within this
                // list moves them to the bottom.
                if (w_DestinationItem == null)
                {

                    if ((EnableAddExternalItem == true) || (w_Destination == this))
                    {
                        foreach (ListViewItem w_Item in w_Destination.SelectedItems)
                        {
                            ListViewItem w_NewItem = (ListViewItem)Items.Add((ListViewItem)w_Item.Clone());
                            if (m_UseParentForeColor == true)
                                w_NewItem.ForeColor = this.ForeColor;
                        }
                    }

                    // Originals are removed only after the clones are added. Removal from another
                    // list depends on this list's EnableDeleteExternalItem, so with the default
                    // false a drag from another list copies.
                    if ((m_EnableDeleteExternalItem == true) || (w_Destination == this))
                    {
                        foreach (ListViewItem w_Item in w_Destination.SelectedItems)
                        {
                            w_Item.Remove();
                        }
                    }

                }
                else
                {
                    int w_DestinationIndex = w_DestinationItem.Index;


                    //如果考虑拖放的覆盖关系,需要将相应列表的序号增加1
                    if (w_Source.ListView == w_DestinationItem.ListView && w_Source.Index < w_DestinationIndex)
                        w_DestinationIndex++;

                    if ((EnableAddExternalItem == true) || (w_Destination == this))
                    {

                        // Going from the last selected row to the first while inserting at a fixed
                        // index keeps the selected rows in their original order. Example: A, B
                        // inserts B at 4 and then A at 4, giving A, B.
                        for (int i = w_Destination.SelectedItems.Count - 1; i >= 0; i--)
                        {
                            ListViewItem w_NewItem = (ListViewItem)Items.Insert(w_DestinationIndex, (ListViewItem)w_Destination.SelectedItems[i].Clone());
                            if (m_UseParentForeColor == true)
                                w_NewItem.ForeColor = this.ForeColor;
                        }

                    }

                    if ((m_EnableDeleteExternalItem == true) || (w_Destination == this))
                    {
                        foreach (ListViewItem w_Item in w_Destination.SelectedItems)
                        {
                            w_Item.Remove();
                        }
                    }
                }
                EndUpdate();
                w_Destination.EndUpdate();
            }

            base.OnDragDrop(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(m_DataFormat, false))
            {
                // Data in the row format that is not a ListViewItem leaves this method without
                // setting an effect or calling the base.
                if (!(drgevent.Data.GetData(m_DataFormat) is ListViewItem))
                    return;

                Point w_CP = PointToClient(new Point(drgevent.X, drgevent.Y));

                ListViewItem w_DestinationItemf = GetItemAt(w_CP.X, w_CP.Y);
                if (w_DestinationItemf != null)
                {
                    int w_DestinationIndex = w_DestinationItemf.Index;
                    // Within 4 pixels of the top or bottom edge, the neighbouring row is revealed,
                    // which scrolls the list during a drag.
                    if (w_CP.Y < 4 && w_DestinationIndex > 0)     //On the Edge Up
                    {
                        EnsureVisible(w_DestinationIndex - 1);
                    }
                    else if (w_CP.Y > Size.Height - 4 && w_DestinationIndex + 1 < Items.Count)       //On the Edge Down
                    {
                        EnsureVisible(w_DestinationIndex + 1);
                    }
                    else
                    {
                        EnsureVisible(w_DestinationIndex);
                    }
                    drgevent.Effect = DragDropEffects.Move;
                }
            }
            else
                drgevent.Effect = DragDropEffects.None;

            base.OnDragOver(drgevent);
        }

        protected override void WndProc(ref Message msg)
        {
            // 276 and 277 are the Win32 horizontal and vertical scroll messages. Taking focus
            // makes an open editor lose focus, so the handlers wired in Associate hide it.
            if (msg.Msg == WM_VSCROLL || msg.Msg == WM_HSCROLL)
                Focus();

            base.WndProc(ref msg);
        }

        public string SelectedSubItemText
        {
            get
            {
                // Returns an empty string when no cell has been picked or the row has fewer
                // subitems than the picked column; the setter ignores the same cases.
                if (m_CurrentItem == null || m_SubitemIndex >= m_CurrentItem.SubItems.Count) return "";
                return m_CurrentItem.SubItems[m_SubitemIndex].Text;
            }
            set
            {
                if (m_CurrentItem != null && m_SubitemIndex < m_CurrentItem.SubItems.Count)
                    m_CurrentItem.SubItems[m_SubitemIndex].Text = value;
            }
        }

        public void Associate(Int32 index, ComboBox c)
        {
            // The control is stored in the column's Tag, which is how OnDoubleClick finds the
            // editor for a cell; index must be a valid column.
            Columns[index].Tag = c;
            c.Hide();
            c.LostFocus += new EventHandler(OnControlLostFocus);
            c.SelectedIndexChanged += new EventHandler(OnComboSelectedIndexChanged);
            // Brings the control to the front among its siblings, so when shown it draws above the
            // list rather than behind it.
            c.BringToFront();
        }

        public void Associate(Int32 index, ListBox c)
        {
            Columns[index].Tag = c;
            c.Hide();
            c.LostFocus += new EventHandler(OnControlLostFocus);
            c.SelectedIndexChanged += new EventHandler(OnListboxSelectedIndexChanged);
            c.BringToFront();
        }
        public void Associate(Int32 index, TextBox c)
        {
            Columns[index].Tag = c;
            c.Hide();
            // A TextBox commits when focus leaves it (Validated), commits on Enter, and hides on
            // Escape without committing.
            c.Validated += new EventHandler(OnTextLostFocus);
            c.KeyPress += new KeyPressEventHandler(OnControlKeyPress);
            c.BringToFront();
        }

        public void Associate(Int32 index, NumericUpDown c)
        {
            Columns[index].Tag = c;
            c.Hide();
            // A NumericUpDown has no key handling here and commits only through Validated.
            c.Validated += new EventHandler(OnTextLostFocus);
            c.BringToFront();
        }
        public ListViewItem GetCurrentItem()
        {
            return m_CurrentItem;
        }

        private void OnControlLostFocus(Object sender, EventArgs e)
        {
            ((Control)sender).Hide();
        }

        private void OnTextLostFocus(Object sender, EventArgs e)
        {
            // Writes into the cell picked by the double-click that showed this control.
            m_CurrentItem.SubItems[m_SubitemIndex].Text = ((Control)sender).Text;
            ((Control)sender).Hide();

            if (OnSubItemChanged != null)
                OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
        }

        private void OnControlKeyPress(Object sender, KeyPressEventArgs e)
        {
            // 27 is the Escape character.
            if (e.KeyChar == 27)
            {
                ((Control)sender).Hide();
                return;
            }

            if (e.KeyChar == '\r')
            {
                m_CurrentItem.SubItems[m_SubitemIndex].Text = ((Control)sender).Text;
                ((Control)sender).Hide();

                if (OnSubItemChanged != null)
                    OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
            }
        }

        private void OnComboSelectedIndexChanged(Object sender, EventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            // SelectedIndex -1 writes nothing, but the control is still hidden and focus goes back
            // to the list.
            if (c.SelectedIndex >= 0)
            {
                m_CurrentItem.SubItems[m_SubitemIndex].Text = c.Items[c.SelectedIndex].ToString();

                if (OnSubItemChanged != null)
                    OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
            }
            c.Hide();
            Focus();
        }

        private void OnListboxSelectedIndexChanged(Object sender, EventArgs e)
        {
            ListBox c = (ListBox)sender;
            if (c.SelectedIndex >= 0)
            {
                m_CurrentItem.SubItems[m_SubitemIndex].Text = c.Items[c.SelectedIndex].ToString();

                if (OnSubItemChanged != null)
                    OnSubItemChanged(m_CurrentItem, m_SubitemIndex);
            }
            c.Hide();
            Focus();
        }

        public void OnMouseDown(object sender, MouseEventArgs e)
        {
            m_Location.X = e.X;
            m_Location.Y = e.Y;
        }

        public void OnDoubleClick(object sender, EventArgs e)
        {
            m_CurrentItem = GetItemAt(m_Location.X, m_Location.Y);
            if (m_CurrentItem == null) return;

            m_SubitemIndex = 0;
            Int32 width = 0;
            Int32 realwidth = 0;

            Int32 x = m_Location.X - m_CurrentItem.Bounds.Left;
            m_SubitemIndex = 0;

            // Walks the columns in collection order, adding up their widths until the click offset
            // falls strictly inside a column wider than 2 pixels. Example: widths 100, 80, 120 and
            // x = 150 stop at column 1 with width = 100 and realwidth = 80. An x exactly on a
            // boundary, such as 100, matches no column, leaving the index at Columns.Count.
            while (m_SubitemIndex < Columns.Count)
            {
                realwidth = Columns[m_SubitemIndex].Width;
                if ((realwidth > 2) && (x > width) && (x < (width + realwidth)))
                    break;
                width += realwidth;
                m_SubitemIndex++;
            }

            x = width + m_CurrentItem.Bounds.Left;
            // A column whose left edge lies more than 4 pixels off the left side, an unmatched
            // click, a column narrower than 8 pixels, or a column with no associated control all
            // end without editing.
            if (x < -4) return;
            if (m_SubitemIndex >= Columns.Count || realwidth < 8)
                return;
            if (Columns[m_SubitemIndex].Tag == null)
                return;

            Control c = (Control)Columns[m_SubitemIndex].Tag;

            // The editor is 2 pixels narrower than the column and keeps its own height.
            c.Size = new Size(realwidth - 2, c.Size.Height);
            // The point is offset by this list's Location, so it is in the list's parent's
            // coordinates. The control must share that parent, and the row must have a subitem for
            // this column.
            c.Location = new Point(Location.X + x + 4, Location.Y + m_CurrentItem.Bounds.Y);
            c.Text = m_CurrentItem.SubItems[m_SubitemIndex].Text;
            c.Show();
            c.Focus();
        }
    }
}

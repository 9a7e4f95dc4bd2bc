using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Common
{
	/// <summary>
	/// A list view that double buffers its drawing.
	/// </summary>
	public class ExListView : ListView
	{
		public ExListView()
		{
            this.DoubleBuffered = true;
        }

        public ExListView(System.ComponentModel.IContainer container)
        {
            this.DoubleBuffered = true;
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
        }

        /// <summary>
        /// Assigns only when the text differs, so unchanged cells do not trigger a redraw.
        /// </summary>
        public void UpdateSubItemText(ListViewItem item, int index, string text)
        {
            if (item.SubItems[index].Text != text)
            {
                item.SubItems[index].Text = text;
            }
        }
    }//end of class
}

/*
 * Callback signature naming a ListViewItem and the index of its changed subitem.
 */
using System.Windows.Forms;

namespace Common
{
  public delegate void SubItemChanged(ListViewItem item, int subItemIndex);
}

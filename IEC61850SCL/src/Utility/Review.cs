/*
 * Declares a delegate type for handlers that receive a changed Control.
 */
using System.Windows.Forms;

namespace Utility {
    public delegate void Event_ControlChanged(Control control);
}

/*
 * Stores a list of controls together with a parent control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DeviceDataSet
{
    public class ChangesControl
    {
        #region Constructors & Properties

        private List<object> controls;
        private Control parentControl;

        public ChangesControl(List<object> Controls, Control parent)
        {
            // Keeps the caller's list reference, so later changes to that list are seen here.
            controls = Controls;
            parentControl = parent;
        }

        #endregion
    }
}

/*
 * Shows a ConfDataSet services model as a tree node, keeps it in Tag and a field, and subscribes
 * to its PropertyChanged so every change calls update_values.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class ConfDataSetServicesNode : GenericNode
    {
        private tServiceForConfDataSet confDataSet;
        public ConfDataSetServicesNode(tServiceForConfDataSet rc)
        {
            if (rc != null)
            {
                Name = "ConfDataSet";
                Tag = rc;
                confDataSet = rc;
                rc.PropertyChanged += (sender, e) => { this.update_values(); };
            }


        }

        private void update_values()
        {
        }

    }
}

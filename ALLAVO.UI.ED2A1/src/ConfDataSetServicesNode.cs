/*
 * Shows a configured-data-set service description as a node named "ConfDataSet", with the
 * description as its Tag. It subscribes to the description's PropertyChanged, but update_values
 * has an empty body, so changes leave the node as it is.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;

namespace ALLAVO.UI.ED2A1
{
    public class ConfDataSetServicesNode : GenericNode
    {
        private tServiceForConfDataSet confDataSet;

        public ConfDataSetServicesNode(tServiceForConfDataSet rc)
        {
            if (rc == null)
                return;
            Name = "ConfDataSet";
            Tag = rc;
            this.confDataSet = rc;
            confDataSet.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                update_values();
            };
        }
        private void update_values()
        {
        }


    }
}

/*
 * Shows a tServiceWithMax model as a tree node named ConfSigRefServicesNode, keeps it in Tag and a
 * field, and subscribes to its PropertyChanged so every change calls update_values.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class ConfSigRefServicesNodeServicesNode : GenericNode
    {
        private tServiceWithMax ConfSigRef;
        public ConfSigRefServicesNodeServicesNode(tServiceWithMax rc)
        {
            if (rc != null)
            {
                Name = "ConfSigRefServicesNode";
                Tag = rc;
                ConfSigRef = rc;
                rc.PropertyChanged += (sender, e) => { this.update_values(); };

            }


        }

        private void update_values()
        {
        }
    }
}

/*
 * Wraps a tValueHandling object as a node named ValueHandling, keeping it in Tag and calling
 * update_values whenever it raises PropertyChanged.
 */
using IEC61850.SCL.ALNELIO;
using System.ComponentModel;
using System.Windows.Forms;

namespace ALLAVO.UI.ALNELIO
{
    public class ValueHandlingServicesNode : GenericNode
    {
        private tValueHandling Valhandle = null;

        public ValueHandlingServicesNode(tValueHandling rc)
        {
            // A null object leaves the node unnamed, untagged and unsubscribed.
            if (rc == null)
                return;
            Name = "ValueHandling";
            Tag = rc;
            Valhandle = rc;
            Valhandle.PropertyChanged += delegate (object sender, PropertyChangedEventArgs e)
            {
                update_values();
            };

        }

        private void update_values()
        {
          
        }
    }
}

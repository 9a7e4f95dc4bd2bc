/*
 * Wraps a tValueHandling element as a node named "ValueHandling", keeping it as Tag and in a
 * field, and reacting to its PropertyChanged events.
 */
using ALLAVO.UI.ED2A1.Extensions;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class ValueHandlingServicesNode : GenericNode
    {
        private tValueHandling Valhandle;
        public ValueHandlingServicesNode(tValueHandling rc) 
        {
            // With a null element the node keeps its default Name and Tag.
            if (rc == null)
            {
                return;
            }
            Name = "ValueHandling";
            Tag = rc;
            Valhandle = rc;
            Valhandle.PropertyChanged += (sender, e) =>
            {
                update_values();
            };
        }

        private void update_values()
        {
           
        }
    }
}

/*
 * Wraps a tServiceWithMax model in a tree node named ConfLogServices and keeps it in Tag; null
 * leaves both unset.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class ConfLogServicesNode : GenericNode
    {
        public ConfLogServicesNode(tServiceWithMax rc)
        {
            if (rc != null)
            {
                Name = "ConfLogServices";
                Tag = rc;

            }
        }
    }
}

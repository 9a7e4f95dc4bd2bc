/*
 * Wraps a tServiceWithMax model in a tree node named GSSE and keeps it in Tag; null leaves both
 * unset.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class GSSEServicesNode : GenericNode
    {
        public GSSEServicesNode(tServiceWithMax rc)
        {
            if (rc != null)
            {
                Name = "GSSE";
                Tag = rc;

            }
        }
    }
}

/*
 * Wraps a tConfLNs model in a tree node named ConfLNs and keeps it in Tag; null leaves both unset.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class ConfLNServicesNode:GenericNode
    {
        public ConfLNServicesNode(tConfLNs rc)
        {
            if (rc != null)
            {
                Name = "ConfLNs";
                Tag = rc;

            }
        }
    }
}

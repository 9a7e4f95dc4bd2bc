/*
 * Wraps a tConfLNs object as a node named "ConfLNs"; a null argument leaves the node unnamed and
 * without a Tag.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class ConfLNServicesNode : GenericNode
    {
        public ConfLNServicesNode(tConfLNs rc)
        {
            if (rc == null)
                return;
            Name = "ConfLNs";
            Tag = (tConfLNs)rc;
        }
    }
}

/*
 * Wraps a tServiceWithMaxNonZero object as a node named "ConfLogServices"; a null argument leaves
 * it unnamed and without a Tag.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class ConfLogServicesNode : GenericNode
    {
        public ConfLogServicesNode(tServiceWithMaxNonZero rc)
        {
            if (rc == null)
                return;
            Name = "ConfLogServices";
            Tag = (tServiceWithMaxNonZero)rc;
        }
    }
}

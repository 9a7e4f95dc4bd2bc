/*
 * Wraps a millisecond duration in a tree node named Max Time and keeps it in Tag; null leaves both
 * unset.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class MaxTimeNode : GenericNode
    {
        public MaxTimeNode(tDurationInMilliSec maxt)
        {
            if (maxt != null)
            {
                Name = "Max Time";
                Tag = maxt;

            }
        }
    }
}

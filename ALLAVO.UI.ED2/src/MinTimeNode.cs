/*
 * Wraps a constant millisecond duration in a tree node named Min Time and keeps it in Tag; null
 * leaves both unset.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class MinTimeNode : GenericNode
    {
        public MinTimeNode(tDurationInMilliSecConst mint)
        {
            if (mint != null)
            {
                Name = "Min Time";
                Tag = mint;

            }
        }
    }
}

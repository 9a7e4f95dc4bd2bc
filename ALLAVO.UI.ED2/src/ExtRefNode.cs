/*
 * Labels an external-reference node with a path built from its device, node and data fields, and
 * keeps the reference in Tag.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class ExtRefNode:GenericNode
    {
        public ExtRefNode(tExtRef extref)
        {
            if (extref != null)
            {
                // With ldInst "LD0", prefix "", lnClass "XCBR", lnInst "1", doName "Pos" and
                // daName "", the label is "LD0/XCBR1.Pos". An empty name adds no dot.
                string ss = extref.ldInst + "/" + extref.prefix + extref.lnClass + extref.lnInst;
                if (extref.doName != "")
                    ss += "." + extref.doName;
                if (extref.daName != "")
                    ss += "." + extref.daName;
                Name = ss;
                Tag = extref;
            }
        }
    }
}

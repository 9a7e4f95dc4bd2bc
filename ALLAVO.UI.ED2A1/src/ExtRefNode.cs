/*
 * Names a node after an external reference: ldInst + "/" + prefix + lnClass + lnInst, then "." +
 * doName and "." + daName when each is not "". For example, ldInst "LD0", prefix "", lnClass
 * "XCBR", lnInst "1", doName "Pos" and daName "" give "LD0/XCBR1.Pos".
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;


namespace ALLAVO.UI.ED2A1
{
    public class ExtRefNode : GenericNode
    {


        public ExtRefNode(tExtRef extref) : base()
        {
            if (extref == null)
                return;

            string name = extref.ldInst + "/" + extref.prefix + extref.lnClass + extref.lnInst;
            if (extref.doName != "")
                name = name + "." + extref.doName;
            if (extref.daName != "")
                name = name + "." + extref.daName;
            Name = name;
            Tag = (tExtRef)extref;
        }
    }
}

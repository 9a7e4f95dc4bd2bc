/*
 * Wraps an SCL tP element as a tree node named after its type, keeping the element in Tag.
 */
using IEC61850.SCL.ED2A1;


namespace ALLAVO.UI.ED2A1
{
    public class PNode : GenericNode
    {
        #region Constructor
        public PNode(tP p)
        {
            if (p == null) return;

            Name = p.type;

            this.Tag = p;
        }
        #endregion
    }
}

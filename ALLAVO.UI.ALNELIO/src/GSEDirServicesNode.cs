/*
 * Tree node named GSEDir that carries a GSEDir service entry in Tag; null input leaves the name
 * and Tag unset.
 */
using EDSCL_MIX = IEC61850.SCL.ALNELIO;

namespace ALLAVO.UI.ALNELIO
{
    public class GSEDirServicesNode : GenericNode
    {
        public GSEDirServicesNode(EDSCL_MIX.tServiceYesNo rc)
            : base()
        {
            if (rc == null)
                return;
            this.Name = "GSEDir";
            this.Tag = rc;
        }
    }
}

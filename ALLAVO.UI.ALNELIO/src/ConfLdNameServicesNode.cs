/*
 * Tree node for a ConfLdName service entry; null input leaves it unnamed and untagged.
 */
using EDSCL_MIX = IEC61850.SCL.ALNELIO;

namespace ALLAVO.UI.ALNELIO
{
	public class ConfLdNameServicesNode : GenericNode
	{
		public ConfLdNameServicesNode (EDSCL_MIX.tServiceYesNo rc)
			: base()
		{
			if (rc == null)
				return;
			this.Name = "ConfLdName";
			this.Tag = rc;
		}
	}
}

/*
 * Tree node named GSESettings that carries the settings in Tag; null input leaves both unset.
 */
using EDSCL_MIX = IEC61850.SCL.ALNELIO;

namespace ALLAVO.UI.ALNELIO
{
	public class GSESettingsServicesNode : GenericNode
	{
		public GSESettingsServicesNode (EDSCL_MIX.tGSESettings rc)
			: base()
		{
			if (rc == null)
				return;
			this.Name = "GSESettings";
			this.Tag = rc;
		}
	}
}

/*
 * Sets id, lnClass ("ITCI") and iedType only; this node type holds no data objects.
 */
namespace IEC61850.SCL.ALNELIO
{
	public class ITCI : CommonLogicalNode
	{
		public ITCI(string lnType, string iedType)
			: base(lnType, iedType)
		{
			this.id = lnType;
			this.lnClass = tLNClassEnum.ITCI.ToString();
			this.iedType = iedType;
		}
	}
}

/*
 * Sets id, lnClass ("ITMI") and iedType only; this node type holds no data objects.
 */
namespace IEC61850.SCL.ALNELIO
{
	public class ITMI : CommonLogicalNode
	{
		public ITMI(string lnType, string iedType)
			: base(lnType, iedType)
		{
			this.id = lnType;
			this.lnClass = tLNClassEnum.ITMI.ToString();
			this.iedType = iedType;
		}
	}
}

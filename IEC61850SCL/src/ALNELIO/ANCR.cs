/*
 * Describes the ANCR logical node as a CommonLogicalNode. Its constructor builds every data object
 * up front, each from its fixed name plus the node's lnType and iedType, so a fresh node holds no
 * null member. The properties then return or swap those instances.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class ANCR : CommonLogicalNode
    {
		private BSC TapChgField;

		private INC OpCntRsField;

		private SPS AutoField;

		private SPS LocField;

		private SPC LColField;

		private SPC RColField;

		private ING HaRstField;
    	/// <summary>
    	/// After the base call, id becomes lnType itself and lnClass becomes the enum member's
    	/// name, so lnType "ANCR_1" gives id "ANCR_1" and lnClass "ANCR".
    	/// </summary>
    	public ANCR(string lnType, string iedType) : base(lnType, iedType)
		{
			id = lnType;
			lnClass = tLNClassEnum.ANCR.ToString();
			this.iedType = iedType;
			TapChgField = new BSC("TapChg", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			AutoField = new SPS("Auto", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
			LColField = new SPC("LCol", lnType, iedType);
			RColField = new SPC("RCol", lnType, iedType);
			HaRstField = new ING("HaRst", lnType, iedType);
		}

		[Required]
		public BSC TapChg
		{
			get => TapChgField;
            set => TapChgField = value;
        }
		public INC OpCntRs
		{
			get => OpCntRsField;
            set => OpCntRsField = value;
        }
		public SPC LCol
		{
			get => LColField;

            set => LColField = value;
        }

		public SPC RCol
		{
			get => RColField;
            set => RColField = value;
        }

		public SPS Auto
		{
			get => AutoField;
            set => AutoField = value;
        }
		[Required]
		public SPS Loc
		{
			get => LocField;
            set => LocField = value;
        }
    }
}

/*
 * Describes the AVCO logical node as a CommonLogicalNode. Its constructor creates nine data
 * objects, two ASG, one BSC, one INC and five SPS, each from its own name and the node's lnType
 * and iedType, and the properties return or replace them.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class AVCO : CommonLogicalNode
    {
		private ASG LimAOvField;

		private ASG LimVOvField;

		private BSC TapChgField;

		private INC OpCntRsField;

		private SPS AutoField;

		private SPS BlkAOvField;

		private SPS BlkEFField;

		private SPS BlkVOvField;

		private SPS LocField;
    	/// <summary>
    	/// Each call builds new instances, so two AVCO nodes never share a data object unless one
    	/// is assigned through a setter.
    	/// </summary>
    	public AVCO(string lnType, string iedType) : base(lnType, iedType)
		{
			id = lnType;
			lnClass = tLNClassEnum.AVCO.ToString();
			this.iedType = iedType;
			LimAOvField = new ASG("LimAOv", lnType, iedType);
			LimVOvField = new ASG("LimVOv", lnType, iedType);
			TapChgField = new BSC("TapChg", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			AutoField = new SPS("Auto", lnType, iedType);
			BlkAOvField = new SPS("BlkAOv", lnType, iedType);
			BlkEFField = new SPS("BlkEF", lnType, iedType);
			BlkVOvField = new SPS("BlkVOv", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
		}

		public ASG LimAOv
		{
			get => LimAOvField;
            set => LimAOvField = value;
        }

		public ASG LimVOv
		{
			get => LimVOvField;
            set => LimVOvField = value;
        }
		/// <summary>
		/// TapChg and Loc are the two members marked Required in this class.
		/// </summary>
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

		public SPS Auto
		{
			get => AutoField;
            set => AutoField = value;
        }

		public SPS BlkAOv
		{
			get => BlkAOvField;
            set => BlkAOvField = value;
        }

		public SPS BlkEF
		{
			get => BlkEFField;
            set => BlkEFField = value;
        }
		[Required]
		public SPS Loc
		{
			get => LocField;
            set => LocField = value;
        }
    }
}

/*
 * Describes the ARCO logical node as a CommonLogicalNode. The constructor creates seven data
 * objects, one BSC, one INC and five SPS, each keyed by its own name and the node's lnType and
 * iedType, and each property reads or replaces one of them.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class ARCO : CommonLogicalNode
    {
		private BSC TapChgField;

		private INC OpCntRsField;

		private SPS AutoField;

		private SPS DschBlkField;

		private SPS LocField;

		private SPS NeutAlmField;

		private SPS VOvStField;
    	/// <summary>
    	/// lnClass comes from the enum member name, so it reads "ARCO" whatever lnType is passed;
    	/// id simply repeats lnType.
    	/// </summary>
    	public ARCO(string lnType, string iedType) : base(lnType, iedType)
		{
			id = lnType;
			lnClass = tLNClassEnum.ARCO.ToString();
			this.iedType = iedType;
			TapChgField = new BSC("TapChg", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			AutoField = new SPS("Auto", lnType, iedType);
			DschBlkField = new SPS("DschBlk", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
			NeutAlmField = new SPS("NeutAlm", lnType, iedType);
			VOvStField = new SPS("VOvSt", lnType, iedType);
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

		public SPS Auto
		{
			get => AutoField;
            set => AutoField = value;
        }

		public SPS DschBlk
		{
			get => DschBlkField;
            set => DschBlkField = value;
        }
		[Required]
		public SPS Loc
		{
			get => LocField;
            set => LocField = value;
        }

		public SPS NeutAlm
		{
			get => NeutAlmField;
            set => NeutAlmField = value;
        }

		public SPS VOvSt
		{
			get => VOvStField;
            set => VOvStField = value;
        }
    	
    }
}

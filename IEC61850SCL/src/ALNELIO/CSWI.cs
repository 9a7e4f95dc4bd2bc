/*
 * Describes the CSWI logical node as a CommonLogicalNode holding eight data objects, two ACT, four
 * DPC, one INC and one SPS. All are created in the constructor from their names and the node's
 * lnType and iedType, and properties read or replace them.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class CSWI : CommonLogicalNode
    {
		private ACT OpClsField;

		private ACT OpOpnField;

		private DPC PosField;

		private DPC PosAField;

		private DPC PosBField;

		private DPC PosCField;

		private INC OpCntRsField;

		private SPS LocField;
    	/// <summary>
    	/// Each of the four DPC objects gets a distinct name, "Pos", "PosA", "PosB" and "PosC",
    	/// though they share type and constructor arguments.
    	/// </summary>
    	public CSWI(string lnType, string iedType) : base(lnType, iedType)
		{
			id = lnType;
			lnClass = tLNClassEnum.CSWI.ToString();
			this.iedType = iedType;
			OpClsField = new ACT("OpCls", lnType, iedType);
			OpOpnField = new ACT("OpOpn", lnType, iedType);
			PosField = new DPC("Pos", lnType, iedType);
			PosAField = new DPC("PosA", lnType, iedType);
			PosBField = new DPC("PosB", lnType, iedType);
			PosCField = new DPC("PosC", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
		}
		public ACT OpCls
		{
			get => OpClsField;
            set => OpClsField = value;
        }
		public ACT OpOpn
		{
			get => OpOpnField;
            set => OpOpnField = value;
        }
		/// <summary>
		/// Pos is the only CSWI member marked Required.
		/// </summary>
		[Required]
		public DPC Pos
		{
			get => PosField;
            set => PosField = value;
        }

		public DPC PosA
		{
			get => PosAField;
            set => PosAField = value;
        }

		public DPC PosB
		{
			get => PosBField;
    		set => PosBField = value;
    	}

		public DPC PosC
		{
			get => PosCField;
    		set => PosCField = value;
    	}

		private INC OpCntRs
		{
			get => OpCntRsField;
    		set => OpCntRsField = value;
    	}

		public SPS Loc
		{
			get => LocField;
    		set => LocField = value;
    	}
    }
}

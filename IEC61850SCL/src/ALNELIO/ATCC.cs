/*
 * Describes the ATCC logical node as a CommonLogicalNode holding thirty-four data objects: ten
 * ASG, one BSC, one DPC, one INC, three ING, two INS, one ISC, seven MV, four SPC, two SPG and two
 * SPS. The constructor fills every field, passing each object its own name along with the node's
 * lnType and iedType. Each field is reached through a property of the same name that can read or
 * replace it.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class ATCC : CommonLogicalNode
    {
		private ASG BlkLVField;

		private ASG BlkRVField;

		private ASG BndCtrField;

		private ASG BndWidField;

		private ASG LDCRField;

		private ASG LDCXField;

		private ASG LDCZField;

		private ASG LimLodAField;

		private ASG RnbkRVField;

		private ASG VRedValField;

		private BSC TapChgField;

		private DPC ParOpField;

		private INC OpCntRsField;

		private ING CtlDlTmmsField;

		private ING TapBlkLField;

		private ING TapBlkRField;

		private INS HiTapPosField;

		private INS LoTapPosField;

		private ISC TapPosField;

		private MV CircAField;

		private MV CtlVField;

		private MV HiCtlVField;

		private MV HiDmdAField;

		private MV LoCtlVField;

		private MV LodAField;

		private MV PhAngField;

		private SPC LTCBlkField;

		private SPC LTCDragRsField;

		private SPC VRed1Field;

		private SPC VRed2Field;

		private SPG LDCField;

		private SPG TmDlChrField;

		private SPS AutoField;

		private SPS LocField;
    	/// <summary>
    	/// Construction order need not follow field order; here PhAng is built before LodA. Each
    	/// object depends only on its name string and the two constructor arguments, so no step
    	/// relies on an earlier one.
    	/// </summary>
    	public ATCC(string lnType, string iedType) : base(lnType, iedType)
		{
			// id is set to lnType and lnClass to the enum member's name text, "ATCC", after the
			// base constructor has already received the same two strings.
			id = lnType;
			lnClass = tLNClassEnum.ATCC.ToString();
			this.iedType = iedType;
			// The name string given to each object matches its property name, e.g. "BlkLV" for
			// BlkLV, so keep the two in step when adding or renaming a member.
			BlkLVField = new ASG("BlkLV", lnType, iedType);
			BlkRVField = new ASG("BlkRV", lnType, iedType);
			BndCtrField = new ASG("BndCtr", lnType, iedType);
			BndWidField = new ASG("BndWid", lnType, iedType);
			LDCRField = new ASG("LDCR", lnType, iedType);
			LDCXField = new ASG("LDCX", lnType, iedType);
			LDCZField = new ASG("LDCZ", lnType, iedType);
			LimLodAField = new ASG("LimLodA", lnType, iedType);
			RnbkRVField = new ASG("RnbkRV", lnType, iedType);
			VRedValField = new ASG("VRedVal", lnType, iedType);
			TapChgField = new BSC("TapChg", lnType, iedType);
			ParOpField = new DPC("ParOp", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			CtlDlTmmsField = new ING("CtlDlTmms", lnType, iedType);
			TapBlkLField = new ING("TapBlkL", lnType, iedType);
			TapBlkRField = new ING("TapBlkR", lnType, iedType);
			HiTapPosField = new INS("HiTapPos", lnType, iedType);
			LoTapPosField = new INS("LoTapPos", lnType, iedType);
			TapPosField = new ISC("TapPos", lnType, iedType);
			CircAField = new MV("CircA", lnType, iedType);
			CtlVField = new MV("CtlV", lnType, iedType);
			HiCtlVField = new MV("HiCtlV", lnType, iedType);
			HiDmdAField = new MV("HiDmdA", lnType, iedType);
			LoCtlVField = new MV("LoCtlV", lnType, iedType);
			PhAngField = new MV("PhAng", lnType, iedType);
			LodAField = new MV("LodA", lnType, iedType);
			LTCBlkField = new SPC("LTCBlk", lnType, iedType);
			LTCDragRsField = new SPC("LTCDragRs", lnType, iedType);
			VRed1Field = new SPC("VRed1", lnType, iedType);
			VRed2Field = new SPC("VRed2", lnType, iedType);
			LDCField = new SPG("LDC", lnType, iedType);
			TmDlChrField = new SPG("TmDlChr", lnType, iedType);
			AutoField = new SPS("Auto", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
		}

		/// <summary>
		/// Each setter stores the assigned object as is, null included, with no check that its name
		/// or lnType matches. The instance made by the constructor is then no longer held by this
		/// node.
		/// </summary>
		public ASG BlkLV
		{
			get => BlkLVField;
    		set => BlkLVField = value;
    	}

		public ASG BlkRV
		{
			get => BlkRVField;
    		set => BlkRVField = value;
    	}

		public ASG BndCtr
		{
			get => BndCtrField;
    		set => BndCtrField = value;
    	}

		public ASG BndWid
		{
			get => BndWidField;
    		set => BndWidField = value;
    	}

		public ASG LDCR
		{
			get => LDCRField;
    		set => LDCRField = value;
    	}

		public ASG LDCX
		{
			get => LDCXField;
    		set => LDCXField = value;
    	}

		public ASG LDCZ
		{
			get => LDCZField;
    		set => LDCZField = value;
    	}

		public ASG LimLodA
		{
			get => LimLodAField;
    		set => LimLodAField = value;
    	}

		public ASG RnbkRV
		{
			get => RnbkRVField;
    		set => RnbkRVField = value;
    	}

		public ASG VRedVal
		{
			get => VRedValField;
    		set => VRedValField = value;
    	}

		public BSC TapChg
		{
			get => TapChgField;
    		set => TapChgField = value;
    	}
		/// <summary>
		/// ParOp, CtlV and Loc are the only ATCC members carrying the Required attribute; TapChg,
		/// marked Required in ANCR, ARCO and AVCO, is not marked here.
		/// </summary>
		[Required]
		public DPC ParOp
		{
			get => ParOpField;
    		set => ParOpField = value;
    	}

		public INC OpCntRs
		{
			get => OpCntRsField;
    		set => OpCntRsField = value;
    	}

		public ING CtlDlTmms
		{
			get => CtlDlTmmsField;
    		set => CtlDlTmmsField = value;
    	}

		public ING TapBlkL
		{
			get => TapBlkLField;
    		set => TapBlkLField = value;
    	}

		public ING TapBlkR
		{
			get => TapBlkRField;
    		set => TapBlkRField = value;
    	}

		/// <summary>
		/// HiTapPos and LoTapPos are INS objects kept apart from the ISC TapPos; all three are
		/// independent instances created in the constructor.
		/// </summary>
		public INS HiTapPos
		{
			get => HiTapPosField;
    		set => HiTapPosField = value;
    	}

		public INS LoTapPos
		{
			get => LoTapPosField;
    		set => LoTapPosField = value;
    	}

		public ISC TapPos
		{
			get => TapPosField;
    		set => TapPosField = value;
    	}

		public MV CircA
		{
			get => CircAField;
    		set => CircAField = value;
    	}
		[Required]
		public MV CtlV
		{
			get => CtlVField;
    		set => CtlVField = value;
    	}

		public MV HiCtlV
		{
			get => HiCtlVField;
    		set => HiCtlVField = value;
    	}

		public MV HiDmdA
		{
			get => HiDmdAField;
    		set => HiDmdAField = value;
    	}

		public MV LoCtlV
		{
			get => LoCtlVField;
    		set => LoCtlVField = value;
    	}

		public MV LodA
		{
			get => LodAField;
    		set => LodAField = value;
    	}

		public MV PhAng
		{
			get => PhAngField;
    		set => PhAngField = value;
    	}

		/// <summary>
		/// The four SPC members, LTCBlk, LTCDragRs, VRed1 and VRed2, are set up the same way as the
		/// other data objects and differ only in type and name.
		/// </summary>
		public SPC LTCBlk
		{
			get => LTCBlkField;
    		set => LTCBlkField = value;
    	}

		public SPC LTCDragRs
		{
			get => LTCDragRsField;
    		set => LTCDragRsField = value;
    	}

		public SPC VRed1
		{
			get => VRed1Field;
    		set => VRed1Field = value;
    	}

		public SPC VRed2
		{
			get => VRed2Field;
    		set => VRed2Field = value;
    	}

		public SPG LDC
		{
			get => LDCField;
    		set => LDCField = value;
    	}

		public SPG TmDlChr
		{
			get => TmDlChrField;
    		set => TmDlChrField = value;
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

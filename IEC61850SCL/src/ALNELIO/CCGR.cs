/*
 * Models one logical node of class CCGR as a set of data objects. The constructor hands lnType and
 * iedType to CommonLogicalNode, records lnType as the node's id and the enum name as its class,
 * then builds one object per field, each given its own name plus the same lnType and iedType. The
 * public properties then read or replace those objects.
 */
namespace IEC61850.SCL.ALNELIO
{
    /// <summary>
    /// CCGR creates every data object in the constructor and marks none of them Required, so all of
    /// them are optional.
    /// </summary>
    public class CCGR : CommonLogicalNode
    {
		/// <summary>
		/// Each field below holds one data object, typed by its common data class (ASG, DPL, INC,
		/// INS, MV, SPC or SPS), and is filled once by the constructor.
		/// </summary>
		private ASG OilTmpSetField;

		private DPL EENameField;

		/// <summary>
		/// The fan and pump control objects are INC, so their commands carry integer values rather
		/// than on/off states.
		/// </summary>
		private INC FanCtlField;

		private INC FanCtlGenField;

		private INC PmpCtlField;

		private INC PmpCtlGenField;

		private INS EEHealthField;

		private INS OpTmhField;

		private MV EnvTmpField;

		private MV FanAField;

		private MV FanFlwField;

		private MV OilMotAField;

		private MV OilTmpInField;

		private MV OilTmpOutField;

		private SPC CECtlField;

		private SPS AutoField;

		private SPS FanOvCurField;

		private SPS PmpAlmField;

		private SPS PmpOvCurField;
    	/// <summary>
    	/// Both arguments reach all nineteen data objects unchanged, so every object shares this
    	/// node's lnType and iedType.
    	/// </summary>
    	public CCGR(string lnType, string iedType) : base(lnType, iedType)
		{
			// id takes the lnType string, so a node built with lnType "CCGR_1" gets id "CCGR_1".
			id = lnType;
			// lnClass comes from ToString on the enum member, so it reads "CCGR" and follows
			// tLNClassEnum rather than a separate literal.
			lnClass = tLNClassEnum.CCGR.ToString();
			this.iedType = iedType;
			// The data object's name is the first argument, and it is the only argument that
			// differs from one object to the next.
			OilTmpSetField = new ASG("OilTmpSet", lnType, iedType);
			EENameField = new DPL("EEName", lnType, iedType);
			FanCtlField = new INC("FanCtl", lnType, iedType);
			FanCtlGenField = new INC("FanCtlGen", lnType, iedType);
			PmpCtlField = new INC("PmpCtl", lnType, iedType);
			PmpCtlGenField = new INC("PmpCtlGen", lnType, iedType);
			EEHealthField = new INS("EEHealth", lnType, iedType);
			OpTmhField = new INS("OpTmh", lnType, iedType);
			EnvTmpField = new MV("EnvTmp", lnType, iedType);
			FanAField = new MV("FanA", lnType, iedType);
			FanFlwField = new MV("FanFlw", lnType, iedType);
			OilMotAField = new MV("OilMotA", lnType, iedType);
			// The name string is passed through unchanged, so whatever is written here is the
			// exact data object name that is output.
			OilTmpInField = new MV("OilTmpIn", lnType, iedType);
			OilTmpOutField = new MV("OilTmpOut", lnType, iedType);
			CECtlField = new SPC("CECtl", lnType, iedType);
			AutoField = new SPS("Auto", lnType, iedType);
			FanOvCurField = new SPS("FanOvCur", lnType, iedType);
			PmpAlmField = new SPS("PmpAlm", lnType, iedType);
			PmpOvCurField = new SPS("PmpOvCur", lnType, iedType);
		}

		/// <summary>
		/// Each property returns the object the constructor made until its setter replaces it;
		/// setters store any value, null included, without checks.
		/// </summary>
		public ASG OilTmpSet
		{
			get => OilTmpSetField;
            set => OilTmpSetField = value;
        }

		public DPL EEName
		{
			get => EENameField;
            set => EENameField = value;
        }

		public INC FanCtl
		{
			get => FanCtlField;
            set => FanCtlField = value;
        }

		public INC FanCtlGen
		{
			get => FanCtlGenField;
            set => FanCtlGenField = value;
        }

		public INC PmpCtl
		{
			get => PmpCtlField;
            set => PmpCtlField = value;
        }

		public INC PmpCtlGen
		{
			get => PmpCtlGenField;
            set => PmpCtlGenField = value;
        }

		public INS EEHealth
		{
			get => EEHealthField;
            set => EEHealthField = value;
        }

		public INS OpTmh
		{
			get => OpTmhField;
            set => OpTmhField = value;
        }

		public MV EnvTmp
		{
			get => EnvTmpField;
            set => EnvTmpField = value;
        }

		public MV FanA
		{
			get => FanAField;
            set => FanAField = value;
        }

		public MV FanFlw
		{
			get => FanFlwField;
            set => FanFlwField = value;
        }

		public MV OilMotA
		{
			get => OilMotAField;
            set => OilMotAField = value;
        }

		public MV OilTmpIn
		{
			get => OilTmpInField;
            set => OilTmpInField = value;
        }

		public MV OilTmpOut
		{
			get => OilTmpOutField;
            set => OilTmpOutField = value;
        }

		public SPC CECtl
		{
			get => CECtlField;
            set => CECtlField = value;
        }

		public SPS Auto
		{
			get => AutoField;
            set => AutoField = value;
        }

		public SPS FanOvCur
		{
			get => FanOvCurField;
            set => FanOvCurField = value;
        }

		public SPS PmpAlm
		{
			get => PmpAlmField;
            set => PmpAlmField = value;
        }

		/// <summary>
		/// Like the others, this property only forwards to its backing field, so a replacement is
		/// seen by every later read.
		/// </summary>
		public SPS PmpOvCur
		{
			get => PmpOvCurField;
            set => PmpOvCurField = value;
        }
    	
    }
}

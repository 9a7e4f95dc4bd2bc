/*
 * Describes the CPOW logical node as a CommonLogicalNode. The constructor creates two ACT, one ING
 * and two SPS data objects from their names plus lnType and iedType, and each property reads or
 * replaces one.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class CPOW : CommonLogicalNode
    {
		private ACT OpClsField;

		private ACT OpOpnField;

		private ING MaxDlTmmsField;

		private SPS StrPOWField;

		private SPS TmExcField;
    	/// <summary>
    	/// lnClass is the enum member name "CPOW" and id repeats lnType.
    	/// </summary>
    	public CPOW(string lnType, string iedType) : base(lnType, iedType)
		{
			id = lnType;
			lnClass = tLNClassEnum.CPOW.ToString();
			this.iedType = iedType;
			OpClsField = new ACT("OpCls", lnType, iedType);
			OpOpnField = new ACT("OpOpn", lnType, iedType);
			MaxDlTmmsField = new ING("MaxDlTmms", lnType, iedType);
			StrPOWField = new SPS("StrPOW", lnType, iedType);
			TmExcField = new SPS("TmExc", lnType, iedType);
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

		public ING MaxDlTmms
		{
			get => MaxDlTmmsField;
            set => MaxDlTmmsField = value;
        }

		public SPS StrPOW
		{
			get => StrPOWField;
            set => StrPOWField = value;
        }
		/// <summary>
		/// TmExc is the only CPOW member marked Required.
		/// </summary>
		[Required]
		public SPS TmExc
		{
			get => TmExcField;
    		set => TmExcField = value;
    	}
    }
}

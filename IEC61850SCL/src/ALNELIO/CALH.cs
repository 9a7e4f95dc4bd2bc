/*
 * Describes the CALH logical node as a CommonLogicalNode with three SPS data objects, each built
 * in the constructor from its name plus lnType and iedType.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class CALH : CommonLogicalNode
    {
		private SPS AlmLstOvField;

		private SPS GrAlmField;

		private SPS GrWrnField;
    	public CALH(string lnType, string iedType) : base(lnType, iedType)
		{
			id = lnType;
			lnClass = tLNClassEnum.CALH.ToString();
			this.iedType = iedType;
			AlmLstOvField = new SPS("AlmLstOv", lnType, iedType);
			GrAlmField = new SPS("GrAlm", lnType, iedType);
			GrWrnField = new SPS("GrWrn", lnType, iedType);
		}

		public SPS AlmLstOv
		{
			get => AlmLstOvField;
            set => AlmLstOvField = value;
        }
		/// <summary>
		/// GrAlm is the only CALH member marked Required.
		/// </summary>
		[Required]
		public SPS GrAlm
		{
			get => GrAlmField;
            set => GrAlmField = value;
        }

		public SPS GrWrn
		{
			get => GrWrnField;
            set => GrWrnField = value;
        }
    }
}

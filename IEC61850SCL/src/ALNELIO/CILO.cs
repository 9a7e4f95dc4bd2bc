/*
 * Describes the CILO logical node as a CommonLogicalNode with two SPS data objects, EnaCls and
 * EnaOpn, both built in the constructor.
 */
namespace IEC61850.SCL.ALNELIO
{
    public class CILO : CommonLogicalNode
    {
		private SPS EnaClsField;

		private SPS EnaOpnField;
    	public CILO(string lnType, string iedType) : base(lnType, iedType)
		{
			id = lnType;
			lnClass = tLNClassEnum.CILO.ToString();
			this.iedType = iedType;
			EnaClsField = new SPS("EnaCls", lnType, iedType);
			EnaOpnField = new SPS("EnaOpn", lnType, iedType);
		}
		/// <summary>
		/// Both members of this class are marked Required.
		/// </summary>
		[Required]
		public SPS EnaCls
		{
			get => EnaClsField;
            set => EnaClsField = value;
        }
		[Required]
		public SPS EnaOpn
		{
			get => EnaOpnField;
            set => EnaOpnField = value;
        }
    	
    }
}

/*
 * Defines the GSAL logical node class with six data objects: two INC counters and four SEC
 * objects. The constructor builds each with its property name and the node's lnType and iedType,
 * and all six properties are marked [Required].
 */
namespace IEC61850.SCL.ALNELIO
{
	public class GSAL : CommonLogicalNode
	{
		private INC NumCntRsField;

		private INC OpCntRsField;

		private SEC AcsCtlFailField;

		private SEC AuthFailField;

		private SEC InaField;

		private SEC SvcViolField;

		public GSAL(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Runs after the base constructor, so id, lnClass and iedType end up as set here;
			// lnClass is the enum member name "GSAL".
			this.id = lnType;
			this.lnClass = tLNClassEnum.GSAL.ToString();
			this.iedType = iedType;

			// Each name string matches the property that exposes the object.
			NumCntRsField = new INC("NumCntRs", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			AcsCtlFailField = new SEC("AcsCtlFail", lnType, iedType);
			AuthFailField = new SEC("AuthFail", lnType, iedType);
			InaField = new SEC("Ina", lnType, iedType);
			SvcViolField = new SEC("SvcViol", lnType, iedType);
		}

		[Required]
		public INC NumCntRs
		{
			get
			{
				return NumCntRsField;
			}
			set
			{
				NumCntRsField = value;
			}
		}

		[Required]
		public INC OpCntRs
		{
			get
			{
				return OpCntRsField;
			}
			set
			{
				OpCntRsField = value;
			}
		}

		[Required]
		public SEC AcsCtlFail
		{
			get
			{
				return AcsCtlFailField;
			}
			set
			{
				AcsCtlFailField = value;
			}
		}

		[Required]
		public SEC AuthFail
		{
			get
			{
				return AuthFailField;
			}
			set
			{
				AuthFailField = value;
			}
		}

		[Required]
		public SEC Ina
		{
			get
			{
				return InaField;
			}
			set
			{
				InaField = value;
			}
		}

		[Required]
		public SEC SvcViol
		{
			get
			{
				return SvcViolField;
			}
			set
			{
				SvcViolField = value;
			}
		}
	}
}

/*
 * Defines the LTMS logical node class with ten data objects held in private fields behind get/set
 * properties. The constructor builds each with its property name and the node's lnType and
 * iedType, so every property is non-null until a setter replaces it. Members are three ENS, two
 * SPS and one each of INS, VSS, VSG, ING and ORG, and none is marked [Required].
 */
namespace IEC61850.SCL.ALNELIO
{
	public class LTMS : CommonLogicalNode
	{
		private INS TmAccField;

		private VSS TmSrcField;

		private ENS TmSrcTypField;

		private ENS TmSynField;

		private SPS TmChStField;

		private ENS TmSynLkdField;

		private SPS MirField;

		private VSG TmSrcSetField;

		private ING HoldTmsField;

		private ORG InRefField;

		public LTMS(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Set after base(lnType, iedType), so these are the final values; lnClass is "LTMS".
			this.id = lnType;
			this.lnClass = tLNClassEnum.LTMS.ToString();
			this.iedType = iedType;

			TmAccField = new INS("TmAcc", lnType, iedType);
			// TmSrc is a VSS while TmSrcSet below is a VSG, so the two are built from different
			// data object classes.
			TmSrcField = new VSS("TmSrc", lnType, iedType);
			TmSrcTypField = new ENS("TmSrcTyp", lnType, iedType);
			TmSynField = new ENS("TmSyn", lnType, iedType);
			TmChStField = new SPS("TmChSt", lnType, iedType);
			TmSynLkdField = new ENS("TmSynLkd", lnType, iedType);
			MirField = new SPS("Mir", lnType, iedType);
			TmSrcSetField = new VSG("TmSrcSet", lnType, iedType);
			HoldTmsField = new ING("HoldTms", lnType, iedType);
			InRefField = new ORG("InRef", lnType, iedType);
		}

		public INS TmAcc
		{
			get
			{
				return TmAccField;
			}
			set
			{
				TmAccField = value;
			}
		}

		public VSS TmSrc
		{
			get
			{
				return TmSrcField;
			}
			set
			{
				TmSrcField = value;
			}
		}

		public ENS TmSrcTyp
		{
			get
			{
				return TmSrcTypField;
			}
			set
			{
				TmSrcTypField = value;
			}
		}

		public ENS TmSyn
		{
			get
			{
				return TmSynField;
			}
			set
			{
				TmSynField = value;
			}
		}

		public SPS TmChSt
		{
			get
			{
				return TmChStField;
			}
			set
			{
				TmChStField = value;
			}
		}

		public ENS TmSynLkd
		{
			get
			{
				return TmSynLkdField;
			}
			set
			{
				TmSynLkdField = value;
			}
		}

		public SPS Mir
		{
			get
			{
				return MirField;
			}
			set
			{
				MirField = value;
			}
		}

		public VSG TmSrcSet
		{
			get
			{
				return TmSrcSetField;
			}
			set
			{
				TmSrcSetField = value;
			}
		}

		public ING HoldTms
		{
			get
			{
				return HoldTmsField;
			}
			set
			{
				HoldTmsField = value;
			}
		}

		public ORG InRef
		{
			get
			{
				return InRefField;
			}
			set
			{
				InRefField = value;
			}
		}
	}
}

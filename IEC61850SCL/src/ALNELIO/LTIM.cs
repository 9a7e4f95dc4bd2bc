/*
 * Defines LTIM, a CommonLogicalNode subclass whose constructor fills all its data object fields at
 * once, each named after its property and tied to the node's lnType and iedType. The members mix
 * two SPS, an ENS, an ING, an SPG, two TSG objects, an ENG and an ORG, and none is marked
 * [Required].
 */
namespace IEC61850.SCL.ALNELIO
{
	/// <summary>
	/// Logical node type with nine data object fields, each exposed as a property.
	/// </summary>
	public class LTIM : CommonLogicalNode
	{
		private SPS TmDTField;

		private ENS LeapField;

		private SPS MirField;

		private ING TmOfsTmmField;

		private SPG TmUseDTField;

		private TSG TmChgDTField;

		private TSG TmChgSTField;

		private ENG StrWeekDayField;

		private ORG InRefField;

		public LTIM(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Assigned after the base constructor, so these override it; lnClass becomes "LTIM".
			this.id = lnType;
			this.lnClass = tLNClassEnum.LTIM.ToString();
			this.iedType = iedType;

			TmDTField = new SPS("TmDT", lnType, iedType);
			LeapField = new ENS("Leap", lnType, iedType);
			MirField = new SPS("Mir", lnType, iedType);
			TmOfsTmmField = new ING("TmOfsTmm", lnType, iedType);
			TmUseDTField = new SPG("TmUseDT", lnType, iedType);
			// TmChgDT and TmChgST share the TSG type and differ only in name.
			TmChgDTField = new TSG("TmChgDT", lnType, iedType);
			TmChgSTField = new TSG("TmChgST", lnType, iedType);
			StrWeekDayField = new ENG("StrWeekDay", lnType, iedType);
			InRefField = new ORG("InRef", lnType, iedType);
		}

		/// <summary>
		/// Each setter stores the given object unchecked, so null or a shared instance replaces the
		/// one from the constructor.
		/// </summary>
		public SPS TmDT
		{
			get
			{
				return TmDTField;
			}
			set
			{
				TmDTField = value;
			}
		}

		public ENS Leap
		{
			get
			{
				return LeapField;
			}
			set
			{
				LeapField = value;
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

		public ING TmOfsTmm
		{
			get
			{
				return TmOfsTmmField;
			}
			set
			{
				TmOfsTmmField = value;
			}
		}

		public SPG TmUseDT
		{
			get
			{
				return TmUseDTField;
			}
			set
			{
				TmUseDTField = value;
			}
		}

		public TSG TmChgDT
		{
			get
			{
				return TmChgDTField;
			}
			set
			{
				TmChgDTField = value;
			}
		}

		public TSG TmChgST
		{
			get
			{
				return TmChgSTField;
			}
			set
			{
				TmChgSTField = value;
			}
		}

		public ENG StrWeekDay
		{
			get
			{
				return StrWeekDayField;
			}
			set
			{
				StrWeekDayField = value;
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

/*
 * Defines the GAPC logical node class, derived from CommonLogicalNode, which holds nine data
 * objects in private fields and exposes each through a get/set property. The constructor fills
 * every field with a new object named after its property and carrying the same lnType and iedType,
 * so a new node is fully populated before any property is read.
 */
namespace IEC61850.SCL.ALNELIO
{
	public class GAPC : CommonLogicalNode
	{
		private ACD StrField;

		private ACT OpField;

		private ASG StrValField;

		private DPC DPCSOField;

		private INC ISCSOField;

		private INC OpCntRsField;

		private SPC SPCSOField;

		private SPS AutoField;

		private SPS LocField;

		public GAPC(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Assigned after the base constructor runs, so these values replace whatever the base
			// set; lnClass becomes the enum member name, here "GAPC".
			this.id = lnType;
			this.lnClass = tLNClassEnum.GAPC.ToString();
			this.iedType = iedType;

			StrField = new ACD("Str", lnType, iedType);
			OpField = new ACT("Op", lnType, iedType);
			StrValField = new ASG("StrVal", lnType, iedType);
			DPCSOField = new DPC("DPCSO", lnType, iedType);
			ISCSOField = new INC("ISCSO", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			SPCSOField = new SPC("SPCSO", lnType, iedType);
			AutoField = new SPS("Auto", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
		}

		/// <summary>
		/// Str and Op are the only properties in this class marked [Required].
		/// </summary>
		[Required]
		public ACD Str
		{
			get
			{
				return StrField;
			}
			set
			{
				StrField = value;
			}
		}

		[Required]
		public ACT Op
		{
			get
			{
				return OpField;
			}
			set
			{
				OpField = value;
			}
		}

		public ASG StrVal
		{
			get
			{
				return StrValField;
			}
			set
			{
				StrValField = value;
			}
		}

		public DPC DPCSO
		{
			get
			{
				return DPCSOField;
			}
			set
			{
				DPCSOField = value;
			}
		}

		public INC ISCSO
		{
			get
			{
				return ISCSOField;
			}
			set
			{
				ISCSOField = value;
			}
		}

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

		public SPC SPCSO
		{
			get
			{
				return SPCSOField;
			}
			set
			{
				SPCSOField = value;
			}
		}

		public SPS Auto
		{
			get
			{
				return AutoField;
			}
			set
			{
				AutoField = value;
			}
		}

		public SPS Loc
		{
			get
			{
				return LocField;
			}
			set
			{
				LocField = value;
			}
		}
	}
}

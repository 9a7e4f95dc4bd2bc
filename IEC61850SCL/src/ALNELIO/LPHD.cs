/*
 * Defines the LPHD logical node class with fifteen data objects, each held in a private field and
 * exposed through a get/set property. The constructor creates every object with its property name
 * and the node's lnType and iedType, so a new instance has no null members. PhyNam, PhyHealth and
 * Proxy are the properties marked [Required]; the rest are not. Types cover one DPL, one ENS, four
 * INS, two SPC, six SPS and one ING.
 */
namespace IEC61850.SCL.ALNELIO
{
	public class LPHD : CommonLogicalNode
	{
		private DPL PhyNamField;

		private ENS PhyHealthField;

		private INS NumPwrUpField;

		private INS WrmStrField;

		private INS WacTrgField;

		private SPC RsStatField;

		private SPS OutOvField;

		private SPS ProxyField;

		private SPS InOvField;

		private SPS PwrUpField;

		private SPS PwrDnField;

		private SPS PwrSupAlmField;

		private INS OpTmhField;

		private SPC SimField;

		private ING MaxDIField;

		public LPHD(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Placed after the base call so these values replace any set by CommonLogicalNode;
			// lnClass becomes "LPHD".
			this.id = lnType;
			this.lnClass = tLNClassEnum.LPHD.ToString();
			this.iedType = iedType;

			// Creation order follows the field declarations; each name string is the same as the
			// property that exposes the object, e.g. "PwrSupAlm".
			PhyNamField = new DPL("PhyNam", lnType, iedType);
			PhyHealthField = new ENS("PhyHealth", lnType, iedType);
			NumPwrUpField = new INS("NumPwrUp", lnType, iedType);
			WrmStrField = new INS("WrmStr", lnType, iedType);
			WacTrgField = new INS("WacTrg", lnType, iedType);
			RsStatField = new SPC("RsStat", lnType, iedType);
			OutOvField = new SPS("OutOv", lnType, iedType);
			ProxyField = new SPS("Proxy", lnType, iedType);
			InOvField = new SPS("InOv", lnType, iedType);
			PwrUpField = new SPS("PwrUp", lnType, iedType);
			PwrDnField = new SPS("PwrDn", lnType, iedType);
			PwrSupAlmField = new SPS("PwrSupAlm", lnType, iedType);
			OpTmhField = new INS("OpTmh", lnType, iedType);
			SimField = new SPC("Sim", lnType, iedType);
			MaxDIField = new ING("MaxDI", lnType, iedType);
		}

		[Required]
		public DPL PhyNam
		{
			get
			{
				return PhyNamField;
			}
			// The setter stores any reference given, null included, with no validation.
			set
			{
				PhyNamField = value;
			}
		}

		[Required]
		public ENS PhyHealth
		{
			get
			{
				return PhyHealthField;
			}
			set
			{
				PhyHealthField = value;
			}
		}

		public INS NumPwrUp
		{
			get
			{
				return NumPwrUpField;
			}
			set
			{
				NumPwrUpField = value;
			}
		}

		public INS WrmStr
		{
			get
			{
				return WrmStrField;
			}
			set
			{
				WrmStrField = value;
			}
		}

		public INS WacTrg
		{
			get
			{
				return WacTrgField;
			}
			set
			{
				WacTrgField = value;
			}
		}

		public SPC RsStat
		{
			get
			{
				return RsStatField;
			}
			set
			{
				RsStatField = value;
			}
		}

		public SPS OutOv
		{
			get
			{
				return OutOvField;
			}
			set
			{
				OutOvField = value;
			}
		}

		[Required]
		public SPS Proxy
		{
			get
			{
				return ProxyField;
			}
			set
			{
				ProxyField = value;
			}
		}

		public SPS InOv
		{
			get
			{
				return InOvField;
			}
			set
			{
				InOvField = value;
			}
		}

		public SPS PwrUp
		{
			get
			{
				return PwrUpField;
			}
			set
			{
				PwrUpField = value;
			}
		}

		public SPS PwrDn
		{
			get
			{
				return PwrDnField;
			}
			set
			{
				PwrDnField = value;
			}
		}

		public SPS PwrSupAlm
		{
			get
			{
				return PwrSupAlmField;
			}
			set
			{
				PwrSupAlmField = value;
			}
		}

		public INS OpTmh
		{
			get
			{
				return OpTmhField;
			}
			set
			{
				OpTmhField = value;
			}
		}

		/// <summary>
		/// Sim is an SPC, like RsStat, while the power and overflow flags above are SPS.
		/// </summary>
		public SPC Sim
		{
			get
			{
				return SimField;
			}
			set
			{
				SimField = value;
			}
		}

		public ING MaxDI
		{
			get
			{
				return MaxDIField;
			}
			set
			{
				MaxDIField = value;
			}
		}
	}
}

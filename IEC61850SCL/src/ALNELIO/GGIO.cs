/*
 * Defines the GGIO logical node class, which keeps eleven data objects in private fields and
 * exposes each through a plain get/set property with no logic. The constructor creates every one,
 * passing the property's own name with this node's lnType and iedType, so nothing is null on a new
 * instance. Unlike GAPC, none of its properties carry [Required].
 */
namespace IEC61850.SCL.ALNELIO
{

	public class GGIO : CommonLogicalNode
	{
		
		private DPC DPCSOField;
		
		private DPL EENameField;
		
		private INC ISCSOField;
		
		private INC OpCntRsField;
		
		private INS EEHealthField;
		
		private INS IntInField;
		
		private MV AnInField;
		
		private SPC SPCSOField;
		
		private SPS AlmField;
		
		private SPS IndField;
		
		private SPS LocField;

		public GGIO(string lnType, string iedType) : base(lnType, iedType)
		{
			// Set after base(lnType, iedType) has run, so these assignments win over any values
			// the base constructor stored.
			this.id = lnType;
			this.lnClass = tLNClassEnum.GGIO.ToString();
			this.iedType = iedType;

			DPCSOField = new DPC("DPCSO", lnType, iedType);
			EENameField = new DPL("EEName", lnType, iedType);
			ISCSOField = new INC("ISCSO", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			EEHealthField = new INS("EEHealth", lnType, iedType);
			IntInField = new INS("IntIn", lnType, iedType);
			AnInField = new MV("AnIn", lnType, iedType);
			SPCSOField = new SPC("SPCSO", lnType, iedType);
			AlmField = new SPS("Alm", lnType, iedType);
			IndField = new SPS("Ind", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
		}
		
		/// <summary>
		/// Setters store the given reference as is, so assigning null or another node's object
		/// replaces the default created in the constructor.
		/// </summary>
		public DPC DPCSO {
			get {
				return this.DPCSOField;
			}
			set {
				this.DPCSOField = value;
			}
		}

		public DPL EEName {
			get {
				return this.EENameField;
			}
			set {
				this.EENameField = value;
			}
		}


		public INC ISCSO {
			get {
				return this.ISCSOField;
			}
			set {
				this.ISCSOField = value;
			}
		}
		
		public INC OpCntRs {
			get {
				return this.OpCntRsField;
			}
			set {
				this.OpCntRsField = value;
			}
		}
		
		public INS EEHealth {
			get {
				return this.EEHealthField;
			}
			set {
				this.EEHealthField = value;
			}
		}
		
		public INS IntIn {
			get {
				return this.IntInField;
			}
			set {
				this.IntInField = value;
			}
		}
		
		public MV AnIn {
			get {
				return this.AnInField;
			}
			set {
				this.AnInField = value;
			}
		}
		
		public SPC SPCSO {
			get {
				return this.SPCSOField;
			}
			set {
				this.SPCSOField = value;
			}
		}
		
		public SPS Alm {
			get {
				return this.AlmField;
			}
			set {
				this.AlmField = value;
			}
		}
		
		public SPS Ind {
			get {
				return this.IndField;
			}
			set {
				this.IndField = value;
			}
		}
		
		public SPS Loc {
			get {
				return this.LocField;
			}
			set {
				this.LocField = value;
			}
		}
	}
}

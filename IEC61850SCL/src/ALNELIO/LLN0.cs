/*
 * Defines the LLN0 logical node class with nine data objects: four SPC controls, two SPS statuses,
 * two ORG references and one SPG. The constructor creates each with its property name and the
 * node's lnType and iedType, and the properties are bare get/set wrappers. No property here is
 * marked [Required].
 */
namespace IEC61850.SCL.ALNELIO
{
	public class LLN0 : CommonLogicalNode
	{
		
		private SPC DiagField;
		
		private SPC LEDRsField;
		
		private SPS LocField;
		
		private SPS LocKeyField;
		
		private SPC LocStaField;
		
		private SPC SwModKeyField;
		
		private ORG InRefField;
		
		private ORG GrRefField;
		
		private SPG MltLevField;

		public LLN0(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// These run after base(lnType, iedType), so they decide the final id, lnClass and
			// iedType; lnClass is the text "LLN0".
			this.id = lnType;
			this.lnClass = tLNClassEnum.LLN0.ToString();
			this.iedType = iedType;

			DiagField = new SPC("Diag", lnType, iedType);
			LEDRsField = new SPC("LEDRs", lnType, iedType);
			LocField = new SPS("Loc", lnType, iedType);
			LocKeyField = new SPS("LocKey", lnType, iedType);
			LocStaField = new SPC("LocSta", lnType, iedType);
			SwModKeyField = new SPC("SwModKey", lnType, iedType);
			InRefField = new ORG("InRef", lnType, iedType);
			GrRefField = new ORG("GrRef", lnType, iedType);
			MltLevField = new SPG("MltLev", lnType, iedType);
		}

		/// <summary>
		/// Assigning null through any setter replaces the object built in the constructor, and
		/// readers then get null.
		/// </summary>
		public SPC Diag {
			get {
				return this.DiagField;
			}
			set {
				this.DiagField = value;
			}
		}
		
		public SPC LEDRs {
			get {
				return this.LEDRsField;
			}
			set {
				this.LEDRsField = value;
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
		
		public SPS LocKey {
			get {
				return this.LocKeyField;
			}
			set {
				this.LocKeyField = value;
			}
		}
		
		public SPC LocSta {
			get {
				return this.LocStaField;
			}
			set {
				this.LocStaField = value;
			}
		}
		
		public SPC SwModKey {
			get {
				return this.SwModKeyField;
			}
			set {
				this.SwModKeyField = value;
			}
		}
		
		public ORG InRef {
			get {
				return this.InRefField;
			}
			set {
				this.InRefField = value;
			}
		}
		
		public ORG GrRef {
			get {
				return this.GrRefField;
			}
			set {
				this.GrRefField = value;
			}
		}
		
		public SPG MltLev {
			get {
				return this.MltLevField;
			}
			set {
				this.MltLevField = value;
			}
		}
	}
}

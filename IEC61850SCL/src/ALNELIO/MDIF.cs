/*
 * Defines the MDIF logical node class with three SAV objects (Amp1 to Amp3) and one WYE object,
 * each created in the constructor with its property name and the node's lnType and iedType and
 * exposed by a plain get/set property.
 */
namespace IEC61850.SCL.ALNELIO
{
	public class MDIF : CommonLogicalNode
	{
		private SAV Amp1Field;

		private SAV Amp2Field;

		private SAV Amp3Field;

		private WYE OpARemField;

		public MDIF(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Overrides base values; lnClass becomes "MDIF".
			this.id = lnType;
			this.lnClass = tLNClassEnum.MDIF.ToString();
			this.iedType = iedType;

			Amp1Field = new SAV("Amp1", lnType, iedType);
			Amp2Field = new SAV("Amp2", lnType, iedType);
			Amp3Field = new SAV("Amp3", lnType, iedType);
			OpARemField = new WYE("OpARem", lnType, iedType);
		}

		public SAV Amp1
		{
			get
			{
				return Amp1Field;
			}
			set
			{
				Amp1Field = value;
			}
		}

		public SAV Amp2
		{
			get
			{
				return Amp2Field;
			}
			set
			{
				Amp2Field = value;
			}
		}

		public SAV Amp3
		{
			get
			{
				return Amp3Field;
			}
			set
			{
				Amp3Field = value;
			}
		}

		public WYE OpARem
		{
			get
			{
				return OpARemField;
			}
			set
			{
				OpARemField = value;
			}
		}
	}
}

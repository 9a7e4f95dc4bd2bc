/*
 * Defines the LGOS logical node class with nine data objects: three INS integers, four SPS flags
 * and two ORG references. The constructor builds each one with its property name and the node's
 * lnType and iedType, and each property simply reads or replaces its field. Its members match LSVS
 * except for LastStNum, and GoCBRef in place of SvCBRef; none is marked [Required].
 */
namespace IEC61850.SCL.ALNELIO
{
	public class LGOS : CommonLogicalNode
	{
		private INS LastStNumField;

		private SPS NdsComField;

		private SPS StField;

		private SPS SimStField;

		private INS ConfRevNumField;

		private INS RxConfRevNumField;

		private SPS MirField;

		private ORG GoCBRefField;

		private ORG InRefField;

		public LGOS(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Set after the base constructor, overriding it; lnClass becomes "LGOS".
			this.id = lnType;
			this.lnClass = tLNClassEnum.LGOS.ToString();
			this.iedType = iedType;

			LastStNumField = new INS("LastStNum", lnType, iedType);
			NdsComField = new SPS("NdsCom", lnType, iedType);
			StField = new SPS("St", lnType, iedType);
			SimStField = new SPS("SimSt", lnType, iedType);
			ConfRevNumField = new INS("ConfRevNum", lnType, iedType);
			RxConfRevNumField = new INS("RxConfRevNum", lnType, iedType);
			MirField = new SPS("Mir", lnType, iedType);
			// GoCBRef and InRef are the only ORG objects in this node.
			GoCBRefField = new ORG("GoCBRef", lnType, iedType);
			InRefField = new ORG("InRef", lnType, iedType);
		}

		public INS LastStNum
		{
			get
			{
				return LastStNumField;
			}
			set
			{
				LastStNumField = value;
			}
		}

		public SPS NdsCom
		{
			get
			{
				return NdsComField;
			}
			set
			{
				NdsComField = value;
			}
		}

		public SPS St
		{
			get
			{
				return StField;
			}
			set
			{
				StField = value;
			}
		}

		public SPS SimSt
		{
			get
			{
				return SimStField;
			}
			set
			{
				SimStField = value;
			}
		}

		public INS ConfRevNum
		{
			get
			{
				return ConfRevNumField;
			}
			set
			{
				ConfRevNumField = value;
			}
		}

		public INS RxConfRevNum
		{
			get
			{
				return RxConfRevNumField;
			}
			set
			{
				RxConfRevNumField = value;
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

		public ORG GoCBRef
		{
			get
			{
				return GoCBRefField;
			}
			set
			{
				GoCBRefField = value;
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

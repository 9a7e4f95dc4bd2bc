/*
 * Defines the LSVS logical node class with eight data objects: four SPS flags, two INS integers
 * and two ORG references. The constructor builds all eight with their property names and the
 * node's lnType and iedType, and each property is a plain get/set over its field. The member set
 * matches LGOS except that LastStNum is absent and SvCBRef takes the place of GoCBRef.
 */
namespace IEC61850.SCL.ALNELIO
{
	public class LSVS : CommonLogicalNode
	{
		private SPS NdsComField;

		private SPS StField;

		private SPS SimStField;

		private INS ConfRevNumField;

		private INS RxConfRevNumField;

		private SPS MirField;

		private ORG SvCBRefField;

		private ORG InRefField;

		public LSVS(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Runs after the base constructor, so id, lnClass and iedType end up as set here;
			// lnClass is "LSVS".
			this.id = lnType;
			this.lnClass = tLNClassEnum.LSVS.ToString();
			this.iedType = iedType;


			NdsComField = new SPS("NdsCom", lnType, iedType);
			StField = new SPS("St", lnType, iedType);
			SimStField = new SPS("SimSt", lnType, iedType);
			ConfRevNumField = new INS("ConfRevNum", lnType, iedType);
			RxConfRevNumField = new INS("RxConfRevNum", lnType, iedType);
			MirField = new SPS("Mir", lnType, iedType);
			// SvCBRef and InRef are the two ORG objects in this node.
			SvCBRefField = new ORG("SvCBRef", lnType, iedType);
			InRefField = new ORG("InRef", lnType, iedType);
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

		public ORG SvCBRef
		{
			get
			{
				return SvCBRefField;
			}
			set
			{
				SvCBRefField = value;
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

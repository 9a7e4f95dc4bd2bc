/*
 * Defines the IARC logical node class, holding eight data objects in private fields behind get/set
 * properties. The constructor creates all of them up front with their property names and the
 * node's lnType and iedType. NumCntRs, OpCntRs and MemOv are marked [Required]; the ING and INS
 * members are not.
 */
namespace IEC61850.SCL.ALNELIO
{
	public class IARC : CommonLogicalNode
	{
		private INC NumCntRsField;

		private INC OpCntRsField;

		private ING MaxNumRcdField;

		private ING MemFullField;

		private ING OpModField;

		private INS MemUsedField;

		private INS NumRcdField;

		private SPS MemOvField;

		public IARC(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Overwrites whatever the base constructor stored for these three members; lnClass
			// becomes "IARC".
			this.id = lnType;
			this.lnClass = tLNClassEnum.IARC.ToString();
			this.iedType = iedType;

			NumCntRsField = new INC("NumCntRs", lnType, iedType);
			OpCntRsField = new INC("OpCntRs", lnType, iedType);
			MaxNumRcdField = new ING("MaxNumRcd", lnType, iedType);
			MemFullField = new ING("MemFull", lnType, iedType);
			OpModField = new ING("OpMod", lnType, iedType);
			MemUsedField = new INS("MemUsed", lnType, iedType);
			NumRcdField = new INS("NumRcd", lnType, iedType);
			MemOvField = new SPS("MemOv", lnType, iedType);
		}

		[Required]
		public INC NumCntRs
		{
			get
			{
				return NumCntRsField;
			}
			// The setter keeps no link to the old object, and replacing it with null leaves the
			// property null for later readers.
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

		public ING MaxNumRcd
		{
			get
			{
				return MaxNumRcdField;
			}
			set
			{
				MaxNumRcdField = value;
			}
		}

		public ING MemFull
		{
			get
			{
				return MemFullField;
			}
			set
			{
				MemFullField = value;
			}
		}

		public ING OpMod
		{
			get
			{
				return OpModField;
			}
			set
			{
				OpModField = value;
			}
		}

		public INS MemUsed
		{
			get
			{
				return MemUsedField;
			}
			set
			{
				MemUsedField = value;
			}
		}

		public INS NumRcd
		{
			get
			{
				return NumRcdField;
			}
			set
			{
				NumRcdField = value;
			}
		}

		[Required]
		public SPS MemOv
		{
			get
			{
				return MemOvField;
			}
			set
			{
				MemOvField = value;
			}
		}
	}
}

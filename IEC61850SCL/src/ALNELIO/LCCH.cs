/*
 * Defines the LCCH logical node class, whose thirteen data objects span five SPS flags, two INS
 * integers, three BCR counters, a VSG, an ING and an ORG. The constructor creates each with its
 * property name plus the node's lnType and iedType, and each property is a bare get/set over its
 * field. Several members come in pairs, a plain one and a Red-prefixed one (ChLiv/RedChLiv,
 * FerCh/RedFerCh, RxCnt/RedRxCnt), while TxCnt has no Red counterpart. None is marked [Required].
 */
namespace IEC61850.SCL.ALNELIO
{
	public class LCCH : CommonLogicalNode
	{
		private SPS ChLivField;

		private SPS RedChLivField;

		private SPS OutOvField;

		private SPS InOvField;

		private INS FerChField;

		private INS RedFerChField;

		private BCR RxCntField;

		private BCR RedRxCntField;

		private BCR TxCntField;

		private SPS MirField;

		private VSG ApNamField;

		private ING ChLivTmsField;

		private ORG InRefField;

		public LCCH(string lnType, string iedType)
			: base(lnType, iedType)
		{
			// Assigned after the base constructor, so these values override it; lnClass is set to
			// "LCCH".
			this.id = lnType;
			this.lnClass = tLNClassEnum.LCCH.ToString();
			this.iedType = iedType;

			// Each name string here equals the property it backs, e.g. "RxCnt" for RxCnt.
			ChLivField = new SPS("ChLiv", lnType, iedType);
			RedChLivField = new SPS("RedChLiv", lnType, iedType);
			OutOvField = new SPS("OutOv", lnType, iedType);
			InOvField = new SPS("InOv", lnType, iedType);
			FerChField = new INS("FerCh", lnType, iedType);
			RedFerChField = new INS("RedFerCh", lnType, iedType);
			RxCntField = new BCR("RxCnt", lnType, iedType);
			RedRxCntField = new BCR("RedRxCnt", lnType, iedType);
			TxCntField = new BCR("TxCnt", lnType, iedType);
			MirField = new SPS("Mir", lnType, iedType);
			ApNamField = new VSG("ApNam", lnType, iedType);
			ChLivTmsField = new ING("ChLivTms", lnType, iedType);
			InRefField = new ORG("InRef", lnType, iedType);
		}

		/// <summary>
		/// Setters replace the field reference with no checks, so a null or shared object assigned
		/// here is what later reads return.
		/// </summary>
		public SPS ChLiv
		{
			get
			{
				return ChLivField;
			}
			set
			{
				ChLivField = value;
			}
		}

		public SPS RedChLiv
		{
			get
			{
				return RedChLivField;
			}
			set
			{
				RedChLivField = value;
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

		public INS FerCh
		{
			get
			{
				return FerChField;
			}
			set
			{
				FerChField = value;
			}
		}

		public INS RedFerCh
		{
			get
			{
				return RedFerChField;
			}
			set
			{
				RedFerChField = value;
			}
		}

		public BCR RxCnt
		{
			get
			{
				return RxCntField;
			}
			set
			{
				RxCntField = value;
			}
		}

		public BCR RedRxCnt
		{
			get
			{
				return RedRxCntField;
			}
			set
			{
				RedRxCntField = value;
			}
		}

		public BCR TxCnt
		{
			get
			{
				return TxCntField;
			}
			set
			{
				TxCntField = value;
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

		public VSG ApNam
		{
			get
			{
				return ApNamField;
			}
			set
			{
				ApNamField = value;
			}
		}

		public ING ChLivTms
		{
			get
			{
				return ChLivTmsField;
			}
			set
			{
				ChLivTmsField = value;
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

/*
 * Models a data object whose cdc is set to "BST", holding twenty-five children named for a service
 * request and its report settings. The constructor builds every child from a literal name and a
 * functional constraint: twenty-one use SR, the descriptive d and dU use DC, and cdcName and
 * dataNs use EX. No child is built from iedType or id, so both values are stored but nothing in
 * this constructor depends on when they are set. Properties are plain get/set hidden from property
 * grids, and seventeen of them are Required.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ED2A1
{
    public class BST : DOData
    {
        private ObjReference objRefField;   
        private serviceNameKind serviceTypeField;  
        private serviceStatus errorCodeField;
        private Octet64 originatorIDField;
        private Unicode255 certIssuerField;
        private Timestamp tField;
        private VisString129 rptIDField;
        private BOOLEAN rptEnaField;
        private ObjReference datSetField;
        private INT32U confRevField;
        private OptFlds optFldsField;
        private INT32U bufTmField;
        private INT16U seqNumField;
        private TrgOps trgOpsField;
        private INT32U intgPdField;
        private BOOLEAN giField;
        private BOOLEAN purgeBufField;
        private EntryID entryIDField;
        private EntryTime timeOfEntryField;
        private INT16 resvTmsField;
        private Octet64 ownerField;
        private VisString255 dField;
        private Unicode255 dUField;
        private VisString255 cdcNameField;
        private VisString255 dataNsField;

        /// <summary>
        /// With name "BlkSt" and lnType "CILO1", the base receives "BlkSt" and "CILO1BlkSt". Every
        /// child is created here, so none is null until a setter assigns null.
        /// </summary>
        public BST(string name, string lnType, string iedType):base(name, lnType + name)
        {
            this.cdc = "BST";
            // id and iedType are set as in the other classes of this namespace even though no
            // child below reads them. They stay available to code that inspects this object
            // afterwards.
            this.id = this.type;
            this.iedType = iedType;
            // objRef and datSet are both ObjReference instances but separate ones, told apart only
            // by the name passed here.
            this.objRefField = new ObjReference("objRef", tFCEnum.SR);
            this.serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);
            this.errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);
            this.originatorIDField = new Octet64("originatorID", tFCEnum.SR);
            // t is created before certIssuer, the reverse of the field order; the two are
            // independent, so the order has no effect.
            this.tField = new Timestamp("t", tFCEnum.SR);
            this.certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);
            this.rptIDField = new VisString129("rptID", tFCEnum.SR);
            this.rptEnaField = new BOOLEAN("rptEna", tFCEnum.SR);
            this.datSetField = new ObjReference("datSet", tFCEnum.SR);
            this.confRevField = new INT32U("confRev", tFCEnum.SR);
            // optFlds and trgOps are built from a name, like the primitive children, not from
            // iedType and id the way composite children are in the other classes.
            this.optFldsField = new OptFlds("optFlds", tFCEnum.SR);
            this.bufTmField = new INT32U("bufTm", tFCEnum.SR);
            this.seqNumField = new INT16U("seqNum", tFCEnum.SR);
            this.trgOpsField = new TrgOps("trgOps", tFCEnum.SR);
            this.intgPdField = new INT32U("intgPd", tFCEnum.SR);
            this.giField = new BOOLEAN("gi", tFCEnum.SR);
            this.purgeBufField = new BOOLEAN("purgeBuf", tFCEnum.SR);
            // entryID and timeOfEntry use EntryID and EntryTime and are still tagged SR like the
            // rest of the service group.
            this.entryIDField = new EntryID("entryID", tFCEnum.SR);
            this.timeOfEntryField = new EntryTime("timeOfEntry", tFCEnum.SR);
            this.resvTmsField = new INT16("resvTms", tFCEnum.SR);
            this.ownerField = new Octet64("owner", tFCEnum.SR);
            // Only these four children leave SR: the descriptions use DC and the naming values use
            // EX.
            this.dField = new VisString255("d", tFCEnum.DC);
            this.dUField = new Unicode255("dU", tFCEnum.DC);
            this.cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            this.dataNsField = new VisString255("dataNs", tFCEnum.EX);
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 cdcName
        {
            get
            {
                return this.cdcNameField;
            }
            set
            {
                this.cdcNameField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 d
        {
            get
            {
                return this.dField;
            }
            set
            {
                this.dField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 dataNs
        {
            get
            {
                return this.dataNsField;
            }
            set
            {
                this.dataNsField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 dU
        {
            get
            {
                return this.dUField;
            }
            set
            {
                this.dUField = value;
            }
        }

        /// <summary>
        /// objRef opens the run of Required members. The description and naming members above it,
        /// and originatorID, certIssuer, resvTms and owner below, are optional.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public ObjReference objRef
        {
            get
            {
                return this.objRefField;
            }
            set
            {
                this.objRefField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public serviceNameKind serviceType
        {
            get
            {
                return this.serviceTypeField;
            }
            set
            {
                this.serviceTypeField = value;
            }
        }

        /// <summary>
        /// The blank line between the attributes and the declaration does not detach them; Required
        /// and Browsable still apply to errorCode.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]

        public serviceStatus errorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }

        /// <summary>
        /// originatorID and owner are both Octet64 but distinct instances, so replacing one through
        /// its setter leaves the other untouched.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Octet64 originatorID
        {
            get
            {
                return this.originatorIDField;
            }
            set
            {
                this.originatorIDField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public Timestamp t
        {
            get
            {
                return this.tField;
            }
            set
            {
                this.tField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 certIssuer
        {
            get
            {
                return this.certIssuerField;
            }
            set
            {
                this.certIssuerField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public VisString129 rptID
        {
            get
            {
                return this.rptIDField;
            }
            set
            {
                this.rptIDField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]

        public BOOLEAN rptEna
        {
            get
            {
                return this.rptEnaField;
            }
            set
            {
                this.rptEnaField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public ObjReference datSet
        {
            get
            {
                return this.datSetField;
            }
            set
            {
                this.datSetField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]

        public INT32U confRev
        {
            get
            {
                return this.confRevField;
            }
            set
            {
                this.confRevField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public OptFlds optFlds
        {
            get
            {
                return this.optFldsField;
            }
            set
            {
                this.optFldsField = value;
            }
        }

        /// <summary>
        /// bufTm, intgPd and confRev share INT32U while seqNum uses INT16U. The setters do not
        /// convert between them, so an assignment must be of the exact child type.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public INT32U bufTm
        {
            get
            {
                return this.bufTmField;
            }
            set
            {
                this.bufTmField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]

        public INT16U seqNum
        {
            get
            {
                return this.seqNumField;
            }
            set
            {
                this.seqNumField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public TrgOps trgOps
        {
            get
            {
                return this.trgOpsField;
            }
            set
            {
                this.trgOpsField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public INT32U intgPd
        {
            get
            {
                return this.intgPdField;
            }
            set
            {
                this.intgPdField = value;
            }
        }

        /// <summary>
        /// gi and purgeBuf are plain BOOLEAN children; setting them here only swaps the object and
        /// triggers nothing else.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]

        public BOOLEAN gi
        {
            get
            {
                return this.giField;
            }
            set
            {
                this.giField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public BOOLEAN purgeBuf
        {
            get
            {
                return this.purgeBufField;
            }
            set
            {
                this.purgeBufField = value;
            }
        }

        /// <summary>
        /// A replacement entryID is stored as given; it should be named "entryID" and tagged SR to
        /// match the constructor.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public EntryID entryID
        {
            get
            {
                return this.entryIDField;
            }
            set
            {
                this.entryIDField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public EntryTime timeOfEntry
        {
            get
            {
                return this.timeOfEntryField;
            }
            set
            {
                this.timeOfEntryField = value;
            }
        }

        /// <summary>
        /// resvTms is the only INT16 child and is not Required, unlike the report settings around
        /// it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public INT16 resvTms
        {
            get
            {
                return this.resvTmsField;
            }
            set
            {
                this.resvTmsField = value;
            }
        }

        /// <summary>
        /// owner is the last optional member; like the others, it starts as a fresh Octet64 named
        /// "owner" rather than null.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Octet64 owner
        {
            get
            {
                return this.ownerField;
            }
            set
            {
                this.ownerField = value;
            }
        }
    }
}

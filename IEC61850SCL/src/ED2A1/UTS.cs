/*
 * Models the UTS common data class as a DOData node whose child attributes are all created in the
 * constructor, each from an attribute name and a functional constraint. Most children use SR, d
 * and dU use DC, and cdcName and dataNs use EX. The properties only return or replace these child
 * objects. Every one is hidden from property grids by Browsable(false), and the ones marked
 * Required carry that attribute for any code that inspects it. No property checks its input, so a
 * setter can store null.
 */
using System.Windows.Forms;

namespace IEC61850.SCL.ED2A1
{
    public class UTS : DOData
    {
        #region Private Fields
        /// <summary>
        /// Each field backs the property of the same name without the Field suffix. The constructor
        /// assigns all twenty-two, so none is null until a setter replaces it.
        /// </summary>
        private ObjReference objRefField;
        private serviceNameKind serviceTypeField;
        private serviceStatus errorCodeField;
        private Octet64 originatorIDField;
        private Unicode255 certIssuerField;
        private Timestamp tField;
        private VisString129 rptIDField;
        private BOOLEAN rptEnaField;
        private BOOLEAN resvField;
        private ObjReference datSetField;
        private INT32U confRevField;
        private OptFlds optFldsField;
        private INT32U bufTmField;
        private INT16U seqNumField;
        private TrgOps trgOpsField;
        private INT32U intgPdField;
        private BOOLEAN giField;
        private Octet64 ownerField;
        private VisString255 dField;
        private Unicode255 dUField;
        private VisString255 cdcNameField;
        private VisString255 dataNsField;
        #endregion

        #region Constructor
        /// <summary>
        /// The base receives name, plus lnType joined to name as its second argument: lnType "LN1"
        /// and name "Ctl" pass "LN1Ctl". iedType is kept on the instance as given.
        /// </summary>
        public UTS(string name, string lnType, string iedType) : base(name, lnType + name)
        {
            // cdc is UTS regardless of name. id takes a copy of type as the base constructor left
            // it, so a later change to type does not carry over to id.
            cdc = "UTS";
            id = type;
            this.iedType = iedType;
            // Each child is built from the attribute name it answers to and its constraint. No
            // child reads another field, so the order of these lines does not matter.
            objRefField = new ObjReference("objRef", tFCEnum.SR);
            serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);
            errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);
            originatorIDField = new Octet64("originatorID", tFCEnum.SR);
            tField = new Timestamp("t", tFCEnum.SR);
            certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);
            rptIDField = new VisString129("rptID", tFCEnum.SR);
            rptEnaField = new BOOLEAN("rptEna", tFCEnum.SR);
            resvField = new BOOLEAN("resv", tFCEnum.SR);
            datSetField = new ObjReference("datSet", tFCEnum.SR);
            confRevField = new INT32U("confRev", tFCEnum.SR);
            optFldsField = new OptFlds("optFlds", tFCEnum.SR);
            bufTmField = new INT32U("bufTm", tFCEnum.SR);
            seqNumField = new INT16U("seqNum", tFCEnum.SR);
            trgOpsField = new TrgOps("trgOps", tFCEnum.SR);
            intgPdField = new INT32U("intgPd", tFCEnum.SR);
            giField = new BOOLEAN("gi", tFCEnum.SR);
            ownerField = new Octet64("owner", tFCEnum.SR);
            // Only d and dU use DC and only cdcName and dataNs use EX; every child created above
            // them uses SR.
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// cdcName, d, dataNs and dU are not marked Required. Their setters, like all others here,
        /// store the given object as is.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public VisString255 cdcName
        {
            get { return this.cdcNameField; }
            set { this.cdcNameField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 d
        {
            get { return this.dField; }
            set { this.dField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 dataNs
        {
            get { return this.dataNsField; }
            set { this.dataNsField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 dU
        {
            get { return this.dUField; }
            set { this.dUField = value; }
        }

        /// <summary>
        /// The Required group starts here and runs to gi, except originatorID and certIssuer, which
        /// lack the attribute, as does owner after gi.
        /// </summary>
        [Required]
        [System.ComponentModel.Browsable(false)]
        public ObjReference objRef
        {
            get { return this.objRefField; }
            set { this.objRefField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public serviceNameKind serviceType
        {
            get { return this.serviceTypeField; }
            set { this.serviceTypeField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public serviceStatus errorCode
        {
            get { return this.errorCodeField; }
            set { this.errorCodeField = value; }
        }

        /// <summary>
        /// originatorID shares the Octet64 type with owner, but the two are separate objects
        /// created under different names.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Octet64 originatorID
        {
            get { return this.originatorIDField; }
            set { this.originatorIDField = value; }
        }

        /// <summary>
        /// t is a Timestamp child with constraint SR, set up the same way as its neighbours.
        /// </summary>
        [Required]
        [System.ComponentModel.Browsable(false)]
        public Timestamp t
        {
            get { return this.tField; }
            set { this.tField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 certIssuer
        {
            get { return this.certIssuerField; }
            set { this.certIssuerField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public VisString129 rptID
        {
            get { return this.rptIDField; }
            set { this.rptIDField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public BOOLEAN rptEna
        {
            get { return this.rptEnaField; }
            set { this.rptEnaField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public BOOLEAN resv
        {
            get { return this.resvField; }
            set { this.resvField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public ObjReference datSet
        {
            get { return this.datSetField; }
            set { this.datSetField = value; }
        }

        /// <summary>
        /// confRev, bufTm and intgPd are separate INT32U objects, told apart only by the names
        /// given in the constructor.
        /// </summary>
        [Required]
        [System.ComponentModel.Browsable(false)]
        public INT32U confRev
        {
            get { return this.confRevField; }
            set { this.confRevField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public OptFlds optFlds
        {
            get { return this.optFldsField; }
            set { this.optFldsField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public INT32U bufTm
        {
            get { return this.bufTmField; }
            set { this.bufTmField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public INT16U seqNum
        {
            get { return this.seqNumField; }
            set { this.seqNumField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public TrgOps trgOps
        {
            get { return this.trgOpsField; }
            set { this.trgOpsField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public INT32U intgPd
        {
            get { return this.intgPdField; }
            set { this.intgPdField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public BOOLEAN gi
        {
            get { return this.giField; }
            set { this.giField = value; }
        }

        /// <summary>
        /// owner closes the list and, like originatorID and certIssuer, carries no Required
        /// attribute.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Octet64 owner
        {
            get { return this.ownerField; }
            set { this.ownerField = value; }
        }
        #endregion
    }
}

/*
 * Models an NTS data object with the same attribute layout as MTS, except that usvID replaces
 * msvID. The constructor sets the class code, copies the inherited type into id and records the
 * IED type, then builds every attribute from a name and a functional constraint. Fourteen
 * attributes, objRef through dstAddress, are under SR, d and dU under DC, and cdcName and dataNs
 * under EX. Each property wraps its field, is hidden with Browsable(false), and twelve of the SR
 * properties carry Required.
 */
using IEC61850.SCL.Base;
using IEC61850.SCL.BaseData;
using IEC61850.SCL.EDPhysicalDevice;
using IEC61850.Display;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ALNELIO
{
    // Nazivi vrednosti preuzeti iz IEC61850 standarda
    /// <summary>
    /// Description of NTS.
    /// </summary> 
    public class NTS : DOData
    {
        /// <summary>
        /// The base receives lnType plus name joined with no separator, e.g. "LLN0" and "UsvCB"
        /// give "LLN0UsvCB".
        /// </summary>
        public NTS(string name, string lnType, string iedType) : base(name, (lnType + name))
        {
            cdc = "NTS";
            // Reads the inherited type, so this must run after the base constructor.
            id = type;
            this.iedType = iedType;

            objRefField = new ObjReference("objRef", tFCEnum.SR);
            serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);
            errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);
            originatorIDField = new Octet64("originatorID", tFCEnum.SR);
            tField = new Timestamp("t", tFCEnum.SR);
            certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);
            svEnaField = new BOOLEAN("svEna", tFCEnum.SR);
            // usvID is a VisString129 rather than one of the 255-length string types used
            // elsewhere in this class.
            usvIDField = new VisString129("usvID", tFCEnum.SR);
            datSetField = new ObjReference("datSet", tFCEnum.SR);
            confRevField = new INT32U("confRev", tFCEnum.SR);
            // smpRate is INT16U here, the same as in MTS but unlike the INT32U smpRate in MV.
            smpRateField = new INT16U("smpRate", tFCEnum.SR);
            optFldsField = new SvOptFlds("optFlds", tFCEnum.SR);
            smpModField = new SamplingModeKind("smpMod", tFCEnum.SR);
            // dstAddress is created with only a name and constraint; any address content comes
            // from the PhyComAddr type itself.
            dstAddressField = new PhyComAddr("dstAddress", tFCEnum.SR);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
        } 

        private ObjReference objRefField;
        [Required]
        [Browsable(false)]
        public ObjReference objRef
        {
            get { return objRefField; }
            set { objRefField = value; }
        }

        private serviceNameKind serviceTypeField;
        [Required]
        [Browsable(false)]
        public serviceNameKind serviceType
        {
            get { return serviceTypeField; }
            set { serviceTypeField = value; }
        }

        private serviceStatus errorCodeField;
        [Required]
        [Browsable(false)]
        public serviceStatus errorCode
        {
            get { return errorCodeField; }
            set { errorCodeField = value; }
        }

        /// <summary>
        /// originatorID and certIssuer are the only SR properties without Required.
        /// </summary>
        private Octet64 originatorIDField;
        [Browsable(false)]
        public Octet64 originatorID
        {
            get { return originatorIDField; }
            set { originatorIDField = value; }
        }

        private Timestamp tField;
        [Required]
        [Browsable(false)]
        public Timestamp t
        {
            get { return tField; }
            set { tField = value; }
        }

        private Unicode255 certIssuerField;
        [Browsable(false)]
        public Unicode255 certIssuer
        {
            get { return certIssuerField; }
            set { certIssuerField = value; }
        }

        private BOOLEAN svEnaField;
        [Required]
        [Browsable(false)]
        public BOOLEAN svEna
        {
            get { return svEnaField; }
            set { svEnaField = value; }
        }

        /// <summary>
        /// usvID is Required, as msvID is in MTS, so a validator treats a null value here as an
        /// error.
        /// </summary>
        private VisString129 usvIDField;
        [Required]
        [Browsable(false)]
        public VisString129 usvID
        {
            get { return usvIDField; }
            set { usvIDField = value; }
        }

        private ObjReference datSetField;
        [Required]
        [Browsable(false)]
        public ObjReference datSet
        {
            get { return datSetField; }
            set { datSetField = value; }
        }

        private INT32U confRevField;
        [Required]
        [Browsable(false)]
        public INT32U confRev
        {
            get { return confRevField; }
            set { confRevField = value; }
        }

        private INT16U smpRateField;
        [Required]
        [Browsable(false)]
        public INT16U smpRate
        {
            get { return smpRateField; }
            set { smpRateField = value; }
        }

        private SvOptFlds optFldsField;
        [Required]
        [Browsable(false)]
        public SvOptFlds optFlds
        {
            get { return optFldsField; }
            set { optFldsField = value; }
        }

        private SamplingModeKind smpModField;
        [Required]
        [Browsable(false)]
        public SamplingModeKind smpMod
        {
            get { return smpModField; }
            set { smpModField = value; }
        }

        private PhyComAddr dstAddressField;
        [Required]
        [Browsable(false)]
        public PhyComAddr dstAddress
        {
            get { return dstAddressField; }
            set { dstAddressField = value; }
        }

        /// <summary>
        /// The remaining four properties (d, dU, cdcName, dataNs) are optional descriptive
        /// attributes.
        /// </summary>
        private VisString255 dField;
        [Browsable(false)]
        public VisString255 d
        {
            get { return dField; }
            set { dField = value; }
        }

        private Unicode255 dUField;
        [Browsable(false)]
        public Unicode255 dU
        {
            get { return dUField; }
            set { dUField = value; }
        }

        private VisString255 cdcNameField;
        [Browsable(false)]
        public VisString255 cdcName
        {
            get { return cdcNameField; }
            set { cdcNameField = value; }
        }

        private VisString255 dataNsField;
        [Browsable(false)]
        public VisString255 dataNs
        {
            get { return dataNsField; }
            set { dataNsField = value; }
        }
    }
}

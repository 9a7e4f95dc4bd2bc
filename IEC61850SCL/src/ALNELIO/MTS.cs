/*
 * Models an MTS data object. The constructor sets the class code, copies the inherited type into
 * id and records the IED type, then creates every attribute from a name and a functional
 * constraint. Fourteen attributes, objRef through dstAddress, are under SR; d and dU are under DC,
 * and cdcName and dataNs under EX. Its attribute set matches NTS in this namespace except that
 * msvID stands where NTS has usvID. Properties are plain wrappers hidden with Browsable(false),
 * and twelve of the SR ones are Required.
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
    /// Description of MTS.
    /// </summary> 
    public class MTS : DOData
    {
        /// <summary>
        /// The base gets lnType and name joined with no separator, e.g. "LLN0" plus "SvCB" gives
        /// "LLN0SvCB".
        /// </summary>
        public MTS(string name, string lnType, string iedType) : base(name, (lnType + name))
        {
            cdc = "MTS";
            // This must follow the base call because it reads the inherited type.
            id = type;
            this.iedType = iedType;

            objRefField = new ObjReference("objRef", tFCEnum.SR);
            serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);
            errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);
            originatorIDField = new Octet64("originatorID", tFCEnum.SR);
            tField = new Timestamp("t", tFCEnum.SR);
            certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);
            svEnaField = new BOOLEAN("svEna", tFCEnum.SR);
            // msvID uses VisString129, a different string type from the VisString255 used for d,
            // cdcName and dataNs.
            msvIDField = new VisString129("msvID", tFCEnum.SR);
            datSetField = new ObjReference("datSet", tFCEnum.SR);
            confRevField = new INT32U("confRev", tFCEnum.SR);
            // smpRate is INT16U under SR here, while MV in this namespace declares its smpRate as
            // INT32U under CF, so the two are different types.
            smpRateField = new INT16U("smpRate", tFCEnum.SR);            
            optFldsField = new SvOptFlds("optFlds", tFCEnum.SR);            
            smpModField = new SamplingModeKind("smpMod", tFCEnum.SR);                        
            // dstAddress is the only PhyComAddr attribute in this class; like the others it is
            // created with just a name and constraint.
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
        /// originatorID and certIssuer are the two SR attributes without Required; every other SR
        /// property has it.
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

        private VisString129 msvIDField;
        [Required]
        [Browsable(false)]
        public VisString129 msvID
        {
            get { return msvIDField; }
            set { msvIDField = value; }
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
        /// d, dU, cdcName and dataNs close the class without Required, mirroring the last four
        /// constructor lines.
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

/*
 * Models the NTS data object class as a DOData subclass, built on the same pattern of one
 * attribute object per field. The constructor fixes the class code, copies the inherited type into
 * id, keeps the IED type and creates every attribute from a literal name and a tFCEnum functional
 * constraint. The fourteen attributes from objRef to dstAddress use SR, d and dU use DC, and
 * cdcName and dataNs use EX. Each property returns the stored instance or replaces it outright,
 * with no null or type check, and all are hidden from a PropertyGrid by Browsable(false).
 */
namespace IEC61850.SCL.ED2A1
{
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

/// <summary>Publisher controls</summary>
public class NTS : DOData
    {
        #region NTS - private fields

        //Data Object Class
        private ObjReference      objRefField;
        private serviceNameKind   serviceTypeField;
        private serviceStatus     errorCodeField;
        private Octet64           originatorIDField;
        private Unicode255        certIssuerField;
        private Timestamp         tField;
        private BOOLEAN           svEnaField;
        /// <summary>
        /// usvID is a VisString129 attribute, while the descriptions use VisString255.
        /// </summary>
        private VisString129      usvIDField;
        private ObjReference      datSetField;
        private INT32U            confRevField;
        /// <summary>
        /// smpRate uses INT16U and confRev uses INT32U; the two are separate numeric attribute
        /// types.
        /// </summary>
        private INT16U            smpRateField;
        private SvOptFlds         optFldsField;
        private SamplingModeKind  smpModField;
        private PhyComAddr        dstAddressField;
        private VisString255      dField;
        private Unicode255        dUField;
        private VisString255      cdcNameField;
        private VisString255      dataNsField;
        #endregion

        #region NTS class constructors

        /// <summary>
        /// With name "UsvCB1" and lnType "LLN0", the base is handed "LLN0UsvCB1". The iedType
        /// argument is stored but no attribute below receives it.
        /// </summary>
        public NTS (string name, string lnType, string iedType)
            : base (name, lnType + name)
        {
            cdc = "NTS";
            // id copies the inherited type member, which is set by the time this body runs.
            id = type;
            this.iedType = iedType;

            //Data Object Class
            objRefField = new ObjReference("objRef", tFCEnum.SR);
            serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);
            errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);
            originatorIDField = new Octet64("originatorID", tFCEnum.SR);
            tField = new Timestamp("t", tFCEnum.SR);
            certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);
            svEnaField = new BOOLEAN("svEna", tFCEnum.SR);
            // The literal "usvID" fixes the attribute's stored name independently of the property
            // name.
            usvIDField = new VisString129("usvID", tFCEnum.SR);
            datSetField = new ObjReference("datSet", tFCEnum.SR);
            confRevField = new INT32U("confRev", tFCEnum.SR);
            smpRateField = new INT16U("smpRate", tFCEnum.SR);
            optFldsField = new SvOptFlds("optFlds", tFCEnum.SR);
            smpModField = new SamplingModeKind("smpMod", tFCEnum.SR);
            // dstAddress closes the SR group; the remaining four attributes use DC and EX.
            dstAddressField = new PhyComAddr("dstAddress", tFCEnum.SR);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            
        }
        #endregion

        #region NTS - public properties
        //Data Object Class

		///<summary>Name of classification other than name defined in IEC 61850-7-4_Ed2</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 cdcName
        {
            get
            {
                // Returns the EX attribute built in the constructor unless a caller has swapped
                // it.
                return cdcNameField;
            }
            set
            {
                cdcNameField = value;
            }
        }   

        ///<summary>User specific description</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 d
        {
            get
            {
                return dField;
            }
            set
            {
                dField = value;
            }
        }     
        
		///<summary>Name space of the CDC</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 dataNs
        {
            get
            {
                return dataNsField;
            }
            set
            {
                dataNsField = value;
            }
        }

        ///<summary>Unicode description string</summary>
		[System.ComponentModel.Browsable(false)]
		public Unicode255 dU
        {
            get
            {
                return dUField;
            }
            set
            {
                dUField = value;
            }
        }

		///<summary>Object reference</summary>
		[System.ComponentModel.Browsable(false)]
		[Required]
		public ObjReference objRef
        {
            get
            {
                // objRef carries Required, but the setter enforces nothing and accepts null.
                return objRefField;
            }
            set
            {
                objRefField = value;
            }
        }

		///<summary>Type of the service indicated by the request parameter</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public serviceNameKind serviceType
        {
            get
            {
                return serviceTypeField;
            }
            set
            {
                serviceTypeField = value;
            }
        }

		///<summary>Service specific error code indicated by the response parameter</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public serviceStatus errorCode
        {
            get
            {
                return errorCodeField;
            }
            set
            {
                errorCodeField = value;
            }
        }

		///<summary>Identity of requestor</summary>
		[System.ComponentModel.Browsable(false)]
		public Octet64 originatorID
        {
            get
            {
                // originatorID and certIssuer are the two SR attributes in this class that are not
                // marked Required.
                return originatorIDField;
            }
            set
            {
                originatorIDField = value;
            }
        }

		///<summary>Timestamp</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public Timestamp t
        {
            get
            {
                return tField;
            }
            set
            {
                tField = value;
            }
        }

		///<summary>Certificate Issuer</summary>
		[System.ComponentModel.Browsable(false)]
		public Unicode255 certIssuer
        {
            get
            {
                return certIssuerField;
            }
            set
            {
                certIssuerField = value;
            }
        }

		///<summary>Controls the start/stop of the transmission</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public BOOLEAN svEna
        {
            get
            {
                return svEnaField;
            }
            set
            {
                svEnaField = value;
            }
        }

		///<summary>Unicast Sampled Value Connection ID : IEC 61850 edition 01</summary>
        [Required()]
		[System.ComponentModel.Browsable(false)]
		public VisString129 usvID
        {
            get
            {
                // Returns the live usvID instance, so edits to it change this data object
                // directly.
                return usvIDField;
            }
            set
            {
                usvIDField = value;
            }
        }

		///<summary>FCDA data set providing the values</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public ObjReference datSet
        {
            get
            {
                return datSetField;
            }
            set
            {
                datSetField = value;
            }
        }

		///<summary>Configuration revision of the dataset andquality of the values</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public INT32U confRev
        {
            get
            {
                // confRev is held as an INT32U attribute object with no link to datSet in this
                // class.
                return confRevField;
            }
            set
            {
                confRevField = value;
            }
        }

		///<summary>Number of samples per nominal period</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public INT16U smpRate
        {
            get
            {
                return smpRateField;
            }
            set
            {
                smpRateField = value;
            }
        }

		///<summary>Optional fields included in report</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public SvOptFlds optFlds
        {
            get
            {
                return optFldsField;
            }
            set
            {
                optFldsField = value;
            }
        }

		///<summary>Synchronization mode</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public SamplingModeKind smpMod
        {
            get
            {
                return smpModField;
            }
            set
            {
                smpModField = value;
            }
        }

		///<summary>Address of publisher</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public PhyComAddr dstAddress
        {
            get
            {
                // Replacing dstAddress discards the SR constraint set in the constructor, unless
                // the new PhyComAddr was also created with SR.
                return dstAddressField;
            }
            set
            {
                dstAddressField = value;
            }
        }

        #endregion
    }
}

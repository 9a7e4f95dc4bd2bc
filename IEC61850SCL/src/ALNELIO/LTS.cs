/*
 * Models an LTS data object. The constructor sets the class code, copies the inherited type into
 * id and records the IED type, then builds one typed attribute per property, each named after that
 * property and tagged with a functional constraint. Fifteen attributes, from objRef through
 * intgPd, are placed under SR; d and dU go under DC, and cdcName and dataNs under EX. The
 * properties only wrap their fields and are all hidden from property grids with Browsable(false).
 * Thirteen of them carry Required, all within the SR group.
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
    /// Description of LTS.
    /// </summary> 
    public class LTS : DOData
    {
        /// <summary>
        /// The base receives lnType concatenated with name and no separator, e.g. "LLN0" and "Log"
        /// become "LLN0Log".
        /// </summary>
        public LTS(string name, string lnType, string iedType) : base(name, (lnType + name))
        {
            cdc = "LTS";
            // id is read from the inherited type, so this assignment has to stay after the base
            // constructor call rather than being moved into a field initializer.
            id = type;
            this.iedType = iedType;

            objRefField = new ObjReference("objRef", tFCEnum.SR);            
            serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);       
            errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);       
            // originatorID and certIssuer are built like their SR neighbours, but their properties
            // carry no Required mark.
            originatorIDField = new Octet64("originatorID", tFCEnum.SR);
            tField = new Timestamp("t", tFCEnum.SR);                
            certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);                
            logEnaField = new BOOLEAN("logEna", tFCEnum.SR);            
            logRefField = new ObjReference("logRef", tFCEnum.SR);                      
            datSetField = new ObjReference("datSet", tFCEnum.SR);
            // Entry times and entry IDs come in old/new pairs built the same way. Each one is a
            // separate instance, so replacing one through its setter leaves its partner unchanged.
            oldEntrTmField = new EntryTime("oldEntrTm", tFCEnum.SR);
            newEntrTmField = new EntryTime("newEntrTm", tFCEnum.SR);
            oldEntField = new EntryID("oldEnt", tFCEnum.SR); 
            newEntField = new EntryID("newEnt", tFCEnum.SR);              
            trgOpsField = new TrgOps("trgOps", tFCEnum.SR);                        
            intgPdField = new INT32U("intgPd", tFCEnum.SR);       
            // Changing the group an attribute belongs to means changing its tFCEnum argument here,
            // because the properties themselves carry no constraint.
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
        /// Setters store whatever is passed, including null, so code reading these properties
        /// cannot rely on the constructor's non-null values after outside assignment.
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

        /// <summary>
        /// Only a name and constraint are passed here, so any initial value of logEna comes from
        /// the BOOLEAN type itself.
        /// </summary>
        private BOOLEAN logEnaField;
        [Required]
        [Browsable(false)]
        public BOOLEAN logEna
        {
            get { return logEnaField; }
            set { logEnaField = value; }
        }

        private ObjReference logRefField;
        [Required]
        [Browsable(false)]
        public ObjReference logRef
        {
            get { return logRefField; }
            set { logRefField = value; }
        }

        private ObjReference datSetField;
        [Required]
        [Browsable(false)]
        public ObjReference datSet
        {
            get { return datSetField; }
            set { datSetField = value; }
        }

        private EntryTime oldEntrTmField;
        [Required]
        [Browsable(false)]
        public EntryTime oldEntrTm
        {
            get { return oldEntrTmField; }
            set { oldEntrTmField = value; }
        }

        private EntryTime newEntrTmField;
        [Required]
        [Browsable(false)]
        public EntryTime newEntrTm
        {
            get { return newEntrTmField; }
            set { newEntrTmField = value; }
        }

        private EntryID oldEntField;
        [Required]
        [Browsable(false)]
        public EntryID oldEnt
        {
            get { return oldEntField; }
            set { oldEntField = value; }
        }

        private EntryID newEntField;
        [Required]
        [Browsable(false)]
        public EntryID newEnt
        {
            get { return newEntField; }
            set { newEntField = value; }
        }

        private TrgOps trgOpsField;
        [Required]
        [Browsable(false)]
        public TrgOps trgOps
        {
            get { return trgOpsField; }
            set { trgOpsField = value; }
        }

        private INT32U intgPdField;
        [Required]
        [Browsable(false)]
        public INT32U intgPd
        {
            get { return intgPdField; }
            set { intgPdField = value; }
        }

        /// <summary>
        /// From d onward no property is Required; these match the DC and EX attributes built last
        /// in the constructor.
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

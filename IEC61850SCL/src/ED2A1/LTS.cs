/*
 * Models the LTS data object class on top of DOData. The constructor sets the class code, copies
 * the inherited type into id, keeps the IED type and creates an attribute object for every field,
 * each from its literal name and a tFCEnum functional constraint. The fifteen service attributes,
 * from objRef to intgPd, all use SR. The two description strings use DC, and cdcName and dataNs
 * use EX. Each property returns or swaps the instance held in its backing field without
 * validation, and every property carries Browsable(false), so none of them appears in a
 * PropertyGrid.
 */
namespace IEC61850.SCL.ED2A1
{
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

/// <summary>Logging service (include timestamp)</summary>
public class LTS : DOData
    {
        #region LTS - private fields

        //Data Object Class
        private ObjReference      objRefField;
        /// <summary>
        /// serviceType and errorCode use the serviceNameKind and serviceStatus attribute types.
        /// Below, they are built like the plain attributes, with a literal name and SR.
        /// </summary>
        private serviceNameKind   serviceTypeField;
        private serviceStatus     errorCodeField;
        private Octet64           originatorIDField;
        private Unicode255        certIssuerField;
        private Timestamp         tField;
        private BOOLEAN           logEnaField;
        private ObjReference      logRefField;
        private ObjReference      datSetField;
        /// <summary>
        /// The oldest and newest sub-log bounds come in matching pairs: two EntryTime attributes
        /// and two EntryID attributes.
        /// </summary>
        private EntryTime         oldEntrTmField;
        private EntryTime         newEntrTmField;
        private EntryID           oldEntField;
        private EntryID           newEntField;
        private TrgOps            trgOpsField;
        /// <summary>
        /// intgPd is an INT32U attribute and the only numeric one in this class.
        /// </summary>
        private INT32U            intgPdField;
        private VisString255      dField;
        private Unicode255        dUField;
        private VisString255      cdcNameField;
        private VisString255      dataNsField;
        #endregion

        #region LTS class constructors

        /// <summary>
        /// Passing lnType + name to the base gives two LTS objects with the same name but different
        /// logical node types different combined strings; for example, "Log" under "LLN0" and under
        /// "GGIO" becomes "LLN0Log" and "GGIOLog". The iedType argument is stored but is not handed
        /// to any attribute here.
        /// </summary>
        public LTS (string name, string lnType, string iedType)
            : base (name, lnType + name)
        {
            cdc = "LTS";
            // id takes the inherited type value only after the base constructor has finished, so
            // it reflects whatever that constructor set.
            id = type;
            this.iedType = iedType;

            //Data Object Class
            objRefField = new ObjReference("objRef", tFCEnum.SR);
            serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);
            errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);
            originatorIDField = new Octet64("originatorID", tFCEnum.SR);
            // t is created before certIssuer, which is the reverse of their declaration order.
            tField = new Timestamp("t", tFCEnum.SR);
            certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);
            logEnaField = new BOOLEAN("logEna", tFCEnum.SR);
            logRefField = new ObjReference("logRef", tFCEnum.SR);
            datSetField = new ObjReference("datSet", tFCEnum.SR);
            oldEntrTmField = new EntryTime("oldEntrTm", tFCEnum.SR);
            newEntrTmField = new EntryTime("newEntrTm", tFCEnum.SR);
            oldEntField = new EntryID("oldEnt", tFCEnum.SR);
            newEntField = new EntryID("newEnt", tFCEnum.SR);
            trgOpsField = new TrgOps("trgOps", tFCEnum.SR);
            intgPdField = new INT32U("intgPd", tFCEnum.SR);
            // The free-text descriptions d and dU use DC, and the last two naming attributes use
            // EX.
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            
        }
        #endregion

        #region LTS - public properties
        //Data Object Class

		///<summary>Name of classification other than name defined in IEC 61850-7-4_Ed2</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 cdcName
        {
            get
            {
                // Returns the instance created in the constructor unless a setter has replaced it.
                // Edits made through the returned object change this data object's state.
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
                // d is not marked Required in this class, and assigning null simply leaves the
                // slot empty.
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
                // objRef is the first of the Required service attributes. Required is metadata
                // only: this setter performs no check, so null can still be assigned.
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
                // originatorID and certIssuer are the only SR attributes in this class without a
                // Required marker.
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

		///<summary>Determines whether logging is enabled</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public BOOLEAN logEna
        {
            get
            {
                return logEnaField;
            }
            set
            {
                logEnaField = value;
            }
        }

		///<summary>Specifies the logged object</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public ObjReference logRef
        {
            get
            {
                return logRefField;
            }
            set
            {
                logRefField = value;
            }
        }

		///<summary>Data set with which log entries associated</summary>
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

		///<summary>Time oldest log entry belonging to this sub-log</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public EntryTime oldEntrTm
        {
            get
            {
                // oldEntrTm and newEntrTm bound the sub-log by time, while oldEnt and newEnt bound
                // it by entry ID. Each of the four is stored independently, and nothing here
                // relates old to new.
                return oldEntrTmField;
            }
            set
            {
                oldEntrTmField = value;
            }
        }

		///<summary>Time newest log entry belonging to this sub-log</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public EntryTime newEntrTm
        {
            get
            {
                return newEntrTmField;
            }
            set
            {
                newEntrTmField = value;
            }
        }

		///<summary>Id of oldest log entry belonging to this sub-log</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public EntryID oldEnt
        {
            get
            {
                return oldEntField;
            }
            set
            {
                oldEntField = value;
            }
        }

		///<summary>Id of newest log entry belonging to this sub-log</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public EntryID newEnt
        {
            get
            {
                return newEntField;
            }
            set
            {
                newEntField = value;
            }
        }

		///<summary>Log trigger options</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public TrgOps trgOps
        {
            get
            {
                // trgOps holds a TrgOps attribute object built with SR. A replacement keeps only
                // the name and constraint its creator gave it.
                return trgOpsField;
            }
            set
            {
                trgOpsField = value;
            }
        }

		///<summary>Integrity period</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public INT32U intgPd
        {
            get
            {
                // Returns the INT32U attribute object itself, not a plain number.
                return intgPdField;
            }
            set
            {
                intgPdField = value;
            }
        }
        #endregion
    }
}

/*
 * Models the LPL data object class as a DOData subclass whose constructor fixes the class code,
 * copies the inherited type into id, records the IED type and builds one attribute object per
 * field. Each attribute is created from its literal attribute name and a tFCEnum functional
 * constraint. The description, revision and vendor strings use DC, the namespace strings and
 * cdcName use EX, and the two INT32 revision counters use ST. The properties hand out and replace
 * these attribute objects directly with no checks, so a caller can assign null or an object built
 * with a different name or constraint.
 */
namespace IEC61850.SCL.ED2A1
{
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

/// <summary>Required infromation for compliance with IEC 61850-7-4 2nd Edition</summary>
public class LPL : DOData
    {
        #region LPL - private fields

        //Data Object Class
        private VisString255      vendorField;
        private VisString255      swRevField;
        private VisString255      dField;
        private Unicode255        dUField;
        private VisString255      configRevField;
        private VisString255      ldNsField;
        private VisString255      lnNsField;
        private VisString255      cdcNameField;
        private VisString255      dataNsField;
        /// <summary>
        /// paramRev and valRev are the only INT32 attributes in this class and the only ones the
        /// constructor places under ST.
        /// </summary>
        private INT32             paramRevField;
		private INT32             valRevField;
        #endregion

        #region LPL class constructors

        /// <summary>
        /// The base receives name and lnType concatenated, so name "NamPlt" with lnType "LLN0" is
        /// passed on as "LLN0NamPlt". The iedType argument is kept in the inherited field, but no
        /// attribute created below receives it.
        /// </summary>
        public LPL (string name, string lnType, string iedType)
            : base (name, lnType + name)
        {
            cdc = "LPL";
            // id is read from the inherited type member only after the base constructor has run,
            // so any value the base derives from its arguments flows into id here.
            id = type;
            this.iedType = iedType;

            //Data Object Class
            vendorField = new VisString255("vendor", tFCEnum.DC);
            swRevField = new VisString255("swRev", tFCEnum.DC);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            configRevField = new VisString255("configRev", tFCEnum.DC);
            // From here on, the namespace and naming strings are grouped under EX rather than DC.
            ldNsField = new VisString255("ldNs", tFCEnum.EX);
            lnNsField = new VisString255("lnNs", tFCEnum.EX);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            // The two revision counters are created under ST, unlike every other attribute of this
            // class.
            paramRevField = new INT32("paramRev", tFCEnum.ST);
            valRevField = new INT32("valRev", tFCEnum.ST);
            
        }
        #endregion

        #region LPL - public properties

		///<summary>Name of classification other than name defined in IEC 61850-7-4_Ed2</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 cdcName
        {
            // Returns the same attribute instance the constructor built unless a setter has
            // replaced it, so changes made through the returned object are seen by every later
            // reader. Browsable(false) keeps the property out of a PropertyGrid.
            get
            {
                return cdcNameField;
            }
            set
            {
                cdcNameField = value;
            }
        }

		///<summary>Configuration revision of an IED</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 configRev
        {
            get
            {
                return configRevField;
            }
            set
            {
                configRevField = value;
            }
        }   

        ///<summary>User specific description</summary>
        [Required()]
		[System.ComponentModel.Browsable(false)]
		public VisString255 d
        {
            get
            {
                return dField;
            }
            // d is one of three properties marked Required here, together with swRev and vendor.
            // The setter itself enforces nothing and accepts null.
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

		///<summary>Logical device name space attribute</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 ldNs
        {
            get
            {
                return ldNsField;
            }
            set
            {
                ldNsField = value;
            }
        }

		///<summary>Logical node name space attribute</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 lnNs
        {
            get
            {
                return lnNsField;
            }
            set
            {
                lnNsField = value;
            }
        }

		///<summary>IEC specific revision of an IED primarily used to indicate conformance to all mandatory data and services of previous editions</summary>
		[System.ComponentModel.Browsable(false)]
		[Required]
		public VisString255 swRev
        {
            get
            {
                return swRevField;
            }
            set
            {
                swRevField = value;
            }
        }

		///<summary>Manufacturer that is responsible for the IED</summary>
		[System.ComponentModel.Browsable(false)]
		[Required]
		public VisString255 vendor
        {
            get
            {
                return vendorField;
            }
            // Replacing vendor with a new object drops the literal name and DC constraint set in
            // the constructor, unless the new object was created the same way.
            set
            {
                vendorField = value;
            }
        }

		///<summary>Parameter revision of an IED</summary>
		[System.ComponentModel.Browsable(false)]
		public INT32 paramRev
        {
            get
            {
                return paramRevField;
            }
            set
            {
                paramRevField = value;
            }
        }

		///<summary>Value revision of an IED</summary>
		[System.ComponentModel.Browsable(false)]
		public INT32 valRev
        {
            get
            {
                return valRevField;
            }
            set
            {
                valRevField = value;
            }
        }
        #endregion
    }
}

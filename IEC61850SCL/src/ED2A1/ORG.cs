namespace IEC61850.SCL.ED2A1
{
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

/// <summary>Select information</summary>
public class ORG : DOData
    {
        #region ORG - private fields

        //Data Object Class
        private ObjReference      setSrcRefField;
        private ObjReference      setTstRefField;
        private ObjReference      setSrcCBField;
        private ObjReference      setTstCBField;
        private VisString255      intAddrField;
        private BOOLEAN           tstEnaField;
        private VisString255      purposeField;
        private VisString255      dField;
        private Unicode255        dUField;
        private VisString255      cdcNameField;
        private VisString255      dataNsField;
        #endregion

        #region ORG class constructors

        /// <summary>
        /// Builds the test-selection settings object; its references and its enable flag carry SP.
        /// </summary>
        public ORG (string name, string lnType, string iedType)
            : base (name, lnType + name)
        {
            cdc = "ORG";
            // The id takes the type that the base computed from lnType + name.
            id = type;
            this.iedType = iedType;

            //Data Object Class
            setSrcRefField = new ObjReference("setSrcRef", tFCEnum.SP);
            setTstRefField = new ObjReference("setTstRef", tFCEnum.SP);
            setSrcCBField = new ObjReference("setSrcCB", tFCEnum.SP);
            setTstCBField = new ObjReference("setTstCB", tFCEnum.SP);
            // intAddr is a setting value under SP; purpose is descriptive and carries DC, although it
            // sits among setting values.
            intAddrField = new VisString255("intAddr", tFCEnum.SP);
            // tstEna is a setting flag under SP, like the references.
            tstEnaField = new BOOLEAN("tstEna", tFCEnum.SP);
            purposeField = new VisString255("purpose", tFCEnum.DC);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            
        }
        #endregion

        #region ORG - public properties
        //Data Object Class

		///<summary>Source or reference control block from which values are copied</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public ObjReference setSrcRef
        {
            get
            {
                // setSrcRef is the only Required attribute in this class.
                return setSrcRefField;
            }
            set
            {
                setSrcRefField = value;
            }
        }

		///<summary>Destination or target control block strip along with respect the same pattern where values are copied</summary>
		[System.ComponentModel.Browsable(false)]
		public ObjReference setTstRef
        {
            get
            {
                return setTstRefField;
            }
            set
            {
                setTstRefField = value;
            }
        }

		///<summary>Source and destination are specified with object reference instead the source and destination IED</summary>
		[System.ComponentModel.Browsable(false)]
		public ObjReference setSrcCB
        {
            get
            {
                return setSrcCBField;
            }
            set
            {
                setSrcCBField = value;
            }
        }

		///<summary>The target specifies the object reference not the destination IED</summary>
		[System.ComponentModel.Browsable(false)]
		public ObjReference setTstCB
        {
            get
            {
                return setTstCBField;
            }
            set
            {
                setTstCBField = value;
            }
        }

		///<summary>Name of classification other than name defined in IEC 61850-7-4_Ed2</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 cdcName
        {
            get
            {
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

		///<summary>Allocated internal address, e.g. for O=001, S</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 intAddr
        {
            get
            {
                return intAddrField;
            }
            set
            {
                intAddrField = value;
            }
        }

		///<summary>Enable of pattern match, but not to copy start=false</summary>
		[System.ComponentModel.Browsable(false)]
		public BOOLEAN tstEna
        {
            get
            {
                return tstEnaField;
            }
            set
            {
                tstEnaField = value;
            }
        }

		///<summary>For which purpose is an protection system is to use, concrete O, S, H, SH, etc</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 purpose
        {
            get
            {
                return purposeField;
            }
            set
            {
                purposeField = value;
            }
        }
        #endregion
    }
}

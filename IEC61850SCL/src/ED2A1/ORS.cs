namespace IEC61850.SCL.ED2A1
{
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

/// <summary>Select report</summary>
public class ORS : DOData
    {
        #region ORS - private fields

        //Data Object Class
        private ObjReference      stValField;
        private Quality           qField;
        private Timestamp         tField;
        private VisString255      dField;
        private Unicode255        dUField;
        private VisString255      cdcNameField;
        private VisString255      dataNsField;
        #endregion

        #region ORS class constructors

        /// <summary>
        /// Builds the test-selection report object, whose status attributes carry ST.
        /// </summary>
        public ORS (string name, string lnType, string iedType)
            : base (name, lnType + name)
        {
            cdc = "ORS";
            // The id takes the type from the base constructor.
            id = type;
            this.iedType = iedType;

            //Data Object Class
            stValField = new ObjReference("stVal", tFCEnum.ST);
            // q and t share the ST constraint with stVal, so they are reported together with it.
            qField = new Quality("q", tFCEnum.ST);
            tField = new Timestamp("t", tFCEnum.ST);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            
        }
        #endregion

        #region ORS - public properties
        //Data Object Class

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

		///<summary>Result of the select operation on the last known target or the result of the last reservation</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public Quality q
        {
            get
            {
                // q, stVal and t are all Required.
                return qField;
            }
            set
            {
                qField = value;
            }
        }

		///<summary>Object reference to inspect the recently selected control block in the server</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public ObjReference stVal
        {
            get
            {
                return stValField;
            }
            set
            {
                stValField = value;
            }
        }

		///<summary>Time stamp when status of the server has  changed last</summary>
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
        #endregion
    }
}

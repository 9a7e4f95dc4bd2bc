/*
 * Models the VSD common data class as a DOData node with one Required value child, val, which uses
 * constraint DC, plus optional d, dU, cdcName and dataNs children. The constructor builds every
 * child, so all properties start non-null. The properties only read or replace those objects, and
 * each is hidden from property grids.
 */
using System.Windows.Forms;

namespace IEC61850.SCL.ED2A1
{
    public class VSD : DOData
    {
        #region Private Fields
        private VisString255 valField;
        private VisString255 dField;
        private Unicode255 dUField;
        private VisString255 cdcNameField;
        private VisString255 dataNsField;
        #endregion

        #region Constructor
        /// <summary>
        /// The base gets lnType joined to name as its second argument, so "LN1" and "Name" give
        /// "LN1Name". cdc is fixed to VSD, and id copies type as it stands after the base call.
        /// </summary>
        public VSD(string name, string lnType, string iedType) : base(name, lnType + name)
        {
            cdc = "VSD";
            id = type;
            this.iedType = iedType;
            valField = new VisString255("val", tFCEnum.DC);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
        }
        #endregion

        #region Public Properties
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

        [Required]
        [System.ComponentModel.Browsable(false)]
        public VisString255 val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }
        #endregion
    }
}

/*
 * Models the VSG common data class as a DOData node with two Required string settings plus
 * optional d, dU, cdcName and dataNs children. The constructor creates every child from its name
 * and functional constraint. The properties expose or replace those objects and are hidden from
 * property grids.
 */
using System.Windows.Forms;

namespace IEC61850.SCL.ED2A1
{
    public class VSG : DOData
    {
        #region Private Fields
        private VisString255 setValField;
        private VisString255 setVal2Field;
        private VisString255 dField;
        private Unicode255 dUField;
        private VisString255 cdcNameField;
        private VisString255 dataNsField;
        #endregion

        #region Constructor
        /// <summary>
        /// The base receives lnType followed by name as its second argument. cdc is set to VSG, and
        /// id copies the resulting type.
        /// </summary>
        public VSG(string name, string lnType, string iedType) : base(name, lnType + name)
        {
            cdc = "VSG";
            id = type;
            this.iedType = iedType;
            // setVal and setVal2 share the VisString255 type but differ in constraint: setVal uses
            // SP and setVal2 uses SG. The two therefore hold the same kind of value under
            // different constraints.
            setValField = new VisString255("setVal", tFCEnum.SP);
            setVal2Field = new VisString255("setVal2", tFCEnum.SG);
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
        public VisString255 setVal
        {
            get { return this.setValField; }
            set { this.setValField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public VisString255 setVal2
        {
            get { return this.setVal2Field; }
            set { this.setVal2Field = value; }
        }
        #endregion
    }
}

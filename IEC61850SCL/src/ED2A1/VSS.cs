/*
 * Models the VSS common data class as a DOData node holding a string status value with its quality
 * and timestamp, plus optional d, dU, cdcName and dataNs children. Every child is built in the
 * constructor. The properties only read or swap the child objects and keep them out of property
 * grids.
 */
using System.Windows.Forms;

namespace IEC61850.SCL.ED2A1
{
    public class VSS : DOData
    {
        #region Private Fields
        private VisString255 stValField;
        private Quality qField;
        private Timestamp tField;
        private VisString255 dField;
        private Unicode255 dUField;
        private VisString255 cdcNameField;
        private VisString255 dataNsField;
        #endregion

        #region Constructor
        /// <summary>
        /// The base call gets lnType concatenated with name, for example "LN1" and "Info" give
        /// "LN1Info". cdc is fixed to VSS, and id copies the type left by the base constructor.
        /// </summary>
        public VSS(string name, string lnType, string iedType) : base(name, lnType + name)
        {
            cdc = "VSS";
            id = type;
            this.iedType = iedType;
            // stVal, q and t all use constraint ST, so the status value, its quality and its
            // timestamp fall under one constraint. These three are also the only properties marked
            // Required.
            stValField = new VisString255("stVal", tFCEnum.ST);
            qField = new Quality("q", tFCEnum.ST);
            tField = new Timestamp("t", tFCEnum.ST);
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

        /// <summary>
        /// Setters store whatever object is passed, including null, even on the Required
        /// properties.
        /// </summary>
        [Required]
        [System.ComponentModel.Browsable(false)]
        public Quality q
        {
            get { return this.qField; }
            set { this.qField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public VisString255 stVal
        {
            get { return this.stValField; }
            set { this.stValField = value; }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public Timestamp t
        {
            get { return this.tField; }
            set { this.tField = value; }
        }
        #endregion
    }
}

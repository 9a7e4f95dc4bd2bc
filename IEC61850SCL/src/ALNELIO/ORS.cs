/*
 * Models an ORS data object whose status value stVal is an ObjReference under ST, alongside q and
 * t, also under ST. d and dU are DC and cdcName and dataNs are EX. The constructor builds all
 * seven attributes, and only stVal, q and t are Required.
 */
using IEC61850.SCL.Base;
using IEC61850.SCL.BaseData;
using IEC61850.Display;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ALNELIO
{
    // Nazivi vrednosti preuzeti iz IEC61850 standarda
    /// <summary>
    /// Description of ORS.
    /// </summary> 
    public class ORS : DOData
    {
        /// <summary>
        /// The base receives lnType joined to name with no separator, e.g. "LLN0" plus "InRef"
        /// gives "LLN0InRef".
        /// </summary>
        public ORS(string name, string lnType, string iedType) : base(name, (lnType + name))
        {
            cdc = "ORS";
            // Reads the inherited type, so this has to run after the base constructor.
            id = type;
            this.iedType = iedType;

            // stVal, q and t share the ST constraint; changing one's group means editing its
            // tFCEnum here.
            stValField = new ObjReference("stVal", tFCEnum.ST);
            qField = new Quality("q", tFCEnum.ST);
            tField = new Timestamp("t", tFCEnum.ST);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
        }

        private VisString255 cdcNameField;
        [Browsable(false)]
        public VisString255 cdcName
        {
            get { return cdcNameField; }
            set { cdcNameField = value; }
        }

        private VisString255 dField;
        [Browsable(false)]
        public VisString255 d
        {
            get { return dField; }
            set { dField = value; }
        }

        private VisString255 dataNsField;
        [Browsable(false)]
        public VisString255 dataNs
        {
            get { return dataNsField; }
            set { dataNsField = value; }
        }

        private Unicode255 dUField;
        [Browsable(false)]
        public Unicode255 dU
        {
            get { return dUField; }
            set { dUField = value; }
        }

        private Quality qField;
        [Required]
        [Browsable(false)]
        public Quality q
        {
            get { return qField; }
            set { qField = value; }
        }

        private ObjReference stValField;
        [Required]
        [Browsable(false)]
        public ObjReference stVal
        {
            get { return stValField; }
            set { stValField = value; }
        }

        private Timestamp tField;
        [Required]
        [Browsable(false)]
        public Timestamp t
        {
            get { return tField; }
            set { tField = value; }
        }
    }
}

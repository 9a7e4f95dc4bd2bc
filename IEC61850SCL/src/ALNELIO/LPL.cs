/*
 * Models an LPL data object. The constructor sets the class code, copies the inherited type into
 * id and records the IED type. It then builds a typed value for every attribute, each carrying its
 * own name and a functional constraint (DC, EX or ST), so a new instance has no null attributes
 * until a setter replaces one. Each attribute is kept in a private field behind a plain property.
 * All properties are hidden from property grids through Browsable(false), and only vendor, swRev
 * and d are marked Required.
 */
using IEC61850.SCL.Base;
using IEC61850.SCL.BaseData;
using IEC61850.SCL.EDSubstation;
using IEC61850.Display;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ALNELIO
{
    // Nazivi vrednosti preuzeti iz IEC61850 standarda
    /// <summary>
    /// Description of LPL.
    /// </summary> 
    public class LPL : DOData
    {
        /// <summary>
        /// The base receives lnType joined directly to name with no separator; for example, lnType
        /// "LLN0" and name "NamPlt" give "LLN0NamPlt".
        /// </summary>
        public LPL(string name, string lnType, string iedType) : base(name, (lnType + name))
        {
            cdc = "LPL";
            // id takes the inherited type value, which is only available once the base constructor
            // has finished.
            id = type;
            this.iedType = iedType;

            vendorField = new VisString255("vendor", tFCEnum.DC);
            swRevField = new VisString255("swRev", tFCEnum.DC);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            configRevField = new VisString255("configRev", tFCEnum.DC);
            ldNsField = new VisString255("ldNs", tFCEnum.EX);
            lnNsField = new VisString255("lnNs", tFCEnum.EX);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            // paramRev and valRev are the only integer attributes here and the only ones placed
            // under ST; every other attribute is a string under DC or EX.
            paramRevField = new INT32("paramRev", tFCEnum.ST);
            valRevField = new INT32("valRev", tFCEnum.ST);
        }
        private VisString255 vendorField;
        /// <summary>
        /// Setters accept any value, null included, with no check; Required only takes effect where
        /// a DataAnnotations validator is run on the object.
        /// </summary>
        [Required]
        [Browsable(false)]
        public VisString255 vendor
        {
            get { return vendorField; }
            set { vendorField = value; }
        }

        private VisString255 swRevField;
        [Required]
        [Browsable(false)]
        public VisString255 swRev
        {
            get { return swRevField; }
            set { swRevField = value; }
        }

        private VisString255 dField;
        [Required]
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

        private VisString255 configRevField;
        [Browsable(false)]
        public VisString255 configRev
        {
            get { return configRevField; }
            set { configRevField = value; }
        }

        private VisString255 ldNsField;
        [Browsable(false)]
        public VisString255 ldNs
        {
            get { return ldNsField; }
            set { ldNsField = value; }
        }

        private VisString255 lnNsField;
        [Browsable(false)]
        public VisString255 lnNs
        {
            get { return lnNsField; }
            set { lnNsField = value; }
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

        private INT32 paramRevField;
        [Browsable(false)]
        public INT32 paramRev
        {
            get { return paramRevField; }
            set { paramRevField = value; }
        }

        private INT32 valRevField;
        [Browsable(false)]
        public INT32 valRev
        {
            get { return valRevField; }
            set { valRevField = value; }
        }
    }
}

/*
 * Builds one data object of common data class BCR as a tree of typed attributes created in the
 * constructor and exposed through read-write properties. The counter value actVal and the
 * fr-prefixed value and time are status items under ST with q and t. The fr-prefixed enable,
 * period and reset, together with pulsQty, strTm and units, are configuration under CF. Only units
 * is a composite built from the device type and this object's id, so both must be set before it.
 */
namespace IEC61850.SCL.ALNELIO
{
    using System.Xml.Serialization;

    public class BCR : DOData
    {
        private INT64 actValField;

        private VisString255 cdcNameField;

        private VisString255 dField;

        private VisString255 dataNsField;

        private Unicode255 dUField;

        private BOOLEAN frEnaField;

        private INT32 frPdField;

        private BOOLEAN frRsField;

        private Timestamp frTmField;

        private INT64 frValField;

        private FLOAT32 pulsQtyField;

        private Quality qField;

        private Timestamp strTmField;

        private Timestamp tField;

        private units unitsField;

        /// <summary>
        /// The base gets lnType and name concatenated as is, so name "Cnt" under lnType "MMTR1"
        /// passes "MMTR1Cnt". The base constructor runs first.
        /// </summary>
        public BCR(string name, string lnType, string iedType) : base(name, lnType + name)
        {
            this.cdc = "BCR";
            // id copies the inherited type and is passed to units at the end of the constructor.
            this.id = this.type;
            this.iedType = iedType;
            // actVal and frVal are 64-bit signed integers under ST, while frPd is a 32-bit integer
            // under CF.
            actValField = new INT64("actVal", tFCEnum.ST);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dField = new VisString255("d", tFCEnum.DC);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            dUField = new Unicode255("dU", tFCEnum.DC);
            // frEna, frPd and frRs are configuration, while frTm and frVal below are status; the
            // shared prefix does not mean a shared constraint.
            frEnaField = new BOOLEAN("frEna", tFCEnum.CF);
            frPdField = new INT32("frPd", tFCEnum.CF);
            frRsField = new BOOLEAN("frRs", tFCEnum.CF);
            frTmField = new Timestamp("frTm", tFCEnum.ST);
            frValField = new INT64("frVal", tFCEnum.ST);
            pulsQtyField = new FLOAT32("pulsQty", tFCEnum.CF);
            qField = new Quality("q", tFCEnum.ST);
            // strTm is a timestamp under CF, unlike frTm and t, which are under ST.
            strTmField = new Timestamp("strTm", tFCEnum.CF);
            tField = new Timestamp("t", tFCEnum.ST);
            // units is built last and needs this.iedType and this.id already set, which the
            // opening lines of the constructor ensure.
            unitsField = new units(this.iedType, this.id, tFCEnum.CF);
        }

        /// <summary>
        /// actVal, pulsQty, q and t are the Required members here; each setter stores its argument
        /// unchecked, null included.
        /// </summary>
        [Required]
        [System.ComponentModel.Browsable(false)]
        public INT64 actVal
        {
            get
            {
                return this.actValField;
            }
            set
            {
                this.actValField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 cdcName
        {
            get
            {
                return this.cdcNameField;
            }
            set
            {
                this.cdcNameField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 d
        {
            get
            {
                return this.dField;
            }
            set
            {
                this.dField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 dataNs
        {
            get
            {
                return this.dataNsField;
            }
            set
            {
                this.dataNsField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 dU
        {
            get
            {
                return this.dUField;
            }
            set
            {
                this.dUField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN frEna
        {
            get
            {
                return this.frEnaField;
            }
            set
            {
                this.frEnaField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public INT32 frPd
        {
            get
            {
                return this.frPdField;
            }
            set
            {
                this.frPdField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN frRs
        {
            get
            {
                return this.frRsField;
            }
            set
            {
                this.frRsField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Timestamp frTm
        {
            get
            {
                return this.frTmField;
            }
            set
            {
                this.frTmField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public INT64 frVal
        {
            get
            {
                return this.frValField;
            }
            set
            {
                this.frValField = value;
            }
        }

        /// <summary>
        /// pulsQty is a 32-bit float under CF and is the only Required configuration member in this
        /// class.
        /// </summary>
        [Required]
        [System.ComponentModel.Browsable(false)]
        public FLOAT32 pulsQty
        {
            get
            {
                return this.pulsQtyField;
            }
            set
            {
                this.pulsQtyField = value;
            }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public Quality q
        {
            get
            {
                return this.qField;
            }
            set
            {
                this.qField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Timestamp strTm
        {
            get
            {
                return this.strTmField;
            }
            set
            {
                this.strTmField = value;
            }
        }

        [Required]
        [System.ComponentModel.Browsable(false)]
        public Timestamp t
        {
            get
            {
                return this.tField;
            }
            set
            {
                this.tField = value;
            }
        }

        /// <summary>
        /// units is the only composite here; replacing it drops the instance the constructor built
        /// from this object's id.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public units units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }
    }
}

/*
 * Builds one data object of common data class ACT as a fixed tree of typed attribute objects, all
 * created once in the constructor and then exposed through plain read-write properties. The
 * constructor tags the instance with its class name, copies its id from the inherited type and
 * stores the device type. Only then does it create the children, each with a name and a functional
 * constraint: EX or DC for the descriptive texts, and ST for every flag, timestamp and quality.
 * The one composite child, originSrc, is built from the device type and this object's id rather
 * than a name, so those two values must already be set when it is created.
 */
namespace IEC61850.SCL.ALNELIO
{
    using System.Xml.Serialization;

    public class ACT : DOData
    {
        private VisString255 cdcNameField;

        private VisString255 dField;

        private VisString255 dataNsField;

        private Unicode255 dUField;

        private BOOLEAN generalField;

        private BOOLEAN neutField;

        private origin originSrcField;

        private Timestamp operTmPhsAField;

        private Timestamp operTmPhsBField;

        private Timestamp operTmPhsCField;

        private BOOLEAN phsAField;

        private BOOLEAN phsBField;

        private BOOLEAN phsCField;

        private Quality qField;

        private Timestamp tField;

        /// <summary>
        /// The base receives lnType and name joined with no separator, so name "Op" under lnType
        /// "PTOC1" gives "PTOC1Op". The base constructor runs before this body, which is why the
        /// inherited type can already be read two lines below.
        /// </summary>
        public ACT(string name, string lnType, string iedType) : base(name, lnType + name)
        {
            this.cdc = "ACT";
            // id is copied from the inherited type rather than built here, so any change in how
            // the base sets type also changes id and the composite child built from it.
            this.id = this.type;
            // This has to come before the children are created, because originSrc reads
            // this.iedType and this.id while it is built; moving this line later would hand it an
            // unset device type.
            this.iedType = iedType;
            // The descriptive texts use EX or DC, and they are created even though nothing here
            // fills them.
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dField = new VisString255("d", tFCEnum.DC);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            dUField = new Unicode255("dU", tFCEnum.DC);
            // The overall flag, the neutral flag and the three phase flags all share ST with q and
            // t.
            generalField = new BOOLEAN("general", tFCEnum.ST);
            neutField = new BOOLEAN("neut", tFCEnum.ST);
            // This is the only child without a literal name; like the composites in the other
            // classes, it takes the device type and this object's id.
            originSrcField = new origin(this.iedType, this.id, tFCEnum.ST);
            operTmPhsAField = new Timestamp("operTmPhsA", tFCEnum.ST);
            operTmPhsBField = new Timestamp("operTmPhsB", tFCEnum.ST);
            operTmPhsCField = new Timestamp("operTmPhsC", tFCEnum.ST);
            phsAField = new BOOLEAN("phsA", tFCEnum.ST);
            phsBField = new BOOLEAN("phsB", tFCEnum.ST);
            phsCField = new BOOLEAN("phsC", tFCEnum.ST);
            qField = new Quality("q", tFCEnum.ST);
            tField = new Timestamp("t", tFCEnum.ST);
        }

        /// <summary>
        /// Each property is hidden from property-grid editors by Browsable(false). Each setter
        /// stores whatever reference it is given, null included, with no check.
        /// </summary>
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

        /// <summary>
        /// general is marked Required, as are q and t further down; neut and the phase flags carry
        /// no such mark.
        /// </summary>
        [Required]
        [System.ComponentModel.Browsable(false)]
        public BOOLEAN general
        {
            get
            {
                return this.generalField;
            }
            set
            {
                this.generalField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN neut
        {
            get
            {
                return this.neutField;
            }
            set
            {
                this.neutField = value;
            }
        }

        /// <summary>
        /// The three per-phase operate timestamps pair by suffix with phsA, phsB and phsC below.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Timestamp operTmPhsA
        {
            get
            {
                return this.operTmPhsAField;
            }
            set
            {
                this.operTmPhsAField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Timestamp operTmPhsB
        {
            get
            {
                return this.operTmPhsBField;
            }
            set
            {
                this.operTmPhsBField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Timestamp operTmPhsC
        {
            get
            {
                return this.operTmPhsCField;
            }
            set
            {
                this.operTmPhsCField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN phsA
        {
            get
            {
                return this.phsAField;
            }
            set
            {
                this.phsAField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN phsB
        {
            get
            {
                return this.phsBField;
            }
            set
            {
                this.phsBField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN phsC
        {
            get
            {
                return this.phsCField;
            }
            set
            {
                this.phsCField = value;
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
        /// Replacing originSrc through this setter drops the instance that the constructor built
        /// from this object's id.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public origin originSrc
        {
            get
            {
                return this.originSrcField;
            }
            set
            {
                this.originSrcField = value;
            }
        }
    }
}

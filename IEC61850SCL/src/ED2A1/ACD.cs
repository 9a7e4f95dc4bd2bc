/*
 * Builds the in-memory model of one ACD data object. The DOData base constructor receives name and
 * the concatenation of lnType and name. The body then fixes cdc to "ACD", copies the inherited
 * type into id and stores iedType. It then creates all sixteen child attributes, each with its own
 * tFCEnum value, so a new ACD has no null child. The public properties are plain get/set pairs
 * over the backing fields, and four of them (dirGeneral, general, q, t) carry the Required
 * attribute.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
    /// <summary>
    /// Derives from DOData, whose constructor runs before the body below, so inherited members such
    /// as type already hold their values when id is copied from type.
    /// </summary>
    public class ACD : DOData
    {
        private VisString255 cdcNameField;

        private VisString255 dField;

        private VisString255 dataNsField;

        private dirGeneral dirGeneralField;

        private dirNeut dirNeutField;

        private dirPhsA dirPhsAField;

        private dirPhsB dirPhsBField;

        private dirPhsC dirPhsCField;

        private Unicode255 dUField;

        private BOOLEAN generalField;

        private BOOLEAN neutField;

        private BOOLEAN phsAField;

        private BOOLEAN phsBField;

        private BOOLEAN phsCField;

        private Quality qField;

        private Timestamp tField;

        /// <summary>
        /// The base receives name unchanged and lnType + name as its second argument; with lnType
        /// "LN1" and name "Str" that is "LN1Str". iedType is only stored on the instance here,
        /// since none of ACD's children take it.
        /// </summary>
        public ACD(string name, string lnType, string iedType)
            : base(name, lnType + name)
        {
            this.cdc = "ACD";
            // id copies whatever the inherited type holds once DOData's constructor has finished;
            // this class never sets type itself.
            this.id = type;
            this.iedType = iedType;
            // Each child's name string is set here, separately from the C# property name, so
            // renaming a property leaves the child's name unchanged.
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dField = new VisString255("d", tFCEnum.DC);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            // The five dir children receive only a tFCEnum value, with no name string, id or
            // iedType passed from this constructor.
            dirGeneralField = new dirGeneral(tFCEnum.ST);
            dirNeutField = new dirNeut(tFCEnum.ST);
            dirPhsAField = new dirPhsA(tFCEnum.ST);
            dirPhsBField = new dirPhsB(tFCEnum.ST);
            dirPhsCField = new dirPhsC(tFCEnum.ST);
            dUField = new Unicode255("dU", tFCEnum.DC);
            // general, neut and the three phase flags share the BOOLEAN type and differ only in
            // the name string given here.
            generalField = new BOOLEAN("general", tFCEnum.ST);
            neutField = new BOOLEAN("neut", tFCEnum.ST);
            phsAField = new BOOLEAN("phsA", tFCEnum.ST);
            phsBField = new BOOLEAN("phsB", tFCEnum.ST);
            phsCField = new BOOLEAN("phsC", tFCEnum.ST);
            // q and t are created with ST, the same tFCEnum value as the status flags above.
            qField = new Quality("q", tFCEnum.ST);
            tField = new Timestamp("t", tFCEnum.ST);
        }

        /// <summary>
        /// Browsable(false), used on every property in this class, hides it from designer property
        /// grids; the setter stores the value as given, null included, replacing the instance built
        /// in the constructor.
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

        /// <summary>
        /// dirGeneral is built in the constructor, so it is non-null on a new instance; only a
        /// later assignment through this setter can clear it.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public dirGeneral dirGeneral
        {
            get
            {
                return this.dirGeneralField;
            }
            set
            {
                this.dirGeneralField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public dirNeut dirNeut
        {
            get
            {
                return this.dirNeutField;
            }
            set
            {
                this.dirNeutField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public dirPhsA dirPhsA
        {
            get
            {
                return this.dirPhsAField;
            }
            set
            {
                this.dirPhsAField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public dirPhsB dirPhsB
        {
            get
            {
                return this.dirPhsBField;
            }
            set
            {
                this.dirPhsBField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public dirPhsC dirPhsC
        {
            get
            {
                return this.dirPhsCField;
            }
            set
            {
                this.dirPhsCField = value;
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
        /// general is the only BOOLEAN property here with Required; the per-phase and neut flags
        /// have none.
        /// </summary>
        [Required()]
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

        /// <summary>
        /// q holds a Quality built with ST; a replacement assigned here keeps whatever name and
        /// tFCEnum value it was created with.
        /// </summary>
        [Required()]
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

        /// <summary>
        /// The getter and setter do no checking or conversion, so t holds whatever the constructor
        /// or the last caller left in it.
        /// </summary>
        [Required()]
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
    }
}

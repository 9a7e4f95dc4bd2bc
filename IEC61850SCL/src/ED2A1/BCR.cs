/*
 * Models a data object whose cdc is set to "BCR". The constructor builds fifteen child attributes,
 * each tagged with a functional constraint such as ST, CF, DC or EX, and the class exposes each
 * child through a plain get/set property with no checks. The base class receives name and the
 * concatenation lnType + name. After that, id is copied from the inherited type and iedType is
 * stored. The units child is built from iedType and id instead of a literal name, so those two
 * assignments have to come before it. Every property is hidden from property grids, and four are
 * marked Required for DataAnnotations validation.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ED2A1
{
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
        /// With name "Cnt" and lnType "MMTR1", the base receives "Cnt" and "MMTR1Cnt". Each call
        /// creates fresh child objects, so two BCR instances never share a child unless a setter
        /// later assigns the same one to both.
        /// </summary>
        public BCR(string name, string lnType, string iedType):base(name, lnType + name)
        {
            this.cdc = "BCR";
            // id takes whatever value type holds once the base constructor has run. id and iedType
            // are assigned before the children because units reads both, and moving these lines
            // lower would hand units their earlier values.
            this.id = this.type;
            this.iedType = iedType;
            // actVal, frVal, frTm, q and t are tagged ST, while frEna, frPd, frRs, pulsQty, strTm
            // and units use CF. The tag passed here is the only place a child's functional
            // constraint is fixed.
            this.actValField = new INT64("actVal", tFCEnum.ST);
            this.cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            this.dField = new VisString255("d", tFCEnum.DC);
            this.dataNsField = new VisString255("dataNs", tFCEnum.EX);
            this.dUField = new Unicode255("dU", tFCEnum.DC);
            this.frEnaField = new BOOLEAN("frEna", tFCEnum.CF);
            this.frPdField = new INT32("frPd", tFCEnum.CF);
            this.frRsField = new BOOLEAN("frRs", tFCEnum.CF);
            this.frTmField = new Timestamp("frTm", tFCEnum.ST);
            this.frValField = new INT64("frVal", tFCEnum.ST);
            this.pulsQtyField = new FLOAT32("pulsQty", tFCEnum.CF);
            this.qField = new Quality("q", tFCEnum.ST);
            this.strTmField = new Timestamp("strTm", tFCEnum.CF);
            this.tField = new Timestamp("t", tFCEnum.ST);
            // Unlike the other children, units gets no literal name; it is keyed by the IED type
            // and this object's id.
            this.unitsField = new units(this.iedType, this.id, tFCEnum.CF);
        }

        /// <summary>
        /// Required only matters to code that runs DataAnnotations validation; the setter below
        /// still accepts any value, null included.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [Required()]
        public INT64 actVal
        {
            get
            {
                return this.actValField;
            }
            // A replacement is stored as given, so it should carry the same name and functional
            // constraint the constructor used.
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
        /// pulsQty is the only Required member tagged CF; actVal, q and t, the other Required ones,
        /// are all ST.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [Required()]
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

        /// <summary>
        /// If units is replaced, build the new one from the same iedType and id so it stays tied to
        /// this object.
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

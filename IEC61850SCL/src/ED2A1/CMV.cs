/*
 * Models a data object whose cdc is set to "CMV", grouping measured values, their quality and
 * time, deadband and range settings, substitution values and a block flag. Children are built in
 * three ways. Primitive values take a literal name and functional constraint. Composites such as
 * cVal, instCVal, angSVC, magSVC, rangeC, rangeAngC, subCVal and units take iedType and id.
 * angRef, range and rangeAng take the functional constraint alone. Because the composites read
 * iedType and id, those are assigned right after the base constructor. Properties are plain
 * get/set hidden from property grids, and only cVal, q and t are Required.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ED2A1
{
    public class CMV : DOData
    {

        private angRef angRefField;
        private angSVC angSVCField;
        private VisString255 cdcNameField;
        private cVal cValField;
        private VisString255 dField;
        private VisString255 dataNsField;
        private INT32U dbField;     
        private INT32U dbAngField;      
        private Unicode255 dUField;
        private instCVal instCValField;
        private magSVC magSVCField;
        private Quality qField;
        private range rangeField;
        private range rangeAngField;
        private rangeC rangeCField;
        private rangeC rangeAngCField;
        private INT32U smpRateField;
        private subCVal subCValField;
        private BOOLEAN subEnaField;
        private VisString64 subIDField;
        private Quality subQField;
        private BOOLEAN blkEnaField;
        private Timestamp tField;
        private units unitsField;
        private INT32U zeroDbField;
        private FLOAT32 dbRefField;
        private FLOAT32 zeroDbRefField;
        private FLOAT32 dbAngRefField;

        /// <summary>
        /// With name "PhV" and lnType "MMXU1", the base receives "PhV" and "MMXU1PhV". All
        /// twenty-eight children are created here, so none starts null.
        /// </summary>
        public CMV(string name, string lnType, string iedType):base(name, lnType + name)
        {
            this.cdc = "CMV";
            // id comes from the inherited type and must be set, together with iedType, before
            // angSVC and the other composites that take them.
            this.id = this.type;
            this.iedType = iedType;
            // angRef receives only CF, so it has neither a name nor a link to iedType or id.
            this.angRefField = new angRef(tFCEnum.CF);
            this.angSVCField = new angSVC(this.iedType, this.id, tFCEnum.CF);
            this.cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            // cVal and instCVal are both MX children built from the same iedType and id; only the
            // property that holds them tells them apart.
            this.cValField = new cVal(this.iedType, this.id, tFCEnum.MX);
            this.dField = new VisString255("d", tFCEnum.DC);
            this.dataNsField = new VisString255("dataNs", tFCEnum.EX);
            // db and dbAng are INT32U deadband settings under CF. The FLOAT32 dbRef, zeroDbRef and
            // dbAngRef built at the end are separate children, and nothing here relates their
            // values.
            this.dbField = new INT32U("db", tFCEnum.CF);
            this.dbAngField = new INT32U("dbAng", tFCEnum.CF);
            this.dUField = new Unicode255("dU", tFCEnum.DC);
            this.instCValField = new instCVal(this.iedType, this.id, tFCEnum.MX);
            this.magSVCField = new magSVC(this.iedType, this.id, tFCEnum.CF);
            // q and t use MX here, matching the measured values rather than ST.
            this.qField = new Quality("q", tFCEnum.MX);
            // range and rangeAng are built with identical arguments, as are rangeC and rangeAngC
            // below; each call still yields a separate instance.
            this.rangeField = new range(tFCEnum.MX);
            this.rangeAngField = new range(tFCEnum.MX);
            this.rangeCField = new rangeC(this.iedType, this.id, tFCEnum.CF);
            this.rangeAngCField = new rangeC(this.iedType, this.id, tFCEnum.CF);
            this.smpRateField = new INT32U("smpRate", tFCEnum.CF);
            // The substitution children share SV, while blkEna alone takes BL.
            this.subCValField = new subCVal(this.iedType, this.id, tFCEnum.SV);
            this.subEnaField = new BOOLEAN("subEna", tFCEnum.SV);
            this.subIDField = new VisString64("subID", tFCEnum.SV);
            this.subQField = new Quality("subQ", tFCEnum.SV);
            this.blkEnaField = new BOOLEAN("blkEna", tFCEnum.BL);
            // t is created after blkEna but before units; the order among these independent
            // children has no effect.
            this.tField = new Timestamp("t", tFCEnum.MX);
            this.unitsField = new units(this.iedType, this.id, tFCEnum.CF);
            this.zeroDbField = new INT32U("zeroDb", tFCEnum.CF);
            this.dbRefField = new FLOAT32("dbRef", tFCEnum.CF);
            this.zeroDbRefField = new FLOAT32("zeroDbRef", tFCEnum.CF);
            this.dbAngRefField = new FLOAT32("dbAngRef", tFCEnum.CF);
        }

        [System.ComponentModel.Browsable(false)]
        public angRef angRef
        {
            get
            {
                return this.angRefField;
            }
            set
            {
                this.angRefField = value;
            }
        }

        /// <summary>
        /// angSVC and magSVC are CF composites tied to iedType and id, so replacements should be
        /// built the same way.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public angSVC angSVC
        {
            get
            {
                return this.angSVCField;
            }
            set
            {
                this.angSVCField = value;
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

        /// <summary>
        /// cVal is Required for DataAnnotations validation, but its setter still stores null if
        /// given null.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public cVal cVal
        {
            get
            {
                return this.cValField;
            }
            set
            {
                this.cValField = value;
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
        public INT32U db
        {
            get
            {
                return this.dbField;
            }
            set
            {
                this.dbField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public INT32U dbAng
        {
            get
            {
                return this.dbAngField;
            }
            set
            {
                this.dbAngField = value;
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
        public instCVal instCVal
        {
            get
            {
                return this.instCValField;
            }
            set
            {
                this.instCValField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public magSVC magSVC
        {
            get
            {
                return this.magSVCField;
            }
            set
            {
                this.magSVCField = value;
            }
        }

        /// <summary>
        /// q is Required like cVal and t, and the other twenty-five members are optional to
        /// DataAnnotations validation.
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
        /// range and rangeAng hold instances built the same way, so any distinction between them
        /// comes only from the property name or from what callers later store.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public range range
        {
            get
            {
                return this.rangeField;
            }
            set
            {
                this.rangeField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public range rangeAng
        {
            get
            {
                return this.rangeAngField;
            }
            set
            {
                this.rangeAngField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public rangeC rangeC
        {
            get
            {
                return this.rangeCField;
            }
            set
            {
                this.rangeCField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public rangeC rangeAngC
        {
            get
            {
                return this.rangeAngCField;
            }
            set
            {
                this.rangeAngCField = value;
            }
        }

        /// <summary>
        /// smpRate is a plain INT32U setting under CF, independent of the deadband and range
        /// children.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public INT32U smpRate
        {
            get
            {
                return this.smpRateField;
            }
            set
            {
                this.smpRateField = value;
            }
        }

        /// <summary>
        /// Replacing subCVal only swaps the stored object; subEna, subID and subQ are not touched.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public subCVal subCVal
        {
            get
            {
                return this.subCValField;
            }
            set
            {
                this.subCValField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN subEna
        {
            get
            {
                return this.subEnaField;
            }
            set
            {
                this.subEnaField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString64 subID
        {
            get
            {
                return this.subIDField;
            }
            set
            {
                this.subIDField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Quality subQ
        {
            get
            {
                return this.subQField;
            }
            set
            {
                this.subQField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN blkEna
        {
            get
            {
                return this.blkEnaField;
            }
            set
            {
                this.blkEnaField = value;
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
        /// A replacement units should be built from the same iedType and id as the constructor
        /// used.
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

        /// <summary>
        /// zeroDb is an INT32U like db, while the neighbouring reference values are FLOAT32; the
        /// setters accept only these exact child types.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public INT32U zeroDb
        {
            get
            {
                return this.zeroDbField;
            }
            set
            {
                this.zeroDbField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public FLOAT32 dbRef
        {
            get
            {
                return this.dbRefField;
            }
            set
            {
                this.dbRefField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public FLOAT32 zeroDbRef
        {
            get
            {
                return this.zeroDbRefField;
            }
            set
            {
                this.zeroDbRefField = value;
            }
        }

        /// <summary>
        /// dbAngRef is the last child built in the constructor. A null assigned here stays null,
        /// since nothing rebuilds children after construction.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public FLOAT32 dbAngRef
        {
            get
            {
                return this.dbAngRefField;
            }
            set
            {
                this.dbAngRefField = value;
            }
        }
    }

}

/*
 * Models one BAC data object, the largest of these classes. After the DOData base gets name and
 * lnType + name, the body sets cdc to "BAC", copies type into id, stores iedType and builds the
 * children. Typed children such as ctlModel, origin, SBOw, Oper, Cancel, subVal, sboClass and
 * mxVal take iedType, id and a tFCEnum value, so id must be set before them. subVal must also
 * exist before the AnalogueValue made from its id is linked under it. ctlModel, q, t and ctlVal
 * are marked Required.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
    /// <summary>
    /// Derives from DOData, so the base constructor has already run when the body reads type.
    /// </summary>
    public class BAC : DOData
    {
        private VisString255 cdcNameField;

        private ctlModel ctlModelField;

        /// <summary>
        /// sboTimeout is stored as an INT32U child built by name, while the related sboClass is a
        /// typed child built from iedType and id.
        /// </summary>
        private INT32U sboTimeoutField;

        private sboClass sboClassField;

        private VisString255 dField;

        private VisString255 dataNsField;

        private Unicode255 dUField;

        private maxVal maxValField;

        private minVal minValField;

        private INT32U operTimeoutField;

        private origin originField;

        private INT8U ctlNumField;

        private Quality qField;

        private stepSize stepSizeField;

        private sVC sVCField;

        private Timestamp tField;

        private units unitsField;

        /// <summary>
        /// SBO is a VisString65 built from a name string, unlike SBOw, Oper and Cancel, which are
        /// typed children built from iedType and id.
        /// </summary>
        private VisString65 SBOField;

        private SBOw SBOwField;

        private Oper OperField;

        private Cancel CancelField;

        private BOOLEAN opRcvdField;

        private BOOLEAN opOkField;

        private Timestamp tOpOkField;

        private BOOLEAN blkEnaField;

        private BOOLEAN stSeldField;

        private BOOLEAN subEnaField;

        /// <summary>
        /// subVal, subQ, subID and subEna are all created with SV; only subVal is a typed child,
        /// and only it gets a linked AnalogueValue.
        /// </summary>
        private subVal subValField;

        private Quality subQField;

        private VisString64 subIDField;

        private INT32U dbField;

        private FLOAT32 dbRefField;

        private TcmdKind ctlValField;

        /// <summary>
        /// Backs the mxVal property with a cVal built with MX.
        /// </summary>
        private cVal mxValField;

        /// <summary>
        /// With lnType "B" and name "Ctl", the base receives "Ctl" and "BCtl"; iedType is passed on
        /// to every typed child and to the AnalogueValue.
        /// </summary>
        public BAC(string name, string lnType, string iedType)
            : base(name, lnType + name)
        {
            this.cdc = "BAC";
            // The typed children below all receive this.id, so this assignment has to come first;
            // otherwise they would be built from whatever id held before it.
            this.id = type;
            this.iedType = iedType;
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            // ctlModel is created with CF, as are maxVal, minVal, operTimeout, stepSize, sVC,
            // units, sboTimeout, sboClass, db and dbRef.
            ctlModelField = new ctlModel(iedType, this.id, tFCEnum.CF);
            dField = new VisString255("d", tFCEnum.DC);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            dUField = new Unicode255("dU", tFCEnum.DC);
            maxValField = new maxVal(iedType, this.id, tFCEnum.CF);
            minValField = new minVal(iedType, this.id, tFCEnum.CF);
            operTimeoutField = new INT32U("operTimeout", tFCEnum.CF);
            // origin is created with SP here, whereas ACT's originSrc, also an origin, is created
            // with ST.
            originField = new origin(iedType, this.id, tFCEnum.SP);
            // q and t use MX in this class, the same tFCEnum value as mxVal, while ACD and ACT
            // build their q and t with ST.
            qField = new Quality("q", tFCEnum.MX);
            stepSizeField = new stepSize(iedType, this.id, tFCEnum.CF);
            sVCField = new sVC(iedType, this.id, tFCEnum.CF);
            tField = new Timestamp("t", tFCEnum.MX);
            unitsField = new units(iedType, this.id, tFCEnum.CF);
            // SBO, SBOw, Oper, Cancel and origin all use SP.
            SBOField = new VisString65("SBO", tFCEnum.SP);
            SBOwField = new SBOw(iedType, this.id, tFCEnum.SP);
            OperField = new Oper(iedType, this.id, tFCEnum.SP);
            CancelField = new Cancel(iedType, this.id, tFCEnum.SP);
            // tOpOk, opOk and opRcvd are built with OR, and blkEna just after with BL; no other
            // child of this class uses either tFCEnum value.
            tOpOkField = new Timestamp("tOpOk", tFCEnum.OR);
            opOkField = new BOOLEAN("opOk", tFCEnum.OR);
            opRcvdField = new BOOLEAN("opRcvd", tFCEnum.OR);
            blkEnaField = new BOOLEAN("blkEna", tFCEnum.BL);
            // stSeld is the only child here created with ST.
            stSeldField = new BOOLEAN("stSeld", tFCEnum.ST);
            subEnaField = new BOOLEAN("subEna", tFCEnum.SV);
            // subVal must be constructed before the next line, which reads subValField.id to build
            // the AnalogueValue; reversing the two would read id from a null field and throw.
            subValField = new subVal(iedType, this.id, tFCEnum.SV);
            AnalogueValue analogueValueobj = new AnalogueValue(iedType, this.subValField.id);
            // Attaches the AnalogueValue to subVal through SetLinkSDIDADataTypeBDA; subVal is the
            // only child this constructor links to another object after creating it.
            this.subValField.SetLinkSDIDADataTypeBDA(analogueValueobj);
            subQField = new Quality("subQ", tFCEnum.SV);
            subIDField = new VisString64("subID", tFCEnum.SV);
            // sboTimeout and sboClass are created after the substitution children; their position
            // matters only in that sboClass, like the other typed children, needs id set first.
            sboTimeoutField = new INT32U("sboTimeout", tFCEnum.CF);
            sboClassField = new sboClass(iedType, this.id, tFCEnum.CF);
            // db is an INT32U and dbRef a FLOAT32, both created by name with CF.
            dbField = new INT32U("db", tFCEnum.CF);
            dbRefField = new FLOAT32("dbRef", tFCEnum.CF);
            // ctlVal gets a default TcmdKind; unlike every other child here it is given no name
            // string, tFCEnum value, iedType or id.
            ctlValField = new TcmdKind();
            // mxVal is created last, from iedType, id and MX; it shares MX with q and t.
            mxValField = new cVal(iedType, this.id, tFCEnum.MX);
        }

        /// <summary>
        /// Every property in this class is hidden by Browsable(false), and its setter stores the
        /// value as given, null included, replacing the constructor's child.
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

        /// <summary>
        /// ctlModel is the first of the Required properties; the constructor fills it, so it is
        /// non-null on a new BAC until a caller assigns otherwise.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public ctlModel ctlModel
        {
            get
            {
                return this.ctlModelField;
            }
            set
            {
                this.ctlModelField = value;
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
        public maxVal maxVal
        {
            get
            {
                return this.maxValField;
            }
            set
            {
                this.maxValField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public minVal minVal
        {
            get
            {
                return this.minValField;
            }
            set
            {
                this.minValField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public INT32U operTimeout
        {
            get
            {
                return this.operTimeoutField;
            }
            set
            {
                this.operTimeoutField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public origin origin
        {
            get
            {
                return this.originField;
            }
            set
            {
                this.originField = value;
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
        public stepSize stepSize
        {
            get
            {
                return this.stepSizeField;
            }
            set
            {
                this.stepSizeField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public sVC sVC
        {
            get
            {
                return this.sVCField;
            }
            set
            {
                this.sVCField = value;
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
        /// SBO is a plain VisString65 child; assigning here does not touch SBOw, Oper or Cancel.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public VisString65 SBO
        {
            get
            {
                return this.SBOField;
            }
            set
            {
                this.SBOField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public SBOw SBOw
        {
            get
            {
                return this.SBOwField;
            }
            set
            {
                this.SBOwField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Oper Oper
        {
            get
            {
                return this.OperField;
            }
            set
            {
                this.OperField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Cancel Cancel
        {
            get
            {
                return this.CancelField;
            }
            set
            {
                this.CancelField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Timestamp tOpOk
        {
            get
            {
                return this.tOpOkField;
            }
            set
            {
                this.tOpOkField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN opRcvd
        {
            get
            {
                return this.opRcvdField;
            }
            set
            {
                this.opRcvdField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN opOk
        {
            get
            {
                return this.opOkField;
            }
            set
            {
                this.opOkField = value;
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

        [System.ComponentModel.Browsable(false)]
        public sboClass sboClass
        {
            get
            {
                return this.sboClassField;
            }
            set
            {
                this.sboClassField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public INT32U sboTimeout
        {
            get
            {
                return this.sboTimeoutField;
            }
            set
            {
                this.sboTimeoutField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN stSeld
        {
            get
            {
                return this.stSeldField;
            }
            set
            {
                this.stSeldField = value;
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

        /// <summary>
        /// The setter does not repeat the SetLinkSDIDADataTypeBDA call made in the constructor, so
        /// a replacement subVal gets no AnalogueValue link from this class.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public subVal subVal
        {
            get
            {
                return this.subValField;
            }
            set
            {
                this.subValField = value;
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

        /// <summary>
        /// ctlVal is Required but, unlike the other Required children, was created by the
        /// constructor without a name or tFCEnum value.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public TcmdKind ctlVal
        {
            get
            {
                return this.ctlValField;
            }
            set
            {
                this.ctlValField = value;
            }
        }

        /// <summary>
        /// mxVal is exposed under a different name from its cVal type, unlike typed children such
        /// as maxVal or sVC, whose property and type names match.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public cVal mxVal
        {
            get
            {
                return this.mxValField;
            }
            set
            {
                this.mxValField = value;
            }
        }
    }
}

/*
 * Models a controllable data object whose cdc is set to "BSC", combining status, substitution,
 * setting and control children in one instance. The constructor passes name and lnType + name to
 * the base, copies type into id and stores iedType, then builds each child. Most children take a
 * literal name and a functional constraint, while ctlModel, origin, sboClass, SBOw, Oper, Cancel,
 * subVal and valWTr are built from iedType and id. subVal is then linked to a ValWithTrans keyed
 * by subVal's own id. Every property is a plain get/set hidden from property grids, and only
 * ctlModel and persistent are Required.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ED2A1
{
    public class BSC : DOData
    {
        private VisString255 cdcNameField;
        private ctlModel ctlModelField;
        private INT8U ctlNumField;
        private TcmdKind ctlValField;
        private VisString255 dField;
        private VisString255 dataNsField;
        private Unicode255 dUField;
        private INT8 maxValField;
        private INT8 minValField;
        private INT32U operTimeoutField;
        private origin originField;
        private BOOLEAN persistentField;        
        private Quality qField;
        private sboClass sboClassField;
        private INT32U sboTimeoutField;
        private INT8U stepSizeField;
        private BOOLEAN stSeldField;
        private BOOLEAN subEnaField;
        private VisString64 subIDField;
        private Quality subQField;
        private subVal subValField;
        private Timestamp tField;
        private valWTr valWTrField;

        private VisString65 SBOField;
        private SBOw SBOwField;
        private Oper OperField;
        private Cancel CancelField;
        private BOOLEAN opRcvdField;
        private BOOLEAN opOkField;
        private Timestamp tOpOkField;
        private BOOLEAN blkEnaField;

        /// <summary>
        /// With name "TapChg" and lnType "YLTC1", the base receives "TapChg" and "YLTC1TapChg". All
        /// thirty-one children are created here, so none is null until a setter assigns null.
        /// </summary>
        public BSC(string name, string lnType, string iedType):base(name, lnType + name)
        {
            this.cdc = "BSC";
            // id and iedType must be in place before ctlModel, origin, sboClass, subVal, valWTr,
            // SBOw, Oper and Cancel are constructed, since each receives them as arguments.
            this.id = this.type;
            this.iedType = iedType;
            this.cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            this.ctlModelField = new ctlModel(this.iedType, this.id, tFCEnum.CF);
            this.ctlNumField = new INT8U("ctlNum", tFCEnum.CO);
            // ctlVal is the only child created without a name or functional constraint; whatever
            // identity it has comes from TcmdKind's own parameterless constructor.
            this.ctlValField = new TcmdKind();
            this.dField = new VisString255("d", tFCEnum.DC);
            this.dataNsField = new VisString255("dataNs", tFCEnum.EX);
            this.dUField = new Unicode255("dU", tFCEnum.DC);
            // maxVal, minVal, operTimeout and stepSize are CF settings, each built from a literal
            // name rather than from iedType and id.
            this.maxValField = new INT8("maxVal", tFCEnum.CF);
            this.minValField = new INT8("minVal", tFCEnum.CF);
            this.operTimeoutField = new INT32U("operTimeout", tFCEnum.CF);
            // origin is tagged CO like ctlNum and the SBOw, Oper and Cancel group. ctlModel,
            // sboClass, the timeouts, the limits, stepSize and persistent use CF.
            this.originField = new origin(this.iedType, this.id, tFCEnum.CO);
            this.persistentField = new BOOLEAN("persistent", tFCEnum.CF);
            this.qField = new Quality("q", tFCEnum.ST);
            this.sboClassField = new sboClass(this.iedType, this.id, tFCEnum.CF);
            this.sboTimeoutField = new INT32U("sboTimeout", tFCEnum.CF);
            this.stepSizeField = new INT8U("stepSize", tFCEnum.CF);
            this.stSeldField = new BOOLEAN("stSeld", tFCEnum.ST);
            // The substitution children subEna, subID, subQ and subVal share the SV constraint.
            this.subEnaField = new BOOLEAN("subEna", tFCEnum.SV);
            this.subIDField = new VisString64("subID", tFCEnum.SV);
            this.subQField = new Quality("subQ", tFCEnum.SV);
            this.subValField = new subVal(this.iedType, this.id, tFCEnum.SV);
            // The ValWithTrans is keyed by subVal's id, not by this object's id, so subValField
            // has to exist before this line; SetLinkSDIDADataTypeBDA then attaches it to subVal.
            ValWithTrans tmpValWithTrans = new ValWithTrans(this.iedType, this.subValField.id);
            this.subValField.SetLinkSDIDADataTypeBDA(tmpValWithTrans);
            this.tField = new Timestamp("t", tFCEnum.ST);
            this.valWTrField = new valWTr(this.iedType, this.id, tFCEnum.ST);

            // The CO-tagged control children are built after the status and substitution ones. The
            // order matters only where a later line reads an earlier child, as with subVal above.
            this.SBOField = new VisString65("SBO", tFCEnum.CO);
            // Visible is switched off on the freshly built SBO instance, so only that object is
            // affected. An SBO assigned later through the setter keeps whatever Visible value it
            // was given.
            this.SBOField.Visible = false;
            this.SBOwField = new SBOw(this.iedType, this.id, tFCEnum.CO);
            this.OperField = new Oper(this.iedType, this.id, tFCEnum.CO);
            this.CancelField = new Cancel(this.iedType, this.id, tFCEnum.CO);
            // tOpOk, opOk and opRcvd use OR and blkEna uses BL, which keeps these four out of the
            // ST and CO groups.
            this.tOpOkField = new Timestamp("tOpOk", tFCEnum.OR);
            this.opOkField = new BOOLEAN("opOk", tFCEnum.OR);
            this.opRcvdField = new BOOLEAN("opRcvd", tFCEnum.OR);
            this.blkEnaField = new BOOLEAN("blkEna", tFCEnum.BL);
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
        /// ctlModel is one of two Required members here. DataAnnotations validation flags a null
        /// ctlModel, but the setter itself does not refuse one.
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
        public INT8U ctlNum
        {
            get
            {
                return this.ctlNumField;
            }
            set
            {
                this.ctlNumField = value;
            }
        }

        /// <summary>
        /// Assigning ctlVal replaces the unnamed TcmdKind instance, and nothing here gives the new
        /// one a name or functional constraint.
        /// </summary>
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
        /// maxVal and minVal are independent INT8 children, and nothing in this class compares one
        /// with the other.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public INT8 maxVal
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
        public INT8 minVal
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

        /// <summary>
        /// persistent is the other Required member; like ctlModel, it is checked only by
        /// DataAnnotations validation and not by the setter.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public BOOLEAN persistent
        {
            get
            {
                return this.persistentField;
            }
            set
            {
                this.persistentField = value;
            }
        }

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
        public INT8U stepSize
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
        /// Replacing subVal skips the ValWithTrans link the constructor made, so a new subVal must
        /// be linked by the caller if it needs one.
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
        public valWTr valWTr
        {
            get
            {
                return this.valWTrField;
            }
            set
            {
                this.valWTrField = value;
            }
        }

        /// <summary>
        /// SBO is hidden from property grids by the attribute and, separately, carries Visible
        /// false on the instance the constructor created.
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

        /// <summary>
        /// A replacement Oper should be built with the same iedType and id as the original, which
        /// is how the constructor ties it to this object.
        /// </summary>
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

        /// <summary>
        /// blkEna is exposed last and holds the only BL-tagged child of this object.
        /// </summary>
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
    }
}

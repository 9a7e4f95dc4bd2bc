/*
 * Defines logical-node classes that derive from CommonLogicalNode, each holding a fixed set of
 * named data objects. Every constructor passes lnType and iedType to the base constructor, then
 * sets id to lnType, lnClass to the name of the matching tLNClassEnum member, and iedType. It then
 * creates one data object per backing field, giving it its own name and the node's lnType and
 * iedType. Each data object is reached through a plain get/set property with no checks, and some
 * properties carry the Required attribute. IHMI, ITCI and ITMI only set the identity members in
 * their constructors.
 */
namespace IEC61850.SCL.ED2A1
{
    public partial class GAPC : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Backing store for Str. The constructor fills it with an ACD named "Str", and the Str
        /// property below reads and writes it.
        /// </summary>
        private ACD StrField;
        /// <summary>
        /// Backing store for Op, filled with an ACT named "Op". Op and Str are the two properties
        /// of this class that carry Required.
        /// </summary>
        private ACT OpField;
        private ASG StrValField;
        /// <summary>
        /// DPCSOField and ISCSOField hold objects of different types, DPC and INC, so the compiler
        /// rejects assigning one to the other.
        /// </summary>
        private DPC DPCSOField;
        private INC ISCSOField;
        /// <summary>
        /// Same INC type as ISCSOField. The two differ only by the name string passed at
        /// construction, so the compiler cannot tell them apart.
        /// </summary>
        private INC OpCntRsField;
        private SPC SPCSOField;
        /// <summary>
        /// AutoField and LocField are both SPS. As with the INC pair above, only the constructor's
        /// name strings distinguish them.
        /// </summary>
        private SPS AutoField;
        private SPS LocField;
        #endregion

        /// <summary>
        /// Constructor for this node. The base constructor runs first, so the three assignments
        /// below replace whatever it set for id, lnClass and iedType.
        /// </summary>
        public GAPC(string lnType, string iedType) : base(lnType, iedType)
        {
            // The node type string doubles as the id, so two nodes built from the same lnType get
            // the same id.
            id = lnType;
            // The class name comes from the enum member's name, so renaming that member changes
            // the lnClass written out.
            lnClass = tLNClassEnum.GAPC.ToString();
            // The this. prefix is needed because the parameter has the same name. Without it the
            // line would assign the parameter to itself and leave the member with whatever the
            // base constructor set.
            this.iedType = iedType;
            // Every data object gets the name it is known by in the file, plus the same lnType and
            // iedType as its owning node. A new object is created here for each field, so no
            // property is null right after construction.
            StrField = new IEC61850.SCL.ED2A1.ACD("Str", lnType, iedType);
            // With lnType "A" and iedType "B", this builds ACT("Op", "A", "B"), so every data
            // object of one node carries the same pair as the node itself.
            OpField = new IEC61850.SCL.ED2A1.ACT("Op", lnType, iedType);
            StrValField = new IEC61850.SCL.ED2A1.ASG("StrVal", lnType, iedType);
            // The remaining objects carry no Required marker, yet they are still created here, so
            // a fresh node holds all nine.
            DPCSOField = new IEC61850.SCL.ED2A1.DPC("DPCSO", lnType, iedType);
            // ISCSO and OpCntRs below get separate INC instances with different names. Swapping
            // these two strings would swap the names the properties report.
            ISCSOField = new IEC61850.SCL.ED2A1.INC("ISCSO", lnType, iedType);
            OpCntRsField = new IEC61850.SCL.ED2A1.INC("OpCntRs", lnType, iedType);
            SPCSOField = new IEC61850.SCL.ED2A1.SPC("SPCSO", lnType, iedType);
            // Auto and Loc are both SPS. The name strings alone decide which object the Auto and
            // Loc properties hand back.
            AutoField = new IEC61850.SCL.ED2A1.SPS("Auto", lnType, iedType);
            LocField = new IEC61850.SCL.ED2A1.SPS("Loc", lnType, iedType);
        }

        /// <summary>
        /// Marked Required; the properties without this attribute are the optional data objects of
        /// this node.
        /// </summary>
        [Required]
        public ACD Str
        {
            // Returns the field as it stands: the constructor's object, or whatever a setter
            // stored later, null included.
            get
            {
                return this.StrField;
            }
            set
            {
                // Stores the value without comparing its name, lnType or iedType with this node's,
                // so an object built for another node or name is accepted as is.
                this.StrField = value;
            }
        }

        /// <summary>
        /// Required, like Str above. Later code that reads the attribute would see both of these
        /// marked and the other seven unmarked.
        /// </summary>
        [Required]
        public ACT Op
        {
            get
            {
                return this.OpField;
            }
            set
            {
                this.OpField = value;
            }
        }

        /// <summary>
        /// Optional data object. The setter accepts any value, null included, with no checks.
        /// </summary>
        public ASG StrVal
        {
            get
            {
                return this.StrValField;
            }
            set
            {
                this.StrValField = value;
            }
        }

        /// <summary>
        /// Optional, yet non-null after construction because the constructor fills its field. It
        /// becomes null only if a caller sets it to null.
        /// </summary>
        public DPC DPCSO
        {
            get
            {
                return this.DPCSOField;
            }
            set
            {
                this.DPCSOField = value;
            }
        }

        /// <summary>
        /// Optional. It shares the INC type with OpCntRs, so a caller can assign one to the other
        /// and the compiler will not object.
        /// </summary>
        public INC ISCSO
        {
            get
            {
                return this.ISCSOField;
            }
            set
            {
                this.ISCSOField = value;
            }
        }

        /// <summary>
        /// Optional in this class, whereas the OpCntRs properties of GSAL and IARC below carry
        /// Required.
        /// </summary>
        public INC OpCntRs
        {
            get
            {
                return this.OpCntRsField;
            }
            set
            {
                this.OpCntRsField = value;
            }
        }

        /// <summary>
        /// Optional SPC object named "SPCSO". GGIO below has a property of the same name and type,
        /// each backed by its own instance.
        /// </summary>
        public SPC SPCSO
        {
            get
            {
                return this.SPCSOField;
            }
            set
            {
                this.SPCSOField = value;
            }
        }

        /// <summary>
        /// Optional SPS object. Its field is set in the constructor and changed only through this
        /// setter within the class.
        /// </summary>
        public SPS Auto
        {
            get
            {
                return this.AutoField;
            }
            set
            {
                this.AutoField = value;
            }
        }

        /// <summary>
        /// GGIO and LLN0 also expose a Loc property of type SPS, each created by that class's own
        /// constructor with the name "Loc".
        /// </summary>
        public SPS Loc
        {
            get
            {
                return this.LocField;
            }
            set
            {
                this.LocField = value;
            }
        }
    }
    public partial class GGIO : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Eleven backing fields, one per property below. The constructor assigns every one, so
        /// none starts out null.
        /// </summary>
        private DPC DPCSOField;
        /// <summary>
        /// EEName uses DPL. Among these fields, only EENameField has that type.
        /// </summary>
        private DPL EENameField;
        private INC ISCSOField;
        private INC OpCntRsField;
        /// <summary>
        /// EEHealth and IntIn are both INS objects and differ only by their names.
        /// </summary>
        private INS EEHealthField;
        private INS IntInField;
        /// <summary>
        /// The single MV object in this class, named "AnIn".
        /// </summary>
        private MV AnInField;
        private SPC SPCSOField;
        /// <summary>
        /// Alm, Ind and Loc are three SPS objects that differ only by their names.
        /// </summary>
        private SPS AlmField;
        private SPS IndField;
        private SPS LocField;
        #endregion

        /// <summary>
        /// Built the same way as the other nodes. None of its data objects carry the Required
        /// attribute.
        /// </summary>
        public GGIO(string lnType, string iedType): base(lnType, iedType)
        {
            // The id is the lnType string itself, so two GGIO nodes built from the same lnType
            // share an id.
            id = lnType;
            // The enum member name gives "GGIO" here.
            lnClass = tLNClassEnum.GGIO.ToString();
            // The this. prefix is needed to reach the member rather than the parameter of the same
            // name.
            this.iedType = iedType;
            // Each object is created eagerly, including the optional ones, so callers that need to
            // tell present from absent must look beyond a null check.
            DPCSOField = new IEC61850.SCL.ED2A1.DPC("DPCSO", lnType, iedType);
            // The name "EEName" passed here is what distinguishes this DPL object. Nothing else in
            // this class checks it.
            EENameField = new IEC61850.SCL.ED2A1.DPL("EEName", lnType, iedType);
            ISCSOField = new IEC61850.SCL.ED2A1.INC("ISCSO", lnType, iedType);
            OpCntRsField = new IEC61850.SCL.ED2A1.INC("OpCntRs", lnType, iedType);
            // EEHealth and IntIn below are both created as INS, with the same lnType and iedType
            // as the node.
            EEHealthField = new IEC61850.SCL.ED2A1.INS("EEHealth", lnType, iedType);
            IntInField = new IEC61850.SCL.ED2A1.INS("IntIn", lnType, iedType);
            // AnIn is the one MV object created here. The other ten are status or control objects.
            AnInField = new IEC61850.SCL.ED2A1.MV("AnIn", lnType, iedType);
            SPCSOField = new IEC61850.SCL.ED2A1.SPC("SPCSO", lnType, iedType);
            // Alm, Ind and Loc are created in the same order as their fields are declared. The
            // order has no effect on the result, since each goes to its own field.
            AlmField = new IEC61850.SCL.ED2A1.SPS("Alm", lnType, iedType);
            IndField = new IEC61850.SCL.ED2A1.SPS("Ind", lnType, iedType);
            LocField = new IEC61850.SCL.ED2A1.SPS("Loc", lnType, iedType);
    }

        /// <summary>
        /// Optional, with no Required attribute, like every property of this class.
        /// </summary>
        public DPC DPCSO
        {
            get
            {
                return this.DPCSOField;
            }
            set
            {
                this.DPCSOField = value;
            }
        }

        /// <summary>
        /// Optional DPL object. Setting it to null leaves the other ten data objects untouched.
        /// </summary>
        public DPL EEName
        {
            get
            {
                return this.EENameField;
            }
            set
            {
                this.EENameField = value;
            }
        }

        /// <summary>
        /// ISCSO and OpCntRs below both return INC objects and are told apart only by name.
        /// </summary>
        public INC ISCSO
        {
            get
            {
                return this.ISCSOField;
            }
            set
            {
                this.ISCSOField = value;
            }
        }

        public INC OpCntRs
        {
            get
            {
                return this.OpCntRsField;
            }
            set
            {
                this.OpCntRsField = value;
            }
        }

        /// <summary>
        /// Returns the INS object created with the name "EEHealth", unless a setter has replaced
        /// it.
        /// </summary>
        public INS EEHealth
        {
            get
            {
                return this.EEHealthField;
            }
            set
            {
                this.EEHealthField = value;
            }
        }

        public INS IntIn
        {
            get
            {
                return this.IntInField;
            }
            set
            {
                this.IntInField = value;
            }
        }

        /// <summary>
        /// Getter and setter work directly on AnInField, with no conversion or checks.
        /// </summary>
        public MV AnIn
        {
            get
            {
                return this.AnInField;
            }
            set
            {
                this.AnInField = value;
            }
        }

        public SPC SPCSO
        {
            get
            {
                return this.SPCSOField;
            }
            set
            {
                this.SPCSOField = value;
            }
        }

        /// <summary>
        /// Alm, Ind and Loc share the SPS type, so each setter accepts any of the three objects.
        /// </summary>
        public SPS Alm
        {
            get
            {
                return this.AlmField;
            }
            set
            {
                this.AlmField = value;
            }
        }

        public SPS Ind
        {
            get
            {
                return this.IndField;
            }
            set
            {
                this.IndField = value;
            }
        }

        public SPS Loc
        {
            get
            {
                return this.LocField;
            }
            set
            {
                this.LocField = value;
            }
        }
    }
    public partial class GSAL : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// NumCntRsField and OpCntRsField below hold INC objects. Every property of this class
        /// carries Required.
        /// </summary>
        private INC NumCntRsField;
        private INC OpCntRsField;
        /// <summary>
        /// Four SEC objects follow, distinguished only by the name each receives in the
        /// constructor.
        /// </summary>
        private SEC AcsCtlFailField;
        private SEC AuthFailField;
        private SEC InaField;
        private SEC SvcViolField;
        #endregion

        /// <summary>
        /// Built like the other nodes, but every data object here is marked Required.
        /// </summary>
        public GSAL(string lnType, string iedType): base(lnType, iedType)
        {
            // The id is taken from lnType, as in the other classes of this namespace.
            id = lnType;
            // The enum member name gives "GSAL" here.
            lnClass = tLNClassEnum.GSAL.ToString();
            // The this. prefix targets the member, since the parameter has the same name.
            this.iedType=iedType;
            // The two counter-reset objects use INC, so they are controllable counters rather than
            // plain status values.
            NumCntRsField = new IEC61850.SCL.ED2A1.INC("NumCntRs", lnType, iedType);
            OpCntRsField = new IEC61850.SCL.ED2A1.INC("OpCntRs", lnType, iedType);
            // AcsCtlFail, AuthFail, Ina and SvcViol are each created as SEC with the node's lnType
            // and iedType.
            AcsCtlFailField = new IEC61850.SCL.ED2A1.SEC("AcsCtlFail", lnType, iedType);
            AuthFailField = new IEC61850.SCL.ED2A1.SEC("AuthFail", lnType, iedType);
            InaField = new IEC61850.SCL.ED2A1.SEC("Ina", lnType, iedType);
            SvcViolField = new IEC61850.SCL.ED2A1.SEC("SvcViol", lnType, iedType);
        }

        /// <summary>
        /// Required, as are all six properties of this class.
        /// </summary>
        [Required]
        public INC NumCntRs
        {
            // Returns the stored object. Required does not stop a caller from setting it to null
            // through the setter below.
            get
            {
                return this.NumCntRsField;
            }
            set
            {
                this.NumCntRsField = value;
            }
        }

        /// <summary>
        /// Required, as noted for the whole class. The attribute only marks the property. Nothing
        /// in this class checks it.
        /// </summary>
        [Required]
        public INC OpCntRs
        {
            get
            {
                return this.OpCntRsField;
            }
            set
            {
                this.OpCntRsField = value;
            }
        }

        /// <summary>
        /// Required SEC object named "AcsCtlFail".
        /// </summary>
        [Required]
        public SEC AcsCtlFail
        {
            get
            {
                return this.AcsCtlFailField;
            }
            set
            {
                this.AcsCtlFailField = value;
            }
        }

        /// <summary>
        /// Required SEC object named "AuthFail". The setter accepts any SEC, whatever name it
        /// carries.
        /// </summary>
        [Required]
        public SEC AuthFail
        {
            get
            {
                return this.AuthFailField;
            }
            set
            {
                this.AuthFailField = value;
            }
        }

        /// <summary>
        /// Required SEC object named "Ina".
        /// </summary>
        [Required]
        public SEC Ina
        {
            get
            {
                return this.InaField;
            }
            set
            {
                this.InaField = value;
            }
        }

        /// <summary>
        /// Required SEC object named "SvcViol", the last of the four SEC properties.
        /// </summary>
        [Required]
        public SEC SvcViol
        {
            get
            {
                return this.SvcViolField;
            }
            set
            {
                this.SvcViolField = value;
            }
        }
    }

    public partial class IARC : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// NumCntRs and OpCntRs are the INC objects of this class. Both properties carry Required.
        /// </summary>
        private INC NumCntRsField;
        private INC OpCntRsField;
        /// <summary>
        /// Three ING fields. Their properties carry no Required attribute.
        /// </summary>
        private ING MaxNumRcdField;
        private ING MemFullField;
        private ING OpModField;
        /// <summary>
        /// Two INS fields, MemUsed and NumRcd, both optional.
        /// </summary>
        private INS MemUsedField;
        private INS NumRcdField;
        /// <summary>
        /// The only SPS field in this class, and the third of the three Required properties.
        /// </summary>
        private SPS MemOvField;
        #endregion

        /// <summary>
        /// Built like the other nodes. Only NumCntRs, OpCntRs and MemOv are marked Required.
        /// </summary>
        public IARC(string lnType, string iedType): base(lnType, iedType)
        {
            // The id comes from lnType, so IARC nodes built from the same lnType share it.
            id = lnType;
            // The enum member name gives "IARC" here.
            lnClass = tLNClassEnum.IARC.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            // Both INC counters get their own instances, named "NumCntRs" and "OpCntRs".
            NumCntRsField = new IEC61850.SCL.ED2A1.INC("NumCntRs", lnType, iedType);
            OpCntRsField = new IEC61850.SCL.ED2A1.INC("OpCntRs", lnType, iedType);
            // MaxNumRcd, MemFull and OpMod are settings (ING), while MemUsed and NumRcd below are
            // status values (INS).
            MaxNumRcdField = new IEC61850.SCL.ED2A1.ING("MaxNumRcd", lnType, iedType);
            MemFullField = new IEC61850.SCL.ED2A1.ING("MemFull", lnType, iedType);
            OpModField = new IEC61850.SCL.ED2A1.ING("OpMod", lnType, iedType);
            // MemUsed and NumRcd are created as INS, with the same lnType and iedType as the node.
            MemUsedField = new IEC61850.SCL.ED2A1.INS("MemUsed", lnType, iedType);
            NumRcdField = new IEC61850.SCL.ED2A1.INS("NumRcd", lnType, iedType);
            // MemOv is created last, and its property carries Required.
            MemOvField = new IEC61850.SCL.ED2A1.SPS("MemOv", lnType, iedType);
        }
        /// <summary>
        /// Required.
        /// </summary>
        [Required]
        public INC NumCntRs
        {
            get
            {
                return this.NumCntRsField;
            }
            set
            {
                this.NumCntRsField = value;
            }
        }

        /// <summary>
        /// Required, like NumCntRs above.
        /// </summary>
        [Required]
        public INC OpCntRs
        {
            get
            {
                return this.OpCntRsField;
            }
            set
            {
                this.OpCntRsField = value;
            }
        }

        /// <summary>
        /// Optional ING object. Its setter stores any ING, null included.
        /// </summary>
        public ING MaxNumRcd
        {
            get
            {
                return this.MaxNumRcdField;
            }
            set
            {
                this.MaxNumRcdField = value;
            }
        }

        /// <summary>
        /// Optional ING object named "MemFull".
        /// </summary>
        public ING MemFull
        {
            get
            {
                return this.MemFullField;
            }
            set
            {
                this.MemFullField = value;
            }
        }

        /// <summary>
        /// Optional ING object named "OpMod".
        /// </summary>
        public ING OpMod
        {
            get
            {
                return this.OpModField;
            }
            set
            {
                this.OpModField = value;
            }
        }

        /// <summary>
        /// Optional INS object named "MemUsed".
        /// </summary>
        public INS MemUsed
        {
            get
            {
                return this.MemUsedField;
            }
            set
            {
                this.MemUsedField = value;
            }
        }

        /// <summary>
        /// Optional INS object named "NumRcd".
        /// </summary>
        public INS NumRcd
        {
            get
            {
                return this.NumRcdField;
            }
            set
            {
                this.NumRcdField = value;
            }
        }
        /// <summary>
        /// Required, unlike the other status and setting objects in this class.
        /// </summary>
        [Required]
        public SPS MemOv
        {
            get
            {
                return this.MemOvField;
            }
            set
            {
                this.MemOvField = value;
            }
        }
    }

    public partial class IHMI : CommonLogicalNode
    {
        /// <summary>
        /// This class declares no data objects of its own. The constructor only sets the identity
        /// members.
        /// </summary>
        public IHMI(string lnType, string iedType): base(lnType, iedType)
        {
            // Only the three identity members are set. No data objects are created, so this node
            // exposes none of the properties the classes above have.
            id = lnType;
            // The enum member name gives "IHMI" here.
            lnClass = tLNClassEnum.IHMI.ToString();
            this.iedType = iedType;
        }
    }

    public partial class ITCI : CommonLogicalNode
    {
        /// <summary>
        /// Identity only. No data objects are created here.
        /// </summary>
        public ITCI(string lnType, string iedType): base(lnType, iedType)
        {
            // The same three identity assignments as IHMI, with no data objects.
            id = lnType;
            // The enum member name gives "ITCI" here.
            lnClass = tLNClassEnum.ITCI.ToString();
            this.iedType = iedType;
        }
    }

    public partial class ITMI : CommonLogicalNode
    {
        /// <summary>
        /// Identity only. No data objects are created here.
        /// </summary>
        public ITMI(string lnType, string iedType): base(lnType, iedType)
        {
            // The same three identity assignments as IHMI and ITCI.
            id = lnType;
            // The enum member name gives "ITMI" here.
            lnClass = tLNClassEnum.ITMI.ToString();
            this.iedType = iedType;
        }
    }

    public partial class LLN0 : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Nine backing fields, each filled by the constructor. None of the properties carry
        /// Required.
        /// </summary>
        private SPC DiagField;
        private SPC LEDRsField;
        private SPS LocField;
        private SPS LocKeyField;
        private SPC LocStaField;
        private SPC SwModKeyField;
        /// <summary>
        /// InRefField and GrRefField are both ORG. The name passed in the constructor tells them
        /// apart.
        /// </summary>
        private ORG InRefField;
        private ORG GrRefField;
        /// <summary>
        /// The single SPG field in this class, named "MltLev".
        /// </summary>
        private SPG MltLevField;
        #endregion

        /// <summary>
        /// Built like the other nodes. None of its data objects carry the Required attribute.
        /// </summary>
        public LLN0(string lnType, string iedType) : base(lnType, iedType)
        {
            // The id comes from lnType, as in every constructor of this namespace.
            id = lnType;
            // The enum member name gives "LLN0" here.
            lnClass = tLNClassEnum.LLN0.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            // Diag, LEDRs, LocSta and SwModKey are controllable (SPC), while Loc and LocKey are
            // status only (SPS).
            DiagField = new IEC61850.SCL.ED2A1.SPC("Diag", lnType, iedType);
            LEDRsField = new IEC61850.SCL.ED2A1.SPC("LEDRs", lnType, iedType);
            LocField = new IEC61850.SCL.ED2A1.SPS("Loc", lnType, iedType);
            LocKeyField = new IEC61850.SCL.ED2A1.SPS("LocKey", lnType, iedType);
            LocStaField = new IEC61850.SCL.ED2A1.SPC("LocSta", lnType, iedType);
            SwModKeyField = new IEC61850.SCL.ED2A1.SPC("SwModKey", lnType, iedType);
            // InRef and GrRef are both ORG objects and differ only in the name passed here.
            InRefField = new IEC61850.SCL.ED2A1.ORG("InRef", lnType, iedType);
            GrRefField = new IEC61850.SCL.ED2A1.ORG("GrRef", lnType, iedType);
            // MltLev is created last, as the one SPG object of this class.
            MltLevField = new IEC61850.SCL.ED2A1.SPG("MltLev", lnType, iedType);
        }

        /// <summary>
        /// Optional SPC object named "Diag". The setter accepts any SPC, including null.
        /// </summary>
        public SPC Diag
        {
            get
            {
                return this.DiagField;
            }
            set
            {
                this.DiagField = value;
            }
        }

        public SPC LEDRs
        {
            get
            {
                return this.LEDRsField;
            }
            set
            {
                this.LEDRsField = value;
            }
        }

        /// <summary>
        /// Optional SPS object. GAPC and GGIO also have a Loc property of this type, each with its
        /// own instance.
        /// </summary>
        public SPS Loc
        {
            get
            {
                return this.LocField;
            }
            set
            {
                this.LocField = value;
            }
        }

        public SPS LocKey
        {
            get
            {
                return this.LocKeyField;
            }
            set
            {
                this.LocKeyField = value;
            }
        }

        public SPC LocSta
        {
            get
            {
                return this.LocStaField;
            }
            set
            {
                this.LocStaField = value;
            }
        }

        public SPC SwModKey
        {
            get
            {
                return this.SwModKeyField;
            }
            set
            {
                this.SwModKeyField = value;
            }
        }

        /// <summary>
        /// InRef and GrRef share the ORG type, so their setters accept each other's objects without
        /// complaint.
        /// </summary>
        public ORG InRef
        {
            get
            {
                return this.InRefField;
            }
            set
            {
                this.InRefField = value;
            }
        }

        public ORG GrRef
        {
            get
            {
                return this.GrRefField;
            }
            set
            {
                this.GrRefField = value;
            }
        }

        /// <summary>
        /// Optional SPG object named "MltLev".
        /// </summary>
        public SPG MltLev
        {
            get
            {
                return this.MltLevField;
            }
            set
            {
                this.MltLevField = value;
            }
        }
    }

    public partial class LPHD : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Fifteen backing fields. Only PhyNam, PhyHealth and Proxy have properties marked
        /// Required.
        /// </summary>
        private DPL PhyNamField;
        /// <summary>
        /// The only ENS field in this class.
        /// </summary>
        private ENS PhyHealthField;
        /// <summary>
        /// Four INS fields in all: NumPwrUp, WrmStr and WacTrg here, and OpTmh further down.
        /// </summary>
        private INS NumPwrUpField;
        private INS WrmStrField;
        private INS WacTrgField;
        /// <summary>
        /// RsStat and Sim are the two SPC fields.
        /// </summary>
        private SPC RsStatField;
        /// <summary>
        /// Six SPS fields follow, Proxy among them. Its property is the only one of the six marked
        /// Required.
        /// </summary>
        private SPS OutOvField;
        private SPS ProxyField;
        private SPS InOvField;
        private SPS PwrUpField;
        private SPS PwrDnField;
        private SPS PwrSupAlmField;
        private INS OpTmhField;
        private SPC SimField;
        /// <summary>
        /// The single ING field in this class, named "MaxDI".
        /// </summary>
        private ING MaxDIField;
        #endregion

        /// <summary>
        /// Built like the other nodes. PhyNam, PhyHealth and Proxy are the ones marked Required.
        /// </summary>
        public LPHD(string lnType, string iedType): base(lnType, iedType)
        {
            // The id comes from lnType, as elsewhere in this namespace.
            id = lnType;
            // The enum member name gives "LPHD" here.
            lnClass = tLNClassEnum.LPHD.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            // The creation order follows the field declaration order. The Required markers sit on
            // the properties, so reordering these lines has no effect on them.
            PhyNamField = new IEC61850.SCL.ED2A1.DPL("PhyNam", lnType, iedType);
            PhyHealthField = new IEC61850.SCL.ED2A1.ENS("PhyHealth", lnType, iedType);
            NumPwrUpField = new IEC61850.SCL.ED2A1.INS("NumPwrUp", lnType, iedType);
            WrmStrField = new IEC61850.SCL.ED2A1.INS("WrmStr", lnType, iedType);
            WacTrgField = new IEC61850.SCL.ED2A1.INS("WacTrg", lnType, iedType);
            RsStatField = new IEC61850.SCL.ED2A1.SPC("RsStat", lnType, iedType);
            OutOvField = new IEC61850.SCL.ED2A1.SPS("OutOv", lnType, iedType);
            // Proxy is created like its SPS neighbours. The Required marker lives only on its
            // property.
            ProxyField = new IEC61850.SCL.ED2A1.SPS("Proxy", lnType, iedType);
            InOvField = new IEC61850.SCL.ED2A1.SPS("InOv", lnType, iedType);
            PwrUpField = new IEC61850.SCL.ED2A1.SPS("PwrUp", lnType, iedType);
            PwrDnField = new IEC61850.SCL.ED2A1.SPS("PwrDn", lnType, iedType);
            PwrSupAlmField = new IEC61850.SCL.ED2A1.SPS("PwrSupAlm", lnType, iedType);
            OpTmhField = new IEC61850.SCL.ED2A1.INS("OpTmh", lnType, iedType);
            // Sim is an SPC object created alongside RsStat's type, near the end of the list.
            SimField = new IEC61850.SCL.ED2A1.SPC("Sim", lnType, iedType);
            // MaxDI is the last object created, and the one ING in this class.
            MaxDIField = new IEC61850.SCL.ED2A1.ING("MaxDI", lnType, iedType);
        }
        /// <summary>
        /// Required.
        /// </summary>
        [Required]
        public DPL PhyNam
        {
            get
            {
                return this.PhyNamField;
            }
            set
            {
                this.PhyNamField = value;
            }
        }

        /// <summary>
        /// Required.
        /// </summary>
        [Required]
        public ENS PhyHealth
        {
            get
            {
                return this.PhyHealthField;
            }
            set
            {
                this.PhyHealthField = value;
            }
        }

        /// <summary>
        /// Optional INS object named "NumPwrUp".
        /// </summary>
        public INS NumPwrUp
        {
            get
            {
                return this.NumPwrUpField;
            }
            set
            {
                this.NumPwrUpField = value;
            }
        }

        public INS WrmStr
        {
            get
            {
                return this.WrmStrField;
            }
            set
            {
                this.WrmStrField = value;
            }
        }

        public INS WacTrg
        {
            get
            {
                return this.WacTrgField;
            }
            set
            {
                this.WacTrgField = value;
            }
        }

        /// <summary>
        /// Optional SPC object named "RsStat".
        /// </summary>
        public SPC RsStat
        {
            get
            {
                return this.RsStatField;
            }
            set
            {
                this.RsStatField = value;
            }
        }

        public SPS OutOv
        {
            get
            {
                return this.OutOvField;
            }
            set
            {
                this.OutOvField = value;
            }
        }
        
        /// <summary>
        /// Required, although its neighbours in this class are optional.
        /// </summary>
        [Required]
        public SPS Proxy
        {
            get
            {
                return this.ProxyField;
            }
            set
            {
                this.ProxyField = value;
            }
        }

        /// <summary>
        /// Optional SPS object, like the other SPS properties of this class except Proxy.
        /// </summary>
        public SPS InOv
        {
            get
            {
                return this.InOvField;
            }
            set
            {
                this.InOvField = value;
            }
        }

        public SPS PwrUp
        {
            get
            {
                return this.PwrUpField;
            }
            set
            {
                this.PwrUpField = value;
            }
        }

        public SPS PwrDn
        {
            get
            {
                return this.PwrDnField;
            }
            set
            {
                this.PwrDnField = value;
            }
        }

        public SPS PwrSupAlm
        {
            get
            {
                return this.PwrSupAlmField;
            }
            set
            {
                this.PwrSupAlmField = value;
            }
        }

        /// <summary>
        /// Optional INS object named "OpTmh".
        /// </summary>
        public INS OpTmh
        {
            get
            {
                return this.OpTmhField;
            }
            set
            {
                this.OpTmhField = value;
            }
        }

        public SPC Sim
        {
            get
            {
                return this.SimField;
            }
            set
            {
                this.SimField = value;
            }
        }

        /// <summary>
        /// Optional ING object named "MaxDI".
        /// </summary>
        public ING MaxDI
        {
            get
            {
                return this.MaxDIField;
            }
            set
            {
                this.MaxDIField = value;
            }
        }
    }

    public partial class LCCH : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Thirteen backing fields. None of their properties carry Required.
        /// </summary>
        private SPS ChLivField;
        private SPS RedChLivField;
        private SPS OutOvField;
        private SPS InOvField;
        private INS FerChField;
        private INS RedFerChField;
        /// <summary>
        /// Three BCR fields hold the counters: RxCnt, RedRxCnt and TxCnt.
        /// </summary>
        private BCR RxCntField;
        private BCR RedRxCntField;
        private BCR TxCntField;
        private SPS MirField;
        /// <summary>
        /// ApNam is the only VSG field here, and ChLivTms below is the only ING field.
        /// </summary>
        private VSG ApNamField;
        private ING ChLivTmsField;
        private ORG InRefField;
        #endregion
        /// <summary>
        /// Built like the other nodes. None of its data objects carry the Required attribute.
        /// </summary>
        public LCCH(string lnType, string iedType) : base(lnType, iedType)
        {
            // The id comes from lnType, so LCCH nodes built from the same lnType share it.
            id = lnType;
            // The enum member name gives "LCCH" here.
            lnClass = tLNClassEnum.LCCH.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            // Main and redundant channel objects come in pairs: ChLiv/RedChLiv, FerCh/RedFerCh and
            // RxCnt/RedRxCnt. TxCnt has no redundant counterpart.
            ChLivField = new IEC61850.SCL.ED2A1.SPS("ChLiv", lnType, iedType);
            RedChLivField = new IEC61850.SCL.ED2A1.SPS("RedChLiv", lnType, iedType);
            // OutOv and InOv are SPS objects, as are the OutOv and InOv of LPHD, each created
            // separately.
            OutOvField = new IEC61850.SCL.ED2A1.SPS("OutOv", lnType, iedType);
            InOvField = new IEC61850.SCL.ED2A1.SPS("InOv", lnType, iedType);
            FerChField = new IEC61850.SCL.ED2A1.INS("FerCh", lnType, iedType);
            RedFerChField = new IEC61850.SCL.ED2A1.INS("RedFerCh", lnType, iedType);
            // The three counters use BCR, unlike the INS status values above.
            RxCntField = new IEC61850.SCL.ED2A1.BCR("RxCnt", lnType, iedType);
            RedRxCntField = new IEC61850.SCL.ED2A1.BCR("RedRxCnt", lnType, iedType);
            TxCntField = new IEC61850.SCL.ED2A1.BCR("TxCnt", lnType, iedType);
            // Mir is an SPS object. LGOS, LSVS, LTIM and LTMS also create their own "Mir".
            MirField = new IEC61850.SCL.ED2A1.SPS("Mir", lnType, iedType);
            // ApNam is created as VSG, and ChLivTms right after it as ING.
            ApNamField = new IEC61850.SCL.ED2A1.VSG("ApNam", lnType, iedType);
            ChLivTmsField = new IEC61850.SCL.ED2A1.ING("ChLivTms", lnType, iedType);
            // InRef is an ORG object, like the InRef of LLN0 and of the supervision and time
            // classes below.
            InRefField = new IEC61850.SCL.ED2A1.ORG("InRef", lnType, iedType);
        }

        /// <summary>
        /// Optional SPS object. RedChLiv below has the same type, so the two setters accept each
        /// other's objects.
        /// </summary>
        public SPS ChLiv
        {
            get
            {
                return this.ChLivField;
            }
            set
            {
                this.ChLivField = value;
            }
        }

        public SPS RedChLiv
        {
            get
            {
                return this.RedChLivField;
            }
            set
            {
                this.RedChLivField = value;
            }
        }

        public SPS OutOv
        {
            get
            {
                return this.OutOvField;
            }
            set
            {
                this.OutOvField = value;
            }
        }

        public SPS InOv
        {
            get
            {
                return this.InOvField;
            }
            set
            {
                this.InOvField = value;
            }
        }

        public INS FerCh
        {
            get
            {
                return this.FerChField;
            }
            set
            {
                this.FerChField = value;
            }
        }

        public INS RedFerCh
        {
            get
            {
                return this.RedFerChField;
            }
            set
            {
                this.RedFerChField = value;
            }
        }

        /// <summary>
        /// Optional BCR counter. RedRxCnt and TxCnt share this type.
        /// </summary>
        public BCR RxCnt
        {
            get
            {
                return this.RxCntField;
            }
            set
            {
                this.RxCntField = value;
            }
        }

        public BCR RedRxCnt
        {
            get
            {
                return this.RedRxCntField;
            }
            set
            {
                this.RedRxCntField = value;
            }
        }

        public BCR TxCnt
        {
            get
            {
                return this.TxCntField;
            }
            set
            {
                this.TxCntField = value;
            }
        }

        public SPS Mir
        {
            get
            {
                return this.MirField;
            }
            set
            {
                this.MirField = value;
            }
        }

        /// <summary>
        /// Optional VSG object named "ApNam".
        /// </summary>
        public VSG ApNam
        {
            get
            {
                return this.ApNamField;
            }
            set
            {
                this.ApNamField = value;
            }
        }

        public ING ChLivTms
        {
            get
            {
                return this.ChLivTmsField;
            }
            set
            {
                this.ChLivTmsField = value;
            }
        }

        /// <summary>
        /// Optional ORG object named "InRef".
        /// </summary>
        public ORG InRef
        {
            get
            {
                return this.InRefField;
            }
            set
            {
                this.InRefField = value;
            }
        }
    }

    public partial class LGOS : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Nine backing fields. LastStNumField and GoCBRefField are the ones LSVS does not have.
        /// </summary>
        private INS LastStNumField;
        private SPS NdsComField;
        private SPS StField;
        private SPS SimStField;
        private INS ConfRevNumField;
        private INS RxConfRevNumField;
        private SPS MirField;
        private ORG GoCBRefField;
        private ORG InRefField;
        #endregion

        /// <summary>
        /// Built like the other nodes. It holds the same set as the sampled-value supervision class
        /// below, plus LastStNum.
        /// </summary>
        public LGOS(string lnType, string iedType): base(lnType, iedType)
        {
            // The id comes from lnType, as elsewhere in this namespace.
            id = lnType;
            // The enum member name gives "LGOS" here.
            lnClass = tLNClassEnum.LGOS.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            // The only object this class has that the sampled-value supervision class lacks.
            LastStNumField = new IEC61850.SCL.ED2A1.INS("LastStNum", lnType, iedType);
            NdsComField = new IEC61850.SCL.ED2A1.SPS("NdsCom", lnType, iedType);
            StField = new IEC61850.SCL.ED2A1.SPS("St", lnType, iedType);
            SimStField = new IEC61850.SCL.ED2A1.SPS("SimSt", lnType, iedType);
            // ConfRevNum and RxConfRevNum are both INS and differ only by name.
            ConfRevNumField = new IEC61850.SCL.ED2A1.INS("ConfRevNum", lnType, iedType);
            RxConfRevNumField = new IEC61850.SCL.ED2A1.INS("RxConfRevNum", lnType, iedType);
            MirField = new IEC61850.SCL.ED2A1.SPS("Mir", lnType, iedType);
            // GoCBRef plays the role that SvCBRef plays in the sampled-value supervision class.
            // Both are ORG objects.
            GoCBRefField = new IEC61850.SCL.ED2A1.ORG("GoCBRef", lnType, iedType);
            InRefField = new IEC61850.SCL.ED2A1.ORG("InRef", lnType, iedType);
        }

        /// <summary>
        /// Optional INS object named "LastStNum".
        /// </summary>
        public INS LastStNum
        {
            get
            {
                return this.LastStNumField;
            }
            set
            {
                this.LastStNumField = value;
            }
        }

        public SPS NdsCom
        {
            get
            {
                return this.NdsComField;
            }
            set
            {
                this.NdsComField = value;
            }
        }

        public SPS St
        {
            get
            {
                return this.StField;
            }
            set
            {
                this.StField = value;
            }
        }

        public SPS SimSt
        {
            get
            {
                return this.SimStField;
            }
            set
            {
                this.SimStField = value;
            }
        }

        /// <summary>
        /// ConfRevNum and RxConfRevNum share the INS type, so nothing stops one being stored in the
        /// other.
        /// </summary>
        public INS ConfRevNum
        {
            get
            {
                return this.ConfRevNumField;
            }
            set
            {
                this.ConfRevNumField = value;
            }
        }

        public INS RxConfRevNum
        {
            get
            {
                return this.RxConfRevNumField;
            }
            set
            {
                this.RxConfRevNumField = value;
            }
        }

        public SPS Mir
        {
            get
            {
                return this.MirField;
            }
            set
            {
                this.MirField = value;
            }
        }
        /// <summary>
        /// Optional ORG object named "GoCBRef". LSVS exposes SvCBRef at the matching place.
        /// </summary>
        public ORG GoCBRef
        {
            get
            {
                return this.GoCBRefField;
            }
            set
            {
                this.GoCBRefField = value;
            }
        }

        public ORG InRef
        {
            get
            {
                return this.InRefField;
            }
            set
            {
                this.InRefField = value;
            }
        }
    }
    public partial class LSVS : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Eight backing fields, all with optional properties.
        /// </summary>
        private SPS NdsComField;
        private SPS StField;
        private SPS SimStField;
        private INS ConfRevNumField;
        private INS RxConfRevNumField;
        private SPS MirField;
        private ORG SvCBRefField;
        private ORG InRefField;
        #endregion

        /// <summary>
        /// Built like the other nodes. It mirrors the GOOSE supervision class without LastStNum,
        /// and uses SvCBRef in place of GoCBRef.
        /// </summary>
        public LSVS(string lnType, string iedType): base(lnType, iedType)
        {
            // The id comes from lnType, as elsewhere in this namespace.
            id = lnType;
            // The enum member name gives "LSVS" here.
            lnClass = tLNClassEnum.LSVS.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            NdsComField = new IEC61850.SCL.ED2A1.SPS("NdsCom", lnType, iedType);
            StField = new IEC61850.SCL.ED2A1.SPS("St", lnType, iedType);
            SimStField = new IEC61850.SCL.ED2A1.SPS("SimSt", lnType, iedType);
            // ConfRevNum and RxConfRevNum are created as INS, as in LGOS.
            ConfRevNumField = new IEC61850.SCL.ED2A1.INS("ConfRevNum", lnType, iedType);
            RxConfRevNumField = new IEC61850.SCL.ED2A1.INS("RxConfRevNum", lnType, iedType);
            MirField = new IEC61850.SCL.ED2A1.SPS("Mir", lnType, iedType);
            // The name passed here, "SvCBRef", is the one the property below exposes.
            SvCBRefField= new IEC61850.SCL.ED2A1.ORG("SvCBRef", lnType, iedType);
            InRefField= new IEC61850.SCL.ED2A1.ORG("InRef", lnType, iedType);
        }
        public SPS NdsCom
        {
            get
            {
                return this.NdsComField;
            }
            set
            {
                this.NdsComField = value;
            }
        }

        public SPS St
        {
            get
            {
                return this.StField;
            }
            set
            {
                this.StField = value;
            }
        }

        public SPS SimSt
        {
            get
            {
                return this.SimStField;
            }
            set
            {
                this.SimStField = value;
            }
        }

        public INS ConfRevNum
        {
            get
            {
                return this.ConfRevNumField;
            }
            set
            {
                this.ConfRevNumField = value;
            }
        }

        public INS RxConfRevNum
        {
            get
            {
                return this.RxConfRevNumField;
            }
            set
            {
                this.RxConfRevNumField = value;
            }
        }

        public SPS Mir
        {
            get
            {
                return this.MirField;
            }
            set
            {
                this.MirField = value;
            }
        }

        /// <summary>
        /// Optional ORG object. SvCBRef and InRef below share this type.
        /// </summary>
        public ORG SvCBRef
        {
            get
            {
                return this.SvCBRefField;
            }
            set
            {
                this.SvCBRefField = value;
            }
        }
        public ORG InRef
        {
            get
            {
                return this.InRefField;
            }
            set
            {
                this.InRefField = value;
            }
        }
    }

    public partial class LTIM : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Nine backing fields, one per property. None of the properties carry Required.
        /// </summary>
        private SPS TmDTField;
        /// <summary>
        /// Leap is the only ENS field in this class.
        /// </summary>
        private ENS LeapField;
        private SPS MirField;
        private ING TmOfsTmmField;
        private SPG TmUseDTField;
        /// <summary>
        /// TmChgDT and TmChgST are the two TSG fields. They differ only by name.
        /// </summary>
        private TSG TmChgDTField;
        private TSG TmChgSTField;
        private ENG StrWeekDayField;
        private ORG InRefField;
        #endregion

        /// <summary>
        /// Built like the other nodes. Nine fields are created here, and each is exposed as a
        /// property.
        /// </summary>
        public LTIM(string lnType, string iedType): base(lnType, iedType)
        {
            // The id comes from lnType, as elsewhere in this namespace.
            id = lnType;
            // The enum member name gives "LTIM" here.
            lnClass = tLNClassEnum.LTIM.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            TmDTField = new IEC61850.SCL.ED2A1.SPS("TmDT", lnType, iedType);
            // Leap is created as ENS with the node's lnType and iedType.
            LeapField = new IEC61850.SCL.ED2A1.ENS("Leap", lnType, iedType);
            MirField = new IEC61850.SCL.ED2A1.SPS("Mir", lnType, iedType);
            // TmOfsTmm is a setting (ING). The two TSG objects below are timestamp settings, and
            // StrWeekDay is an enumerated setting (ENG).
            TmOfsTmmField = new IEC61850.SCL.ED2A1.ING("TmOfsTmm", lnType, iedType);
            // This SPG object is created with the name "TmUseDT" and is exposed by the TmUseDT
            // property.
            TmUseDTField = new IEC61850.SCL.ED2A1.SPG("TmUseDT", lnType, iedType);
            TmChgDTField = new IEC61850.SCL.ED2A1.TSG("TmChgDT", lnType, iedType);
            TmChgSTField = new IEC61850.SCL.ED2A1.TSG("TmChgST", lnType, iedType);
            StrWeekDayField = new IEC61850.SCL.ED2A1.ENG("StrWeekDay", lnType, iedType);
            // InRef is created last, as the one ORG object of this class.
            InRefField = new IEC61850.SCL.ED2A1.ORG("InRef", lnType, iedType);
        }
        public SPS TmDT
        {
            get
            {
                return this.TmDTField;
            }
            set
            {
                this.TmDTField = value;
            }
        }

        public ENS Leap
        {
            get
            {
                return this.LeapField;
            }
            set
            {
                this.LeapField = value;
            }
        }

        public SPS Mir
        {
            get
            {
                return this.MirField;
            }
            set
            {
                this.MirField = value;
            }
        }

        public ING TmOfsTmm
        {
            get
            {
                return this.TmOfsTmmField;
            }
            set
            {
                this.TmOfsTmmField = value;
            }
        }

        public SPG TmUseDT
        {
            get
            {
                return this.TmUseDTField;
            }
            set
            {
                this.TmUseDTField = value;
            }
        }

        /// <summary>
        /// TmChgDT and TmChgST share the TSG type, so each setter accepts the other's object.
        /// </summary>
        public TSG TmChgDT
        {
            get
            {
                return this.TmChgDTField;
            }
            set
            {
                this.TmChgDTField = value;
            }
        }

        public TSG TmChgST
        {
            get
            {
                return this.TmChgSTField;
            }
            set
            {
                this.TmChgSTField = value;
            }
        }

        /// <summary>
        /// Optional ENG object named "StrWeekDay".
        /// </summary>
        public ENG StrWeekDay
        {
            get
            {
                return this.StrWeekDayField;
            }
            set
            {
                this.StrWeekDayField = value;
            }
        }

        public ORG InRef
        {
            get
            {
                return this.InRefField;
            }
            set
            {
                this.InRefField = value;
            }
        }
    }
    public partial class LTMS : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Ten backing fields. Three of them, TmSrcTyp, TmSyn and TmSynLkd, are ENS.
        /// </summary>
        private INS TmAccField;
        private VSS TmSrcField;
        private ENS TmSrcTypField;
        private ENS TmSynField;
        private SPS TmChStField;
        private ENS TmSynLkdField;
        private SPS MirField;
        /// <summary>
        /// TmSrcSet is VSG, while TmSrc above is VSS, so their properties do not accept each
        /// other's objects.
        /// </summary>
        private VSG TmSrcSetField;
        private ING HoldTmsField;
        private ORG InRefField;
        #endregion

        /// <summary>
        /// Built like the other nodes. None of its data objects carry the Required attribute.
        /// </summary>
        public LTMS(string lnType, string iedType): base(lnType, iedType)
        {
            // The id comes from lnType, as elsewhere in this namespace.
            id = lnType;
            // The enum member name gives "LTMS" here.
            lnClass = tLNClassEnum.LTMS.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            // Status objects come first: TmAcc (INS), TmSrc (VSS), and three ENS values with one
            // SPS among them. The settings TmSrcSet (VSG) and HoldTms (ING) follow.
            TmAccField = new IEC61850.SCL.ED2A1.INS("TmAcc", lnType, iedType);
            TmSrcField = new IEC61850.SCL.ED2A1.VSS("TmSrc", lnType, iedType);
            TmSrcTypField = new IEC61850.SCL.ED2A1.ENS("TmSrcTyp", lnType, iedType);
            TmSynField = new IEC61850.SCL.ED2A1.ENS("TmSyn", lnType, iedType);
            TmChStField = new IEC61850.SCL.ED2A1.SPS("TmChSt", lnType, iedType);
            TmSynLkdField = new IEC61850.SCL.ED2A1.ENS("TmSynLkd", lnType, iedType);
            MirField = new IEC61850.SCL.ED2A1.SPS("Mir", lnType, iedType);
            TmSrcSetField = new IEC61850.SCL.ED2A1.VSG("TmSrcSet", lnType, iedType);
            HoldTmsField = new IEC61850.SCL.ED2A1.ING("HoldTms", lnType, iedType);
            // InRef is created last, as the one ORG object of this class.
            InRefField = new IEC61850.SCL.ED2A1.ORG("InRef", lnType, iedType);
        }
        public INS TmAcc
        {
            get
            {
                return this.TmAccField;
            }
            set
            {
                this.TmAccField = value;
            }
        }

        public VSS TmSrc
        {
            get
            {
                return this.TmSrcField;
            }
            set
            {
                this.TmSrcField = value;
            }
        }

        /// <summary>
        /// TmSrcTyp, TmSyn and TmSynLkd are all ENS, so only the name tells them apart.
        /// </summary>
        public ENS TmSrcTyp
        {
            get
            {
                return this.TmSrcTypField;
            }
            set
            {
                this.TmSrcTypField = value;
            }
        }

        public ENS TmSyn
        {
            get
            {
                return this.TmSynField;
            }
            set
            {
                this.TmSynField = value;
            }
        }

        public SPS TmChSt
        {
            get
            {
                return this.TmChStField;
            }
            set
            {
                this.TmChStField = value;
            }
        }

        public ENS TmSynLkd
        {
            get
            {
                return this.TmSynLkdField;
            }
            set
            {
                this.TmSynLkdField = value;
            }
        }

        public SPS Mir
        {
            get
            {
                return this.MirField;
            }
            set
            {
                this.MirField = value;
            }
        }

        public VSG TmSrcSet
        {
            get
            {
                return this.TmSrcSetField;
            }
            set
            {
                this.TmSrcSetField = value;
            }
        }

        /// <summary>
        /// Optional ING object named "HoldTms".
        /// </summary>
        public ING HoldTms
        {
            get
            {
                return this.HoldTmsField;
            }
            set
            {
                this.HoldTmsField = value;
            }
        }

        public ORG InRef
        {
            get
            {
                return this.InRefField;
            }
            set
            {
                this.InRefField = value;
            }
        }
    }
    public partial class MDIF : CommonLogicalNode
    {
        #region Private Fields
        /// <summary>
        /// Three SAV fields, one per numbered amplitude, plus the single WYE field below.
        /// </summary>
        private SAV Amp1Field;
        private SAV Amp2Field;
        private SAV Amp3Field;
        private WYE OpARemField;
        #endregion

        /// <summary>
        /// Built like the other nodes. The three per-phase amplitudes share the SAV type, and
        /// OpARem is a single WYE object.
        /// </summary>
        public MDIF(string lnType, string iedType): base(lnType, iedType)
        {
            // The id comes from lnType, as elsewhere in this namespace.
            id = lnType;
            // The enum member name gives "MDIF" here.
            lnClass = tLNClassEnum.MDIF.ToString();
            // The this. prefix is needed because of the parameter of the same name.
            this.iedType = iedType;
            // Amp1, Amp2 and Amp3 differ only in their names. Any code that indexes them by number
            // depends on these exact strings.
            Amp1Field = new IEC61850.SCL.ED2A1.SAV("Amp1", lnType, iedType);
            Amp2Field = new IEC61850.SCL.ED2A1.SAV("Amp2", lnType, iedType);
            Amp3Field = new IEC61850.SCL.ED2A1.SAV("Amp3", lnType, iedType);
            // OpARem is the only WYE object created in this namespace.
            OpARemField = new IEC61850.SCL.ED2A1.WYE("OpARem", lnType, iedType);
        }
        /// <summary>
        /// Amp1, Amp2 and Amp3 share the SAV type, so any of the three setters accepts any SAV
        /// object, whatever its name.
        /// </summary>
        public SAV Amp1
        {
            get
            {
                return this.Amp1Field;
            }
            set
            {
                this.Amp1Field = value;
            }
        }

        public SAV Amp2
        {
            get
            {
                return this.Amp2Field;
            }
            set
            {
                this.Amp2Field = value;
            }
        }

        public SAV Amp3
        {
            get
            {
                return this.Amp3Field;
            }
            set
            {
                this.Amp3Field = value;
            }
        }
        /// <summary>
        /// Optional WYE object named "OpARem". Like every other setter here, it stores the value
        /// without checks.
        /// </summary>
        public WYE OpARem
        {
            get
            {
                return this.OpARemField;
            }
            set
            {
                this.OpARemField = value;
            }
        }
    }
}

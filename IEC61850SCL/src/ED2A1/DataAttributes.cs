/*
 * Defines the structured and enumerated data attributes that data objects embed. Each struct sets
 * its name, marks itself Struct, and derives both id and type as the lnType argument plus its own
 * name, so a type id spells out its owner chain. The wrapper attributes (AnalogueValueDA and
 * UnitDA with their subclasses, sVC, subCVal and valWTr) each create one nested struct and pass
 * their own id on as that struct's lnType. The enumerations either take a fixed list through
 * range.FixedList, where ord is the position, or read every member of a .NET enum, where ord is
 * its integer value. In both cases the current choice is held as the string Value.
 */
using System;
using System.ComponentModel;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    /// <summary>
    /// Analogue value structure: integer and floating-point form. Neither is mandatory on its
    /// own; at least one of them is used.
    /// </summary>
    public class AnalogueValue : SDIDADataTypeBDA
    {
        public AnalogueValue(string iedType, string lnType)
        {
            name = "AnalogueValue";
            bTypeEnum = tBasicTypeEnum.Struct;
            // lnType is the owner's id, so an owner id "X" gives both id and type
            // "XAnalogueValue". Neither i nor f receives a functional constraint argument.
            id = type = lnType + "AnalogueValue";
            this.iedType = iedType;
            i = new INT32("i");
            f = new FLOAT32("f");
        }

        public INT32 i { get; set; }
        public FLOAT32 f { get; set; }
    }

    /// <summary>Scaling of an integer value: value = i * scaleFactor + offset.</summary>
    public class ScaledValueConfig : SDIDADataTypeBDA
    {
        public ScaledValueConfig(string iedType, string lnType)
        {
            name = "ScaledValueConfig";
            bTypeEnum = tBasicTypeEnum.Struct;
            id = type = lnType + "ScaledValueConfig";
            this.iedType = iedType;
            scaleFactor = new FLOAT32("scaleFactor");
            offset = new FLOAT32("offset");
        }

        /// <summary>
        /// Both members carry Required, unlike AnalogueValue, where neither i nor f does.
        /// </summary>
        [Required()]
        public FLOAT32 scaleFactor { get; set; }
        [Required()]
        public FLOAT32 offset { get; set; }
    }

    /// <summary>Step position with transient indication.</summary>
    public class ValWithTrans : SDIDADataTypeBDA
    {
        public ValWithTrans(string iedType, string lnType)
        {
            name = "ValWithTrans";
            bTypeEnum = tBasicTypeEnum.Struct;
            id = type = lnType + "ValWithTrans";
            this.iedType = iedType;
            // posVal is INT8, the same type ISC uses for its ctlVal, minVal and maxVal.
            posVal = new INT8("posVal");
            transInd = new BOOLEAN("transInd");
        }

        [Required()]
        public INT8 posVal { get; set; }
        public BOOLEAN transInd { get; set; }
    }

    /// <summary>The checks a control service asks for.</summary>
    public class Check : SDIDADataTypeBDA
    {
        public Check(string iedType, string lnType)
        {
            name = "Check";
            bTypeEnum = tBasicTypeEnum.Struct;
            id = type = lnType + "Check";
            this.iedType = iedType;
            synchroCheck = new BOOLEAN("synchroCheck");
            interlockCheck = new BOOLEAN("interlockCheck");
        }

        [Required()]
        public BOOLEAN synchroCheck { get; set; }
        [Required()]
        public BOOLEAN interlockCheck { get; set; }
    }

    /// <summary>The time stamp a control service carries (its T parameter).</summary>
    public class Transient_Data : SDIDADataTypeBDA
    {
        public Transient_Data(string iedType, string lnType)
        {
            name = "Transient_Data";
            bTypeEnum = tBasicTypeEnum.Struct;
            id = type = lnType + "Transient_Data";
            this.iedType = iedType;
            T = new Timestamp("T");
        }

        [Required()]
        public Timestamp T { get; set; }
    }

    /// <summary>Originator of the last change: category and identification.</summary>
    public class origin : SDIDADataTypeBDA
    {
        /// <summary>This form leaves fcEnum as the base class holds it.</summary>
        public origin(string iedType, string lnType)
        {
            name = "origin";
            bTypeEnum = tBasicTypeEnum.Struct;
            id = type = lnType + "origin";
            this.iedType = iedType;
            orCat = new orCat();
            orIdent = new Octet64("orIdent");
        }

        /// <summary>
        /// Chains to the two-argument form first, so fcEnum is set only after orCat and orIdent
        /// exist. INC and ISC both use this form with CO.
        /// </summary>
        public origin(string iedType, string lnType, tFCEnum fCEnum) : this(iedType, lnType)
        {
            fcEnum = fCEnum;
        }

        [Required()]
        public orCat orCat { get; set; }
        [Required()]
        public Octet64 orIdent { get; set; }
    }

    /// <summary>
    /// Substituted value. Its structure is the one linked in by the owning data object with
    /// SetLinkSDIDADataTypeBDA (an AnalogueValue, or a ValWithTrans).
    /// </summary>
    public class subVal : SDIDADataTypeBDA
    {
        /// <summary>
        /// Takes the fixed name "subVal" and declares no members of its own. ISC links a
        /// ValWithTrans into it right after creation, and builds that ValWithTrans from this
        /// object's id.
        /// </summary>
        public subVal(string iedType, string lnType, tFCEnum fCEnum)
            : base("subVal", iedType, lnType, fCEnum)
        {
        }
    }

    /// <summary>
    /// Struct attribute that wraps one AnalogueValue, as mag does; the subclasses differ only in
    /// their name.
    /// </summary>
    public class AnalogueValueDA : SDIDADataTypeBDA
    {
        /// <summary>
        /// Protected, so only the named subclasses build it. id is read as it stands after the base
        /// constructor and becomes the nested lnType: a wrapper whose id is "X" holds an
        /// AnalogueValue with id "XAnalogueValue".
        /// </summary>
        protected AnalogueValueDA(string name, string iedType, string lnType, tFCEnum fCEnum)
            : base(name, iedType, lnType, fCEnum)
        {
            AnalogueValue = new AnalogueValue(iedType, id);
            AnalogueValue.CheckSelection = true;
        }

        public AnalogueValue AnalogueValue { get; set; }
    }

    public class stepSize : AnalogueValueDA
    {
        public stepSize(string iedType, string lnType, tFCEnum fCEnum) : base("stepSize", iedType, lnType, fCEnum) { }
    }

    public class minVal : AnalogueValueDA
    {
        public minVal(string iedType, string lnType, tFCEnum fCEnum) : base("minVal", iedType, lnType, fCEnum) { }
    }

    public class maxVal : AnalogueValueDA
    {
        public maxVal(string iedType, string lnType, tFCEnum fCEnum) : base("maxVal", iedType, lnType, fCEnum) { }
    }

    public class setMag : AnalogueValueDA
    {
        public setMag(string iedType, string lnType, tFCEnum fCEnum) : base("setMag", iedType, lnType, fCEnum) { }
    }

    public class setMag2 : AnalogueValueDA
    {
        public setMag2(string iedType, string lnType, tFCEnum fCEnum) : base("setMag2", iedType, lnType, fCEnum) { }
    }

    public class max : AnalogueValueDA
    {
        public max(string iedType, string lnType, tFCEnum fCEnum) : base("max", iedType, lnType, fCEnum) { }
    }

    public class min : AnalogueValueDA
    {
        public min(string iedType, string lnType, tFCEnum fCEnum) : base("min", iedType, lnType, fCEnum) { }
    }

    /// <summary>Struct attribute that wraps one Unit (SI unit and multiplier).</summary>
    public class UnitDA : SDIDADataTypeBDA
    {
        /// <summary>
        /// Follows the same scheme as AnalogueValueDA: the nested Unit takes this wrapper's id,
        /// read after the base constructor, as its lnType.
        /// </summary>
        protected UnitDA(string name, string iedType, string lnType, tFCEnum fCEnum)
            : base(name, iedType, lnType, fCEnum)
        {
            Unit = new Unit(iedType, id);
            Unit.CheckSelection = true;
        }

        public Unit Unit { get; set; }
    }

    public class units : UnitDA
    {
        public units(string iedType, string lnType, tFCEnum fCEnum) : base("units", iedType, lnType, fCEnum) { }
    }

    public class xUnit : UnitDA
    {
        public xUnit(string iedType, string lnType, tFCEnum fCEnum) : base("xUnit", iedType, lnType, fCEnum) { }
    }

    public class yUnit : UnitDA
    {
        public yUnit(string iedType, string lnType, tFCEnum fCEnum) : base("yUnit", iedType, lnType, fCEnum) { }
    }

    public class zUnit : UnitDA
    {
        public zUnit(string iedType, string lnType, tFCEnum fCEnum) : base("zUnit", iedType, lnType, fCEnum) { }
    }

    /// <summary>Struct attribute that wraps one ScaledValueConfig, as magSVC does.</summary>
    public class sVC : SDIDADataTypeBDA
    {
        /// <summary>
        /// The nested ScaledValueConfig takes id as its lnType, so its own id becomes this id
        /// followed by "ScaledValueConfig".
        /// </summary>
        public sVC(string iedType, string lnType, tFCEnum fCEnum) : base("sVC", iedType, lnType, fCEnum)
        {
            ScaledValueConfig = new ScaledValueConfig(iedType, id);
            ScaledValueConfig.CheckSelection = true;
        }

        public ScaledValueConfig ScaledValueConfig { get; set; }
    }

    /// <summary>Struct attribute that wraps one Vector, as cVal does.</summary>
    public class subCVal : SDIDADataTypeBDA
    {
        public subCVal(string iedType, string lnType, tFCEnum fCEnum) : base("subCVal", iedType, lnType, fCEnum)
        {
            Vector = new Vector(iedType, id);
            Vector.CheckSelection = true;
        }

        public Vector Vector { get; set; }
    }

    /// <summary>Struct attribute that wraps one ValWithTrans.</summary>
    public class valWTr : SDIDADataTypeBDA
    {
        /// <summary>
        /// The nested ValWithTrans gets this wrapper's id + "ValWithTrans". ISC builds the
        /// ValWithTrans it links into subVal the same way, but from subVal.id.
        /// </summary>
        public valWTr(string iedType, string lnType, tFCEnum fCEnum) : base("valWTr", iedType, lnType, fCEnum)
        {
            ValWithTrans = new ValWithTrans(iedType, id);
            ValWithTrans.CheckSelection = true;
        }

        public ValWithTrans ValWithTrans { get; set; }
    }

    /// <summary>Struct attribute that wraps the SboClasses enumeration, as ctlModel wraps ctlModels.</summary>
    public class sboClass : SDIDADataTypeBDA
    {
        /// <summary>
        /// SboClasses is built without iedType or lnType, so, unlike the other wrappers here, its
        /// identity does not come from this wrapper's id.
        /// </summary>
        public sboClass(string iedType, string lnType, tFCEnum fCEnum) : base("sboClass", iedType, lnType, fCEnum)
        {
            SboClasses = new SboClasses();
            SboClasses.CheckSelection = true;
        }

        public SboClasses SboClasses { get; set; }
    }

    /// <summary>
    /// Range configuration: the four limits and min/max are analogue values that share one type;
    /// limDb is the dead band of the limits.
    /// </summary>
    public class rangeC : SDIDADataTypeBDA
    {
        /// <summary>
        /// All six limits come from Limit, so they share one id and type (this id +
        /// "AnalogueValue") and differ only in name. limDb is built without a functional
        /// constraint.
        /// </summary>
        public rangeC(string iedType, string lnType, tFCEnum fCEnum) : base("rangeC", iedType, lnType, fCEnum)
        {
            hhLim = Limit("hhLim");
            hLim = Limit("hLim");
            lLim = Limit("lLim");
            llLim = Limit("llLim");
            min = Limit("min");
            max = Limit("max");
            limDb = new INT32U("limDb");
        }

        /// <summary>
        /// Builds an AnalogueValue under this attribute's id, then overwrites the name
        /// "AnalogueValue" that its constructor set. It reads iedType and id, so both must already
        /// hold their values when it is called.
        /// </summary>
        private AnalogueValue Limit(string limitName)
        {
            AnalogueValue value = new AnalogueValue(iedType, id);
            value.name = limitName;
            return value;
        }

        public AnalogueValue hhLim { get; set; }
        public AnalogueValue hLim { get; set; }
        public AnalogueValue lLim { get; set; }
        public AnalogueValue llLim { get; set; }
        [Required()]
        public AnalogueValue min { get; set; }
        [Required()]
        public AnalogueValue max { get; set; }
        public INT32U limDb { get; set; }
    }

    /// <summary>Range of a measured value against the limits of rangeC.</summary>
    public class range : DADataType
    {
        /// <summary>
        /// This form leaves iedType unset; the three-argument form chains here and then sets it.
        /// Value starts at the first list entry, "normal".
        /// </summary>
        public range(tFCEnum fCEnum)
        {
            name = "range";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            // The type id is the fixed "rangeEnum" rather than being derived from lnType, so every
            // range instance shares one enum type id.
            id = type = "rangeEnum";
            Value = "normal";
            EnumVal = FixedList("normal", "high", "low", "high-high", "low-low");
        }

        public range(string iedType, string lnType, tFCEnum fCEnum) : this(fCEnum)
        {
            this.iedType = iedType;
        }

        /// <summary>Entries whose ord is their position, as in orCat.</summary>
        internal static tEnumVal[] FixedList(params string[] values)
        {
            // ord is the index as a string: FixedList("A", "B") gives ord "0" for A and "1" for B.
            // No arguments give an empty array.
            tEnumVal[] list = new tEnumVal[values.Length];
            for (int i = 0; i < values.Length; i++)
                list[i] = new tEnumVal { ord = i.ToString(), Value = values[i] };
            return list;
        }
    }

    /// <summary>Phase the sequence components refer to.</summary>
    public class phsRef : DADataType
    {
        public phsRef(tFCEnum fCEnum)
        {
            name = "phsRef";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            id = type = "phsRefEnum";
            Value = "A";
            // Reuses range.FixedList, so ord runs from 0 to 3 in the order given, and Value starts
            // at "A".
            EnumVal = range.FixedList("A", "B", "C", "Synchrophasor");
        }
    }

    /// <summary>Kind of the sequence components.</summary>
    public class seqT : DADataType
    {
        public seqT(tFCEnum fCEnum)
        {
            name = "seqT";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            id = type = "seqTEnum";
            Value = "pos-neg-zero";
            // Builds two entries with ord "0" and "1"; the default Value is the first entry.
            EnumVal = range.FixedList("pos-neg-zero", "dir-quad-zero");
        }
    }

    /// <summary>Severity of a security violation, built from tseverityKindEnum.</summary>
    public class sev : DADataType
    {
        private ConversionObject conversionObject;

        public sev(tFCEnum fCEnum)
        {
            // conversionObject is created first because the very next line already converts
            // through it.
            conversionObject = new ConversionObject();
            Value = conversionObject.SetEnumObjectToString(tseverityKindEnum.unknown);
            name = "sev";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            id = type = "sevEnum";
            // Unlike FixedList, ord is each enum member's integer value rather than its position,
            // so any gap in the enum's numbering carries into ord. Value is the member's ToString
            // text.
            Array arr = conversionObject.GetValuesEnumToArray(typeof(tseverityKindEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
                EnumVal[i] = new tEnumVal { ord = ((int)arr.GetValue(i)).ToString(), Value = arr.GetValue(i).ToString() };
        }

        /// <summary>
        /// Presents the string Value as a tseverityKindEnum. The getter converts Value to the enum
        /// and the setter converts back, so both views share one stored string.
        /// </summary>
        [Category("DA")]
        [DisplayName("Value")]
        [Description("Value of attribute.")]
        public tseverityKindEnum tValue
        {
            get { return (tseverityKindEnum)conversionObject.SetStringToEnumObject(Value, typeof(tseverityKindEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }
    }

    /// <summary>
    /// Double point position (basic type Dbpos) with its four states from valEnum, as TcmdKind
    /// does for Tcmd.
    /// </summary>
    public class Dbpos : DADataType
    {
        private ConversionObject conversionObject;

        /// <summary>
        /// Sets neither id nor type, unlike sev. The caller picks the name, the basic type is Dbpos
        /// rather than Enum, and Value starts at intermediate_state.
        /// </summary>
        public Dbpos(string name, tFCEnum fCEnum)
        {
            conversionObject = new ConversionObject();
            Value = conversionObject.SetEnumObjectToString(valEnum.intermediate_state);
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Dbpos;
            fcEnum = fCEnum;
            // Builds the list as sev does: each valEnum member's integer value becomes its ord.
            Array arr = conversionObject.GetValuesEnumToArray(typeof(valEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
                EnumVal[i] = new tEnumVal { ord = ((int)arr.GetValue(i)).ToString(), Value = arr.GetValue(i).ToString() };
        }

        /// <summary>
        /// The same string-backed view as sev.tValue, typed as valEnum.
        /// </summary>
        [Category("DA")]
        [DisplayName("Value")]
        [Description("Value of attribute.")]
        public valEnum tValue
        {
            get { return (valEnum)conversionObject.SetStringToEnumObject(Value, typeof(valEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }
    }
}

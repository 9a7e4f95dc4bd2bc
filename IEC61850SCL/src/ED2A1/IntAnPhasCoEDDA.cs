/*
 * Describes data-attribute types as objects that fill in the inherited name, basic type, id, type
 * and, for some, functional constraint (fcEnum) and enumeration entries. Struct types build their
 * child attributes in the constructor. They derive id and type as the caller's lnType plus a fixed
 * suffix and pass that id down as the children's prefix, so ids grow with nesting depth.
 * Enumeration types either fill EnumVal by hand or generate it from a .NET enum through a
 * per-instance ConversionObject, and then expose tValue to move between the stored string Value
 * and that enum. Primitive wrappers only record a name, a basic type and, optionally, an fcEnum.
 * Within each constructor, id must be assigned before any child that receives it is built.
 */
namespace IEC61850.SCL.ED2A1
{

    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using ALLAVO;

    /// <summary>
    /// Enumeration type with a fixed, hand-written list of two entries instead of one generated
    /// from a .NET enum. It sets no id prefix, so every instance has the same id and type,
    /// "cmdQualEnum".
    /// </summary>
    public class cmdQual : DADataType
    {
        public cmdQual()
        {
            name = "cmdQual";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "cmdQualEnum";
            type = "cmdQualEnum";

            // The array length must match the number of entries filled in below. Slots are written
            // by explicit index, so a third entry needs both a larger array and a new index 2.
            this.EnumVal = new tEnumVal[2];

            tEnumVal a = new tEnumVal();
            // ord is stored as text. Here ordinal 0 pairs with "pulse" and ordinal 1 with
            // "persistent".
            a.ord = "0";
            a.Value = "pulse";
            this.EnumVal[0] = a;

            tEnumVal a2 = new tEnumVal();
            a2.ord = "1";
            a2.Value = "persistent";
            this.EnumVal[1] = a2;
        }
    }

    /// <summary>
    /// Struct type that groups one enumeration child and three unsigned 32-bit children. The
    /// instance carries no values of its own, only child attribute objects that the getters and
    /// setters hand out and replace.
    /// </summary>
    public class PulseConfig : SDIDADataTypeBDA
    {

        /// <summary>
        /// Each backing field holds a child attribute object created in the constructor. None of
        /// them is null right after construction.
        /// </summary>
        private cmdQual cmdQualField;

        private INT32U onDurField;

        private INT32U offDurField;

        private INT32U numPlsField;

        /// <summary>
        /// Sets fcEnum on the struct itself only. The children below are built with their
        /// one-argument constructors, so they are left with whatever fcEnum the base type gives
        /// them.
        /// </summary>
        public PulseConfig(string iedType, string lnType, tFCEnum fCEnum)
        {
            this.name = "PulseConfig";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.fcEnum = fCEnum;
            // id and type are both the caller's lnType with the suffix appended, for example
            // lnType "X1" gives "X1PulseConfig". Two PulseConfig objects created with the same
            // lnType therefore share one id.
            this.id = lnType + "PulseConfig";
            this.type = lnType + "PulseConfig";
            this.iedType = iedType;

            // Each child gets its element name from the string passed here ("onDur", "offDur",
            // "numPls"). The cmdQual child takes its name from its own constructor.
            cmdQualField = new cmdQual();

            onDurField = new INT32U("onDur");

            offDurField = new INT32U("offDur");

            numPlsField = new INT32U("numPls");
        }

        /// <summary>
        /// Same as the three-argument constructor except that fcEnum is never assigned, so the
        /// struct keeps the base type's default for it.
        /// </summary>
        public PulseConfig(string iedType, string lnType)
        {
            this.name = "PulseConfig";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.id = lnType + "PulseConfig";
            this.type = lnType + "PulseConfig";
            this.iedType = iedType;

            cmdQualField = new cmdQual();

            onDurField = new INT32U("onDur");

            offDurField = new INT32U("offDur");

            numPlsField = new INT32U("numPls");
        }

        /// <summary>
        /// The setter stores whatever it is given, null included, without checks. The other child
        /// properties in these struct types behave the same way.
        /// </summary>
        [Required()]
        public cmdQual cmdQual
        {
            get
            {
                return this.cmdQualField;
            }
            set
            {
                this.cmdQualField = value;
            }
        }

        [Required()]
        public INT32U onDur
        {
            get
            {
                return this.onDurField;
            }
            set
            {
                this.onDurField = value;
            }
        }

        [Required()]
        public INT32U offDur
        {
            get
            {
                return this.offDurField;
            }
            set
            {
                this.offDurField = value;
            }
        }

        [Required()]
        public INT32U numPls
        {
            get
            {
                return this.numPlsField;
            }
            set
            {
                this.numPlsField = value;
            }
        }
    }

    /// <summary>
    /// Struct type pairing a unit enumeration with a multiplier enumeration. Its id and type are
    /// the lnType prefix plus "Unit", and it sets no fcEnum.
    /// </summary>
    public class Unit : SDIDADataTypeBDA
    {

        private SIUnit SIUnitField;

        private multiplier multiplierField;

        public Unit(string iedType, string lnType)
        {
            this.name = "Unit";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.id = lnType + "Unit";
            this.type = lnType + "Unit";
            this.iedType = iedType;

            // Both children are created with their enumeration defaults already stored in Value,
            // as set in their own constructors.
            SIUnitField = new SIUnit();

            multiplierField = new multiplier();
        }

        [Required()]
        public SIUnit SIUnit
        {
            get
            {
                return this.SIUnitField;
            }
            set
            {
                this.SIUnitField = value;
            }
        }

        /// <summary>
        /// Unlike SIUnit, this property carries no Required attribute.
        /// </summary>
        public multiplier multiplier
        {
            get
            {
                return this.multiplierField;
            }
            set
            {
                this.multiplierField = value;
            }
        }
    }

    /// <summary>
    /// Enumeration type whose entries and current value come from the .NET enum tSIUnitEnum, with
    /// all conversion going through conversionObject.
    /// </summary>
    public class SIUnit : DADataType
    {

        /// <summary>
        /// Created per instance in the constructor and used by tValue on every read and write. It
        /// must be assigned before any code path reads or sets tValue.
        /// </summary>
        ConversionObject conversionObject;

        public SIUnit()
        {
            conversionObject = new ConversionObject();

            // Value is inherited, so this runs after the base constructor. The default is applied
            // only when the base left Value null, and the conversion stores the enum member as a
            // string.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(tSIUnitEnum.A);

            name = "SIUnit";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "SIUnitEnum";
            type = "SIUnitEnum";

            // One entry is generated per element of the returned array, so EnumVal always has
            // exactly as many entries as that array has elements.
            System.Array ArrValues = conversionObject.GetValuesEnumToArray(typeof(tSIUnitEnum));

            EnumVal = new tEnumVal[ArrValues.Length];

            for (int i = 0; i < ArrValues.Length; i++)
            {
                tEnumVal TE = new tEnumVal();
                // The (int) cast unboxes the element, so it requires each element to be a boxed
                // int or an enum value whose underlying type is int. For a member named "K" with
                // numeric value 7, this gives ord "7".
                TE.ord = ((int)ArrValues.GetValue(i)).ToString();
                // ToString on an enum value yields its member name, so the member from the example
                // above gets Value "K". ord and Value therefore stay paired by position.
                TE.Value = ArrValues.GetValue(i).ToString();
                EnumVal[i] = TE;
            }
        }

        /// <summary>
        /// The DisplayName attribute makes the property appear as "Value" in a property grid, even
        /// though the property is named tValue.
        /// </summary>
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("It´s the value of attribute.")]
        public tSIUnitEnum tValue
        {
            get
            {
                // Reads the stored string and converts it back into the enum through
                // conversionObject. Correct results therefore depend on Value holding a string
                // that the converter accepts for this enum type.
                return (tSIUnitEnum)conversionObject.SetStringToEnumObject(Value, typeof(tSIUnitEnum));
            }
            set
            {
                // Writes go straight to the inherited Value as a string, so Value and tValue
                // always describe the same state, with no separate backing field.
                Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }

    /// <summary>
    /// Enumeration type built the same way as SIUnit but over tUnitMultiplierEnum, with
    /// tUnitMultiplierEnum.a as the default written into a null Value.
    /// </summary>
    public class multiplier : DADataType
    {

        ConversionObject conversionObject;

        public multiplier()
        {
            conversionObject = new ConversionObject();

            // Applied only when the base constructor left Value null, so a value the base already
            // set is kept.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(tUnitMultiplierEnum.a);

            name = "multiplier";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "multiplierEnum";
            type = "multiplierEnum";

            // EnumVal is generated from the enum values, with the same int-unboxing requirement as
            // in SIUnit.
            System.Array ArrValues = conversionObject.GetValuesEnumToArray(typeof(tUnitMultiplierEnum));

            EnumVal = new tEnumVal[ArrValues.Length];

            for (int i = 0; i < ArrValues.Length; i++)
            {
                tEnumVal TE = new tEnumVal();
                TE.ord = ((int)ArrValues.GetValue(i)).ToString();
                TE.Value = ArrValues.GetValue(i).ToString();
                EnumVal[i] = TE;
            }
        }

        /// <summary>
        /// CategoryAttribute places tValue under the "DA" group in a property grid, in addition to
        /// showing it as "Value".
        /// </summary>
        [CategoryAttribute("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tUnitMultiplierEnum tValue
        {
            get
            {
                // Round-trips through conversionObject like SIUnit.tValue, so the cast succeeds
                // only if the converter returns a tUnitMultiplierEnum.
                return (tUnitMultiplierEnum)conversionObject.SetStringToEnumObject(Value, typeof(tUnitMultiplierEnum));
            }
            set
            {
                Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }

    /// <summary>
    /// Struct type wrapping a single AnalogueValue child. It sets no fcEnum.
    /// </summary>
    public class ang : SDIDADataTypeBDA
    {

        private AnalogueValue AnalogueValueField;

        public ang(string iedType, string lnType)
        {
            this.name = "ang";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.id = lnType + "ang";
            this.type = lnType + "ang";
            this.iedType = iedType;

            // The child is given this.id as its lnType prefix, so this line must stay after id is
            // assigned. For example, lnType "V" gives ang id "Vang", and "Vang" is then passed to
            // AnalogueValue.
            AnalogueValueField = new AnalogueValue(iedType, this.id);
            // Set right after construction, so every ang starts with CheckSelection true on its
            // AnalogueValue. A replacement assigned through the setter keeps whatever flag it
            // already has.
            AnalogueValueField.CheckSelection = true;
        }

        public AnalogueValue AnalogueValue
        {
            get
            {
                return this.AnalogueValueField;
            }
            set
            {
                this.AnalogueValueField = value;
            }
        }
    }

    /// <summary>
    /// Struct type with a mag child and an ang child. Only mag is marked Required.
    /// </summary>
    public class Vector : SDIDADataTypeBDA
    {

        private mag magField;

        private ang angField;

        public Vector(string iedType, string lnType)
        {
            this.name = "Vector";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.id = lnType + "Vector";
            this.type = lnType + "Vector";
            this.iedType = iedType;

            // Both children receive this struct's id, which nests the ids. For example, lnType "L"
            // gives Vector id "LVector", ang id "LVectorang", and "LVectorang" is then handed to
            // the AnalogueValue inside ang.
            magField = new mag(iedType, id);

            angField = new ang(iedType, id);
        }

        [Required()]
        public mag mag
        {
            get
            {
                return this.magField;
            }
            set
            {
                this.magField = value;
            }
        }

        public ang ang
        {
            get
            {
                return this.angField;
            }
            set
            {
                this.angField = value;
            }
        }
    }

    /// <summary>
    /// Struct type with two FLOAT32 children named "xVal" and "yVal". Its id and type are the
    /// lnType prefix plus "Point".
    /// </summary>
    public class Point : SDIDADataTypeBDA
    {

        private FLOAT32 xValField;

        private FLOAT32 yValField;

        public Point(string iedType, string lnType)
        {
            this.name = "Point";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.id = lnType + "Point";
            this.type = lnType + "Point";
            this.iedType = iedType;

            xValField = new FLOAT32("xVal");

            yValField = new FLOAT32("yVal");
        }

        [Required()]
        public FLOAT32 xVal
        {
            get
            {
                return this.xValField;
            }
            set
            {
                this.xValField = value;
            }
        }

        [Required()]
        public FLOAT32 yVal
        {
            get
            {
                return this.yValField;
            }
            set
            {
                this.yValField = value;
            }
        }
    }

    /// <summary>
    /// Struct type with four FLOAT32 children. Only xStart is marked Required.
    /// </summary>
    public class Cell : SDIDADataTypeBDA
    {

        private FLOAT32 xStartValField;

        private FLOAT32 xEndValField;

        private FLOAT32 yStartValField;

        private FLOAT32 yEndValField;

        public Cell(string iedType, string lnType)
        {
            this.name = "Cell";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.id = lnType + "Cell";
            this.type = lnType + "Cell";
            this.iedType = iedType;

            // The backing fields end in "ValField", but the element names passed here are
            // "xStart", "xEnd", "yStart" and "yEnd", which match the property names.
            xStartValField = new FLOAT32("xStart");

            xEndValField = new FLOAT32("xEnd");

            yStartValField = new FLOAT32("yStart");

            yEndValField = new FLOAT32("yEnd");
        }

        [Required()]
        public FLOAT32 xStart
        {
            get
            {
                return this.xStartValField;
            }
            set
            {
                this.xStartValField = value;
            }
        }

        public FLOAT32 xEnd
        {
            get
            {
                return this.xEndValField;
            }
            set
            {
                this.xEndValField = value;
            }
        }

        public FLOAT32 yStart
        {
            get
            {
                return this.yStartValField;
            }
            set
            {
                this.yStartValField = value;
            }
        }

        public FLOAT32 yEnd
        {
            get
            {
                return this.yEndValField;
            }
            set
            {
                this.yEndValField = value;
            }
        }
    }

    /// <summary>
    /// Struct type with eight children: an unsigned 16-bit count, three enumeration children and
    /// three unsigned 8-bit fields.
    /// </summary>
    public class CalendarTime : SDIDADataTypeBDA
    {

        private INT16U occfield;

        private occType occTypefield;

        private occPer occPerfield;

        private weekDay weekDayfield;

        private month monthfield;

        private INT8U dayField;

        private INT8U hrField;

        private INT8U mnField;

        public CalendarTime(string iedType, string lnType, tFCEnum fCEnum)
        {
            this.name = "CalendarTime";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.id = lnType + "CalendarTime";
            this.type = lnType + "CalendarTime";
            this.iedType = iedType;

            // Children are built with their one-argument or parameterless constructors, so none of
            // them receives the fcEnum given to this struct.
            occfield = new INT16U("occ");

            occTypefield = new occType();

            occPerfield = new occPer();

            weekDayfield = new weekDay();

            monthfield = new month();

            dayField = new INT8U("day");

            hrField = new INT8U("hr");

            mnField = new INT8U("mn");

            // fcEnum is set after the children are created. That is harmless, because no child
            // reads it during its own construction.
            this.fcEnum = fCEnum;
        }

        [Required()]
        public INT16U occ
        {
            get
            {
                return this.occfield;
            }
            set
            {
                this.occfield = value;
            }
        }

        public occType occType
        {
            get
            {
                return this.occTypefield;
            }
            set
            {
                this.occTypefield = value;
            }
        }

        public occPer occPer
        {
            get
            {
                return this.occPerfield;
            }
            set
            {
                this.occPerfield = value;
            }
        }

        public weekDay weekDay
        {
            get
            {
                return this.weekDayfield;
            }
            set
            {
                this.weekDayfield = value;
            }
        }

        public month month
        {
            get
            {
                return this.monthfield;
            }
            set
            {
                this.monthfield = value;
            }
        }

        public INT8U day
        {
            get
            {
                return this.dayField;
            }
            set
            {
                this.dayField = value;
            }
        }

        public INT8U hr
        {
            get
            {
                return this.hrField;
            }
            set
            {
                this.hrField = value;
            }
        }

        public INT8U mn
        {
            get
            {
                return this.mnField;
            }
            set
            {
                this.mnField = value;
            }
        }
    }

    /// <summary>
    /// Enumeration type over toccTypeEnum, with toccTypeEnum.Time written as the default when the
    /// base leaves Value null.
    /// </summary>
    public class occType : DADataType
    {

        ConversionObject conversionObject;

        public occType()
        {
            conversionObject = new ConversionObject();

            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(toccTypeEnum.Time);

            name = "occType";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "occTypeEnum";
            type = "occTypeEnum";

            // Entries are generated with ord taken from each member's integer value and Value from
            // its name, as in SIUnit.
            System.Array ArrValues = conversionObject.GetValuesEnumToArray(typeof(toccTypeEnum));

            EnumVal = new tEnumVal[ArrValues.Length];

            for (int i = 0; i < ArrValues.Length; i++)
            {
                tEnumVal TE = new tEnumVal();
                TE.ord = ((int)ArrValues.GetValue(i)).ToString();
                TE.Value = ArrValues.GetValue(i).ToString();
                EnumVal[i] = TE;
            }
        }

        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("It´s the value of attribute.")]
        public toccTypeEnum tValue
        {
            get
            {
                return (toccTypeEnum)conversionObject.SetStringToEnumObject(Value, typeof(toccTypeEnum));
            }
            set
            {
                Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }

    /// <summary>
    /// Enumeration type over tperiodEnum. Its id and type are "occPerEnum", named after the element
    /// rather than after the .NET enum.
    /// </summary>
    public class occPer : DADataType
    {


        ConversionObject conversionObject;

        public occPer()
        {
            conversionObject = new ConversionObject();

            // Hour is the starting value only when Value is still null after the base constructor.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(tperiodEnum.Hour);

            name = "occPer";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "occPerEnum";
            type = "occPerEnum";

            System.Array ArrValues = conversionObject.GetValuesEnumToArray(typeof(tperiodEnum));

            EnumVal = new tEnumVal[ArrValues.Length];

            for (int i = 0; i < ArrValues.Length; i++)
            {
                tEnumVal TE = new tEnumVal();
                TE.ord = ((int)ArrValues.GetValue(i)).ToString();
                TE.Value = ArrValues.GetValue(i).ToString();
                EnumVal[i] = TE;
            }
        }

        [CategoryAttribute("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tperiodEnum tValue
        {
            get
            {
                // Conversion depends on Value holding text that the converter can turn into a
                // tperiodEnum. Any other string depends on ConversionObject's own handling.
                return (tperiodEnum)conversionObject.SetStringToEnumObject(Value, typeof(tperiodEnum));
            }
            set
            {
                Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }

    /// <summary>
    /// Enumeration type over tweekDayEnum, with tweekDayEnum.reserved as the default written into a
    /// null Value.
    /// </summary>
    public class weekDay : DADataType
    {

        ConversionObject conversionObject;

        public weekDay()
        {
            conversionObject = new ConversionObject();

            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(tweekDayEnum.reserved);

            name = "weekDay";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "weekDayEnum";
            type = "weekDayEnum";

            // EnumVal gets one entry per tweekDayEnum value, in the order the returned array lists
            // them.
            System.Array ArrValues = conversionObject.GetValuesEnumToArray(typeof(tweekDayEnum));

            EnumVal = new tEnumVal[ArrValues.Length];

            for (int i = 0; i < ArrValues.Length; i++)
            {
                tEnumVal TE = new tEnumVal();
                TE.ord = ((int)ArrValues.GetValue(i)).ToString();
                TE.Value = ArrValues.GetValue(i).ToString();
                EnumVal[i] = TE;
            }
        }

        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("It´s the value of attribute.")]
        public tweekDayEnum tValue
        {
            get
            {
                return (tweekDayEnum)conversionObject.SetStringToEnumObject(Value, typeof(tweekDayEnum));
            }
            set
            {
                Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }

    /// <summary>
    /// Enumeration type over tmonthEnum, with tmonthEnum.reserved as the starting value.
    /// </summary>
    public class month : DADataType
    {

        ConversionObject conversionObject;

        public month()
        {
            conversionObject = new ConversionObject();

            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(tmonthEnum.reserved);

            name = "month";
            bTypeEnum = tBasicTypeEnum.Enum;
            // id and type here are "tmonthEnum". Any reference to this enumeration type by id has
            // to use that exact string.
            id = "tmonthEnum";
            type = "tmonthEnum";

            System.Array ArrValues = conversionObject.GetValuesEnumToArray(typeof(tmonthEnum));

            EnumVal = new tEnumVal[ArrValues.Length];

            for (int i = 0; i < ArrValues.Length; i++)
            {
                tEnumVal TE = new tEnumVal();
                TE.ord = ((int)ArrValues.GetValue(i)).ToString();
                TE.Value = ArrValues.GetValue(i).ToString();
                EnumVal[i] = TE;
            }
        }

        [CategoryAttribute("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tmonthEnum tValue
        {
            get
            {
                // Same string-to-enum round trip as the other generated enumeration types, through
                // this instance's conversionObject.
                return (tmonthEnum)conversionObject.SetStringToEnumObject(Value, typeof(tmonthEnum));
            }
            set
            {
                Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }

    /// <summary>
    /// Enumeration type over ctlModelsEnum, with ctlModelsEnum.status_only stored as the default
    /// when Value starts out null.
    /// </summary>
    public class ctlModels : DADataType
    {
        ConversionObject conversionObject;

        public ctlModels()
        {
            conversionObject = new ConversionObject();

            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(ctlModelsEnum.status_only);

            name = "ctlModels";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "ctlModelsEnum";
            type = "ctlModelsEnum";

            // Entries come from the enum, so adding a member to ctlModelsEnum adds an EnumVal
            // entry here with no change to this class.
            System.Array ArrValues = conversionObject.GetValuesEnumToArray(typeof(ctlModelsEnum));

            EnumVal = new tEnumVal[ArrValues.Length];

            for (int i = 0; i < ArrValues.Length; i++)
            {
                tEnumVal TE = new tEnumVal();
                TE.ord = ((int)ArrValues.GetValue(i)).ToString();
                TE.Value = ArrValues.GetValue(i).ToString();
                EnumVal[i] = TE;
            }
        }

        [CategoryAttribute("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public ctlModelsEnum tValue
        {
            get
            {
                return (ctlModelsEnum)conversionObject.SetStringToEnumObject(Value, typeof(ctlModelsEnum));
            }
            set
            {
                Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }

    /// <summary>
    /// Hand-filled enumeration type with two entries, ordinals 0 and 1. It has no conversionObject
    /// and no tValue, and its constructor does not assign Value.
    /// </summary>
    public class SboClasses : DADataType
    {

        public SboClasses()
        {

            name = "SboClasses";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "SboClassesEnum";
            type = "SboClassesEnum";

            // The array size of two matches the two indexes written below.
            EnumVal = new tEnumVal[2];

            tEnumVal a = new tEnumVal();
            a.ord = "0";
            a.Value = "operate-once";
            EnumVal[0] = a;

            tEnumVal a2 = new tEnumVal();
            a2.ord = "1";
            a2.Value = "operate-many";
            EnumVal[1] = a2;
        }
    }

    /// <summary>
    /// Hand-filled enumeration type with nine entries whose ordinals run from 0 to 8 in array
    /// order, so each entry's ord equals its index.
    /// </summary>
    public class orCat : DADataType
    {
        public orCat()
        {
            name = "orCat";
            bTypeEnum = tBasicTypeEnum.Enum;
            id = "orCatEnum";
            type = "orCatEnum";

            // The length 9 must match the highest index written below (8) plus one. Adding an
            // entry requires changing both.
            EnumVal = new tEnumVal[9];

            tEnumVal a = new tEnumVal();
            a.ord = "0";
            a.Value = "not-supported";
            EnumVal[0] = a;

            tEnumVal a2 = new tEnumVal();
            a2.ord = "1";
            a2.Value = "bay-control";
            EnumVal[1] = a2;

            tEnumVal a3 = new tEnumVal();
            a3.ord = "2";
            a3.Value = "station-control";
            EnumVal[2] = a3;

            tEnumVal a4 = new tEnumVal();
            a4.ord = "3";
            a4.Value = "remote-control";
            EnumVal[3] = a4;

            tEnumVal a5 = new tEnumVal();
            a5.ord = "4";
            a5.Value = "automatic-bay";
            EnumVal[4] = a5;

            tEnumVal a6 = new tEnumVal();
            a6.ord = "5";
            a6.Value = "automatic-station";
            EnumVal[5] = a6;

            tEnumVal a7 = new tEnumVal();
            a7.ord = "6";
            a7.Value = "automatic-remote";
            EnumVal[6] = a7;

            tEnumVal a8 = new tEnumVal();
            a8.ord = "7";
            a8.Value = "maintenance";
            EnumVal[7] = a8;

            tEnumVal a9 = new tEnumVal();
            a9.ord = "8";
            a9.Value = "process";
            EnumVal[8] = a9;
        }
    }

    /// <summary>
    /// Primitive wrapper: it records only the element name and a basic type. The two-argument
    /// constructor also sets fcEnum. The one-argument constructor leaves fcEnum at the base
    /// default. The same two-constructor pattern is repeated for every primitive type that follows.
    /// </summary>
    public class BOOLEAN : DADataType
    {

        /// <summary>
        /// The name parameter shadows the inherited field, so this.name is needed to assign the
        /// field rather than the parameter.
        /// </summary>
        public BOOLEAN(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.BOOLEAN;
            this.fcEnum = fCEnum;
        }

        public BOOLEAN(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.BOOLEAN;
        }
    }

    public class INT8 : DADataType
    {

        /// <summary>
        /// Stores tBasicTypeEnum.INT8 as the basic type. No id, type or EnumVal is set, unlike the
        /// enumeration types above.
        /// </summary>
        public INT8(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT8;
            this.fcEnum = fCEnum;
        }

        public INT8(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT8;
        }
    }

    public class INT16 : DADataType
    {

        public INT16(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT16;
            this.fcEnum = fCEnum;
        }

        public INT16(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT16;
        }
    }

    public class INT24 : DADataType
    {

        public INT24(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT24;
            this.fcEnum = fCEnum;
        }

        public INT24(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT24;
        }
    }

    public class INT32 : DADataType
    {

        public INT32(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT32;
            this.fcEnum = fCEnum;
        }

        public INT32(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT32;
        }
    }

    public class INT64 : DADataType
    {

        public INT64(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT64;
            this.fcEnum = fCEnum;
        }

        public INT64(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT64;
        }
    }

    /// <summary>
    /// Same pattern with tBasicTypeEnum.INT128. Only the basic type differs from the other integer
    /// wrappers.
    /// </summary>
    public class INT128 : DADataType
    {

        public INT128(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT128;
            this.fcEnum = fCEnum;
        }
        public INT128(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT128;
        }
    }

    /// <summary>
    /// Unsigned 8-bit wrapper, used by CalendarTime for day, hr and mn, and by SBOw and Oper for
    /// ctlNum.
    /// </summary>
    public class INT8U : DADataType
    {

        public INT8U(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT8U;
            this.fcEnum = fCEnum;
        }

        public INT8U(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT8U;
        }
    }

    public class INT16U : DADataType
    {

        public INT16U(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT16U;
            this.fcEnum = fCEnum;
        }

        public INT16U(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT16U;
        }
    }

    public class INT24U : DADataType
    {

        public INT24U(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT24U;
            this.fcEnum = fCEnum;
        }

        public INT24U(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT24U;
        }
    }

    /// <summary>
    /// Unsigned 32-bit wrapper, used by PulseConfig for onDur, offDur and numPls.
    /// </summary>
    public class INT32U : DADataType
    {
        public INT32U(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT32U;
            this.fcEnum = fCEnum;
        }

        public INT32U(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.INT32U;
        }
    }

    /// <summary>
    /// FLOAT32 wrapper, used by Point and Cell for their coordinate children.
    /// </summary>
    public class FLOAT32 : DADataType
    {
        public FLOAT32(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.FLOAT32;
            this.fcEnum = fCEnum;
        }
        public FLOAT32(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.FLOAT32;
        }
    }

    public class FLOAT64 : DADataType
    {
        public FLOAT64(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.FLOAT64;
            this.fcEnum = fCEnum;
        }

        public FLOAT64(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.FLOAT64;
        }
    }

    /// <summary>
    /// String wrapper whose basic type is tBasicTypeEnum.VisString129. The length is part of the
    /// basic type only, and nothing here enforces it.
    /// </summary>
    public class VisString129 : DADataType
    {
        public VisString129(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString129;
            this.fcEnum = fCEnum;
        }
        public VisString129(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString129;
        }
    }

    public class VisString255 : DADataType
    {

        public VisString255(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString255;
            this.fcEnum = fCEnum;
        }

        public VisString255(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString255;
        }
    }

    public class Octet64 : DADataType
    {
        public Octet64(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Octet64;
            this.fcEnum = fCEnum;
        }

        public Octet64(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Octet64;
        }
    }

    public class VisString32 : DADataType
    {
        public VisString32(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString32;
            this.fcEnum = fCEnum;
        }
        public VisString32(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString32;
        }
    }

    /// <summary>
    /// Timestamp wrapper, used as operTm in SBOw and Oper.
    /// </summary>
    public class Timestamp : DADataType
    {
        public Timestamp(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Timestamp;
            this.fcEnum = fCEnum;
        }
        public Timestamp(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Timestamp;
        }
    }

    public class Unicode255 : DADataType
    {

        public Unicode255(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Unicode255;
            this.fcEnum = fCEnum;
        }

        public Unicode255(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Unicode255;
        }
    }

    /// <summary>
    /// Quality wrapper. Like the others, it is just a named attribute with a basic type and an
    /// optional fcEnum.
    /// </summary>
    public class Quality : DADataType
    {

        public Quality(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Quality;
            this.fcEnum = fCEnum;
        }

        public Quality(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Quality;
        }
    }

    public class VisString64 : DADataType
    {
        public VisString64(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString64;
            this.fcEnum = fCEnum;
        }
        public VisString64(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString64;
        }
    }

    public class VisString65 : DADataType
    {
        public VisString65(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString65;
            this.fcEnum = fCEnum;
        }
        public VisString65(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.VisString65;
        }
    }

    /// <summary>
    /// Marks an attribute as an enumeration by basic type only. Unlike cmdQual or SIUnit, it sets
    /// no id, type or EnumVal entries, so any entries have to be supplied elsewhere.
    /// </summary>
    public class EnumDA : DADataType
    {
        public EnumDA(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Enum;
            this.fcEnum = fCEnum;
        }
        public EnumDA(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Enum;
        }
    }

    /// <summary>
    /// Stores tBasicTypeEnum.ObjRef as the basic type, a different spelling from the class name.
    /// </summary>
    public class ObjReference : DADataType
    {

        public ObjReference(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.ObjRef;
            this.fcEnum = fCEnum;
        }

        public ObjReference(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.ObjRef;
        }
    }

    public class Currency : DADataType
    {
        public Currency(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Currency;
            this.fcEnum = fCEnum;
        }

        public Currency(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Currency;
        }
    }

    public class PhyComAddr : DADataType
    {

        public PhyComAddr(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.PhyComAddr;
            this.fcEnum = fCEnum;
        }
        public PhyComAddr(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.PhyComAddr;
        }
    }

    /// <summary>
    /// TrgOps wrapper, following the same two-constructor pattern as the other primitives.
    /// </summary>
    public class TrgOps : DADataType
    {
        public TrgOps(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.TrgOps;
            this.fcEnum = fCEnum;
        }

        public TrgOps(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.TrgOps;
        }
    }

    public class OptFlds : DADataType
    {

        public OptFlds(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.OptFlds;
            this.fcEnum = fCEnum;
        }

        public OptFlds(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.OptFlds;
        }
    }

    public class SvOptFlds : DADataType
    {

        public SvOptFlds(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.SvOptFlds;
            this.fcEnum = fCEnum;
        }
        public SvOptFlds(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.SvOptFlds;
        }
    }

    public class EntryID : DADataType
    {

        public EntryID(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.EntryID;
            this.fcEnum = fCEnum;
        }

        public EntryID(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.EntryID;
        }
    }

    /// <summary>
    /// EntryTime wrapper, which sets only a name, the basic type and, with the two-argument
    /// constructor, fcEnum.
    /// </summary>
    public class EntryTime : DADataType
    {
        public EntryTime(string name, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.EntryTime;
            this.fcEnum = fCEnum;
        }
        public EntryTime(string name)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.EntryTime;
        }
    }

    /// <summary>
    /// Struct type for a control request. It holds a timestamp, an origin, a control number,
    /// transient data, a test flag and a check attribute. All six properties are hidden from
    /// property grids.
    /// </summary>
    public class SBOw : SDIDADataTypeBDA
    {

        private Timestamp operTmField;

        private origin originField;

        private INT8U ctlNumField;

        private Transient_Data Transient_DataField;

        private BOOLEAN testField;

        private Check CheckField;

        public SBOw(string iedType, string lnType, tFCEnum fCEnum)
        {
            // Visible is set to false before anything else, so every SBOw starts out hidden. What
            // Visible affects depends on code outside this type.
            this.Visible = false;
            this.name = "SBOw";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.fcEnum = fCEnum;
            // id must be set before the origin, Transient_Data and Check children are created,
            // because they receive it as their prefix. For example, lnType "C1" gives id "C1SBOw",
            // and the children are built with "C1SBOw".
            this.id = lnType + "SBOw";
            this.type = lnType + "SBOw";
            this.iedType = iedType;

            // The primitive children use one-argument constructors, so they carry no fcEnum of
            // their own.
            operTmField = new Timestamp("operTm");

            ctlNumField = new INT8U("ctlNum");

            testField = new BOOLEAN("test");

            // The three struct children take this.id, so their ids nest under this struct's id.
            originField = new origin(iedType, this.id);

            Transient_DataField = new Transient_Data(iedType, this.id);

            CheckField = new Check(iedType, this.id);
        }

        /// <summary>
        /// Browsable(false) keeps ctlNum out of property grids. The same applies to every property
        /// of this class and of Oper.
        /// </summary>
        [Browsable(false)]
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

        [Required()]
        [Browsable(false)]
        public BOOLEAN test
        {
            get
            {
                return this.testField;
            }
            set
            {
                this.testField = value;
            }
        }

        [Browsable(false)]
        public Timestamp operTm
        {
            get
            {
                return this.operTmField;
            }
            set
            {
                this.operTmField = value;
            }
        }

        [Required()]
        [Browsable(false)]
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
        [Browsable(false)]
        public Transient_Data Transient_Data
        {
            get
            {
                return this.Transient_DataField;
            }
            set
            {
                this.Transient_DataField = value;
            }
        }

        [Required()]
        [Browsable(false)]
        public Check Check
        {
            get
            {
                return this.CheckField;
            }
            set
            {
                this.CheckField = value;
            }
        }
    }

    /// <summary>
    /// Built exactly like SBOw except for the name "Oper" and the id suffix. Changes to the child
    /// set should be mirrored in both classes.
    /// </summary>
    public class Oper : SDIDADataTypeBDA
    {

        private Timestamp operTmField;

        private origin originField;

        private INT8U ctlNumField;

        private Transient_Data Transient_DataField;

        private BOOLEAN testField;

        private Check CheckField;

        public Oper(string iedType, string lnType, tFCEnum fCEnum)
        {
            // Hidden by default like SBOw, and set before the other fields.
            this.Visible = false;
            this.name = "Oper";
            this.bTypeEnum = tBasicTypeEnum.Struct;
            this.fcEnum = fCEnum;
            // For lnType "C1" this gives id and type "C1Oper". The children below then receive
            // "C1Oper" as their prefix, so this assignment must stay before them.
            this.id = lnType + "Oper";
            this.type = lnType + "Oper";
            this.iedType = iedType;

            operTmField = new Timestamp("operTm");

            ctlNumField = new INT8U("ctlNum");

            testField = new BOOLEAN("test");

            // Children are created in the same order and with the same arguments as in SBOw.
            originField = new origin(iedType, this.id);

            Transient_DataField = new Transient_Data(iedType, this.id);

            CheckField = new Check(iedType, this.id);
        }

        /// <summary>
        /// Property order differs from SBOw (operTm before ctlNum), but the set of properties and
        /// their attributes are identical.
        /// </summary>
        [Browsable(false)]
        public Timestamp operTm
        {
            get
            {
                return this.operTmField;
            }
            set
            {
                this.operTmField = value;
            }
        }

        [Browsable(false)]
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

        [Required()]
        [Browsable(false)]
        public BOOLEAN test
        {
            get
            {
                return this.testField;
            }
            set
            {
                this.testField = value;
            }
        }

        [Required()]
        [Browsable(false)]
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
        [Browsable(false)]
        public Transient_Data Transient_Data
        {
            get
            {
                return this.Transient_DataField;
            }
            set
            {
                this.Transient_DataField = value;
            }
        }

        [Required()]
        [Browsable(false)]
        public Check Check
        {
            get
            {
                return this.CheckField;
            }
            set
            {
                this.CheckField = value;
            }
        }
    }
}

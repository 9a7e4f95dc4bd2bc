/*
 * Defines data-attribute types used inside common data classes. Cancel is a struct-type attribute
 * whose constructor builds its five child attributes and gives itself an id derived from the
 * logical node type. The other five classes wrap an enumeration: each keeps its value as a string
 * in Value and fills EnumVal at construction with one ord/name pair per enum item. Each also
 * exposes tValue, which converts between that string and the enum through a ConversionObject on
 * every read and write.
 */
using IEC61850.SCL.Substation;
using System;
using System.ComponentModel;
using ALLAVO;

namespace IEC61850.SCL.ALNELIO
{
    #region CDC DataType Classes
    //***************************************//
    //************** CDC Class **************//
    //***************************************//
    public class Cancel : SDIDADataTypeBDA
    {
	    /// <summary>
	    /// Child attributes of Cancel; all five are created in the constructor, so none is null on
	    /// a new instance.
	    /// </summary>
	    private Timestamp operTmField;

	    private origin originField;

	    private INT8U ctlNumField;

	    private Transient_Data Transient_DataField;

	    private BOOLEAN testField;
	    /// <summary>
	    /// Arguments come as iedType, lnType, then the functional constraint, the reverse order of
	    /// the logical-node constructors; swapping the first two changes the computed id.
	    /// </summary>
	    public Cancel(string iedType, string lnType, tFCEnum fCEnum)
	    {
		    Visible = false;
		    name = "Cancel";
		    bTypeEnum = tBasicTypeEnum.Struct;
		    fcEnum = fCEnum;
		    // id and type share one value, lnType with "Cancel" appended, so lnType "CSWI_1" gives
		    // "CSWI_1Cancel".
		    id = type = lnType + "Cancel";
		    this.iedType = iedType;
		    operTmField = new Timestamp("operTm");
		    // origin and Transient_Data are handed this computed id, not lnType, so id must be set
		    // before these two lines.
		    originField = new origin(iedType, id);
		    ctlNumField = new INT8U("ctlNum");
		    Transient_DataField = new Transient_Data(iedType, id);
		    testField = new BOOLEAN("test");
	    }
	    /// <summary>
	    /// Browsable(false) hides each of these members from a property grid.
	    /// </summary>
	    [Browsable(false)]
	    public Timestamp operTm
	    {
		    get => operTmField;
            set => operTmField = value;
        }

	    [Required]
	    [Browsable(false)]
	    public BOOLEAN test
	    {
		    get => testField;
            set => testField = value;
        }

	    [Browsable(false)]
	    public INT8U ctlNum
	    {
		    get => ctlNumField;
            set => ctlNumField = value;
        }

	    [Required]
	    [Browsable(false)]
	    public origin origin
	    {
		    get => originField;
            set => originField = value;
        }

	    [Required]
	    [Browsable(false)]
	    public Transient_Data Transient_Data
	    {
		    get => Transient_DataField;
            set => Transient_DataField = value;
        }
    }
    /// <summary>
    /// Typed wrapper for the Tcmd attribute; its constructor takes no name or functional
    /// constraint, and its name, id and type are fixed.
    /// </summary>
    public class TcmdKind : DADataType
    {
        ALLAVO.ConversionObject conversionObject;
        public TcmdKind()
        {
            // Created first because both the default Value and the EnumVal list go through it.
            conversionObject = new ALLAVO.ConversionObject();
            // Only a null Value is replaced with the default member's text, so a non-null Value
            // already present after base construction is kept.
            if (this.Value == null)
                this.Value = conversionObject.SetEnumObjectToString(tstepControlEnum.stop);
            this.name = "Tcmd";
            this.bTypeEnum = tBasicTypeEnum.Tcmd;
            this.id = this.type = "TcmdEnum";
            // EnumVal gets one entry per item returned for the enum type, in the same order, and
            // is sized from the item count so no slot is left null.
            Array allItems = conversionObject.GetValuesEnumToArray(typeof(tstepControlEnum));
            this.EnumVal = new tEnumVal[allItems.Length];
            for (int i = 0; i < allItems.Length; i++)
            {
                tEnumVal enumVal = new tEnumVal();
                // ord is the item cast to int, as text, and Value is the item's ToString, so an
                // item boxing an enum member Open = 3 would give ord "3" and Value "Open". The
                // cast unboxes, so it throws InvalidCastException for any item whose boxed type is
                // neither int nor an int-based enum.
                enumVal.ord = ((int)(allItems.GetValue(i))).ToString();
                enumVal.Value = allItems.GetValue(i).ToString();
                this.EnumVal[i] = enumVal;
            }
        }
        /// <summary>
        /// These attributes set the category, label and help text a property grid shows for tValue.
        /// </summary>
        [System.ComponentModel.Category("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tstepControlEnum tValue
        {
            // Each read converts the stored Value string afresh and no enum value is cached, so a
            // direct change to Value shows up on the next read.
            get
            {
                return (tstepControlEnum)conversionObject.SetStringToEnumObject(this.Value, typeof(tstepControlEnum));
            }
            set
            {
                // Writes store only the converted string; tValue has no backing field of its own.
                this.Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }
    /// <summary>
    /// Same pattern as TcmdKind for tservicestatusEnum, with noerror as the default and the
    /// functional constraint taken from fCEnum.
    /// </summary>
    public class serviceStatus : DADataType
    {
        ALLAVO.ConversionObject conversionObject;
        public serviceStatus(string servicestatus, tFCEnum fCEnum)
        {
            conversionObject = new ALLAVO.ConversionObject();
            if (this.Value == null)
                this.Value = conversionObject.SetEnumObjectToString(tservicestatusEnum.noerror);
            // name is the fixed text "serviceStatus"; the wrappers below take theirs from the
            // servicetype argument.
            this.name = "serviceStatus";
            this.bTypeEnum = tBasicTypeEnum.Enum;
            this.id = this.type = "serviceStatusEnum";
            this.fcEnum = fCEnum;
            Array allItems = conversionObject.GetValuesEnumToArray(typeof(tservicestatusEnum));
            this.EnumVal = new tEnumVal[allItems.Length];
            for (int i = 0; i < allItems.Length; i++)
            {
                tEnumVal enumVal = new tEnumVal();
                enumVal.ord = ((int)(allItems.GetValue(i))).ToString();
                enumVal.Value = allItems.GetValue(i).ToString();
                this.EnumVal[i] = enumVal;
            }
        }
        [System.ComponentModel.Category("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tservicestatusEnum tValue
        {
            get
            {
                return (tservicestatusEnum)conversionObject.SetStringToEnumObject(this.Value, typeof(tservicestatusEnum));
            }
            set
            {
                this.Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }
    /// <summary>
    /// Enum wrapper for tservicenamekindEnum defaulting to Unknown; the attribute name comes from
    /// servicetype, so one class can serve several differently named attributes.
    /// </summary>
    public class serviceNameKind : DADataType
    {
        ALLAVO.ConversionObject conversionObject;
        public serviceNameKind(string servicetype, tFCEnum fCEnum)
        {
            conversionObject = new ALLAVO.ConversionObject();
            if (this.Value == null)
                this.Value = conversionObject.SetEnumObjectToString(tservicenamekindEnum.Unknown);
            this.name = servicetype;
            this.bTypeEnum = tBasicTypeEnum.Enum;
            this.fcEnum = fCEnum;
            this.id = this.type = "serviceNameKindEnum";
            Array allItems = conversionObject.GetValuesEnumToArray(typeof(tservicenamekindEnum));
            this.EnumVal = new tEnumVal[allItems.Length];
            for (int i = 0; i < allItems.Length; i++)
            {
                tEnumVal enumVal = new tEnumVal();
                enumVal.ord = ((int)(allItems.GetValue(i))).ToString();
                enumVal.Value = allItems.GetValue(i).ToString();
                this.EnumVal[i] = enumVal;
            }
        }
        [System.ComponentModel.Category("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tservicenamekindEnum tValue
        {
            get
            {
                return (tservicenamekindEnum)conversionObject.SetStringToEnumObject(this.Value, typeof(tservicenamekindEnum));
            }
            set
            {
                this.Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }
    /// <summary>
    /// Enum wrapper for tSmpMod defaulting to SmpPerPeriod, named by servicetype.
    /// </summary>
    public class SamplingModeKind : DADataType
    {
        ALLAVO.ConversionObject conversionObject;
        public SamplingModeKind(string servicetype, tFCEnum fCEnum)
        {
            conversionObject = new ALLAVO.ConversionObject();
            if (this.Value == null)
                this.Value = conversionObject.SetEnumObjectToString(tSmpMod.SmpPerPeriod);
            this.name = servicetype;
            this.bTypeEnum = tBasicTypeEnum.Enum;
            this.fcEnum = fCEnum;
            this.id = this.type = "SamplingModekind";
            Array allItems = conversionObject.GetValuesEnumToArray(typeof(tSmpMod));
            this.EnumVal = new tEnumVal[allItems.Length];
            for (int i = 0; i < allItems.Length; i++)
            {
                tEnumVal enumVal = new tEnumVal();
                enumVal.ord = ((int)(allItems.GetValue(i))).ToString();
                enumVal.Value = allItems.GetValue(i).ToString();
                this.EnumVal[i] = enumVal;
            }
        }
        [System.ComponentModel.Category("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tSmpMod tValue
        {
            get
            {
                return (tSmpMod)conversionObject.SetStringToEnumObject(this.Value, typeof(tSmpMod));
            }
            set
            {
                this.Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }
    /// <summary>
    /// Enum wrapper for tContolservicestatusEnum defaulting to Unknown, named by servicetype and
    /// tagged with fCEnum.
    /// </summary>
    public class Controlservicestatus : DADataType
    {
        ALLAVO.ConversionObject conversionObject;
        public Controlservicestatus(string servicetype, tFCEnum fCEnum)
        {
            conversionObject = new ALLAVO.ConversionObject();
            if (this.Value == null)
                this.Value = conversionObject.SetEnumObjectToString(tContolservicestatusEnum.Unknown);
            this.name = servicetype;
            this.bTypeEnum = tBasicTypeEnum.Enum;
            this.fcEnum = fCEnum;
            this.id = this.type = "ControlservicestatusEnum";
            Array allItems = conversionObject.GetValuesEnumToArray(typeof(tContolservicestatusEnum));
            this.EnumVal = new tEnumVal[allItems.Length];
            for (int i = 0; i < allItems.Length; i++)
            {
                tEnumVal enumVal = new tEnumVal();
                enumVal.ord = ((int)(allItems.GetValue(i))).ToString();
                enumVal.Value = allItems.GetValue(i).ToString();
                this.EnumVal[i] = enumVal;
            }
        }
        [System.ComponentModel.Category("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public tContolservicestatusEnum tValue
        {
            get
            {
                return (tContolservicestatusEnum)conversionObject.SetStringToEnumObject(this.Value, typeof(tContolservicestatusEnum));
            }
            set
            {
                this.Value = conversionObject.SetEnumObjectToString(value);
            }
        }
    }
    //************* End CDC Class ***********//
    #endregion CDC DataType Classes
}

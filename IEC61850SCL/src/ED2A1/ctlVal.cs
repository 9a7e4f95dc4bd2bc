/*
 * Models the ctlVal enumerated attribute over valModEnum. The selection is stored as the string
 * Value and converted to and from the enum in tValue. Two constructors do the same setup, with on
 * as the default, except that only the one taking a constraint assigns fcEnum.
 */
using System;
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class ctlVal : DADataType
    {
        #region Private Fields
        private ConversionObject conversionObject;
        #endregion

        #region Constructor
        /// <summary>
        /// The parameterless form leaves fcEnum at whatever value the base class holds by default.
        /// </summary>
        public ctlVal()
        {
            conversionObject = new ConversionObject();
            // The default on replaces Value only when Value is null.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(valModEnum.on);
            name = "ctlVal";
            bTypeEnum = tBasicTypeEnum.Enum;
            iedType = iedType;
            id = type = "ctlValEnum";
            Array arr = conversionObject.GetValuesEnumToArray(typeof(valModEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tEnumVal tEnum = new tEnumVal();
                // ord is the member's integer value as text and Value is its name, so a member
                // worth 1 gives ord "1". EnumVal ends with exactly one entry per valModEnum
                // member.
                tEnum.ord = ((int)arr.GetValue(i)).ToString();
                tEnum.Value = arr.GetValue(i).ToString();
                EnumVal[i] = tEnum;
            }
        }

        public ctlVal(tFCEnum fCEnum)
        {
            conversionObject = new ConversionObject();
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(valModEnum.on);
            name = "ctlVal";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            iedType = iedType;
            id = type = "ctlValEnum";
            Array arr = conversionObject.GetValuesEnumToArray(typeof(valModEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tEnumVal tEnum = new tEnumVal();
                tEnum.ord = ((int)arr.GetValue(i)).ToString();
                tEnum.Value = arr.GetValue(i).ToString();
                EnumVal[i] = tEnum;
            }
        }
        #endregion

        #region Public Properties
        [System.ComponentModel.Category("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("Value of attribute.")]
        public valModEnum tValue
        {
            // The getter converts the stored string each time, so tValue reflects the current
            // Value.
            get { return (valModEnum)conversionObject.SetStringToEnumObject(Value, typeof(valModEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }
        #endregion
    }
}

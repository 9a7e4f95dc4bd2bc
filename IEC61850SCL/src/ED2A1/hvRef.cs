/*
 * Models the hvRef enumerated attribute over hvRefEnum. The selection is kept as the string Value
 * and exposed as an enum through tValue, with fundamental as the starting value.
 */
using System;
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class hvRef : DADataType
    {
        #region Private Fields
        private ConversionObject conversionObject;
        #endregion

        #region Constructor
        public hvRef(tFCEnum fCEnum)
        {
            conversionObject = new ConversionObject();
            // fundamental is written only when Value is still null, so construction does not
            // overwrite a value already present.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(hvRefEnum.fundamental);
            name = "hvRef";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            iedType = iedType;
            id = type = "hvRefEnum";
            Array arr = conversionObject.GetValuesEnumToArray(typeof(hvRefEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tEnumVal tEnum = new tEnumVal();
                // Each EnumVal entry takes the member's integer value as ord text and its name as
                // Value, so a member numbered 1 gets ord "1".
                tEnum.ord = ((int)arr.GetValue(i)).ToString();
                tEnum.Value = arr.GetValue(i).ToString();
                EnumVal[i] = tEnum;
            }
        }
        #endregion
      
        #region Public Properties
        [System.ComponentModel.Category("DA")]
        [System.ComponentModel.DisplayName("Value")]
        [System.ComponentModel.Description("It´s the value of attribute.")]
        public hvRefEnum tValue
        {
            get { return (hvRefEnum)conversionObject.SetStringToEnumObject(Value, typeof(hvRefEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }
        #endregion
    }
}

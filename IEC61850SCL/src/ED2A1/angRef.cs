/*
 * Wraps the angRef enumerated attribute. The string Value is what is stored, and tValue converts
 * it to and from angRefEnum through a ConversionObject. The constructor fills EnumVal with one
 * entry per angRefEnum member, so the full list of choices travels with the attribute.
 */
using System;
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class angRef : DADataType
    {
        #region Private Fields
        private ConversionObject conversionObject;
        #endregion

        #region Constructor
        public angRef(tFCEnum fCEnum)
        {
            name = "angRef";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            iedType = iedType;
            conversionObject = new ConversionObject();
            // The default Va is applied only if Value is still null at this point, so a value
            // already present is kept.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(angRefEnum.Va);
            id = type = "angRefEnum";
            Array arr = conversionObject.GetValuesEnumToArray(typeof(angRefEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tEnumVal tEnum = new tEnumVal();
                // ord holds the member's numeric value as text and Value holds its name, so a
                // member numbered 2 gives ord "2". The int cast requires an int-backed enum.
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
        public angRefEnum tValue
        {
            get { return (angRefEnum)conversionObject.SetStringToEnumObject(Value, typeof(angRefEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }
        #endregion
    }
}

/*
 * Models the dirPhsC enumerated attribute. It stores the selection as the string Value and exposes
 * it as dirEnum through tValue, defaulting to unknown.
 */
using System;
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
     public class dirPhsC : DADataType
    {
        #region Private Fields
        private ConversionObject conversionObject;
        #endregion

        #region Constructor
        public dirPhsC(tFCEnum fCEnum)
        {
            conversionObject = new ConversionObject();
            // The default is applied only when Value has not already been set.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(dirEnum.unknown);
            name = "dirPhsC";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            iedType = iedType;
            // dirPhsCEnum names the type, while the listed values come from the shared dirEnum, as
            // for dirNeut, dirPhsA and dirPhsB.
            id = type = "dirPhsCEnum";
            Array arr = conversionObject.GetValuesEnumToArray(typeof(dirEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tEnumVal tEnum = new tEnumVal();
                // ord takes the member's numeric value as text and Value its name, so a member
                // numbered 2 gives ord "2".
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
        public dirEnum tValue
        {
            get { return (dirEnum)conversionObject.SetStringToEnumObject(Value, typeof(dirEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }
        #endregion
    }
}

/*
 * Models the dirGeneral enumerated attribute over dirGeneralEnum. The selection is kept as the
 * string Value, with unknown as the default, and exposed typed through tValue.
 */
using System;
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class dirGeneral : DADataType
    {
        #region Private Fields
        private ConversionObject conversionObject;
        #endregion

        #region Constructor
        public dirGeneral(tFCEnum fCEnum)
        {
            conversionObject = new ConversionObject();
            // The default is set only while Value is null, so an existing value survives
            // construction.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(dirGeneralEnum.unknown);
            name = "dirGeneral";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            iedType = iedType;
            id = type = "dirGeneralEnum";
            Array arr = conversionObject.GetValuesEnumToArray(typeof(dirGeneralEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tEnumVal tEnum = new tEnumVal();
                // Each EnumVal entry pairs the member's numeric value, as text, with its name, so
                // a member numbered 0 yields ord "0".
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
        public dirGeneralEnum tValue
        {
            // Conversion goes through ConversionObject in both directions, so a Value string
            // naming no dirGeneralEnum member is handled by that class, not here.
            get { return (dirGeneralEnum)conversionObject.SetStringToEnumObject(Value, typeof(dirGeneralEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }
        #endregion
    }
}

/*
 * Models the ctlModel attribute in two shapes, chosen by constructor: a struct form holding a
 * ctlModels child, and an enum form that lists every ctlModelsEnum member in EnumVal. Both keep
 * the chosen mode as the string Value and expose it typed through tValue, with status_only as the
 * starting value.
 */
using System;
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class ctlModel : SDIDADataTypeBDA
    {
        #region Private Fields
        private ctlModels ctlModelsField;
        private ConversionObject conversionObject;
        #endregion

        #region Constructor
        /// <summary>
        /// This is the struct form.
        /// </summary>
        public ctlModel(string iedType, string lnType, tFCEnum fCEnum)
        {
            conversionObject = new ConversionObject();
            // Unlike the enum form, the struct form assigns status_only unconditionally. Its id is
            // lnType plus "ctlModel", for example "LN1ctlModel".
            Value = conversionObject.SetEnumObjectToString(ctlModelsEnum.status_only);
            name = "ctlModel";
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            id = type = lnType + "ctlModel";
            this.iedType = iedType;
            ctlModelsField = new ctlModels();
            ctlModelsField.CheckSelection = true;
        }

        /// <summary>
        /// This is the enum form. It leaves ctlModels null.
        /// </summary>
        public ctlModel(tFCEnum fCEnum)
        {
            conversionObject = new ConversionObject();
            // Here the default is written only when Value is still null. id and type are the fixed
            // "ctlModelsEnum", with no lnType prefix.
            if (Value == null)
                Value = conversionObject.SetEnumObjectToString(ctlModelsEnum.status_only);
            name = "ctlModel";
            bTypeEnum = tBasicTypeEnum.Enum;
            fcEnum = fCEnum;
            id = type = "ctlModelsEnum";
            Array arr = conversionObject.GetValuesEnumToArray(typeof(ctlModelsEnum));
            EnumVal = new tEnumVal[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tEnumVal tEnum = new tEnumVal();
                // Each entry stores the member's numeric value as ord and its name as Value, so a
                // member with value 3 gets ord "3".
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
        public ctlModelsEnum tValue
        {
            // The getter parses the stored string on every call, and the setter writes the
            // converted string back, so Value and tValue stay in step.
            get { return (ctlModelsEnum)conversionObject.SetStringToEnumObject(Value, typeof(ctlModelsEnum)); }
            set { Value = conversionObject.SetEnumObjectToString(value); }
        }

        public ctlModels ctlModels
        {
            get { return this.ctlModelsField; }
            set { this.ctlModelsField = value; }
        }
        #endregion

    }
}

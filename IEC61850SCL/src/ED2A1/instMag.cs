/*
 * Models the instMag struct attribute as an SDIDADataTypeBDA whose single child is an
 * AnalogueValue.
 */
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class instMag : SDIDADataTypeBDA
    {
        #region Private Fields
        private AnalogueValue AnalogueValueField;
        #endregion

        #region Constructor
        public instMag(string iedType, string lnType, tFCEnum fCEnum)
        {
            name = "instMag";
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            // id and type are lnType with "instMag" appended, for example "LN1instMag". The
            // AnalogueValue child is created from this id, so the assignment has to come before
            // it.
            id = type = lnType + "instMag";
            this.iedType = iedType;
            AnalogueValueField = new AnalogueValue(iedType, id);
            AnalogueValueField.CheckSelection = true;
        }
        #endregion

        #region Public Properties
        public AnalogueValue AnalogueValue
        {
            get { return this.AnalogueValueField; }
            set { this.AnalogueValueField = value; }
        }
        #endregion
    }
}

/*
 * Models the magSVC struct attribute as an SDIDADataTypeBDA holding one ScaledValueConfig child,
 * built the same way as angSVC.
 */
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class magSVC : SDIDADataTypeBDA
    {
        #region Private Fields
        private ScaledValueConfig scaledValueConfigField;
        #endregion

        #region Constructor
        public magSVC(string iedType, string lnType, tFCEnum fCEnum)
        {
            name = "magSVC";
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            // id and type are lnType followed by "magSVC", for example "LN1magSVC". The
            // ScaledValueConfig child receives this id, so it must be assigned before the child is
            // created.
            id = type = lnType + "magSVC";
            this.iedType = iedType;
            scaledValueConfigField = new ScaledValueConfig(iedType, id);
            scaledValueConfigField.CheckSelection = true;
        }
        #endregion

        #region Public Properties
        public ScaledValueConfig ScaledValueConfig
        {
            get { return this.scaledValueConfigField; }
            set { this.scaledValueConfigField = value; }
        }
        #endregion
    }
}

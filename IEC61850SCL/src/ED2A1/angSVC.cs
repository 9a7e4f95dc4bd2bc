/*
 * Models the angSVC struct attribute as an SDIDADataTypeBDA holding a single ScaledValueConfig
 * child.
 */
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class angSVC : SDIDADataTypeBDA
    {
        #region Private Fields
        private ScaledValueConfig scaledValueConfigField;
        #endregion

        #region Constructor
        public angSVC(string iedType, string lnType, tFCEnum fCEnum)
        {
            name = "angSVC";
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            // id and type become lnType plus "angSVC", for example "LN1angSVC". That id is handed
            // to the child, so it must be set before the child is built.
            id = type = lnType + "angSVC";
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

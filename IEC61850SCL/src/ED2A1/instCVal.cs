/*
 * Models the instCVal struct attribute as an SDIDADataTypeBDA with one Vector child, set up the
 * same way as cVal.
 */
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class instCVal : SDIDADataTypeBDA
    {
        #region Private Fields
        private Vector VectorField;
        #endregion

        #region Constructor
        public instCVal(string iedType, string lnType, tFCEnum fCEnum)
        {
            name = "instCVal";
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            // id and type become lnType plus "instCVal", for example "LN1instCVal". That id is
            // passed to the Vector child, so it must be set first.
            id = type = lnType + "instCVal";
            this.iedType = iedType;
            VectorField = new Vector(iedType, id);
            VectorField.CheckSelection = true;
        }
        #endregion

        #region Public Properties
        public Vector Vector
        {
            get { return this.VectorField; }
            set { this.VectorField = value; }
        }
        #endregion

    }
}

/*
 * Models the crvPts struct attribute as an SDIDADataTypeBDA holding a single Point child built
 * from its own id.
 */
using System.Windows.Forms;

namespace IEC61850.SCL.ED2A1
{
    public class crvPts : SDIDADataTypeBDA
    {
        #region Private Fields
        private Point PointField;
        #endregion

        #region Constructor
        public crvPts(string iedType, string lnType, tFCEnum fCEnum)
        {
            this.iedType = iedType;
            name = "crvPts";
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            // id and type are lnType followed by "crvPts", for example "LN1crvPts". The Point
            // child below receives that id, so this assignment has to precede it.
            id = type = lnType + "crvPts";
            bTypeEnum = tBasicTypeEnum.Struct;
            PointField = new Point(iedType, id);
            PointField.CheckSelection = true;
        }
        #endregion


        #region Public Properties
        public Point Point
        {
            get { return this.PointField; }
            set { this.PointField = value; }
        }
        #endregion

    }
}

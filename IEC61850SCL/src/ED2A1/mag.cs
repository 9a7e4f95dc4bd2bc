/*
 * Models the mag struct attribute as an SDIDADataTypeBDA holding one AnalogueValue child. Its two
 * constructors differ only in whether a functional constraint is set.
 */
using System.Windows.Forms;
using ALLAVO;

namespace IEC61850.SCL.ED2A1
{
    public class mag : SDIDADataTypeBDA
    {
        #region Private Fields
        private AnalogueValue AnalogueValueField;
        #endregion

        #region Constructor
        public mag(string iedType, string lnType, tFCEnum fCEnum)
        {
            name = "mag";
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            // id and type become lnType plus "mag", for example "LN1mag", and the AnalogueValue
            // child then receives that id.
            id = type = lnType + "mag";
            this.iedType = iedType;
            AnalogueValueField = new AnalogueValue(iedType, id);
            AnalogueValueField.CheckSelection = true;
        }

        /// <summary>
        /// Without a constraint argument, fcEnum stays at the base class default; the child is
        /// built exactly as in the other constructor.
        /// </summary>
        public mag(string iedType, string lnType)
        {
            name = "mag";
            bTypeEnum = tBasicTypeEnum.Struct;
            id = type = lnType + "mag";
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

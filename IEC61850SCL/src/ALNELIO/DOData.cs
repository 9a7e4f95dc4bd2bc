/*
 * Holds a data object's name and type strings alongside public CheckSelection and Visible flags
 * and an untyped types list.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace IEC61850.SCL.ALNELIO
{
    public class DOData : tDOType
    {
        public bool CheckSelection = false;
        public string nameField;
        public string typeField;
        public System.Collections.ArrayList types;
        public bool Visible = true;

        public DOData(string name, string type)
        {
            this.nameField = name;
            this.typeField = type;
        }
        /// <summary>
        /// ReadOnly(true) only makes a property grid show name and type as read-only; code can
        /// still assign them, and the constructor sets them through the public fields.
        /// </summary>
        [ReadOnly(true)]
        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }
        [ReadOnly(true)]
        public string type
        {
            get { return typeField; }
            set { typeField = value; }
        }
    }
}

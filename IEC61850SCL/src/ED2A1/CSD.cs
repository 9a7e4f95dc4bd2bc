/*
 * Models a data object whose cdc is set to "CSD", holding curve points and a point count, plus a
 * description, a Unicode description and a unit for each of the x, y and z axes. All fifteen
 * children are tagged DC except cdcName and dataNs, which use EX. crvPts and the three unit
 * children are built from iedType and id, and the rest from a literal name. Properties are plain
 * get/set hidden from property grids, and nine of them are Required.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ED2A1
{
    public class CSD : DOData
    {
        private VisString255 cdcNameField;
        private crvPts crvPtsField;
        private VisString255 dField;
        private VisString255 dataNsField;
        private Unicode255 dUField;
        private INT16U numPtsField;
        private VisString255 xDField;
        private Unicode255 xDUField;
        private xUnit xUnitField;
        private VisString255 yDField;
        private Unicode255 yDUField;
        private yUnit yUnitField;
        private VisString255 zDField;
        private Unicode255 zDUField;
        private zUnit zUnitField;

        /// <summary>
        /// With name "Crv" and lnType "FPID1", the base receives "Crv" and "FPID1Crv". Every child
        /// is created here, so none starts null.
        /// </summary>
        public CSD(string name, string lnType, string iedType):base(name, lnType + name)
        {
            this.cdc = "CSD";
            // id and iedType are assigned before crvPts and the xUnit, yUnit and zUnit children,
            // which each take both as arguments.
            this.id = this.type;
            this.iedType = iedType;
            this.cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            this.crvPtsField = new crvPts(this.iedType, this.id, tFCEnum.DC);
            this.dField = new VisString255("d", tFCEnum.DC);
            this.dataNsField = new VisString255("dataNs", tFCEnum.EX);
            this.dUField = new Unicode255("dU", tFCEnum.DC);
            // numPts is a separate INT16U child, and nothing here ties its value to the number of
            // entries in crvPts.
            this.numPtsField = new INT16U("numPts", tFCEnum.DC);
            this.xDField = new VisString255("xD", tFCEnum.DC);
            this.xDUField = new Unicode255("xDU", tFCEnum.DC);
            this.xUnitField = new xUnit(this.iedType, this.id, tFCEnum.DC);
            this.yDField = new VisString255("yD", tFCEnum.DC);
            this.yDUField = new Unicode255("yDU", tFCEnum.DC);
            this.yUnitField = new yUnit(this.iedType, this.id, tFCEnum.DC);
            this.zDField = new VisString255("zD", tFCEnum.DC);
            this.zDUField = new Unicode255("zDU", tFCEnum.DC);
            this.zUnitField = new zUnit(this.iedType, this.id, tFCEnum.DC);
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 cdcName
        {
            get
            {
                return this.cdcNameField;
            }
            set
            {
                this.cdcNameField = value;
            }
        }

        /// <summary>
        /// crvPts is Required; a replacement should be built from the same iedType and id so it
        /// stays tied to this object.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public crvPts crvPts
        {
            get
            {
                return this.crvPtsField;
            }
            set
            {
                this.crvPtsField = value;
            }
        }

        /// <summary>
        /// Here d is Required, unlike d in BCR, BSC, BST and CMV, so DataAnnotations validation
        /// flags it when null.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public VisString255 d
        {
            get
            {
                return this.dField;
            }
            set
            {
                this.dField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 dataNs
        {
            get
            {
                return this.dataNsField;
            }
            set
            {
                this.dataNsField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 dU
        {
            get
            {
                return this.dUField;
            }
            set
            {
                this.dUField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public INT16U numPts
        {
            get
            {
                return this.numPtsField;
            }
            set
            {
                this.numPtsField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public VisString255 xD
        {
            get
            {
                return this.xDField;
            }
            set
            {
                this.xDField = value;
            }
        }

        /// <summary>
        /// xDU, yDU and zDU are optional Unicode descriptions; only the VisString255 descriptions
        /// xD, yD and zD are Required.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Unicode255 xDU
        {
            get
            {
                return this.xDUField;
            }
            set
            {
                this.xDUField = value;
            }
        }

        /// <summary>
        /// The property is named xUnits while its field and type are xUnit, so anything that looks
        /// the member up by property name sees xUnits.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public xUnit xUnits
        {
            get
            {
                return this.xUnitField;
            }
            set
            {
                this.xUnitField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public VisString255 yD
        {
            get
            {
                return this.yDField;
            }
            set
            {
                this.yDField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 yDU
        {
            get
            {
                return this.yDUField;
            }
            set
            {
                this.yDUField = value;
            }
        }

        /// <summary>
        /// yUnits follows the same naming as xUnits, wrapping the singular-named yUnitField.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public yUnit yUnits
        {
            get
            {
                return this.yUnitField;
            }
            set
            {
                this.yUnitField = value;
            }
        }

        [Required()]
        [System.ComponentModel.Browsable(false)]
        public VisString255 zD
        {
            get
            {
                return this.zDField;
            }
            set
            {
                this.zDField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 zDU
        {
            get
            {
                return this.zDUField;
            }
            set
            {
                this.zDUField = value;
            }
        }

        /// <summary>
        /// Replacing zUnits stores the object as given; the DC tag and the iedType and id keys come
        /// only from the constructor.
        /// </summary>
        [Required()]
        [System.ComponentModel.Browsable(false)]
        public zUnit zUnits
        {
            get
            {
                return this.zUnitField;
            }
            set
            {
                this.zUnitField = value;
            }
        }
    }

}

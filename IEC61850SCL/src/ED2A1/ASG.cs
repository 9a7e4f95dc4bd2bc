/*
 * Models one ASG data object. The DOData base gets name and lnType + name; the body sets cdc to
 * "ASG", copies type into id and stores iedType, then builds all eleven children. Four text
 * children (cdcName, d, dataNs, dU) are built from name strings. The other seven are built from
 * iedType, the owning id and a tFCEnum value, so id has to be assigned before any of them.
 * Properties are hidden get/set pairs, none marked Required.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
    public class ASG : DOData
    {
        private VisString255 cdcNameField;

        private VisString255 dField;

        private VisString255 dataNsField;

        private Unicode255 dUField;

        private maxVal maxValField;

        private minVal minValField;

        private setMag setMagField;

        private setMag2 setMag2Field;

        private stepSize stepSizeField;

        private sVC sVCField;

        private units unitsField;

        /// <summary>
        /// With lnType "G" and name "Set", the base's second argument is "GSet"; name itself is
        /// passed unchanged as the first.
        /// </summary>
        public ASG(string name, string lnType, string iedType)
            : base(name, lnType + name)
        {
            this.cdc = "ASG";
            // Moving this line below the typed children would hand them id's earlier value instead
            // of the one copied from type.
            this.id = type;
            this.iedType = iedType;
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dField = new VisString255("d", tFCEnum.DC);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            dUField = new Unicode255("dU", tFCEnum.DC);
            // maxVal, minVal, stepSize, sVC and units all use CF; only the two set-magnitude
            // children differ.
            maxValField = new maxVal(iedType, this.id, tFCEnum.CF);
            minValField = new minVal(iedType, this.id, tFCEnum.CF);
            // setMag uses SP and setMag2 uses SG. These are the only two children here whose
            // tFCEnum value is neither CF nor a text child's DC or EX.
            setMagField = new setMag(iedType, this.id, tFCEnum.SP);
            setMag2Field = new setMag2(iedType, this.id, tFCEnum.SG);
            stepSizeField = new stepSize(iedType, this.id, tFCEnum.CF);
            sVCField = new sVC(iedType, this.id, tFCEnum.CF);
            unitsField = new units(iedType, this.id, tFCEnum.CF);
        }

        /// <summary>
        /// Setters assign directly with no checks, so a caller can replace or null any child built
        /// in the constructor.
        /// </summary>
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

        [System.ComponentModel.Browsable(false)]
        public maxVal maxVal
        {
            get
            {
                return this.maxValField;
            }
            set
            {
                this.maxValField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public minVal minVal
        {
            get
            {
                return this.minValField;
            }
            set
            {
                this.minValField = value;
            }
        }

        /// <summary>
        /// setMag and setMag2 are separate fields; replacing one leaves the other as built.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public setMag setMag
        {
            get
            {
                return this.setMagField;
            }
            set
            {
                this.setMagField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public setMag2 setMag2
        {
            get
            {
                return this.setMag2Field;
            }
            set
            {
                this.setMag2Field = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public stepSize stepSize
        {
            get
            {
                return this.stepSizeField;
            }
            set
            {
                this.stepSizeField = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public sVC sVC
        {
            get
            {
                return this.sVCField;
            }
            set
            {
                this.sVCField = value;
            }
        }

        /// <summary>
        /// units is built with iedType and id like the other typed children; this setter does not
        /// pass this object's id to a replacement, which keeps whatever id it was created with.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public units units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }
    }
}

/*
 * Models the WYE common data class as a DOData node that nests six CMV data objects (phsA, phsB,
 * phsC, neut, net and res) alongside an angRef enum, a phsToNeut flag and the usual d, dU, cdcName
 * and dataNs children. The constructor first fixes cdc and id, then builds the CMV children from
 * that id, so the order of those steps matters. None of the properties is marked Required. All are
 * hidden from property grids and simply return or replace the child objects.
 */
using System.Windows.Forms;

namespace IEC61850.SCL.ED2A1
{
    public class WYE : DOData
    {
        #region Private Fields
        private CMV phsAField;
        private CMV phsBField;
        private CMV phsCField;
        private CMV neutField;
        private CMV netField;
        private CMV resField;
        private angRef angRefField;
        private BOOLEAN phsToNeutField;
        private VisString255 dField;
        private Unicode255 dUField;
        private VisString255 cdcNameField;
        private VisString255 dataNsField;
        #endregion

        #region Constructor
        /// <summary>
        /// The base receives lnType joined to name as its second argument, for example "LN1" and
        /// "PhV" give "LN1PhV". id then copies whatever type the base constructor set.
        /// </summary>
        public WYE(string name, string lnType, string iedType) : base(name, lnType + name)
        {
            cdc = "WYE";
            id = type;
            this.iedType = iedType;
            // Each CMV gets this object's id in its lnType slot, so these lines must run after id
            // is assigned. With id "LN1PhV", the phase A child is built from name "phsA" and
            // lnType "LN1PhV". The iedType passed through is the constructor parameter, the same
            // value stored above.
            phsAField = new CMV("phsA", id, iedType);
            phsBField = new CMV("phsB", id, iedType);
            phsCField = new CMV("phsC", id, iedType);
            neutField = new CMV("neut", id, iedType);
            netField = new CMV("net", id, iedType);
            resField = new CMV("res", id, iedType);
            // angRef uses its single constructor with constraint CF, which sets its own name,
            // type, enum list and default value. phsToNeut shares that CF constraint.
            angRefField = new angRef(tFCEnum.CF);
            phsToNeutField = new BOOLEAN("phsToNeut", tFCEnum.CF);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
        }
        #endregion

        #region Public Properties
        [System.ComponentModel.Browsable(false)]
        public angRef angRef
        {
            get { return this.angRefField; }
            set { this.angRefField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 cdcName
        {
            get { return this.cdcNameField; }
            set { this.cdcNameField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 d
        {
            get { return this.dField; }
            set { this.dField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public VisString255 dataNs
        {
            get { return this.dataNsField; }
            set { this.dataNsField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public Unicode255 dU
        {
            get { return this.dUField; }
            set { this.dUField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CMV net
        {
            get { return this.netField; }
            set { this.netField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CMV neut
        {
            get { return this.neutField; }
            set { this.neutField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CMV phsA
        {
            get { return this.phsAField; }
            set { this.phsAField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CMV phsB
        {
            get { return this.phsBField; }
            set { this.phsBField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CMV phsC
        {
            get { return this.phsCField; }
            set { this.phsCField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CMV res
        {
            get { return this.resField; }
            set { this.resField = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public BOOLEAN phsToNeut
        {
            get { return this.phsToNeutField; }
            set { this.phsToNeutField = value; }
        }
        #endregion
    }
}

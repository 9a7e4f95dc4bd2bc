/*
 * Models an ORG data object. Its constructor sets the class code, copies the inherited type into
 * id, records the IED type and builds every attribute from a name and a functional constraint.
 * Four object references plus intAddr and tstEna sit under SP, purpose, d and dU under DC, and
 * cdcName and dataNs under EX. Properties are plain field wrappers hidden from property grids, and
 * only setSrcRef is Required. Property declaration order differs from construction order, which
 * has no effect on behaviour here.
 */
using IEC61850.SCL.Base;
using IEC61850.SCL.BaseData;
using IEC61850.Display;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ALNELIO
{
    // Nazivi vrednosti preuzeti iz IEC61850 standarda
    /// <summary>
    /// Description of ORG.
    /// </summary> 
    public class ORG : DOData
    {
        /// <summary>
        /// lnType and name are concatenated with no separator for the base, e.g. "LLN0" and "InRef"
        /// give "LLN0InRef".
        /// </summary>
        public ORG(string name, string lnType, string iedType) : base(name, (lnType + name))
        {
            cdc = "ORG";
            // Must follow the base call because it reads the inherited type.
            id = type;
            this.iedType = iedType;

            // setSrcRef, setTstRef, setSrcCB and setTstCB are all ObjReference under SP; only the
            // first is Required on its property.
            setSrcRefField = new ObjReference("setSrcRef", tFCEnum.SP);
            setTstRefField = new ObjReference("setTstRef", tFCEnum.SP);
            setSrcCBField = new ObjReference("setSrcCB", tFCEnum.SP);
            setTstCBField = new ObjReference("setTstCB", tFCEnum.SP);
            // intAddr and tstEna are SP; purpose uses the DC constraint even though it sits among
            // the SP attributes.
            intAddrField = new VisString255("intAddr", tFCEnum.SP);
            tstEnaField = new BOOLEAN("tstEna", tFCEnum.SP);
            purposeField = new VisString255("purpose", tFCEnum.DC);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
        }

        private ObjReference setSrcRefField;
        /// <summary>
        /// Required only matters where DataAnnotations validation runs; the setter itself accepts
        /// null.
        /// </summary>
        [Required]
        [Browsable(false)]
        public ObjReference setSrcRef
        {
            get { return setSrcRefField; }
            set { setSrcRefField = value; }
        }

        private ObjReference setTstRefField;
        [Browsable(false)]
        public ObjReference setTstRef
        {
            get { return setTstRefField; }
            set { setTstRefField = value; }
        }

        private ObjReference setSrcCBField;
        [Browsable(false)]
        public ObjReference setSrcCB
        {
            get { return setSrcCBField; }
            set { setSrcCBField = value; }
        }

        private ObjReference setTstCBField;
        [Browsable(false)]
        public ObjReference setTstCB
        {
            get { return setTstCBField; }
            set { setTstCBField = value; }
        }

        /// <summary>
        /// The setters store any value, including null, without validation.
        /// </summary>
        private VisString255 cdcNameField;
        [Browsable(false)]
        public VisString255 cdcName
        {
            get { return cdcNameField; }
            set { cdcNameField = value; }
        }

        private VisString255 dField;
        [Browsable(false)]
        public VisString255 d
        {
            get { return dField; }
            set { dField = value; }
        }

        private VisString255 dataNsField;
        [Browsable(false)]
        public VisString255 dataNs
        {
            get { return dataNsField; }
            set { dataNsField = value; }
        }

        private Unicode255 dUField;

        [Browsable(false)]
        public Unicode255 dU
        {
            get { return dUField; }
            set { dUField = value; }
        }

        private VisString255 intAddrField;
        [Browsable(false)]
        public VisString255 intAddr
        {
            get { return intAddrField; }
            set { intAddrField = value; }
        }

        private BOOLEAN tstEnaField;
        [Browsable(false)]
        public BOOLEAN tstEna
        {
            get { return tstEnaField; }
            set { tstEnaField = value; }
        }

        private VisString255 purposeField;
        [Browsable(false)]
        public VisString255 purpose
        {
            get { return purposeField; }
            set { purposeField = value; }
        }
    }
}

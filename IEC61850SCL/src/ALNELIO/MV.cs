/*
 * Models an MV data object whose attributes span the MX, SV, BL, CF, DC and EX constraints. Simple
 * attributes are built from a literal name and a constraint. The composite ones (instMag, mag,
 * range, subVal, units, sVC, rangeC) are built from the IED type, this object's id and a
 * constraint, so they depend on id being set first. subVal is additionally linked to an
 * AnalogueValue created for it. Properties only wrap their fields and are all hidden from property
 * grids, and just mag, q and t are Required.
 */
using IEC61850.SCL.Base;
using IEC61850.SCL.BaseData;
using IEC61850.SCL.EDSubstation;
using IEC61850.SCL.EDDataTypeTemplate;
using IEC61850.Display;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IEC61850.SCL.ALNELIO
{
    // Nazivi vrednosti preuzeti iz IEC61850 standarda
    /// <summary>
    /// Description of MV.
    /// </summary> 
    public class MV : DOData
    {
        /// <summary>
        /// lnType and name are concatenated for the base with no separator, e.g. "MMXU" plus "TotW"
        /// gives "MMXUTotW".
        /// </summary>
        public MV(string name, string lnType, string iedType) : base(name, (lnType + name))
        {
            cdc = "MV";
            // id must be assigned here, before the composite attributes below, because each of
            // them receives id as an argument. Moving this line later would hand them whatever id
            // held before.
            id = type;
            this.iedType = iedType;

            // Composite attributes get no literal name; they receive iedType and id in its place,
            // unlike q or t, which are named directly.
            instMagField = new instMag(iedType, id, tFCEnum.MX);            
            magField = new mag(iedType, id, tFCEnum.MX);            
            rangeField = new range(iedType, id, tFCEnum.MX);            
            qField = new Quality("q", tFCEnum.MX);
            tField = new Timestamp("t", tFCEnum.MX);            
            subEnaField = new BOOLEAN("subEna", tFCEnum.SV);            
            subValField = new subVal(iedType, id, tFCEnum.SV);
            // The AnalogueValue is built from subValField.id, so subValField must already exist.
            // It is then attached to subVal through SetLinkSDIDADataTypeBDA and is not kept in any
            // field of this class.
            AnalogueValue a = new AnalogueValue(iedType, subValField.id);
            subValField.SetLinkSDIDADataTypeBDA(a);
            subQField = new Quality("subQ", tFCEnum.SV);            
            subIDField = new VisString64("subID", tFCEnum.SV);            
            // blkEna is the only attribute placed under BL.
            blkEnaField = new BOOLEAN("blkEna", tFCEnum.BL);           
            unitsField = new units(iedType, id, tFCEnum.CF);            
            // db and zeroDb are INT32U while dbRef and zeroDbRef are FLOAT32, so each deadband
            // pair mixes an unsigned integer with a float.
            dbField = new INT32U("db", tFCEnum.CF);            
            zeroDbField = new INT32U("zeroDb", tFCEnum.CF);           
            dbRefField = new FLOAT32("dbRef", tFCEnum.CF);
            zeroDbRefField = new FLOAT32("zeroDbRef", tFCEnum.CF);            
            sVCField = new sVC(iedType, id, tFCEnum.CF);           
            rangeCField = new rangeC(iedType, id, tFCEnum.CF);
            // smpRate here is INT32U under CF, whereas MTS and NTS declare smpRate as INT16U under
            // SR.
            smpRateField = new INT32U("smpRate", tFCEnum.CF);
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
        }

        private instMag instMagField;
        [Browsable(false)]
        public instMag instMag
        {
            get { return instMagField; }
            set { instMagField = value; }
        }

        /// <summary>
        /// mag is Required while instMag and range, built the same way, are not.
        /// </summary>
        private mag magField;
        [Required]
        [Browsable(false)]
        public mag mag
        {
            get { return magField; }
            set { magField = value; }
        }

        private range rangeField;
        [Browsable(false)]
        public range range
        {
            get { return rangeField; }
            set { rangeField = value; }
        }

        private Quality qField;
        [Required]
        [Browsable(false)]
        public Quality q
        {
            get { return qField; }
            set { qField = value; }
        }

        private Timestamp tField;
        [Required]
        [Browsable(false)]
        public Timestamp t
        {
            get { return tField; }
            set { tField = value; }
        }

        private BOOLEAN subEnaField;
        [Browsable(false)]
        public BOOLEAN subEna
        {
            get { return subEnaField; }
            set { subEnaField = value; }
        }

        /// <summary>
        /// Replacing subVal through this setter leaves the constructor's AnalogueValue link on the
        /// old object, unless the new value has been linked the same way.
        /// </summary>
        private subVal subValField;
        [Browsable(false)]
        public subVal subVal
        {
            get { return subValField; }
            set { subValField = value; }
        }

        private Quality subQField;
        [Browsable(false)]
        public Quality subQ
        {
            get { return subQField; }
            set { subQField = value; }
        }

        private VisString64 subIDField;
        [Browsable(false)]
        public VisString64 subID
        {
            get { return subIDField; }
            set { subIDField = value; }
        }

        private BOOLEAN blkEnaField;
        [Browsable(false)]
        public BOOLEAN blkEna
        {
            get { return blkEnaField; }
            set { blkEnaField = value; }
        }

        private units unitsField;
        [Browsable(false)]
        public units units
        {
            get { return unitsField; }
            set { unitsField = value; }
        }

        /// <summary>
        /// Setters take any value, including null, with no range or type checks beyond the declared
        /// class.
        /// </summary>
        private INT32U dbField;
        [Browsable(false)]
        public INT32U db
        {
            get { return dbField; }
            set { dbField = value; }
        }

        private INT32U zeroDbField;
        [Browsable(false)]
        public INT32U zeroDb
        {
            get { return zeroDbField; }
            set { zeroDbField = value; }
        }

        private FLOAT32 dbRefField;
        [Browsable(false)]
        public FLOAT32 dbRef
        {
            get { return dbRefField; }
            set { dbRefField = value; }
        }

        private FLOAT32 zeroDbRefField;
        [Browsable(false)]
        public FLOAT32 zeroDbRef
        {
            get { return zeroDbRefField; }
            set { zeroDbRefField = value; }
        }

        private sVC sVCField;
        [Browsable(false)]
        public sVC sVC
        {
            get { return sVCField; }
            set { sVCField = value; }
        }

        private rangeC rangeCField;
        [Browsable(false)]
        public rangeC rangeC
        {
            get { return rangeCField; }
            set { rangeCField = value; }
        }

        private INT32U smpRateField;
        [Browsable(false)]
        public INT32U smpRate
        {
            get { return smpRateField; }
            set { smpRateField = value; }
        }

        private VisString255 dField;
        [Browsable(false)]
        public VisString255 d
        {
            get { return dField; }
            set { dField = value; }
        }

        private Unicode255 dUField;
        [Browsable(false)]
        public Unicode255 dU
        {
            get { return dUField; }
            set { dUField = value; }
        }

        private VisString255 cdcNameField;
        [Browsable(false)]
        public VisString255 cdcName
        {
            get { return cdcNameField; }
            set { cdcNameField = value; }
        }

        /// <summary>
        /// dataNs is the last of the four descriptive DC/EX attributes, none of which is Required.
        /// </summary>
        private VisString255 dataNsField;
        [Browsable(false)]
        public VisString255 dataNs
        {
            get { return dataNsField; }
            set { dataNsField = value; }
        }
    }
}

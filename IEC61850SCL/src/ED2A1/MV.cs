/*
 * Models the MV data object class as a DOData subclass. The constructor sets the class code,
 * copies the inherited type into id and stores the IED type, then builds each attribute. Plain
 * attributes get a literal name, while the structured ones (instMag, mag, range, subVal, units,
 * sVC and rangeC) receive iedType and id instead. subVal additionally gets an AnalogueValue, built
 * from its own id and attached through SetLinkSDIDADataTypeBDA. Constraints fall into groups: MX
 * for measured values, SV for substitution, BL for blocking, CF for configuration, DC for
 * descriptions and EX for naming. Properties return or replace these objects without checks.
 */
namespace IEC61850.SCL.ED2A1
{
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

/// <summary>Measurand</summary>
public class MV : DOData
    {
        #region MV - private fields

        //Data Object Class
        private instMag           instMagField;
        /// <summary>
        /// mag and instMag are structured attribute types, constructed from iedType and id rather
        /// than from a literal name.
        /// </summary>
        private mag               magField;
        private range             rangeField;
        private Quality           qField;
        private Timestamp         tField;
        private BOOLEAN           subEnaField;
        /// <summary>
        /// subVal is the only attribute that the constructor links to a further data object after
        /// creating it.
        /// </summary>
        private subVal            subValField;
        private Quality           subQField;
        private VisString64       subIDField;
        private BOOLEAN           blkEnaField;
        private units             unitsField;
        /// <summary>
        /// db and zeroDb are INT32U attributes, while their references dbRef and zeroDbRef are
        /// FLOAT32.
        /// </summary>
        private INT32U            dbField;
        private INT32U            zeroDbField;
        private FLOAT32           dbRefField;
        private FLOAT32           zeroDbRefField;
        /// <summary>
        /// sVC and rangeC are structured configuration attributes, built the same way as mag.
        /// </summary>
        private sVC               sVCField;
        private rangeC            rangeCField;
        private INT32U            smpRateField;
        private VisString255      dField;
        private Unicode255        dUField;
        private VisString255      cdcNameField;
        private VisString255      dataNsField;
        #endregion

        #region MV class constructors

        /// <summary>
        /// The base receives lnType + name, so name "TotW" on lnType "MMXU" becomes "MMXUTotW".
        /// Here iedType is actually passed on to the structured attributes below.
        /// </summary>
        public MV (string name, string lnType, string iedType)
            : base (name, lnType + name)
        {
            cdc = "MV";
            // id must be assigned before the structured attributes, because instMag, mag, range,
            // subVal, units, sVC and rangeC are all constructed with it. Moving this line later
            // would pass whatever id held before.
            id = type;
            this.iedType = iedType;

            //Data Object Class
            instMagField = new instMag(iedType, id, tFCEnum.MX);
            magField = new mag(iedType, id, tFCEnum.MX);
            rangeField = new range(iedType, id, tFCEnum.MX);
            qField = new Quality("q", tFCEnum.MX);
            tField = new Timestamp("t", tFCEnum.MX);
            // The substitution group starts here: subEna, subVal, subQ and subID all use SV.
            subEnaField = new BOOLEAN("subEna", tFCEnum.SV);
            subValField = new subVal(iedType, id, tFCEnum.SV);
                // The AnalogueValue is built from subValField.id, so it has to follow subVal's
                // construction. It is then passed to subValField.SetLinkSDIDADataTypeBDA, the only
                // linking call in this constructor.
                AnalogueValue subValData = new AnalogueValue(iedType, subValField.id);
                subValField.SetLinkSDIDADataTypeBDA(subValData);
            subQField = new Quality("subQ", tFCEnum.SV);
            subIDField = new VisString64("subID", tFCEnum.SV);
            // blkEna is the only attribute placed under BL.
            blkEnaField = new BOOLEAN("blkEna", tFCEnum.BL);
            // From units through smpRate, every attribute is configuration under CF.
            unitsField = new units(iedType, id, tFCEnum.CF);
            dbField = new INT32U("db", tFCEnum.CF);
            zeroDbField = new INT32U("zeroDb", tFCEnum.CF);
            dbRefField = new FLOAT32("dbRef", tFCEnum.CF);
            zeroDbRefField = new FLOAT32("zeroDbRef", tFCEnum.CF);
            sVCField = new sVC(iedType, id, tFCEnum.CF);
            rangeCField = new rangeC(iedType, id, tFCEnum.CF);
            // smpRate is an INT32U attribute under CF in this class.
            smpRateField = new INT32U("smpRate", tFCEnum.CF);
            // The free-text descriptions use DC, and the final two naming strings use EX.
            dField = new VisString255("d", tFCEnum.DC);
            dUField = new Unicode255("dU", tFCEnum.DC);
            cdcNameField = new VisString255("cdcName", tFCEnum.EX);
            dataNsField = new VisString255("dataNs", tFCEnum.EX);
            
        }
        #endregion

        #region MV - public properties
        //Data Object Class

		///<summary>Name of classification other than name defined in IEC 61850-7-4_Ed2</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 cdcName
        {
            get
            {
                return cdcNameField;
            }
            set
            {
                cdcNameField = value;
            }
        }   

        ///<summary>User specific description</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 d
        {
            get
            {
                return dField;
            }
            set
            {
                dField = value;
            }
        }     
        
		///<summary>Name space of the CDC</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString255 dataNs
        {
            get
            {
                return dataNsField;
            }
            set
            {
                dataNsField = value;
            }
        }

		///<summary>DeadBand for monitoring the change of magnitude in %</summary>
		[System.ComponentModel.Browsable(false)]
		public INT32U db
        {
            get
            {
                // db is stored independently of dbRef; nothing here keeps the two consistent.
                return dbField;
            }
            set
            {
                dbField = value;
            }
        }

		///<summary>Reference value for calculating db for monitoring the change of magnitude in +/-%</summary>
		[System.ComponentModel.Browsable(false)]
		public FLOAT32 dbRef
        {
            get
            {
                return dbRefField;
            }
            set
            {
                dbRefField = value;
            }
        }

        ///<summary>Unicode description string</summary>
		[System.ComponentModel.Browsable(false)]
		public Unicode255 dU
        {
            get
            {
                return dUField;
            }
            set
            {
                dUField = value;
            }
        }

		///<summary>Remains as instantaneous value with full time stamp resolution</summary>
		[System.ComponentModel.Browsable(false)]
		public instMag instMag
        {
            get
            {
                return instMagField;
            }
            set
            {
                instMagField = value;
            }
        }

		///<summary>Magnitude</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public mag mag
        {
            get
            {
                // mag, q and t are the only properties of MV marked Required, and their setters
                // still accept null.
                return magField;
            }
            set
            {
                magField = value;
            }
        }

		///<summary>Quality</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public Quality q
        {
            get
            {
                // q and subQ are separate Quality objects, created under MX and SV respectively.
                return qField;
            }
            set
            {
                qField = value;
            }
        }

		///<summary>Range gives overload information for Mag based on operation range and threshold values defined with rangeC</summary>
		[System.ComponentModel.Browsable(false)]
		public range range
        {
            get
            {
                // range and rangeC are independent objects; setting one does not update the other.
                return rangeField;
            }
            set
            {
                rangeField = value;
            }
        }

		///<summary>Ranges and limit values used to calculate the range attribute</summary>
		[System.ComponentModel.Browsable(false)]
		public rangeC rangeC
        {
            get
            {
                return rangeCField;
            }
            set
            {
                rangeCField = value;
            }
        }

		///<summary>Sample rate in samples per nominal period</summary>
		[System.ComponentModel.Browsable(false)]
		public INT32U smpRate
        {
            get
            {
                return smpRateField;
            }
            set
            {
                smpRateField = value;
            }
        }

		///<summary>Substitution is enabled</summary>
		[System.ComponentModel.Browsable(false)]
		public BOOLEAN subEna
        {
            get
            {
                return subEnaField;
            }
            set
            {
                subEnaField = value;
            }
        }

		///<summary>ID of the function or the equipment that isresponsible for substituting</summary>
		[System.ComponentModel.Browsable(false)]
		public VisString64 subID
        {
            get
            {
                return subIDField;
            }
            set
            {
                subIDField = value;
            }
        }

		///<summary>Quality when substitution was set</summary>
		[System.ComponentModel.Browsable(false)]
		public Quality subQ
        {
            get
            {
                return subQField;
            }
            set
            {
                subQField = value;
            }
        }

		///<summary>value used for substitution</summary>
		[System.ComponentModel.Browsable(false)]
		public subVal subVal
        {
            get
            {
                // Assigning a new subVal replaces the object that the constructor linked to an
                // AnalogueValue. The replacement carries only whatever links its creator set up.
                return subValField;
            }
            set
            {
                subValField = value;
            }
        }

		///<summary>blocked</summary>
		[System.ComponentModel.Browsable(false)]
		public BOOLEAN blkEna
        {
            get
            {
                return blkEnaField;
            }
            set
            {
                blkEnaField = value;
            }
        }

		///<summary>Scaling for the value</summary>
		[System.ComponentModel.Browsable(false)]
		public sVC sVC
        {
            get
            {
                return sVCField;
            }
            set
            {
                sVCField = value;
            }
        }

		///<summary>Time</summary>
		[Required]
		[System.ComponentModel.Browsable(false)]
		public Timestamp t
        {
            get
            {
                // Returns the MX Timestamp, which is distinct from any timestamp inside other
                // attributes of this class.
                return tField;
            }
            set
            {
                tField = value;
            }
        }

		///<summary>Units</summary>
		[System.ComponentModel.Browsable(false)]
		public units units
        {
            get
            {
                return unitsField;
            }
            set
            {
                unitsField = value;
            }
        }

		///<summary>DeadBand for monitoring the zero crossing of magnitude n %</summary>
		[System.ComponentModel.Browsable(false)]
		public INT32U zeroDb
        {
            get
            {
                // zeroDb and zeroDbRef are separate attributes; no code here derives one from the
                // other.
                return zeroDbField;
            }
            set
            {
                zeroDbField = value;
            }
        }

		///<summary>Reference value for calculating zeroDb for monitoring the zero crossing of magnitude</summary>
		[System.ComponentModel.Browsable(false)]
		public FLOAT32 zeroDbRef
        {
            get
            {
                return zeroDbRefField;
            }
            set
            {
                zeroDbRefField = value;
            }
        }
        #endregion
    }
}

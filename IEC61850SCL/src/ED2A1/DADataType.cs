using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
    /// <summary>
    /// Base of every data attribute: name and type as in an SCL DA/BDA, the basic type, the
    /// functional constraint, and for enumerations the EnumVal list of an SCL EnumType.
    /// </summary>
    public class DADataType
    {
        public string id;
        public string iedType;
        public tBasicTypeEnum bTypeEnum;
        public tFCEnum fcEnum;
        public tEnumVal[] EnumVal;
        public bool CheckSelection = false;
        public bool Visible = true;

        [ReadOnly(true)]
        public string name { get; set; }

        [ReadOnly(true)]
        public string type { get; set; }

        [Category("DA")]
        [Description("Value of attribute.")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Structured data attribute (bType Struct). Its members are the subclass properties, or the
    /// structure linked in afterwards, as subVal is linked to its value type.
    /// </summary>
    public class SDIDADataTypeBDA : DADataType
    {
        public SDIDADataTypeBDA()
        {
        }

        /// <summary>
        /// Struct header shared by the wrapper attributes: id and type are lnType followed by name.
        /// </summary>
        protected SDIDADataTypeBDA(string name, string iedType, string lnType, tFCEnum fCEnum)
        {
            this.name = name;
            bTypeEnum = tBasicTypeEnum.Struct;
            fcEnum = fCEnum;
            id = type = lnType + name;
            this.iedType = iedType;
        }

        [Browsable(false)]
        public SDIDADataTypeBDA LinkSDIDADataTypeBDA { get; private set; }

        public void SetLinkSDIDADataTypeBDA(SDIDADataTypeBDA link)
        {
            LinkSDIDADataTypeBDA = link;
        }
    }

    /// <summary>
    /// Logical node type (an SCL LNodeType): the id, LN class and IED type; its data objects are
    /// the subclass properties.
    /// </summary>
    public class CommonLogicalNode
    {
        public CommonLogicalNode(string lnType, string iedType)
        {
            id = lnType;
            this.iedType = iedType;
        }

        [ReadOnly(true)]
        public string id { get; set; }

        [ReadOnly(true)]
        public string lnClass { get; set; }

        [ReadOnly(true)]
        public string iedType { get; set; }
    }

    /// <summary>One entry of an enumeration: its ordinal and its text.</summary>
    public partial class tEnumVal
    {
        public string ord { get; set; }
        public string Value { get; set; }
    }

    public enum tFCEnum { ST, MX, CO, SP, SG, SE, SV, CF, DC, EX, SR, BL, OR }

    public enum tBasicTypeEnum
    {
        BOOLEAN, INT8, INT16, INT24, INT32, INT64, INT128, INT8U, INT16U, INT24U, INT32U, FLOAT32,
        FLOAT64, Enum, Dbpos, Tcmd, Quality, Timestamp, VisString32, VisString64, VisString65,
        VisString129, VisString255, Octet64, Unicode255, Struct, EntryTime, ObjRef, Currency,
        PhyComAddr, TrgOps, OptFlds, SvOptFlds, EntryID
    }

    public enum tLNClassEnum
    {
        ANCR, ARCO, ATCC, AVCO, CALH, CCGR, CILO, CPOW, CSWI, GAPC, GGIO, GSAL, IARC, IHMI, ITCI,
        ITMI, LCCH, LGOS, LLN0, LPHD, LSVS, LTIM, LTMS, MDIF
    }

    /// <summary>
    /// SI units with their IEC 61850-7-3 codes. Names that are no C# identifier are spelt with _
    /// for "/", a digit for a power and a "deg" prefix for "°".
    /// </summary>
    public enum tSIUnitEnum
    {
        none = 1, m = 2, kg = 3, s = 4, A = 5, K = 6, mol = 7, cd = 8, deg = 9, rad = 10, sr = 11,
        Gy = 21, Bq = 22, degC = 23, Sv = 24, F = 25, C = 26, S = 27, H = 28, V = 29, ohm = 30,
        J = 31, N = 32, Hz = 33, lx = 34, Lm = 35, Wb = 36, T = 37, W = 38, Pa = 39,
        m2 = 41, m3 = 42, m_s = 43, m_s2 = 44, m3_s = 45, m_m3 = 46, M = 47, kg_m3 = 48, m2_s = 49,
        W_mK = 50, J_K = 51, ppm = 52, _1_s = 53, rad_s = 54, W_m2 = 55, J_m2 = 56, S_m = 57,
        K_s = 58, Pa_s = 59, J_kgK = 60, VA = 61, Watts = 62, VAr = 63, phi = 64, cos_phi = 65,
        Vs = 66, V2 = 67, As = 68, A2 = 69, A2t = 70, VAh = 71, Wh = 72, VArh = 73, V_Hz = 74,
        Hz_s = 75, @char = 76, char_s = 77, kgm2 = 78, dB = 79, J_Wh = 80, W_s = 81, l_s = 82,
        dBm = 83, h = 84, min = 85, Ohm_m = 86, percent_s = 87
    }

    /// <summary>Unit multipliers; each value is the power of ten (IEC 61850-7-3).</summary>
    public enum tUnitMultiplierEnum
    {
        y = -24, z = -21, a = -18, f = -15, p = -12, n = -9, µ = -6, m = -3, c = -2, d = -1,
        none = 0, da = 1, h = 2, k = 3, M = 6, G = 9, T = 12, P = 15, E = 18, Z = 21, Y = 24
    }

    public enum angRefEnum { Va, Vb, Vc, Aa, Ab, Ac, Vab, Vbc, Vca, Vother, Aother, Synchrophasor }

    public enum ctlModelsEnum
    {
        status_only, direct_with_normal_security, sbo_with_normal_security,
        direct_with_enhanced_security, sbo_with_enhanced_security
    }

    public enum dirEnum { unknown, forward, backward }

    public enum dirGeneralEnum { unknown, forward, backward, both }

    public enum hvRefEnum { fundamental, rms, absolute }

    public enum tmonthEnum
    {
        reserved, January, February, March, April, May, June, July, August, September, October,
        November, December
    }

    public enum toccTypeEnum { Time, WeekDay, WeekOfYear, DayOfMonth, DayOfYear }
}

// Named by using lines of the ALNELIO files; nothing is resolved through them.
namespace IEC61850.SCL.Base { }
namespace IEC61850.SCL.BaseData { }
namespace IEC61850.SCL.EDPhysicalDevice { }
namespace IEC61850.SCL.EDSubstation { }
namespace IEC61850.SCL.EDDataTypeTemplate { }
namespace IEC61850.SCL.Substation { }
namespace IEC61850.Display { }

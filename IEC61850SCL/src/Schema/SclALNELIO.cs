/*
 * Models the parts of an SCL document the editor reads as a class tree. SCL holds Header,
 * Substation, Communication, IED and DataTypeTemplates. Communication leads to SubNetwork, then
 * ConnectedAP with its Address, GSE and SMV. IED leads to AccessPoint, Server, LDevice, and the
 * LN0 and LN nodes with their DataSet and Inputs. Every property goes through parameterless Get()
 * and Set(value) calls instead of a field of its own, so the Add helpers build a new array and
 * assign it back rather than changing one in place. Names come from tUnNaming (desc), then tNaming
 * (name) or tIDNaming (id), and DataTypeTemplates also keeps an id lookup of LNodeType.
 */
using System.Collections;
using System.Xml.Serialization;

// The SCL schema classes the editor reaches (written by hand; only the members its nodes read),
// read with XmlSerializer from SCL XML. Unknown elements and attributes are skipped on reading.
namespace IEC61850.SCL.ALNELIO
{
    /// <summary>
    /// XmlRoot makes SCL the document element. Substation and IED use XmlElement, so each is read
    /// from repeated child elements with no wrapper, while Header, Communication and
    /// DataTypeTemplates map to single child elements named after the properties.
    /// </summary>
    [XmlRoot("SCL")]
    public class SCL : tBaseElement
    {
        public tHeader Header { get => (tHeader)Get(); set => Set(value); }
        [XmlElement("Substation")] public tSubstation[] Substation { get => (tSubstation[])Get(); set => Set(value); }
        public tCommunication Communication { get => (tCommunication)Get(); set => Set(value); }
        [XmlElement("IED")] public tIED[] IED { get => (tIED[])Get(); set => Set(value); }
        public tDataTypeTemplates DataTypeTemplates { get => (tDataTypeTemplates)Get(); set => Set(value); }
        [XmlAttribute] public string version { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string revision { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string release { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// tText reads the element's text content through XmlText and source as an attribute.
    /// </summary>
    public class tText : SclElement
    {
        [XmlAttribute] public string source { get => (string)Get(); set => Set(value); }
        [XmlText] public string Value { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// Root of the naming chain: every element built on it can carry one Text child.
    /// </summary>
    public class tBaseElement : SclElement
    {
        public tText Text { get => (tText)Get(); set => Set(value); }
    }

    public class tUnNaming : tBaseElement
    {
        [XmlAttribute] public string desc { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// name and id come from sibling classes, so an element on this chain gets one or the other.
    /// </summary>
    public class tNaming : tUnNaming
    {
        [XmlAttribute] public string name { get => (string)Get(); set => Set(value); }
    }

    public class tIDNaming : tUnNaming
    {
        [XmlAttribute] public string id { get => (string)Get(); set => Set(value); }
    }

    public class tHeader : tBaseElement
    {
        /// <summary>
        /// Unlike the XmlElement arrays elsewhere, XmlArrayItem reads a History wrapper element
        /// whose Hitem children fill the array.
        /// </summary>
        [XmlArrayItem("Hitem")] public tHitem[] History { get => (tHitem[])Get(); set => Set(value); }
        [XmlAttribute] public string id { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string version { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string revision { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string toolID { get => (string)Get(); set => Set(value); }
    }

    public class tHitem : SclElement
    {
        [XmlAttribute] public string version { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string revision { get => (string)Get(); set => Set(value); }
        /// <summary>
        /// when and who, like every attribute in this tree, stay raw strings; no date or number is
        /// parsed.
        /// </summary>
        [XmlAttribute] public string when { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string who { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string what { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string why { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// Keeps only name, desc and Text; nothing else inside a Substation element is mapped.
    /// </summary>
    public class tSubstation : tNaming
    {
    }

    public class tCommunication : tUnNaming
    {
        [XmlElement("SubNetwork")] public tSubNetwork[] SubNetwork { get => (tSubNetwork[])Get(); set => Set(value); }

        /// <summary>Appends the subnetwork and returns its index.</summary>
        public int AddSubNetwork(tSubNetwork sn)
        {
            // A null array counts as empty, so the first call on a fresh tCommunication returns 0.
            ArrayList list = new ArrayList(SubNetwork ?? new tSubNetwork[0]);
            // ArrayList.Add returns the new index, which equals the old length: with two
            // subnetworks present, it returns 2.
            int index = list.Add(sn);
            // The grown array replaces the old one through the setter. Names are not compared, so
            // an entry with a duplicate name is appended as well.
            SubNetwork = (tSubNetwork[])list.ToArray(typeof(tSubNetwork));
            return index;
        }

        /// <summary>Index of the subnetwork with this name, or -1.</summary>
        public int GetSubNetwork(string name)
        {
            // The null check sits in the loop condition, so a missing array gives -1. Names
            // compare with ==, which is ordinal and case-sensitive, and the first match wins, so a
            // later entry with the same name is never returned.
            for (int i = 0; SubNetwork != null && i < SubNetwork.Length; i++)
                if (SubNetwork[i].name == name)
                    return i;
            return -1;
        }
    }

    public class tSubNetwork : tNaming
    {
        [XmlElement("ConnectedAP")] public tConnectedAP[] ConnectedAP { get => (tConnectedAP[])Get(); set => Set(value); }
        [XmlAttribute] public string type { get => (string)Get(); set => Set(value); }
    }

    public class tConnectedAP : tUnNaming
    {
        /// <summary>
        /// iedName and apName are plain strings; nothing here links them to tIED or tAccessPoint
        /// objects.
        /// </summary>
        public tAddress Address { get => (tAddress)Get(); set => Set(value); }
        [XmlElement("GSE")] public tGSE[] GSE { get => (tGSE[])Get(); set => Set(value); }
        [XmlElement("SMV")] public tSMV[] SMV { get => (tSMV[])Get(); set => Set(value); }
        [XmlAttribute] public string iedName { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string apName { get => (string)Get(); set => Set(value); }
    }

    public class tAddress : SclElement
    {
        /// <summary>
        /// Each P child becomes one tP holding its type attribute and its text value.
        /// </summary>
        [XmlElement("P")] public tP[] P { get => (tP[])Get(); set => Set(value); }
    }

    public class tP : SclElement
    {
        [XmlAttribute] public string type { get => (string)Get(); set => Set(value); }
        [XmlText] public string Value { get => (string)Get(); set => Set(value); }
    }

    public class tControlBlock : tUnNaming
    {
        /// <summary>
        /// Shared by GSE and SMV: ldInst and cbName name the control block, and Address holds its P
        /// entries.
        /// </summary>
        public tAddress Address { get => (tAddress)Get(); set => Set(value); }
        [XmlAttribute] public string ldInst { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string cbName { get => (string)Get(); set => Set(value); }
    }

    public class tGSE : tControlBlock
    {
        /// <summary>
        /// MinTime and MaxTime keep unit, multiplier and number as text in tDurationInMilliSec.
        /// </summary>
        public tDurationInMilliSec MinTime { get => (tDurationInMilliSec)Get(); set => Set(value); }
        public tDurationInMilliSec MaxTime { get => (tDurationInMilliSec)Get(); set => Set(value); }
    }

    public class tSMV : tControlBlock
    {
    }

    public class tDurationInMilliSec : SclElement
    {
        /// <summary>
        /// Nothing converts Value by unit or multiplier: a MinTime with text "4" stays the string
        /// "4".
        /// </summary>
        [XmlAttribute] public string unit { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string multiplier { get => (string)Get(); set => Set(value); }
        [XmlText] public string Value { get => (string)Get(); set => Set(value); }
    }

    public class tIED : tNaming
    {
        public tServices Services { get => (tServices)Get(); set => Set(value); }
        [XmlElement("AccessPoint")] public tAccessPoint[] AccessPoint { get => (tAccessPoint[])Get(); set => Set(value); }
        [XmlAttribute] public string type { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string manufacturer { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string configVersion { get => (string)Get(); set => Set(value); }

        /// <summary>Appends the access point (a new one when ap is null) and returns its index.</summary>
        public int AddAP(object ap)
        {
            // A null array counts as empty, and a null ap is replaced by a new tAccessPoint.
            // Calling with null on an IED that has no access points therefore returns 0 and leaves
            // one empty entry.
            ArrayList list = new ArrayList(AccessPoint ?? new tAccessPoint[0]);
            int index = list.Add(ap ?? new tAccessPoint());
            // ToArray(typeof(tAccessPoint)) needs every entry to be a tAccessPoint, so ap must be
            // one or null. Anything else throws InvalidCastException at this point, after the list
            // was built but before AccessPoint changes.
            AccessPoint = (tAccessPoint[])list.ToArray(typeof(tAccessPoint));
            return index;
        }
    }

    public class tAccessPoint : tNaming
    {
        public tServer Server { get => (tServer)Get(); set => Set(value); }
    }

    public class tServer : tUnNaming
    {
        [XmlElement("LDevice")] public tLDevice[] LDevice { get => (tLDevice[])Get(); set => Set(value); }
    }

    public class tLDevice : tUnNaming
    {
        /// <summary>
        /// LN0 is a single child element, while LN repeats without a wrapper. Both derive from
        /// tAnyLN, and only tLN adds prefix.
        /// </summary>
        public tLN0 LN0 { get => (tLN0)Get(); set => Set(value); }
        [XmlElement("LN")] public tLN[] LN { get => (tLN[])Get(); set => Set(value); }
        [XmlAttribute] public string inst { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string ldName { get => (string)Get(); set => Set(value); }
    }

    public class tAnyLN : tUnNaming
    {
        [XmlElement("DataSet")] public tDataSet[] DataSet { get => (tDataSet[])Get(); set => Set(value); }
        public tInputs Inputs { get => (tInputs)Get(); set => Set(value); }
        /// <summary>
        /// lnType names an LNodeType id as a plain string; no reference is resolved while reading.
        /// </summary>
        [XmlAttribute] public string lnType { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnClass { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string inst { get => (string)Get(); set => Set(value); }
    }

    public class tLN : tAnyLN
    {
        [XmlAttribute] public string prefix { get => (string)Get(); set => Set(value); }
    }

    public partial class tLN0 : tAnyLN
    {
        /// <summary>
        /// GSEControl and SettingControl are mapped only on LN0, not on tLN.
        /// </summary>
        [XmlElement("GSEControl")] public tGSEControl[] GSEControl { get => (tGSEControl[])Get(); set => Set(value); }
        public tSettingControl SettingControl { get => (tSettingControl)Get(); set => Set(value); }
    }

    public class tDataSet : tNaming
    {
        [XmlElement("FCDA")] public tFCDA[] FCDA { get => (tFCDA[])Get(); set => Set(value); }
    }

    public class tFCDA : SclElement
    {
        [XmlAttribute] public string ldInst { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string prefix { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnClass { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnInst { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string doName { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string daName { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string fc { get => (string)Get(); set => Set(value); }
    }

    public class tInputs : tUnNaming
    {
        [XmlElement("ExtRef")] public tExtRef[] ExtRef { get => (tExtRef[])Get(); set => Set(value); }
    }

    /// <summary>
    /// ExtRef extends tBaseElement directly, so it has Text but no desc, and intAddr sits beside
    /// the reference strings.
    /// </summary>
    public class tExtRef : tBaseElement
    {
        [XmlAttribute] public string iedName { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string ldInst { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string prefix { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnClass { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnInst { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string doName { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string daName { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string intAddr { get => (string)Get(); set => Set(value); }
    }

    public class tControl : tNaming
    {
        /// <summary>
        /// datSet is a plain string; nothing here links it to a tDataSet.
        /// </summary>
        [XmlAttribute] public string datSet { get => (string)Get(); set => Set(value); }
    }

    public class tControlWithIEDName : tControl
    {
        [XmlElement("IEDName")] public tControlWithIEDNameIEDName[] IEDName { get => (tControlWithIEDNameIEDName[])Get(); set => Set(value); }
        [XmlAttribute] public string confRev { get => (string)Get(); set => Set(value); }

        /// <summary>Index of the subscriber entry naming this IED, access point and logical device, or -1.</summary>
        public int GetGSE_SUB_IEDName(string value, string apRef, string ldInst)
        {
            // Value (the element text), apRef and ldInst must all be equal under ordinal ==, and
            // the first match wins. null equals null, so passing a null apRef matches only entries
            // whose apRef reads null. A null array gives -1.
            for (int i = 0; IEDName != null && i < IEDName.Length; i++)
                if (IEDName[i].Value == value && IEDName[i].apRef == apRef && IEDName[i].ldInst == ldInst)
                    return i;
            return -1;
        }
    }

    public class tControlWithIEDNameIEDName : SclElement
    {
        [XmlAttribute] public string apRef { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string ldInst { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string prefix { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnClass { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnInst { get => (string)Get(); set => Set(value); }
        [XmlText] public string Value { get => (string)Get(); set => Set(value); }
    }

    public class tGSEControl : tControlWithIEDName
    {
        /// <summary>
        /// appID stays text, so any numeric reading of it is left to the caller.
        /// </summary>
        [XmlAttribute] public string type { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string appID { get => (string)Get(); set => Set(value); }
    }

    public class tSettingControl : tUnNaming
    {
        /// <summary>
        /// numOfSGs and actSG stay strings, and nothing ties actSG to the range numOfSGs allows.
        /// </summary>
        [XmlAttribute] public string numOfSGs { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string actSG { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// One Val entry: its text plus an optional sGroup attribute, both kept as strings.
    /// </summary>
    public class tVal : SclElement
    {
        [XmlAttribute] public string sGroup { get => (string)Get(); set => Set(value); }
        [XmlText] public string Value { get => (string)Get(); set => Set(value); }
    }

    public class tDataTypeTemplates : SclElement
    {
        /// <summary>LNodeType by id, kept next to the array.</summary>
        [XmlIgnore] public Hashtable logical_nodes_types = new Hashtable();

        /// <summary>
        /// XmlElement makes each LNodeType child one entry. The setter stores the array first, then
        /// clears logical_nodes_types and refills it, so the table only follows assignments of the
        /// whole array: changing an entry's id in place leaves the table unchanged until LNodeType
        /// is set again.
        /// </summary>
        [XmlElement("LNodeType")]
        public tLNodeType[] LNodeType
        {
            get => (tLNodeType[])Get();
            set
            {
                Set(value);
                // Clearing first drops ids left over from a previous array, and a null value
                // leaves the table empty.
                logical_nodes_types.Clear();
                // Each entry needs a non-null id, because a Hashtable rejects a null key. When two
                // entries share an id, the later one stays in the table.
                foreach (tLNodeType t in value ?? new tLNodeType[0])
                    logical_nodes_types[t.id] = t;
            }
        }
    }

    public class tLNodeType : tIDNaming
    {
        [XmlAttribute] public string iedType { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string lnClass { get => (string)Get(); set => Set(value); }
    }

    public class tServices : SclElement
    {
        /// <summary>
        /// Each service maps to a single child element named after its property. XmlSerializer does
        /// not call the setter for an element that is absent.
        /// </summary>
        public tServiceYesNo GetDirectory { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceYesNo GetDataObjectDefinition { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceYesNo DataObjectDirectory { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceYesNo GetDataSetValue { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceYesNo SetDataSetValue { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceYesNo DataSetDirectory { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceForConfDataSet ConfDataSet { get => (tServiceForConfDataSet)Get(); set => Set(value); }
        public tServiceWithMaxAndMaxAttributes DynDataSet { get => (tServiceWithMaxAndMaxAttributes)Get(); set => Set(value); }
        public tServiceYesNo ReadWrite { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceYesNo TimerActivatedControl { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceConfReportControl ConfReportControl { get => (tServiceConfReportControl)Get(); set => Set(value); }
        public tServiceYesNo GetCBValues { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceWithMaxNonZero ConfLogControl { get => (tServiceWithMaxNonZero)Get(); set => Set(value); }
        public tReportSettings ReportSettings { get => (tReportSettings)Get(); set => Set(value); }
        public tLogSettings LogSettings { get => (tLogSettings)Get(); set => Set(value); }
        public tGSESettings GSESettings { get => (tGSESettings)Get(); set => Set(value); }
        public tSMVSettings SMVSettings { get => (tSMVSettings)Get(); set => Set(value); }
        public tServiceYesNo GSEDir { get => (tServiceYesNo)Get(); set => Set(value); }
        public tGOOSEcapabilities GOOSE { get => (tGOOSEcapabilities)Get(); set => Set(value); }
        public tServiceWithMax GSSE { get => (tServiceWithMax)Get(); set => Set(value); }
        public tSMVsc SMVsc { get => (tSMVsc)Get(); set => Set(value); }
        public tFileHandling FileHandling { get => (tFileHandling)Get(); set => Set(value); }
        public tConfLNs ConfLNs { get => (tConfLNs)Get(); set => Set(value); }
        public tClientServices ClientServices { get => (tClientServices)Get(); set => Set(value); }
        public tServiceYesNo ConfLdName { get => (tServiceYesNo)Get(); set => Set(value); }
        public tServiceWithMax SupSubscription { get => (tServiceWithMax)Get(); set => Set(value); }
        public tServiceWithMaxNonZero ConfSigRef { get => (tServiceWithMaxNonZero)Get(); set => Set(value); }
        public tValueHandling ValueHandling { get => (tValueHandling)Get(); set => Set(value); }
        public tRedProt RedProt { get => (tRedProt)Get(); set => Set(value); }
        public tTimeSyncProt TimeSyncProt { get => (tTimeSyncProt)Get(); set => Set(value); }
        public tCommProt CommProt { get => (tCommProt)Get(); set => Set(value); }
        public tSettingGroups SettingGroups { get => (tSettingGroups)Get(); set => Set(value); }
        [XmlAttribute] public string nameLength { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// Maps no attribute, so only whether the element is present carries meaning.
    /// </summary>
    public class tServiceYesNo : SclElement
    {
    }

    public class tServiceWithMax : SclElement
    {
        [XmlAttribute] public string max { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// Adds no member, so it reads exactly like tServiceWithMax.
    /// </summary>
    public class tServiceWithMaxNonZero : tServiceWithMax
    {
    }

    public class tServiceWithMaxAndMaxAttributes : tServiceWithMax
    {
        [XmlAttribute] public string maxAttributes { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// Inheritance adds attributes in layers: ConfDataSet reads max, maxAttributes and modify,
    /// while DynDataSet reads only the first two.
    /// </summary>
    public class tServiceForConfDataSet : tServiceWithMaxAndMaxAttributes
    {
        [XmlAttribute] public string modify { get => (string)Get(); set => Set(value); }
    }

    public class tServiceConfReportControl : tServiceWithMax
    {
        [XmlAttribute] public string bufMode { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string bufConf { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// cbName and datSet are shared by the four settings classes below, and each subclass adds its
    /// own attributes.
    /// </summary>
    public class tServiceSettings : SclElement
    {
        [XmlAttribute] public string cbName { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string datSet { get => (string)Get(); set => Set(value); }
    }

    public class tReportSettings : tServiceSettings
    {
        [XmlAttribute] public string rptID { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string optFields { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string bufTime { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string trgOps { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string intgPd { get => (string)Get(); set => Set(value); }
    }

    public class tLogSettings : tServiceSettings
    {
        [XmlAttribute] public string logEna { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string trgOps { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string intgPd { get => (string)Get(); set => Set(value); }
    }

    public class tGSESettings : tServiceSettings
    {
        [XmlAttribute] public string appID { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string dataLabel { get => (string)Get(); set => Set(value); }
    }

    public class tSMVSettings : tServiceSettings
    {
        [XmlAttribute] public string svID { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string optFields { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string smpRate { get => (string)Get(); set => Set(value); }
    }

    /// <summary>
    /// fixedOffs is added to the max from tServiceWithMax, so GOOSE and GSSE share the max
    /// attribute while differing in type.
    /// </summary>
    public class tGOOSEcapabilities : tServiceWithMax
    {
        [XmlAttribute] public string fixedOffs { get => (string)Get(); set => Set(value); }
    }

    public class tSMVsc : tServiceWithMax
    {
        [XmlAttribute] public string delivery { get => (string)Get(); set => Set(value); }
    }

    public class tFileHandling : SclElement
    {
        [XmlAttribute] public string mms { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string ftp { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string ftps { get => (string)Get(); set => Set(value); }
    }

    public class tConfLNs : SclElement
    {
        [XmlAttribute] public string fixPrefix { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string fixLnInst { get => (string)Get(); set => Set(value); }
    }

    public class tClientServices : SclElement
    {
        [XmlAttribute] public string goose { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string bufReport { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string unbufReport { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string readLog { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string sv { get => (string)Get(); set => Set(value); }
    }

    public class tValueHandling : SclElement
    {
        [XmlAttribute] public string setToRO { get => (string)Get(); set => Set(value); }
    }

    public class tRedProt : SclElement
    {
        [XmlAttribute] public string hsr { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string prp { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string rstp { get => (string)Get(); set => Set(value); }
    }

    public class tTimeSyncProt : SclElement
    {
        [XmlAttribute] public string sntp { get => (string)Get(); set => Set(value); }
        [XmlAttribute] public string other { get => (string)Get(); set => Set(value); }
    }

    public class tCommProt : SclElement
    {
        [XmlAttribute] public string ipv6 { get => (string)Get(); set => Set(value); }
    }

    public class tSettingGroups : SclElement
    {
        /// <summary>
        /// SGEdit and ConfSG are separate classes with the same single resvTms attribute.
        /// </summary>
        public tSettingGroupsSGEdit SGEdit { get => (tSettingGroupsSGEdit)Get(); set => Set(value); }
        public tSettingGroupsConfSG ConfSG { get => (tSettingGroupsConfSG)Get(); set => Set(value); }
    }

    public class tSettingGroupsSGEdit : SclElement
    {
        [XmlAttribute] public string resvTms { get => (string)Get(); set => Set(value); }
    }

    public class tSettingGroupsConfSG : SclElement
    {
        [XmlAttribute] public string resvTms { get => (string)Get(); set => Set(value); }
    }
}

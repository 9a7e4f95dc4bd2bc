/*
 * Holds the program-wide state of a device settings tool as static members: permission flags,
 * purchase options, version strings, working file names, profile names and channel name tables.
 * Firmware_Version is the central value. Setting it rebuilds WorkingDirectory, and reading from it
 * drives Is7679/Is7651, the subfolder names and Release_NumberAsInt. The release number comes from
 * getVersionAsInt, then getFirmwareType, then getReleaseNum, and it picks the channel name tables
 * and the feature checks near the end. SetFileNames puts a ticks prefix on every working file
 * name, profileStatus raises OnProfileChanged when it changes, and Clean puts most fields back to
 * their start values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Utility;

namespace DeviceDataSet
{
    /// <summary>
    /// Every member is static, so each value is shared by all callers for the life of the process.
    /// Only Clean or an explicit set changes it, and only the lastProfileStatus accessors take a
    /// lock.
    /// </summary>
    public class ContextStaticVaris
    {
        /// <summary>
        /// The numbers are given explicitly and are not contiguous (0, 6, 7). Casting any other
        /// integer to this type gives an unnamed value, not an error.
        /// </summary>
        public enum EProtocolType //from Authenticate.dll
        {
            DNP_3 = 0,
            IEC61850 = 6,
            IEC60870 = 7
        };
        /// <summary>
        /// GetFunctionPermission, GetMenuPermission and GetSettingPermission cast a stored number
        /// to this type: 0 is ReadOnly, 1 is ReadWrite and 2 is Hide.
        /// </summary>
        public enum Roles
        {
            ReadOnly = 0,
            ReadWrite = 1,
            Hide = 2,
        };
        /// <summary>
        /// getFirmwareType picks one of these from the leading digits of a version string. Unknown
        /// and BootLoader both make getReleaseNum return 0.
        /// </summary>
        public enum EFirmwareType
        {
            Unknown = 0,
            M7679 = 1,
            M7651A = 2,
            BootLoader = 3
        };
        /// <summary>
        /// A const is compiled into every assembly that reads it, so a new value only takes effect
        /// in those assemblies after they are rebuilt.
        /// </summary>
        public const int IO_INPUTS_NUM = 4;
        //Ethernet Card information
        private static bool m_TripleSingleOpt = false;
        private static bool m_extendedIO = false;
        /// <summary>
        /// A public field with no property wrapper, and Clean does not reset it.
        /// </summary>
        public static bool IEC60870purchase = false;
        private static bool m_IECpurchase = false;
        private static bool m_viewdata = false;
        private static bool m_viewsetpoints = false;
        private static bool m_changesetpoints = false;
        private static bool m_readfiles = false;
        private static bool m_writeconfig = false;
        private static bool m_viewconfig = false;
        private static bool m_viewAuditLog = false;
        private static bool m_manageusers = false;
        private static bool m_permEmail = false;
        private static bool m_UseHiddenSynchro = false;
        /// <summary>
        /// Two flags, exposed as the array itself by UseConfigMode. Clean leaves this array and its
        /// contents as they are.
        /// </summary>
        private static bool[] m_UseConfigMode = new bool[2];
        private static bool m_UseINDSETMode = false;
        private static bool m_fileAccessErrorClear = true;
        private static bool m_remotecommand = false;
        private static bool m_timechange = false;
        /// <summary>
        /// Starts as true, and Clean also sets it back to true. The meaning of false is given on
        /// the Neutral_OP property.
        /// </summary>
        private static bool m_neutralOP = true;
        private static bool m_LOType_69 = true;
        /// <summary>
        /// Backs Nominal_Freq60HZ. Its start value is true, and Clean restores true.
        /// </summary>
        private static bool m_nomfreq = true;
        private static bool m_demand = false;
        private static bool m_enableSEF = false;
        private static bool m_factoryEnabled = false;
        private static bool m_LabMode = false;
        private static int m_phctrat = 0;
        private static int m_ControlFreq = 0;
        private static bool m_thdtdd = false;
        private static uint m_pollSystemStatus = 0;
        private static uint m_lastpollFaultCounter = 655356;    //this forces the comm thread to grab the last 100 fault recordss
        /// <summary>
        /// At startup this is 0 while lastPollFaultCounter holds its large start value, so the two
        /// counters never match before the first poll.
        /// </summary>
        private static uint m_pollFaultCounter = 0;
        /// <summary>
        /// Clean writes this field directly, which skips the profileStatus setter, so no
        /// OnProfileChanged call happens during a reset.
        /// </summary>
        private static int m_profileStatus = 0;
        /// <summary>
        /// Read and written only through lastProfileStatus, whose accessors are synchronized.
        /// </summary>
        private static int m_lastProfileStatus = 0;
        private static bool m_simOn = false;
        private static bool m_simUsage = true;
        private static int m_sefvalue = 0;
        private static uint m_mask60FL = 0;  //for 60FL & 50BF, the meaning of this is
        private static uint m_mask50BF = 0;  // d15 - d12 = total bits to follow (including this one)
        // d11 - d8 = trip req bits (protocol), d7 - d4 trip req bits(default), 
        // d3 - d0 = refself mode (as published)
        private static int m_type_of_authentification = -1;  // -1 = unknown authentification
        /// <summary>
        /// The default is a single character. Is7679 and Is7651 fall into their catch blocks for
        /// it, and Firmware_Subfolder fails its length check and keeps "M-7679".
        /// Release_NumberAsInt yields 0 because the type is Unknown. Email_Subfolder needs at least
        /// three characters here.
        /// </summary>
        private static string m_firmwareversion = "1";
        /// <summary>
        /// Null until Firmware_Version is set for the first time. Clean writes m_firmwareversion
        /// directly, so it does not rebuild this path.
        /// </summary>
        private static string m_strWorkingDirectory;
        /// <summary>
        /// An empty string means the value has not been worked out yet. Software_Version fills it
        /// on first read, and Clean empties it so the next read rebuilds it.
        /// </summary>
        public static string m_softwareversion = "";
        /// <summary>
        /// Lazily filled by Software_VersionNum. The empty string is its "not yet computed" marker.
        /// </summary>
        public static string m_softwareversionNum = "";
        /// <summary>
        /// The same 999999 is what getVersionAsInt returns for a null or empty version.
        /// </summary>
        public static int m_FileSWVerInt = 999999;  // unknown sw version in file
        public static string m_suggestedFileName = "";
        public static string m_smartString = "";
        public static long m_PurchasedFunctions = 0x00;
        public static bool m_bAutorecloseOption = false;
        // NOTE: Using strings to perform comparisons as a worse case scenario of having the settings changed in the settings file can (and has) cause the application to go completly nuts.  Using strings although more code (more memory) safer.
        public static string m_unitSerialNumber = "file";
        public static string m_ProfileUserLines = "";
        public static string m_SGILabel = "Sensitive Ground Indicator";
        public static string m_Username = "M76XX Connected";
        /// <summary>
        /// Clean replaces this array and the three below with new empty ones rather than clearing
        /// them. Any caller holding the old array reference keeps the old contents.
        /// </summary>
        public static string[] m_inputToolTips = new string[32];
        public static string[] m_outputToolTips = new string[12];
        public static bool[] m_dataloganalogs = new bool[88];
        private static bool[] m_datalogdigital = new bool[440];
        public static int m_ethernetTimeOut = 10000; // Increase windows socket timeout
        public static int m_ethernetDisconnectTimeOut = 10; // Disconnect timeout where windows socket detects a problem in seconds.
        /// <summary>
        /// A const may be used in a static initializer before its textual declaration because it is
        /// a compile-time value. Each m_tw field starts as the bare name, and SetFileNames later
        /// prefixes it.
        /// </summary>
        public static string m_twLED_EQN = c_twLED_EQN;
        public const string c_twLED_EQN = "temp_workingLED.eqn";
        public static string m_twLED_LED = c_twLED_LED;
        public const string c_twLED_LED = "temp_workingLED.led";
        public static string m_twLED_BIN = c_twLED_BIN;
        public const string c_twLED_BIN = "temp_workingLED.bin";
        public static string m_twLED_BAK = c_twLED_BAK;
        public const string c_twLED_BAK = "temp_workingLED.bak";
        public static string m_twIPS_IPS = c_twIPS_IPS;
        public const string c_twIPS_IPS = "temp_workingIPS.ips";
        public static string m_twIPS_BIN = c_twIPS_BIN;
        public const string c_twIPS_BIN = "temp_workingIPS.bin";
        public static string m_twIPS_BAK = c_twIPS_BAK;
        public const string c_twIPS_BAK = "temp_workingIPS.bak";
        public static string m_twSPF = c_twSPF;
        public const string c_twSPF = "temp_working.spf";
        public static string m_twSPF_BAK = c_twSPF_BAK;
        public const string c_twSPF_BAK = "temp_working.bak";
        public static string m_twBTN = c_twBTN;
        public const string c_twBTN = "temp_workingBTN.cpb";
        public static string m_twBTN_BAK = c_twBTN_BAK;
        public const string c_twBTN_BAK = "temp_workingBTN.bak";
        public static string m_twWU = c_twWU;
        public const string c_twWU = "temp_workingWU.wul";
        public static string m_twWU_BAK = c_twWU_BAK;
        public const string c_twWU_BAK = "temp_workingWU.bak";
        public static string m_twVER = c_twVER;
        public const string c_twVER = "version.txt";
        public static string m_twSB = c_twSB;
        public const string c_twSB = "statusbits.txt";
        public static string m_twTM = c_twTM;
        public const string c_twTM = "rbsms.xml";
        public static string m_twTM_BAK = c_twTM_BAK;
        public const string c_twTM_BAK = "rbsms.bak";
        public static string m_twSOT = c_twSOT;
        public const string c_twSOT = "soetrig.sot";
        public static string m_twOST = c_twOST;
        public const string c_twOST = "osctrig.ost";
        public static string m_twODT = c_twODT;
        public const string c_twODT = "osctrace.odt";
        /// <summary>
        /// Fixed text for the three trigger/trace file kinds (SOT, OST, ODT), kept next to their
        /// file names.
        /// </summary>
        public const string SOENODE = "SOETRIGGERS";
        public const string OSCNODE = "OSCTRIGGERS";
        public const string ODTNODE = "OSCTRACE";
        /// <summary>
        /// Static initializers run in textual order. This field must stay above m_ProfileNames and
        /// m_twProfComm, which size their arrays from it.
        /// </summary>
        private static int m_maxProfilesCount = 8;
        /// <summary>
        /// Eight entries, all null until assigned. Clean reallocates it with a literal 8 that
        /// matches this count.
        /// </summary>
        private static string[] m_ProfileNames = new string[m_maxProfilesCount];
        /// <summary>
        /// Starts at 7, one below m_maxProfilesCount, and Clean restores 7.
        /// </summary>
        public static int m_iNumberofProfilesCount = 7;
        /// <summary>
        /// Exposed only through TW_PROF_COMM_FILEID, which returns 36.
        /// </summary>
        private static readonly int c_PROF_COMM_FILEID = 36;  //NOTE:>>>>>> THIS SHOULD NEVER BE CHANGED.  Used for the Profile Communication File.
        public static readonly string c_PROF_COMM = "ProfComments_{0}.des"; //NOTE:>>>>>> THIS SHOULD NEVER BE CHANGED.  Used for the Profile Communication File.
        public static readonly string c_PROF_COMM_BAK = "ProfComments_{0}.bak"; //NOTE:>>>>>> THIS SHOULD NEVER BE CHANGED.  Used for the Profile Communication File.
        /// <summary>
        /// Sized MaxProfilesCount + 1, which is 9, so profile comment files 0 through 8 each get a
        /// slot. MaxProfilesCount reads m_maxProfilesCount, which has already been set to 8 at this
        /// point only because it is declared above. Moved higher, it would still be 0 and the array
        /// would have length 1. Entries stay null until SetFileNames fills them.
        /// </summary>
        private static string[] m_twProfComm = new string[(MaxProfilesCount + 1)];
        /// <summary>
        /// Takes its length from m_twProfComm, so it must stay below that field to see the length
        /// of 9.
        /// </summary>
        private static string[] m_twProfCommBak = new string[m_twProfComm.Length];
        private static readonly int c_FILENAMES_FILEID = 47; //NOTE:>>>>>> THIS SHOULD NEVER BE CHANGED..  Used for the Filename file not a Tank asssociated with having to write files.
        public const string c_twFilename = "temp_filenames.des";
        /// <summary>
        /// Neither SetFileNames nor Clean changes this name, so it never gets the ticks prefix.
        /// </summary>
        public static string m_twFilename = "temp_filenames.des";
        /// <summary>
        /// SetFileNames stores a non-empty ticks string here. m_twPreviousTicks is not written
        /// anywhere in this class.
        /// </summary>
        public static string m_twCurrentTicks = string.Empty;
        public static string m_twPreviousTicks = string.Empty;
        /// <summary>
        /// Returned by IpslogicList while ipsList is still null. Callers get this array itself, so
        /// changing an element changes the fallback for every later reader.
        /// </summary>
        public static string[] IpslogicListFixed = { "IPSLOGIC #1", "IPSLOGIC #2", "IPSLOGIC #3", "IPSLOGIC #4", "IPSLOGIC #5", "IPSLOGIC #6", "IPSLOGIC #7", "IPSLOGIC #8" };
        /// <summary>
        /// InitIPSNamesLists replaces this with a new array holding the same eight names.
        /// </summary>
        public static string[] CmnIpslogicList = { "CS IPSLOGIC #1", "CS IPSLOGIC #2", "CS IPSLOGIC #3", "CS IPSLOGIC #4", "CS IPSLOGIC #5", "CS IPSLOGIC #6", "CS IPSLOGIC #7", "CS IPSLOGIC #8" };
        /// <summary>
        /// Thirty-two names, numbered 1 to 32. VOutCmnIpsList below holds the same names with a "CS
        /// " prefix.
        /// </summary>
        public static string[] VOutIpsList = { "IPS VOut #1", "IPS VOut #2", "IPS VOut #3", "IPS VOut #4", "IPS VOut #5", "IPS VOut #6", "IPS VOut #7", "IPS VOut #8",
                                               "IPS VOut #9", "IPS VOut #10", "IPS VOut #11", "IPS VOut #12", "IPS VOut #13", "IPS VOut #14", "IPS VOut #15", "IPS VOut #16",
                                               "IPS VOut #17", "IPS VOut #18", "IPS VOut #19", "IPS VOut #20", "IPS VOut #21", "IPS VOut #22", "IPS VOut #23", "IPS VOut #24",
                                               "IPS VOut #25", "IPS VOut #26", "IPS VOut #27", "IPS VOut #28", "IPS VOut #29", "IPS VOut #30", "IPS VOut #31", "IPS VOut #32" };
        public static string[] VOutCmnIpsList = { "CS IPS VOut #1", "CS IPS VOut #2", "CS IPS VOut #3", "CS IPS VOut #4", "CS IPS VOut #5", "CS IPS VOut #6", "CS IPS VOut #7", "CS IPS VOut #8",
                                               "CS IPS VOut #9", "CS IPS VOut #10", "CS IPS VOut #11", "CS IPS VOut #12", "CS IPS VOut #13", "CS IPS VOut #14", "CS IPS VOut #15", "CS IPS VOut #16",
                                               "CS IPS VOut #17", "CS IPS VOut #18", "CS IPS VOut #19", "CS IPS VOut #20", "CS IPS VOut #21", "CS IPS VOut #22", "CS IPS VOut #23", "CS IPS VOut #24",
                                               "CS IPS VOut #25", "CS IPS VOut #26", "CS IPS VOut #27", "CS IPS VOut #28", "CS IPS VOut #29", "CS IPS VOut #30", "CS IPS VOut #31", "CS IPS VOut #32" };
        /// <summary>
        /// Null until InitIPSNamesLists runs. After that it holds eight name arrays, one for each
        /// profile index from 0 to 7, and IpslogicList indexes it.
        /// </summary>
        public static List<string[]> ipsList;
        public static string[] m_ChannelNames;
        public static string[] m_ChannelNamesAbbr;
        /// <summary>
        /// The value -1 means no profile has been chosen yet. The first read of IpslogicList copies
        /// profileStatus into it. Clean does not reset it, so the first chosen profile stays in
        /// place until something sets SetIPSProfile.
        /// </summary>
        private static int m_setIPSProfile = -1;
        private static bool m_UsingFileCompare = false;
        /// <summary>
        /// IsFileNew treats only the value 2 as a new file, and Clean puts it back to 0.
        /// </summary>
        private static int m_IsFileNewOrOpen = 0;
        private static bool m_NamePlateWrite = false;
        private static bool[] m_HLTSpecialConditions = new bool[4];
        private static int m_EthernetHardware = 0;
        public static string m_InterfaceTypeStr = "CUSTOM";
        private static bool[] m_DisableFunctions = new bool[10];
        public static string m_ppfFolder = "Empty";
        private static bool m_commDllDebugMode = false;

        /// <summary>
        /// Called with no arguments by the profileStatus setter. Clean sets it to null, so
        /// subscribers must attach again after each reset.
        /// </summary>
        public static ProfileChanged_Event OnProfileChanged = null;

        /// <summary>
        /// Most writes go through the plain property setters, which store the value and do nothing
        /// else. Some fields keep their values through a reset, among them m_UseHiddenSynchro,
        /// m_UseConfigMode, m_UseINDSETMode, m_LabMode, m_SGILabel, m_twTM_BAK, the profile comment
        /// arrays, m_setIPSProfile, ipsList, m_twFilename, the ticks strings, m_DisableFunctions,
        /// m_ppfFolder, m_commDllDebugMode, m_ethernetTimeOut and m_loggedUser.
        /// </summary>
        public static void Clean()
        {
            System.Console.Write("Clean Global Variables");
            TripleSingleOpt = false;
            extendedIO = false;
            IECpurchase = false;
            viewdata = false;
            viewsetpoints = false;
            changesetpoints = false;
            readfiles = false;
            writeconfig = false;
            viewconfig = false;
            viewAuditLog = false;
            manageusers = false;
            permEmail = false;
            fileAccessErrorClear = true;
            Remotecommand = false;
            timechange = false;
            Neutral_OP = true;
            LOType_69 = true;
            Nominal_Freq60HZ = true;
            demand = false;
            enableSEF = false;
            m_factoryEnabled = false;
            m_ControlFreq = 0;
            THD_TDD = false;
            pollSystemStatus = 0;
            lastPollFaultCounter = 655356;    //this forces the comm thread to grab the last 100 fault records
            PollFaultCounter = 0;
            m_profileStatus = 0;
            m_lastProfileStatus = 0;
            simOn = false;
            simUsage = true;
            phctrat = 0;
            sefvalue = 0;
            Mask60FL = 0;  //for 60FL & 50BF, the meaning of this is
            Mask50BF = 0;  // d15 - d12 = total bits to follow (including this one)
            // d11 - d8 = trip req bits (protocol), d7 - d4 trip req bits(default), 
            // d3 - d0 = refself mode (as published)
            type_of_authentification = -1;  // -1 = unknown authentification
            // Written straight to the field, so m_strWorkingDirectory keeps the path built for the
            // previous firmware until Firmware_Version is set again.
            m_firmwareversion = "1";
            m_softwareversion = "";
            m_softwareversionNum = "";
            m_suggestedFileName = "";
            m_smartString = "";
            m_PurchasedFunctions = 0x00;
            m_bAutorecloseOption = false;
            // NOTE: Using strings to perform comparisons as a worse case scenario of having the settings changed in the settings file can (and has) cause the application to go completly nuts.  Using strings although more code (more memory) safer.
            m_unitSerialNumber = "file";
            m_ProfileUserLines = "";
            m_Username = "M76XX Connected";
            m_inputToolTips = new string[32];
            m_outputToolTips = new string[12];
            m_dataloganalogs = new bool[88];
            m_datalogdigital = new bool[440];
            m_FileSWVerInt = 999999;  // unknown sw version in file
            m_twLED_EQN = c_twLED_EQN;
            m_twLED_LED = c_twLED_LED;
            m_twLED_BIN = c_twLED_BIN;
            m_twLED_BAK = c_twLED_BAK;
            m_twIPS_IPS = c_twIPS_IPS;
            m_twIPS_BIN = c_twIPS_BIN;
            m_twIPS_BAK = c_twIPS_BAK;
            m_twSPF = c_twSPF;
            m_twSPF_BAK = c_twSPF_BAK;
            m_twBTN = c_twBTN;
            m_twBTN_BAK = c_twBTN_BAK;
            m_twWU = c_twWU;
            m_twWU_BAK = c_twWU_BAK;
            m_twVER = c_twVER;
            m_twSB = c_twSB;
            m_twTM = c_twTM;
            m_twOST = c_twOST;
            m_twSOT = c_twSOT;
            m_twODT = c_twODT;
            // The literal 8 matches m_maxProfilesCount, so a change to that count needs this
            // literal changed as well.
            m_ProfileNames = new string[8];
            m_iNumberofProfilesCount = 7;
            m_UsingFileCompare = false;
            m_IsFileNewOrOpen = 0;
            m_NamePlateWrite = false;
            m_HLTSpecialConditions = new bool[4];
            m_EthernetHardware = 0;
            // After Clean this is an empty string, while at startup it holds the declared text
            // "CUSTOM".
            m_InterfaceTypeStr = "";
            OnProfileChanged = null;
            m_ethernetDisconnectTimeOut = 10;
            // A new object replaces the old one, so code that kept the previous CRBSMS reference
            // goes on using the old instance.
            m_rbsms = new CRBSMS();
        }

        public static bool TripleSingleOpt
        {
            get { return m_TripleSingleOpt; }
            set { m_TripleSingleOpt = value; }
        }

        public static bool extendedIO
        {
            get { return m_extendedIO; }
            set { m_extendedIO = value; }
        }

        public static bool IECpurchase
        {
            get { return m_IECpurchase; }
            set { m_IECpurchase = value; }
        }

        /// <summary>
        /// This file gives the Read Write Rights to the Data Tab and the Screens Under the Data tab
        /// </summary>
        public static bool viewdata
        {
            get { return m_viewdata; }
            set { m_viewdata = value; }
        }

        public static bool viewsetpoints
        {
            get { return m_viewsetpoints; }
            set { m_viewsetpoints = value; }
        }

        /// <summary>
        /// This file gives the Read Write Rights to the Setpoint Tab and the Screens under the Setpoint Tab
        /// </summary>
        public static bool changesetpoints
        {
            get { return m_changesetpoints; }
            set { m_changesetpoints = value; }
        }

        /// <summary>
        /// This file gives the Read Write Rights to the Files Menu
        /// </summary>
        public static bool readfiles
        {
            get { return m_readfiles; }
            set { m_readfiles = value; }
        }

        public static bool writeconfig
        {
            get { return m_writeconfig; }
            set { m_writeconfig = value; }
        }

        public static bool viewconfig
        {
            get { return m_viewconfig; }
            set { m_viewconfig = value; }
        }

        public static bool viewAuditLog
        {
            get { return m_viewAuditLog; }
            set { m_viewAuditLog = value; }
        }

        public static bool manageusers
        {
            get { return m_manageusers; }
            set { m_manageusers = value; }
        }
        public static bool permEmail
        {
            get { return m_permEmail; }
            set { m_permEmail = value; }
        }

        public static bool UseHiddenSynchro
        {
            get { return m_UseHiddenSynchro; }
            set { m_UseHiddenSynchro = value; }
        }

        /// <summary>
        /// Returns the shared array itself, so a caller that writes an element changes the flag for
        /// every other reader.
        /// </summary>
        public static bool[] UseConfigMode
        {
            get { return m_UseConfigMode; }
            set { m_UseConfigMode = value; }
        }

        public static bool UseINDSETMode
        {
            get { return m_UseINDSETMode; }
            set { m_UseINDSETMode = value; }
        }

        public static bool fileAccessErrorClear
        {
            get { return m_fileAccessErrorClear; }
            set { m_fileAccessErrorClear = value; }
        }

        public static bool Remotecommand
        {
            get { return m_remotecommand; }
            set { m_remotecommand = value; }
        }

        public static bool timechange
        {
            get { return m_timechange; }
            set { m_timechange = value; }
        }

        // this is reporting if the controller is connected to a 4 wire or 3 wire system. A 4 wire system being connected to the neutreal so this will be false for a 4 wire
        public static bool Neutral_OP
        {
            get { return m_neutralOP; }
            set { m_neutralOP = value; }
        }

        public static bool LOType_69
        {
            get { return m_LOType_69; }
            set { m_LOType_69 = value; }
        }

        public static bool Nominal_Freq60HZ
        {
            get { return m_nomfreq; }
            set { m_nomfreq = value; }
        }

        public static bool demand
        {
            get { return m_demand; }
            set { m_demand = value; }
        }

        public static bool enableSEF
        {
            get { return m_enableSEF; }
            set { m_enableSEF = value; }
        }

        public static bool factoryEnabled
        {
            get { return m_factoryEnabled; }
            set { m_factoryEnabled = value; }
        }

        public static bool LabMode
        {
            get { return m_LabMode; }
            set { m_LabMode = value; }
        }

        public static int phctrat
        {
            get { return m_phctrat; }
            set { m_phctrat = value; }
        }

        public static int ControlFreq
        {
            get { return m_ControlFreq; }
            set { m_ControlFreq = value; }
        }

        public static bool THD_TDD
        {
            get { return m_thdtdd; }
            set { m_thdtdd = value; }
        }

        public static uint pollSystemStatus
        {
            get { return m_pollSystemStatus; }
            set { m_pollSystemStatus = value; }
        }

        public static uint lastPollFaultCounter
        {
            get { return m_lastpollFaultCounter; }
            set { m_lastpollFaultCounter = value; }
        }

        public static uint PollFaultCounter
        {
            get { return m_pollFaultCounter; }
            set { m_pollFaultCounter = value; }
        }

        /// <summary>
        /// 
        /// When changing profile status, raise the OnProfileChange event in case the caller 
        ///   wants to update a status bar.
        /// 
        /// </summary>
        public static int profileStatus
        {
            get { return m_profileStatus; }
            set 
            { 
                if (m_profileStatus != value)
                {
                    m_profileStatus = value;
                    if (OnProfileChanged != null)
                    {
                        OnProfileChanged();
                    }
                }
            }
        }

        //This needs to be Atomic
        //  Getting heavy overllaping read and write activity
        public static int lastProfileStatus
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get { return m_lastProfileStatus; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { m_lastProfileStatus = value; }
        }

        /// <summary>
        /// Returns true for null input and for any string shorter than three characters, because
        /// Substring throws and the catch returns true. For longer strings it is true unless the
        /// first three characters are "339". Example: "347031500" gives true, "339010700" gives
        /// false. In every case it is the opposite of Is7651.
        /// </summary>
        public static bool Is7679
        {
            get
            {
                try
                {
                    if (m_firmwareversion != null)
                    {
                        return !(m_firmwareversion.Substring(0, 3) == "339");
                    }
                    return true;  //default
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Mirrors Is7679. It is true only when the firmware string has at least three characters
        /// and starts with "339", and false for null or short strings.
        /// </summary>
        public static bool Is7651
        {
            get
            {
                try
                {
                    if (m_firmwareversion != null)
                    {
                        return (m_firmwareversion.Substring(0, 3) == "339");
                    }
                    return false;  //default
                }
                catch
                {
                    return false;
                }
            }
        }

        public static bool simOn
        {
            get { return m_simOn; }
            set { m_simOn = value; }
        }

        public static bool simUsage
        {
            get { return m_simUsage; }
            set { m_simUsage = value; }
        }

        public static int sefvalue
        {
            get { return m_sefvalue; }
            set { m_sefvalue = value; }
        }

        /// <summary>
        /// Only the three listed OpMode values return true. Every other mode, including any added
        /// later, returns false.
        /// </summary>
        public static bool isIndependentPhaseMode(OpMode val)
        {
            bool bValue = false;
            switch (val)
            {
                case OpMode.RecloserIndependentPhases:
                case OpMode.PackageIndependentPhases:
                case OpMode.Unbalanced79:
                    bValue = true;
                    break;
            }
            return bValue;
        }

        /// <summary>
        /// Modes that are not listed fall back to OpType.ThreePhase, the same result as the ganged
        /// and sectionalizer modes. Unbalanced79 is the only mode that gives UnbalancedPhase.
        /// </summary>
        public static OpType getBreakOperationType(OpMode val)
        {
            OpType bValue = OpType.ThreePhase;
            switch (val)
            {
                case OpMode.RecloserPhasesGanged:
                case OpMode.PackagePhasesGanged:
                case OpMode.Sectionalizer:
                    bValue = OpType.ThreePhase;
                    break;
                case OpMode.RecloserIndependentPhases:
                case OpMode.PackageIndependentPhases:
                    bValue = OpType.SinglePhase;
                    break;
                case OpMode.Unbalanced79:
                    bValue = OpType.UnbalancedPhase;
                    break;
            }
            return bValue;
        }

        public static uint Mask60FL
        {
            get { return m_mask60FL; }
            set { m_mask60FL = value; }
        }

        public static uint Mask50BF
        {
            get { return m_mask50BF; }
            set { m_mask50BF = value; }
        }

        public static int type_of_authentification
        {
            get { return m_type_of_authentification; }
            set { m_type_of_authentification = value; }
        }

        /// <summary>
        /// Has no setter. Only the Firmware_Version setter assigns it, and it is null until then.
        /// </summary>
        public static string WorkingDirectory
        {
            get
            {
                return m_strWorkingDirectory;
            }
        }

        /// <summary>
        /// The field must be assigned before the path is built, because Firmware_Subfolder reads
        /// m_firmwareversion. Example: a value starting "339" gives
        /// LocalApplicationData\&lt;SystemSettings.ID&gt;\M-7651A. The ID is read only here, so a
        /// later change to it leaves the path stale until the next set.
        /// </summary>
        public static string Firmware_Version
        {
            get { return m_firmwareversion; }
            set 
            { 
                m_firmwareversion = value;
                m_strWorkingDirectory = string.Format("{0}\\{1}\\{2}", System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), 
                    CDataSet.DataSet.SystemSettings.ID, Firmware_Subfolder);
            }
        }

        /// <summary>
        /// On first read it takes the file version of the executing assembly and prints major,
        /// minor and build with at least two digits each. For example, 3.5.12 becomes "03.05.12",
        /// which is then prefixed with the fixed literal and cached. A part of 100 or more prints
        /// in full.
        /// </summary>
        public static string Software_Version
        {
            get
            {
                if (m_softwareversion == "")
                {
                    System.Diagnostics.FileVersionInfo fileVersionInfo;
                    fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string strAssyVer = string.Format("{0:00}.{1:00}.{2:00}", fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart);
                    m_softwareversion = "D-0348V" + strAssyVer;
                }
                return m_softwareversion;
            }
        }

        /// <summary>
        /// Same source and caching as Software_Version, but with no dots or prefix: version 3.5.12
        /// gives "030512".
        /// </summary>
        public static string Software_VersionNum
        {
            get
            {
                if (m_softwareversionNum == "")
                {
                    System.Diagnostics.FileVersionInfo fileVersionInfo;
                    fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    m_softwareversionNum = string.Format("{0:00}{1:00}{2:00}", fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart);
                }
                return m_softwareversionNum;
            }
        }

        public static int FileSWVerInt
        {
            get { return m_FileSWVerInt; }
            set { m_FileSWVerInt = value; }
        }

        public static string SuggestedFileName
        {
            get { return m_suggestedFileName; }
            set { m_suggestedFileName = value; }
        }

        public static string SmartString
        {
            get { return m_smartString; }
            set { m_smartString = value; }
        }

        public static long PurchasedFunctions
        {
            get { return m_PurchasedFunctions; }
            set { m_PurchasedFunctions = value; }
        }

        /// <summary>
        /// Parses the whole firmware string, so it throws FormatException for anything that is not
        /// all digits, such as "D-0347V03.15.00". The modulo keeps the low six digits: "347031500"
        /// gives 31500.
        /// </summary>
        public static int Firmware_VersionAsInt
        {
            get { return int.Parse(m_firmwareversion) % 1000000; }
        }

        /// <summary>
        /// Gives 0 for the default "1", because its type is Unknown, and 0 for any string that
        /// fails to parse.
        /// </summary>
        public static int Release_NumberAsInt
        {
            get 
            {
                return Get_File_Release_NumberAsInt(m_firmwareversion);
            }
        }

        /// <summary>
        /// Strings longer than 8 characters are split as 3-2-2-2 around a "V", so "347031500" gives
        /// prefix + "347V03.15.00" and any characters after the ninth are dropped. Strings of 6 to
        /// 8 characters use only the first six, so "031500" gives prefix + "V03.15.00". Shorter,
        /// null or empty input comes back as prefix plus the raw text, where null adds nothing.
        /// </summary>
        public static string getFormattedFirmwareVersion(string prefix, string strVersion)
        {
            string strNumber = prefix + strVersion;
            if (!string.IsNullOrEmpty(strVersion))
            {
                if (strVersion.Length > 8)
                {
                    strNumber = string.Format("{0}{1}V{2}.{3}.{4}", prefix, strVersion.Substring(0, 3), strVersion.Substring(3, 2), strVersion.Substring(5, 2), strVersion.Substring(7, 2));
                }
                else if (strVersion.Length > 5)
                {
                    strNumber = string.Format("{0}V{1}.{2}.{3}", prefix, strVersion.Substring(0, 2), strVersion.Substring(2, 2), strVersion.Substring(4, 2));                  
                }
            }
            return strNumber;
        }

        /// <summary>
        /// Keeps only what follows the first "V" and strips the dots, so "D-0347V03.15.00" becomes
        /// "031500", which is 31500. Plain digits are taken whole, so "347031500" % 1000000 is also
        /// 31500. Null or empty input returns 999999. Leftover non-digits throw FormatException,
        /// and a number above int.MaxValue throws OverflowException.
        /// </summary>
        public static int getVersionAsInt(string firmwareVer)
        {
            int nFirmware = 999999;
            if (!string.IsNullOrEmpty(firmwareVer))
            {
                if (firmwareVer.Contains("V"))
                {
                    firmwareVer = firmwareVer.Substring(firmwareVer.IndexOf("V") + 1);
                    firmwareVer = firmwareVer.Replace(".", "");
                }
                else if (firmwareVer.Contains("."))
                {
                    firmwareVer = firmwareVer.Replace(".", "");
                }
                nFirmware = int.Parse(firmwareVer) % 1000000;  // remove Mfg and ProdID codes.
            }
            return nFirmware;
        }

        /// <summary>
        /// Any exception is caught and turned into 0. Null input, for example, parses to 999999 in
        /// getVersionAsInt, then throws in getFirmwareType, and ends as 0. Empty input ends as 0
        /// too, because its type is Unknown.
        /// </summary>
        public static int Get_File_Release_NumberAsInt(string fwVersion)
        {
            try
            {
                int nFirmware = getVersionAsInt(fwVersion);  // remove Mfg and ProdID codes.
                EFirmwareType firmwareType = getFirmwareType(fwVersion);

                int nFW = getReleaseNum(nFirmware, firmwareType);

                return nFW;
            }
            catch
            {
                return 0; // unknown firmware, return 0 so nothing will be written
            }
        }

        /// <summary>
        /// The thresholds are checked from the top and the first match wins, so they must stay in
        /// ascending order. FixedFWVersion (33168) is checked before any range and gives 35, where
        /// its range alone would give 30. Examples: M7679 31500 is at most 31599, so 16, and
        /// anything above 33799 is 37. M7651A 10700 is at most 10799, so 17, and anything above
        /// 11599 is 30. Unknown and BootLoader fall through to 0.
        /// </summary>
        public static int getReleaseNum(int iFW, EFirmwareType firmwareType)
        {
            try
            {
                switch (firmwareType)
                {
                    case EFirmwareType.M7679:
                        if (iFW == FixedFWVersion)
                             return 35;
                        else if (iFW <= 30114)
                            return 1;
                        else if (iFW <= 30200)
                            return 2;
                        else if (iFW <= 30201)
                            return 3;
                        else if (iFW <= 30307)
                            return 4;
                        else if (iFW <= 30399)
                            return 5;
                        else if (iFW <= 30599)
                            return 6;
                        else if (iFW <= 30699)
                            return 7;
                        else if (iFW <= 30799)
                            return 8;
                        else if (iFW <= 30899)
                            return 9;
                        else if (iFW <= 30999)
                            return 10;
                        else if (iFW <= 31099)
                            return 12;
                        else if (iFW <= 31199)
                            return 13;
                        else if (iFW <= 31299)
                            return 14;
                        else if (iFW <= 31499)
                            return 15;
                        else if (iFW <= 31599)
                            return 16;
                        else if (iFW <= 31699)
                            return 18;
                        else if (iFW <= 31799)
                            return 19;
                        else if (iFW <= 31899)
                            return 20;
                        else if (iFW <= 31999)
                            return 22;
                        else if (iFW <= 32199)
                            return 23;
                        else if (iFW <= 32299)
                            return 24;
                        else if (iFW <= 32499)
                            return 25;
                        else if (iFW <= 32799)
                            return 26;
                        else if (iFW <= 32899)
                            return 27;
                        else if (iFW <= 32999)
                            return 28;
                        else if (iFW <= 33099)
                            return 29;
                        else if (iFW <= 33199)
                            return 30;
                        else if (iFW <= 33299)
                            return 31;
                        else if (iFW <= 33399)
                            return 32;
                        else if (iFW <= 33499)
                            return 33;
                        else if (iFW <= 33599)
                            return 34;
                        else if (iFW <= 33699)
                            return 35;
                        else if (iFW <= 33799)
                            return 36;
                        else
                            return 37;
                    case EFirmwareType.M7651A:
                        if (iFW <= 10017)
                            return 2;
                        else if (iFW <= 10020)
                            return 4;
                        else if (iFW <= 10199)
                            return 5;
                        else if (iFW <= 10299)
                            return 6;
                        else if (iFW <= 10399)
                            return 9;
                        else if (iFW <= 10499)
                            return 11;
                        else if (iFW <= 10599)
                            return 13;
                        else if (iFW <= 10699)
                            return 15;
                        else if (iFW <= 10799)
                            return 17;
                        else if (iFW <= 10899)
                            return 18;
                        else if (iFW <= 10999)
                            return 20;
                        else if (iFW <= 11099)
                            return 21;
                        else if (iFW <= 11499)
                            return 23;
                        else if (iFW <= 11599)
                            return 26;
                        else
                            return 30;
                }
                return 0;
            }
            catch
            {
                return 0; // unknown firmware, return 0 so nothing will be written
            }
        }

        /// <summary>
        /// Input is matched by its prefix, with or without "D-0": 339 is M7651A, 347 is M7679 and
        /// 349 is BootLoader, and anything else is Unknown. A null argument throws
        /// NullReferenceException from StartsWith.
        /// </summary>
        private static EFirmwareType getFirmwareType(string fwVersion)
        {
            EFirmwareType fwType = EFirmwareType.Unknown;
            if (fwVersion.StartsWith("339") || fwVersion.StartsWith("D-0339"))
            {
                fwType = EFirmwareType.M7651A;
            }
            else if (fwVersion.StartsWith("347") || fwVersion.StartsWith("D-0347"))
            {
                fwType = EFirmwareType.M7679;
            }
            else if (fwVersion.StartsWith("349") || fwVersion.StartsWith("D-0349"))
            {
                fwType = EFirmwareType.BootLoader;
            }
            return fwType;

        }

        /// <summary>
        /// Uses the same two prefixes that getFirmwareType maps to BootLoader. It needs a non-null
        /// firmware string.
        /// </summary>
        public static bool IsBootLoader
        {
            get { return m_firmwareversion.StartsWith("349") || m_firmwareversion.StartsWith("D-0349"); }
        }

        /// <summary>
        /// Both halves read Firmware_VersionAsInt, so the firmware string must be all digits or
        /// int.Parse throws. Example: "347031500" gives 31500 and Is7679 is true, so the result is
        /// true. For an M7651A string the value must reach 10700.
        /// </summary>
        public static bool SupportsFasterUSB
        {
            get { return ((Firmware_VersionAsInt >= 31500) && Is7679) || ((Firmware_VersionAsInt >= 10700) && Is7651); }
        }

        public static bool bAutorecloseOption
        {
            get { return m_bAutorecloseOption; }
            set { m_bAutorecloseOption = value; }
        }
        /// <summary>
        /// Only a "339" prefix gives "M-7651A". Null, strings shorter than three characters and
        /// every other prefix keep "M-7679". The length check means Substring is only reached with
        /// enough characters.
        /// </summary>
        public static string Firmware_Subfolder
        {
            get
            {
                string subfolder = "M-7679";
                try
                {
                    if (m_firmwareversion != null && m_firmwareversion.Length >= 3)
                    {
                        if (m_firmwareversion.Substring(0, 3) == "339")
                        {
                            subfolder = "M-7651A";
                        }
                        else if (m_firmwareversion.Substring(0, 3) == "347")
                        {
                            subfolder = "M-7679";
                        }
                        else
                        {
                            subfolder = "M-7679";  //default
                        }
                    }
                }
                catch
                {
                    CMessages.ShowDebugErrorMessage("Firmware version parse error.");
                }
                return subfolder; //default
            }
        }

        /// <summary>
        /// Has no null or length guard, so Substring throws unless the firmware string has at least
        /// three characters. Every prefix other than "339" gets the M-7679 folder.
        /// </summary>
        public static string Email_Subfolder
        {
            get
            {
                if (m_firmwareversion.Substring(0, 3) == "339")
                {
                    return "M-7651A Support Files";
                }
                else if (m_firmwareversion.Substring(0, 3) == "347")
                {
                    return "M-7679 Support Files";
                }
                else
                {
                    return "M-7679 Support Files"; //default
                }
            }
        }

        public static string UnitSerialNumber
        {
            get { return m_unitSerialNumber; }
            set
            {
                m_unitSerialNumber = value;
            }
        }

        public static string ProfileUserLines
        {
            get { return m_ProfileUserLines; }
            set { m_ProfileUserLines = value; }
        }

        public static string SGILabel
        {
            get { return m_SGILabel; }
            set { m_SGILabel = value; }
        }

        public static string User_Name
        {
            get { return m_Username; }
            set { m_Username = value; }
        }

        public static string[] InputToolTips
        {
            get { return m_inputToolTips; }
            set { m_inputToolTips = value; }
        }

        public static string[] OutputToolTips
        {
            get { return m_outputToolTips; }
            set { m_outputToolTips = value; }
        }

        public static bool[] DatalogAnalogs
        {
            get { return m_dataloganalogs; }
            set { m_dataloganalogs = value; }
        }

        public static bool[] DatalogDigital
        {
            get { return m_datalogdigital; }
            set { m_datalogdigital = value; }
        }

        public static string TW_LED_EQN
        {
            get { return m_twLED_EQN; }
            set { m_twLED_EQN = value; }
        }

        public static string TW_LED_LED
        {
            get { return m_twLED_LED; }
            set { m_twLED_LED = value; }
        }

        public static string TW_LED_BIN
        {
            get { return m_twLED_BIN; }
            set { m_twLED_BIN = value; }
        }

        public static string TW_LED_BAK
        {
            get { return m_twLED_BAK; }
            set { m_twLED_BAK = value; }
        }

        public static string TW_IPS_IPS
        {
            get { return m_twIPS_IPS; }
            set { m_twIPS_IPS = value; }
        }

        public static string TW_IPS_BIN
        {
            get { return m_twIPS_BIN; }
            set { m_twIPS_BIN = value; }
        }

        public static string TW_IPS_BAK
        {
            get { return m_twIPS_BAK; }
            set { m_twIPS_BAK = value; }
        }

        public static string TW_SPF
        {
            get { return m_twSPF; }
            set { m_twSPF = value; }
        }

        public static string TW_SPF_BAK
        {
            get { return m_twSPF_BAK; }
            set { m_twSPF_BAK = value; }
        }

        public static string TW_BTN
        {
            get { return m_twBTN; }
            set { m_twBTN = value; }
        }

        public static string TW_BTN_BAK
        {
            get { return m_twBTN_BAK; }
            set { m_twBTN_BAK = value; }
        }

        public static string TW_WU
        {
            get { return m_twWU; }
            set { m_twWU = value; }
        }

        public static string TW_WU_BAK
        {
            get { return m_twWU_BAK; }
            set { m_twWU_BAK = value; }
        }

        public static string TW_VER
        {
            get { return m_twVER; }
            set { m_twVER = value; }
        }

        public static string TW_SB
        {
            get { return m_twSB; }
            set { m_twSB = value; }
        }

        public static string TW_TM
        {
            get { return m_twTM; }
            set { m_twTM = value; }
        }

        public static string TW_TM_BAK
        {
            get { return m_twTM_BAK; }
            set { m_twTM_BAK = value; }
        }

        public static string TW_SOT
        {
            get { return m_twSOT; }
            set { m_twSOT = value; }
        }

        public static string TW_OST
        {
            get { return m_twOST; }
            set { m_twOST = value; }
        }

        public static string TW_ODT
        {
            get { return m_twODT; }
            set { m_twODT = value; }
        }

        /// <summary>
        /// Clean replaces this with a fresh eight-element array, so a caller that stored the array
        /// reference keeps the old names.
        /// </summary>
        public static string[] ProfileNames
        {
            get { return m_ProfileNames; }
            set { m_ProfileNames = value; }
        }

        /// <summary>
        /// Read-only. Its value of 8 also sizes the profile comment arrays, which hold 9 entries.
        /// </summary>
        public static int MaxProfilesCount
        {
            get { return m_maxProfilesCount; }
        }

        public static int NumberofProfilesCount
        {
            get { return m_iNumberofProfilesCount; }
            set { m_iNumberofProfilesCount = value; }
        }

        public static int TW_PROF_COMM_FILEID
        {
            get { return c_PROF_COMM_FILEID; }
        }

        /// <summary>
        /// Returns the array itself. SetFileNames writes the names into it through this property,
        /// one slot for each profile index from 0 to 8.
        /// </summary>
        public static string[] TW_PROF_COMM
        {
            get { return m_twProfComm; }
        }

        public static string[] TW_PROF_COMM_BAK
        {
            get { return m_twProfCommBak; }
        }

        public static int TW_FILENAMES_FILEID
        {
            get { return c_FILENAMES_FILEID; }
        }

        public static string TW_FILENAME
        {
            get { return m_twFilename; }
            set { m_twFilename = value; }
        }

        public static string TW_CURRENT_TICKS
        {
            get { return m_twCurrentTicks; }
            set { m_twCurrentTicks = value; }
        }

        public static string TW_PREVIOUS_TICKS
        {
            get { return m_twPreviousTicks; }
            set { m_twPreviousTicks = value; }
        }

        /// <summary>
        /// A non-empty ticks string is stored as TW_CURRENT_TICKS and then followed by "_". For
        /// example, "12345" gives "12345_temp_workingLED.eqn" and "12345_ProfComments_3.des" for
        /// profile 3. An empty string sets every name back to its bare constant and leaves
        /// TW_CURRENT_TICKS alone. A null argument passes the check, stores null and gives names
        /// with a leading "_". TW_FILENAME and TW_PREVIOUS_TICKS are not changed.
        /// </summary>
        public static void SetFileNames(string tiks)
        {
            if (tiks != "")
            {
                TW_CURRENT_TICKS = tiks;
                tiks += "_";
            }

            //add support numbered files to file manager
            TW_LED_EQN = tiks + c_twLED_EQN;
            TW_LED_BIN = tiks + c_twLED_BIN;
            TW_LED_LED = tiks + c_twLED_LED;
            TW_LED_BAK = tiks + c_twLED_BAK;
            TW_IPS_IPS = tiks + c_twIPS_IPS;
            TW_IPS_BIN = tiks + c_twIPS_BIN;
            TW_IPS_BAK = tiks + c_twIPS_BAK;
            TW_BTN = tiks + c_twBTN;
            TW_BTN_BAK = tiks + c_twBTN_BAK;
            TW_WU = tiks + c_twWU;
            TW_WU_BAK = tiks + c_twWU_BAK;
            TW_SPF = tiks + c_twSPF;
            TW_SPF_BAK = tiks + c_twSPF_BAK;

            TW_SB = tiks + c_twSB;
            TW_VER = tiks + c_twVER;
            TW_OST = tiks + c_twOST;
            TW_SOT = tiks + c_twSOT;
            TW_TM = tiks + c_twTM;
            TW_TM_BAK = tiks + c_twTM_BAK;
            TW_ODT = tiks + c_twODT;
            // The loop covers every slot of the profile comment arrays, indexes 0 to 8, and builds
            // each name from the format string with its index.
            for (int index = 0; index < TW_PROF_COMM.Length; index++)
            {
                TW_PROF_COMM[index] = tiks + string.Format(c_PROF_COMM, index);
                TW_PROF_COMM_BAK[index] = tiks + string.Format(c_PROF_COMM_BAK, index);
            }        
        }

        public static int SetIPSProfile
        {
            get
            {
                return m_setIPSProfile;                
            }
            set
            {
                m_setIPSProfile = value;
            }
        }
        
        /// <summary>
        /// Builds eight separate arrays, so renaming an entry for one profile leaves the other
        /// profiles unchanged. It also replaces CmnIpslogicList with a new array, so callers that
        /// kept the old one are not updated.
        /// </summary>
        public static void InitIPSNamesLists()
        {
            ipsList = new List<string[]>();
            for (int k = 0; k < 8; k++) 
            {
                ipsList.Add( new string[] { "IPSLOGIC #1", "IPSLOGIC #2", "IPSLOGIC #3", 
                                        "IPSLOGIC #4", "IPSLOGIC #5", "IPSLOGIC #6", "IPSLOGIC #7", "IPSLOGIC #8" });
            }
            CmnIpslogicList = new string[] { "CS IPSLOGIC #1", "CS IPSLOGIC #2", "CS IPSLOGIC #3", 
                                        "CS IPSLOGIC #4", "CS IPSLOGIC #5", "CS IPSLOGIC #6", "CS IPSLOGIC #7", "CS IPSLOGIC #8" };
        }

        /// <summary>
        /// The first read fixes the profile through SetIPSProfile, even when ipsList is null. After
        /// that, changes to profileStatus do not change which list comes back until SetIPSProfile
        /// is assigned again. A profile index outside 0 to 7 throws ArgumentOutOfRangeException
        /// from the List indexer.
        /// </summary>
        public static string[] IpslogicList
        {
            get
            {
                if (SetIPSProfile == -1)
                {
                    SetIPSProfile = profileStatus;
                }
                if (ipsList == null)
                {
                    return IpslogicListFixed;
                }
                else
                {
                    return ipsList[SetIPSProfile];
                }
            }
        }

        /// <summary>
        /// The array is rebuilt on every read from the current release number, and the last result
        /// is kept in m_ChannelNames. Above 24 the table has 20 entries including "Global
        /// IPSlogic", from 12 to 24 it has 19, and at 11 or below it has 18. Indexes therefore
        /// shift between releases: "USB Channel" is at index 5, 4 or 3.
        /// </summary>
        public static string[] ChannelNames
        {
            get
            {
                if (Release_NumberAsInt > 24)
                {
                    m_ChannelNames = new string[]
                    { 
                        "HLT (MM) Inactive", 
                        "Front Panel Button", 
                        "IPSlogic", 
                        "Input contacts", 
                        "Global IPSlogic", 
                        "USB Channel",
                        "Serial Port 4",
                        "Serial Port 1",
                        "Modbus Ethernet Ch1",
                        "Modbus Ethernet Ch2",
                        "Modbus Ethernet Ch3",
                        "Modbus Ethernet Ch4",
                        "Dnp Tcp Ethernet Ch1",
                        "Dnp Tcp Ethernet Ch2",
                        "Dnp Tcp Ethernet Ch3",
                        "Dnp Tcp Ethernet Ch4",
                        "Dnp Udp Ethernet Ch1",
                        "Dnp Udp Ethernet Ch2",
                        "Dnp Udp Ethernet Ch3",
                        "Dnp Udp Ethernet Ch4"
                    };
                }
                else if (Release_NumberAsInt > 11)
                {
                    m_ChannelNames = new string[]
                    { 
                        "HLT (MM) Inactive", 
                        "Front Panel Button", 
                        "IPSlogic", 
                        "Input contacts", 
                        "USB Channel",
                        "Serial Port 4",
                        "Serial Port 1",
                        "Modbus Ethernet Ch1",
                        "Modbus Ethernet Ch2",
                        "Modbus Ethernet Ch3",
                        "Modbus Ethernet Ch4",
                        "Dnp Tcp Ethernet Ch1",
                        "Dnp Tcp Ethernet Ch2",
                        "Dnp Tcp Ethernet Ch3",
                        "Dnp Tcp Ethernet Ch4",
                        "Dnp Udp Ethernet Ch1",
                        "Dnp Udp Ethernet Ch2",
                        "Dnp Udp Ethernet Ch3",
                        "Dnp Udp Ethernet Ch4"
                    };
                }
                else
                {
                    m_ChannelNames = new string[]
                    { 
                        "HLT (MM) Inactive", 
                        "Front Panel Button", 
                        "Input contacts", 
                        "USB Channel",
                        "Serial Port 4",
                        "Serial Port 1",
                        "Modbus Ethernet Ch1",
                        "Modbus Ethernet Ch2",
                        "Modbus Ethernet Ch3",
                        "Modbus Ethernet Ch4",
                        "Dnp Tcp Ethernet Ch1",
                        "Dnp Tcp Ethernet Ch2",
                        "Dnp Tcp Ethernet Ch3",
                        "Dnp Tcp Ethernet Ch4",
                        "Dnp Udp Ethernet Ch1",
                        "Dnp Udp Ethernet Ch2",
                        "Dnp Udp Ethernet Ch3",
                        "Dnp Udp Ethernet Ch4"
                    };
                }
                return m_ChannelNames;
            }
        }

        /// <summary>
        /// Uses the same thresholds as ChannelNames and keeps the same order, so index i here is
        /// the short form of ChannelNames[i]. Index 0 is empty, and every other entry ends with a
        /// space so it can be put in front of other text.
        /// </summary>
        public static string[] ChannelNamesAbbr
        {
            get
            {
                if (Release_NumberAsInt > 24)
                {
                    m_ChannelNamesAbbr = new string[]
                    { 
                        "", 
                        "HMI ", 
                        "IPS ", 
                        "Input ",
                        "CS IPS ",
                        "USB " ,
                        "Serial4 " ,
                        "Serial1 ",
                        "MB Ch1 ",
                        "MB Ch2 ",
                        "MB Ch3 ",
                        "MB Ch4 ",
                        "DNP TCP1 ",
                        "DNP TCP2 ",
                        "DNP TCP3 ",
                        "DNP TCP4 ",
                        "DNP UDP1 ",
                        "DNP UDP2 ",
                        "DNP UDP3 ",
                        "DNP UDP4 "
                    };
                }
                else if (Release_NumberAsInt > 11)
                {
                    m_ChannelNamesAbbr = new string[]
                    { 
                        "", 
                        "HMI ", 
                        "IPS ", 
                        "Input ",
                        "USB " ,
                        "Serial4 " ,
                        "Serial1 ",
                        "MB Ch1 ",
                        "MB Ch2 ",
                        "MB Ch3 ",
                        "MB Ch4 ",
                        "DNP TCP1 ",
                        "DNP TCP2 ",
                        "DNP TCP3 ",
                        "DNP TCP4 ",
                        "DNP UDP1 ",
                        "DNP UDP2 ",
                        "DNP UDP3 ",
                        "DNP UDP4 "
                    };
                }
                else
                {
                    m_ChannelNamesAbbr = new string[]
                    { 
                        "", 
                        "HMI ", 
                        "Input ",
                        "USB " ,
                        "Serial4 " ,
                        "Serial1 ",
                        "MB Ch1 ",
                        "MB Ch2 ",
                        "MB Ch3 ",
                        "MB Ch4 ",
                        "DNP TCP1 ",
                        "DNP TCP2 ",
                        "DNP TCP3 ",
                        "DNP TCP4 ",
                        "DNP UDP1 ",
                        "DNP UDP2 ",
                        "DNP UDP3 ",
                        "DNP UDP4 "
                    };
                }
                return m_ChannelNamesAbbr;
            }                
        }

        public static bool UsingFileCompare
        {
            get { return m_UsingFileCompare; }
            set { m_UsingFileCompare = value; }
        }

        public static int IsFileNewOrOpen
        {
            get { return m_IsFileNewOrOpen; }
            set { m_IsFileNewOrOpen = value; }
        }
        /// <summary>
        /// True only for the value 2. Any other value of IsFileNewOrOpen, including 0 after Clean,
        /// counts as not new.
        /// </summary>
        public static bool IsFileNew
        {
            get { return m_IsFileNewOrOpen == 2; }
        }

        public static bool NamePlateWrite
        {
            get { return m_NamePlateWrite; }
            set { m_NamePlateWrite = value; }
        }

        public static bool[] HLTSpecialConditions
        {
            get { return m_HLTSpecialConditions; }
            set { m_HLTSpecialConditions = value; }
        }

        public static int EthernetHardware
        {
            get { return m_EthernetHardware; }
            set { m_EthernetHardware = value; }
        }

        public static string InterfaceTypeStr
        {
            get { return m_InterfaceTypeStr; }
            set { m_InterfaceTypeStr = value; }
        }

        /// <summary>
        /// Release 23 or higher. For M7679 that means a version above 32099. For M7651A it means
        /// above 11099, so 11100 gives 23 and true.
        /// </summary>
        public static bool isCommentsAvailable()
        {
            return Release_NumberAsInt >= 23;
        }

        public static int AnaOutHWIndex
        {
            get { return 3; }
        }

        public static int AnaOutComm1Index
        {
            get { return 2; }
        }

        public static string PPF_Folder
        {
            get { return m_ppfFolder; }
            set { m_ppfFolder = value; }
        }

        public static bool CommDllDebugMode
        {
            get { return m_commDllDebugMode; }
            set { m_commDllDebugMode = value; }
        }

        public static int EthernetTimeOut
        {
            get { return m_ethernetTimeOut; }
            set { m_ethernetTimeOut = value; }
        }

        public static int EthernetDisconnectTimeOut
        {
            get { return m_ethernetDisconnectTimeOut; }
            set { m_ethernetDisconnectTimeOut = value; }
        }

        /// <summary>
        /// Declared after most fields, so it is created late in the static initializer order. Clean
        /// replaces it with a new instance.
        /// </summary>
        public static CRBSMS m_rbsms = new CRBSMS();

        public static CRBSMS RBSMS
        {
            get { return m_rbsms; }
            set { m_rbsms = value; }
        }


        /// <summary>
        /// Clean does not reset this, so the permission lookups below keep using the same user
        /// object until something assigns LoggedUser.
        /// </summary>
        public static CAccessRoles m_loggedUser = new CAccessRoles();
        public static CAccessRoles LoggedUser
        {
            get { return m_loggedUser; }
            set { m_loggedUser = value; }
        }

        /// <summary>
        /// Looks up the key in the logged-in user's function table and converts its Permission with
        /// Convert.ToInt16 before casting to Roles. Example: a Permission of "1" gives ReadWrite. A
        /// number with no matching Roles member passes through as an unnamed value.
        /// </summary>
        public static Roles GetFunctionPermission(string key)
        {
            return (Roles)System.Convert.ToInt16(ContextStaticVaris.LoggedUser.AccessFunctions[key].Permission);
        }
        
        /// <summary>
        /// Works the same way as GetFunctionPermission but reads the user's menu table.
        /// </summary>
        public static Roles GetMenuPermission(string key)
        {
            return (Roles)System.Convert.ToInt16(ContextStaticVaris.LoggedUser.AccessMenus[key].Permission);
        }

        /// <summary>
        /// Works the same way as GetFunctionPermission but reads the user's setting table.
        /// </summary>
        public static Roles GetSettingPermission(string key)
        {
            return (Roles)System.Convert.ToInt16(ContextStaticVaris.LoggedUser.AccessSettings[key].Permission);
        }

        /// <summary>
        /// Release 34 or higher. M7651A release numbers stop at 30, so this is false for that
        /// firmware type. For M7679 the version must be above 33499, or equal to FixedFWVersion,
        /// which maps to 35.
        /// </summary>
        public static bool isSotOstTrigFilesAvailable()
        {
            return Release_NumberAsInt >= 34;
        }

        /// <summary>
        /// getReleaseNum checks this exact value before its ranges and gives it release 35.
        /// </summary>
        public static int FixedFWVersion
        {
            get { return 33168; }
        }

        /// <summary>
        /// Release 37 is reached only by M7679 versions above 33799, so this is false for every
        /// other firmware type.
        /// </summary>
        public static bool isODTFilesAvailable()
        {
            return Release_NumberAsInt >= 37;
        }

    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using IPSLogicCmn;
using LogicDll;

namespace EquationMaker
{
    // parses IPS logic diagrams and outputs equations

    public partial class FormEquationMaker : Form
    {
        #region Private Members

        /// <summary>
        /// Chooses between the IPS and LED pipelines: which logic map is opened, which top-level
        /// circuit names count toward gate limits, which .bin name the result gets and which
        /// status-bit set is loaded. Form1_Load derives it from m_state, so it is only set once
        /// Load has started.
        /// </summary>
        private IPSLogic.LogicType m_logicType;
        /// <summary>
        /// Names from statusbits.txt, loaded once in Form1_Load. getAllElements asks it which
        /// numbered elements exist when expanding aggregate names, so that expansion needs it
        /// loaded first.
        /// </summary>
        private CStatusBits m_statBits = null;
        /// <summary>
        /// Mode code held in m_state; the other codes follow the nested class below. The
        /// constructor picks one from the first two command-line arguments and Form1_Load runs the
        /// matching branch. m_state stays 0 when no argument pattern matches.
        /// </summary>
        private const int GENERATE_LED_EQNS = 1;

        /// <summary>
        /// Numbers IC (sub-circuit) instances while GetFeedingGate walks into them, so stateful
        /// gates inside different instances get different names. The top of m_nestingLevel is the
        /// id of the instance being walked, and 0 stands for the edited circuit itself.
        /// </summary>
        private class ICIdentification
        {
            /// <summary>
            /// Last id handed out. Ids start at 1 because the counter is bumped before use.
            /// </summary>
            private int m_ICNum;
            /// <summary>
            /// Stack&lt;int&gt;.First() enumerates from the top, so First() returns the most
            /// recently pushed id.
            /// </summary>
            private Stack<int> m_nestingLevel = new Stack<int>();
            /// <summary>
            /// The key joins the IC gate ID with the enclosing instance id. Reaching the same IC
            /// gate under the same parent again therefore reuses its id instead of making a new
            /// one.
            /// </summary>
            private Dictionary<string, int> m_processedIC = new Dictionary<string, int>();

            public ICIdentification()
            {
                // The base 0 stands for the top-level circuit and keeps getCurrID and generateICId
                // from reading an empty stack.
                m_nestingLevel.Push(0);
            }

            /// <summary>
            /// Pushes the id for IC gate strGateID inside the current instance. Example: at top
            /// level, gate 5 gives key IC_5_0, which is new, so id 1 is pushed; inside it, gate 3
            /// gives IC_3_1 and id 2; walking gate 5 at top level again finds IC_5_0 and pushes 1
            /// again. Each call must be matched by popOldId.
            /// </summary>
            internal void generateICId(string strGateID)
            {
                string icKey = string.Format("IC_{0}_{1}", strGateID, m_nestingLevel.First());
                if (m_processedIC.ContainsKey(icKey))
                {
                    m_nestingLevel.Push(m_processedIC[icKey]);
                }
                else
                {
                    m_ICNum++;
                    m_nestingLevel.Push(m_ICNum);
                    m_processedIC.Add(icKey, m_ICNum);
                }
            }
            /// <summary>
            /// Returns to the enclosing instance. GetFeedingGate calls it once the IC's outputs
            /// have been walked, before the IC's inputs are resolved in the outer circuit.
            /// </summary>
            internal void popOldId()
            {
                m_nestingLevel.Pop();
            }
            internal int getCurrID()
            {
                return m_nestingLevel.First();
            }
        }

        /// <summary>
        /// Remaining mode codes; the constructor shows which arguments select each one.
        /// </summary>
        private const int CLEAN_LED_EQNS = 2;
        private const int PROCESS_LED_CIRCUIT = 3;
        private const int GENERATE_IPS_EQNS = 4;
        private const int CLEAN_IPS_EQNS = 5;
        private const int PROCESS_IPS_CIRCUIT = 6;
        private const int COPY_IPS_PROFILES = 7;
        private const int CHECK_IPS_FILE = 8;
        private const int GENERATE_BIN_FILE = 9;

        private int m_state = 0;
        /// <summary>
        /// Per-type tally of the gate kinds the firmware limits: delays, edges (positive and
        /// negative counted together), latches, global latches and counters. The same type holds
        /// both counts and limits, and the operators work field by field.
        /// </summary>
        private class GatesCnt
        {
            public int delay = 0;
            public int edge = 0;
            public int latch = 0;
            public int glbLatch = 0;
            public int counter = 0;

            public GatesCnt() { }
            /// <summary>
            /// The argument order is delay, edge, latch, counter, global latch, which differs from
            /// the field order, so callers must pass counter before glbLatch.
            /// </summary>
            public GatesCnt(int delayGateCnt, int edgeGateCnt, int latchGateCnt, int cntGateNum, int glbLatchGateCnt)
            {
                delay = delayGateCnt;
                edge = edgeGateCnt;
                latch = latchGateCnt;
                counter = cntGateNum;
                glbLatch = glbLatchGateCnt;
            }
            /// <summary>
            /// Adds in place, unlike operator +, which returns a new object; used to add up counts
            /// over several circuits.
            /// </summary>
            public void plus(GatesCnt addItem)
            {
                delay += addItem.delay; edge += addItem.edge; latch += addItem.latch; counter += addItem.counter; glbLatch += addItem.glbLatch;
            }
            /// <summary>
            /// Gives the remaining budget. For example, a delay limit of 16 minus 7 delays used
            /// elsewhere leaves 9.
            /// </summary>
            public static GatesCnt operator -(GatesCnt left, GatesCnt right)
            {
                return new GatesCnt()
                {
                    delay = left.delay - right.delay,
                    edge = left.edge - right.edge,
                    latch = left.latch - right.latch,
                    counter = left.counter - right.counter,
                    glbLatch = left.glbLatch - right.glbLatch,
                };
            }
            public static GatesCnt operator +(GatesCnt left, GatesCnt right)
            {
                return new GatesCnt()
                {
                    delay = left.delay + right.delay,
                    edge = left.edge + right.edge,
                    latch = left.latch + right.latch,
                    counter = left.counter + right.counter,
                    glbLatch = left.glbLatch + right.glbLatch,
                };
            }
            /// <summary>
            /// Multiplies every field by the same factor.
            /// </summary>
            public static GatesCnt operator *(GatesCnt left, int right)
            {
                return new GatesCnt()
                {
                    delay = left.delay * right,
                    edge = left.edge * right,
                    latch = left.latch * right,
                    counter = left.counter * right,
                    glbLatch = left.glbLatch * right,
                };
            }
        }

        #region  set limits for Gates 
        /// <summary>
        /// These limits are static and writable. The constructor raises all of them except the
        /// counter limit to 64 for release 22 and later, and because they are static the raised
        /// values last for the rest of the process.
        /// </summary>
        public static int LOGIC_DELAY_ELEMENTS_LIMIT = 16;
        public static int LOGIC_EDGE_ELEMENTS_LIMIT = 32;
        public static int LOGIC_LATCH_ELEMENTS_LIMIT = 32;
        public static int LOGIC_GLBLATCH_ELEMENTS_LIMIT = 32;
        public static int LOGIC_CNT_ELEMENTS_LIMIT = 16;
        #endregion

        /// <summary>
        /// Built from the static limits during field initialisation, which runs before the
        /// constructor body. The constructor rebuilds it after raising the limits; readonly still
        /// allows that inside the constructor.
        /// </summary>
        private readonly GatesCnt GatesLimits = new GatesCnt(LOGIC_DELAY_ELEMENTS_LIMIT, LOGIC_EDGE_ELEMENTS_LIMIT,
                                                    LOGIC_LATCH_ELEMENTS_LIMIT, LOGIC_CNT_ELEMENTS_LIMIT, LOGIC_GLBLATCH_ELEMENTS_LIMIT);


        /// <summary>
        /// Second backslash-separated part of the third command-line argument. When it is set,
        /// Form1_Load appends it to the root folder to form the working directory.
        /// </summary>
        private string m_IPSLogicSubFolder = null;
        /// <summary>
        /// Folder that every relative file name resolves against once Form1_Load makes it the
        /// current directory.
        /// </summary>
        private string m_strWorkingDirectory = "";
        private string m_strRootDirectory = "";
        /// <summary>
        /// ProcessNodeList recreates this for each circuit, so IC instance numbering starts again
        /// at 1 for every circuit file processed.
        /// </summary>
        private ICIdentification m_icIdlogic = null;
        //Parameters that can be obtained from commandline
        //=================================================
        private string m_strProfileName = "";
        /// <summary>
        /// IPS modes put names such as Profile2 and IPSLogic5 here, LED modes names such as
        /// Color_Red and LED7. GenString and GenLEDString parse the numbers out of them.
        /// </summary>
        private string m_strLogicName = "";
        //=================================================
        private StringBuilder output = new StringBuilder(); // for reading and writing xml
        /// <summary>
        /// Template read by MakeXMLFileForEditting: an XML declaration and an empty CircuitGroup
        /// root, into which the extracted circuit is written.
        /// </summary>
        string xmlString1 = "<?xml version='1.0' encoding='utf-8'?>\r\n        <CircuitGroup Version='1.2'>\r\n        </CircuitGroup>";
        //variables for including empty circuit on output
        private readonly string EmptyInput = "EMPTY";
        //========================================================================
        private string m_equationError = "";

        // global variables

        private string m_curDir = "";
        /// <summary>
        /// Bare file name of the .gcg being edited. ProcessEightLogics and ProcessRedAndGreenLEDs
        /// keep the file with this name when they delete their temporary copies.
        /// </summary>
        private string m_circuitEditFile = "";
        /// <summary>
        /// Trace text appended during the gate walk and shown in textBox2; cleanLosContainers
        /// empties it.
        /// </summary>
        private string m_equationstring = "";
        /// <summary>
        /// Path of the merged equation file last written by MakeBigInputEqnFile or
        /// MakeBigLEDInputEqnFile. GenerateLUTs compiles this file and falls back to ipslogic.eqn
        /// while it is still empty.
        /// </summary>
        private string m_outputfilename = "";

        /// <summary>
        /// Default folder name under the application-data folder, replaced by the first part of the
        /// third command-line argument.
        /// </summary>
        private string m_IPSLogicFolder = "M-7679";
        private bool m_is7679 = true;
        /// <summary>
        /// Drives the edit loops in Form1_Load. Each pass sets it to true, and the checks in the
        /// Process_ methods and the merge methods set it to false, which shows the error and
        /// reopens the editor.
        /// </summary>
        private bool m_editAccepted = false;
        /// <summary>
        /// Name of the application-data subfolder, chosen in the constructor from where the program
        /// runs.
        /// </summary>
        private string appName;

        /// <summary>
        /// Old-to-new input name pairs. ModifyInputNames applies them to each per-circuit equation
        /// text for release 22 and later, before the texts are merged.
        /// </summary>
        private Dictionary<string, string> oldNewF59N_IDs = new Dictionary<string, string>()
        {
            {"F59N_P","F59N_1_P"},
            {"F59N_T","F59N_1_T"},
            {"F59N_CHG_P","F59N_1_CHG_P"},
            {"F59N_CHG_T","F59N_1_CHG_T"}
        };

        /// <summary>
        /// Attributes of one gate element as read by getGateAttributes. Delay and counter instances
        /// are kept in los_Delays and los_Counters; the firmware renaming later overwrites gateID
        /// with the element's firmware index and sets isUsed, and MakeElementsXMl writes the used
        /// ones out.
        /// </summary>
        private class GateAttributes
        {
            public string gateType = "";
            public string gateName = "";
            public string gateID = "";
            /// <summary>
            /// Returns the Index attribute when one was read, otherwise the ID parsed as an
            /// integer; int.Parse throws when the ID is not numeric.
            /// </summary>
            public int GateIndex
            {
                get
                {
                    if (gateIndex == -1)
                        return int.Parse(gateID);
                    else
                        return gateIndex;
                }
                set
                {
                    gateIndex = value;
                }
            }
            /// <summary>
            /// Rise and fall times, counter preset, compare value and compare logic are kept as the
            /// raw attribute text and copied unchanged into elements.xml.
            /// </summary>
            public string strRiseDelay = "";
            public string strFallDelay = "";
            public string strPreset = "";
            public string strCompare = "";
            public string strCompLogic = "";

            /// <summary>
            /// Set only by the firmware renaming, so MakeElementsXMl writes only elements that
            /// appear in the merged INORDER list.
            /// </summary>
            public bool isUsed = false;
            /// <summary>
            /// Number of input ports GetFeedingGate walks. The cases for buffers, edges, delays,
            /// NOT and counters override it.
            /// </summary>
            public int numInputs = 0;
            /// <summary>
            /// -1 means no Index attribute was seen.
            /// </summary>
            private int gateIndex = -1;
        };

        /// <summary>
        /// Delay gates keyed by their output name, for example IPS3_Delay_7_0_O. GetFeedingGate
        /// fills it and only ProcessEightLogics clears it, so it covers every circuit in one merge.
        /// </summary>
        private Dictionary<string, GateAttributes> los_Delays = new Dictionary<string, GateAttributes>();
        /// <summary>
        /// Counter gates, keyed the same way by their _O output name.
        /// </summary>
        private Dictionary<string, GateAttributes> los_Counters = new Dictionary<string, GateAttributes>();
        /// <summary>
        /// Counter input suffixes in port order: port 0 is L, 1 is RST, 2 is CD, 3 is CU.
        /// GetFeedingGate and the counter renaming both rely on this order.
        /// </summary>
        private readonly string[] CounterInputs = new string[] { "L", "RST", "CD", "CU" };

        /// <summary>
        /// Names that go into the OUTORDER header: circuit outputs and the input side of each
        /// stateful element.
        /// </summary>
        private List<string> los_Outputs = new List<string>();
        /// <summary>
        /// Names that go into the INORDER header: real inputs, status bits and the output side of
        /// each stateful element. The firmware renaming numbers elements by their position in this
        /// list.
        /// </summary>
        private List<string> los_Inputs = new List<string>();
        /// <summary>
        /// Amber LED outputs, which MakeBigLEDInputEqnFile keeps apart from los_Outputs and
        /// FixAmberLEDs merges in later.
        /// </summary>
        private List<string> los_Ambers = new List<string>();
        /// <summary>
        /// Merged equation lines, each ending in ;\r\n.
        /// </summary>
        private List<string> los_Equations = new List<string>();



        /// <summary>
        /// Prefix made of the current circuit output name plus an underscore, for example IPS3_.
        /// ProcessNodeList sets it, and it is put before every stateful element name so that
        /// elements from different circuits do not share names.
        /// </summary>
        private string m_IPSName = "";
        /// <summary>
        /// Path of the circuit file the Process_ methods read. ProcessEightLogics,
        /// ProcessRedAndGreenLEDs and EditTheXMLFilePasses each overwrite it.
        /// </summary>
        private string m_strFileName = "";
        /// <summary>
        /// Fourth command-line argument; in CHECKIPS mode it is a comma-separated pair of paths.
        /// </summary>
        private string m_ipsFileName = "";

        /// <summary>
        /// Release number taken from the -fv argument. With no -fv it stays -1, so every &gt;= test
        /// fails and every &lt; test passes.
        /// </summary>
        private int m_Release_NumberAsInt = -1;
        /// <summary>
        /// Shared parsed circuit. The Process_ methods load it and the gate walk queries it by
        /// XPath, so only one circuit can be walked at a time.
        /// </summary>
        private readonly XmlDocument m_doc = new XmlDocument();

        #endregion

        #region Init
        /// <summary>
        /// Reads the positional arguments: profile name, logic name, folder (optionally
        /// folder\subfolder) and file name. A -fv argument may sit anywhere and does not take a
        /// position. Example: Profile2 IPSLogic5 Folder\Sub -fv30 gives profile Profile2, logic
        /// IPSLogic5, folder Folder, subfolder Sub, release 30 and the PROCESS_IPS_CIRCUIT mode.
        /// </summary>
        public FormEquationMaker(string[] args)
        {
            InitializeComponent();

            m_strProfileName = "";
            m_strLogicName = "";

            if (args != null)
            {
                int i = 0;
                foreach (string arg in args)
                {
                    if (arg.StartsWith("-fv"))
                    {
                        // int.Parse throws when no digits follow -fv, and the exception leaves the
                        // constructor.
                        m_Release_NumberAsInt = int.Parse(arg.Substring("-fv".Length));
                        continue;
                    }

                    // i counts only positional arguments, because the -fv case continues before
                    // the increment.
                    switch (i)
                    {
                        case 0: m_strProfileName = arg; break;
                        case 1: m_strLogicName = arg; break;
                        case 2: 
                            // Only the first two backslash-separated parts are used.
                            var _logicPath = arg.Split('\\');
                            m_IPSLogicFolder = _logicPath[0];
                            if (_logicPath.Length > 1)
                                m_IPSLogicSubFolder = _logicPath[1];
                            break;
                        case 3: m_ipsFileName = arg; break;
                        default: break;
                    }
                    i++;
                }
            }
            // From release 22 the delay, edge, latch and global-latch limits become 64; the
            // counter limit stays 16.
            if (m_Release_NumberAsInt >= 22)
            {
                LOGIC_DELAY_ELEMENTS_LIMIT = 64;
                LOGIC_EDGE_ELEMENTS_LIMIT = 64;
                LOGIC_LATCH_ELEMENTS_LIMIT = 64;
                LOGIC_GLBLATCH_ELEMENTS_LIMIT = 64;
                GatesLimits = new GatesCnt(LOGIC_DELAY_ELEMENTS_LIMIT, LOGIC_EDGE_ELEMENTS_LIMIT,
                                           LOGIC_LATCH_ELEMENTS_LIMIT, LOGIC_CNT_ELEMENTS_LIMIT, LOGIC_GLBLATCH_ELEMENTS_LIMIT);
            }

            // Mode choice. IPS with GENERATE builds the IPS equations, and IPS with anything else
            // only closes. IPSLOGIC with CHECKIPS checks a file. LED works like IPS. Otherwise a
            // profile name containing Profile selects copy (when the logic name contains Copy) or
            // edit, Color selects LED edit, and BINFILE compiles only.
            if (m_strProfileName == "IPS")
            {
                if (m_strLogicName == "GENERATE")
                {
                    m_state = GENERATE_IPS_EQNS;
                }
                else
                {
                    m_state = CLEAN_IPS_EQNS;
                }

            }
            else if (m_strProfileName == "IPSLOGIC")
            {
                if (m_strLogicName == "CHECKIPS")
                {
                    m_state = CHECK_IPS_FILE;
                }
            }
            else if (m_strProfileName == "LED")
            {
                if (m_strLogicName == "GENERATE")
                {
                    m_state = GENERATE_LED_EQNS;
                }
                else
                {
                    m_state = CLEAN_LED_EQNS;
                }
            }
            else
            {
                if ((m_strProfileName!=null) && m_strProfileName.Contains("Profile"))
                {
                    if(m_strLogicName.Contains("Copy"))
                        m_state = COPY_IPS_PROFILES;
                    else
                        m_state = PROCESS_IPS_CIRCUIT;
                }
                else if (m_strProfileName.Contains("Color"))
                    m_state = PROCESS_LED_CIRCUIT;
                else if (m_strProfileName.Contains("BINFILE"))
                    m_state = GENERATE_BIN_FILE;
            }

            // Picks the application-data subfolder name from whether the startup folder ends with
            // one fixed folder name.
            appName = Application.StartupPath.EndsWith(Path.DirectorySeparatorChar + "IPScom S-7600 Lab") ? "IPSCOM_LAB" : "IPSCOM";

            // The root is <LocalApplicationData>\<appName>\<folder>.
            m_strRootDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\" + appName + @"\" + m_IPSLogicFolder;
            // Set from whether the folder name contains a fixed substring.
            m_is7679 = m_IPSLogicFolder.Contains("7679");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs the mode picked in the constructor and then closes the form, so the window is
        /// mostly a batch step. Shared setup comes first: working directory, logic type, status
        /// bits, current directory and removal of old outputs.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // With a subfolder the work happens in <root>\<sub>, otherwise in the root.
            if (!String.IsNullOrEmpty(m_IPSLogicSubFolder))
            {
                m_strWorkingDirectory = string.Format(@"{0}\{1}", m_strRootDirectory, m_IPSLogicSubFolder);
            }
            else
            {
                m_strWorkingDirectory = m_strRootDirectory;
            }
            // Saved so Form1_FormClosed can restore it.
            m_curDir = Directory.GetCurrentDirectory();
            // Every mode other than the three LED ones, including 0, is treated as IPS.
            m_logicType = (m_state == GENERATE_LED_EQNS || m_state == CLEAN_LED_EQNS || m_state == PROCESS_LED_CIRCUIT) ? IPSLogic.LogicType.LED : IPSLogic.LogicType.IPS;
            try
            {
                // Status bits must load before any equation work, because aggregate-name expansion
                // reads them. On failure the message goes to log.txt and the form closes.
                m_statBits = new CStatusBits(m_logicType);
                m_statBits.LoadStatusBits(m_strWorkingDirectory + @"\statusbits.txt");
            }
            catch(Exception exp)
            {
                File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + (exp.Message));
                Close();
                return;
            }
            try
            {
                // Many later file names are relative (bin files, log.txt, .gcg names, the map in
                // updateBigLogicMapWithNewCircuits, logic_log), so they only reach the working
                // directory after this call.
                Directory.SetCurrentDirectory(m_strWorkingDirectory);
            }
            catch (DirectoryNotFoundException)
            {
                File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message: The specified directory does not exist.");
                Close();
                return;
            }
            // Removes output files left by an earlier run, so their presence later reflects this
            // run only.
            cleanFolder();
            // CHECKIPS: the file argument is 'circuitFile,markerFile'. When the circuit file has
            // no UserInput gate under any Profile/Circuit, the marker file is recreated holding a
            // single zero byte. Close() does not leave this method, so execution continues below,
            // where no later mode branch matches this mode.
            if (m_state == CHECK_IPS_FILE)
            {
                bool emptyLogic = false;
                m_strFileName = m_strWorkingDirectory + @"\" + m_ipsFileName;
                string[] files = m_ipsFileName.Split(',');
                if (File.Exists(files[0]))
                {
                    // Called with the mode's argument names as profile and logic. It rewrites
                    // files[0] only if the map holds a circuit at that profile/logic path;
                    // otherwise it returns true and leaves the file as it was.
                    MakeXMLFileForEditting(files[0], m_strProfileName, m_strLogicName);
                    using (XmlReader reader = XmlReader.Create(new StreamReader(files[0])))
                    {
                        m_doc.Load(reader);
                        m_doc.DocumentElement.ToString();
                        // This path expects the full map layout with Profile elements, not the
                        // single-circuit layout of a .gcg file.
                        XmlNodeList nl = m_doc.SelectNodes("/CircuitGroup/Profile/Circuit/Gates/Gate[@Type='UserInput']");
                        if(nl.Count ==0)
                            emptyLogic = true;
                        reader.Close();
                    }
                }
                // Only the empty case touches files[1], so a single path is enough when the logic
                // has inputs.
                if(emptyLogic)
                {
                    if (File.Exists(files[1]))
                    {
                        File.Delete(files[1]);
                    }
                    if(!File.Exists(files[1]))
                    {
                        using (var fs = File.Create(files[1]))
                        {
                            fs.WriteByte(0);
                        }
                    }

                }
                Close();
            }
            // Shows the lutrom files already present, for either logic type.
            if(m_logicType == IPSLogic.LogicType.IPS)
                UpdateLutromList();
            else
                UpdateLEDLutromList();

            // Builds bigled.eqn from every colour/LED circuit; on failure the error text goes to
            // log.txt.
            if (m_state == GENERATE_LED_EQNS)
            {
                if (!MakeBigLEDInputEqnFile(false))
                    File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + (m_equationError));
                Close();
            }

            else if (m_state == CLEAN_LED_EQNS)
            {
                Close();
            }
            else if (m_state == PROCESS_LED_CIRCUIT)
            {
                // LED edit: back up logicmap.led, extract the circuit to <Color>_<LED>.gcg, then
                // keep running the editor until an outcome is accepted.
                string origleddestFilename = m_strWorkingDirectory + @"\logicmap.led";
                m_circuitEditFile = m_strProfileName + "_" + m_strLogicName + ".gcg";
                
                // File.Copy throws here when logicmap.led does not exist.
                File.Copy(origleddestFilename, origleddestFilename + "_bak", true);
                MakeXMLFileForEditting(m_circuitEditFile, m_strProfileName, m_strLogicName);
                string equation1, equation2;
                m_editAccepted = false;
                while (!m_editAccepted)
                {
                    // Editor outcome: 0 means saved, -1 means save while overriding errors, a
                    // positive value is a copy request, and -99 means cancelled or failed.
                    int passResult = EditTheXMLFilePasses();
                    // Assumed accepted. A failed check inside sets it back to false, which shows
                    // the error and reopens the editor.
                    m_editAccepted = true;
                    if (passResult == 0)
                    {
                        Process_LEDLogic(true, false);
                    }
                    else if (passResult == -1)
                    {
                        Process_LEDLogic(true, true);
                    }
                    else if (passResult == 1)
                    {
                        // Copy to the other colour. First the edited circuit is written back to
                        // its own place without a rebuild; then the output name in the .gcg is
                        // changed and the circuit is written into the other colour's slot. Only
                        // the value 1 is handled here; any other positive value takes the restore
                        // branch below.
                        Process_LEDLogic(true, false, false);
                        // Example: Color_Red with LED5 gives IPS5, and the new colour Color_Green
                        // gives IPS28 (5 + 23). Any colour name without _Green switches to green,
                        // so Amber also copies to green.
                        equation1 = GenLEDString(m_strProfileName, m_strLogicName);
                        var newColor = m_strProfileName.Contains("_Green") ? "Color_Red" : "Color_Green";
                        equation2 = GenLEDString(newColor, m_strLogicName);

                        var strText = File.ReadAllText(m_circuitEditFile);
                        // Only the quoted attribute value is replaced, so "IPS5" does not match
                        // inside "IPS50".
                        strText = strText.Replace("\"" + equation1 + "\"", "\"" + equation2 + "\"");
                        File.WriteAllText(m_circuitEditFile, strText);
                        // Writes the renamed circuit into the other colour's slot in logicmap.led.
                        updateBigLogicMapWithNewCircuits(m_circuitEditFile, newColor, m_strLogicName);
                        // The rebuild below extracts this file again from the updated map; the
                        // check after the loop deletes that copy.
                        if (File.Exists(m_circuitEditFile))
                            File.Delete(m_circuitEditFile);
                        if (MakeBigLEDInputEqnFile(true))
                        {
                            GenerateLUTs();
                        }
                        else
                        {
                            File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + (m_equationError));
                        }
                    }
                    else
                    {
                        // Cancel, error or an unhandled value: logicmap.led is restored from the
                        // backup and the merged equations are rebuilt from it.
                        if (File.Exists(origleddestFilename + "_bak"))
                            File.Copy(origleddestFilename + "_bak", origleddestFilename, true);
                        MakeBigLEDInputEqnFile(true);
                        cleanFolder();
                        m_editAccepted = true;
                    }
                    // The error is shown, and the editor opened again, only when some path cleared
                    // m_editAccepted.
                    if (!m_editAccepted)
                        showErrorMessage(m_equationError);
                }
                // Removes the extracted copy, including one the rebuild recreated.
                if (File.Exists(m_circuitEditFile))
                {
                    File.Delete(m_circuitEditFile);
                }
                Close();
            }
            else if(m_state == GENERATE_BIN_FILE)
            {
                // m_outputfilename is still empty here, so GenerateLUTs compiles ipslogic.eqn and
                // names its output ipslogic.bin.
                GenerateLUTs();
                Close(); 
            }
            else if (m_state == GENERATE_IPS_EQNS)
            {
                // When the merge succeeds and the result has no equations, CheckAllEmptyLogic
                // writes the placeholder binary.
                if (MakeBigInputEqnFile(true))
                    CheckAllEmptyLogic(m_outputfilename);
                else
                    File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + (m_equationError));
                Close();
            }
            else if (m_state == CLEAN_IPS_EQNS)
            {
                Close();
            }
            else if (m_state == PROCESS_IPS_CIRCUIT)
            {
                // IPS edit: the same loop as the LED branch, except that a positive result is a
                // bit mask of copy targets.
                string origipsdestFilename = m_strWorkingDirectory + @"\logicmap.ips";
                m_circuitEditFile = m_strProfileName + "_" + m_strLogicName + ".gcg";

                // The backup is made only when logicmap.ips exists.
                if (File.Exists(origipsdestFilename))
                    File.Copy(origipsdestFilename, origipsdestFilename + "_bak", true);
                // A full path here. The bare name in m_circuitEditFile points to the same file
                // because the working directory is current.
                if (!MakeXMLFileForEditting(m_strWorkingDirectory + @"\" + m_circuitEditFile, m_strProfileName, m_strLogicName))
                {
                    // The relative log.txt lands in the working directory.
                    File.WriteAllText("log.txt", Resource.StringCirError);
                    Close(); 
                    return;
                }
                m_editAccepted = false;
                while (!m_editAccepted)
                {
                    int passResult = EditTheXMLFilePasses();
                    m_editAccepted = true;
                    if (passResult == 0)
                    {
                        Process_IPSLogic(true, false);
                    }
                    else if (passResult == -1)
                    {
                        Process_IPSLogic(true, true);
                    }
                    else if (passResult > 0)
                    {
                        // Bits 0-7 (values below 256) select target profiles for the same logic;
                        // bits 8-15 select target logics in the same profile. Example: 5 sets bits
                        // 0 and 2, so Profile1 and Profile3; 768 is 256 + 512, so IPSLogic1 and
                        // IPSLogic2. A value with bits in both ranges is read only as logics.
                        string[] profiles = new string[] { "Profile1", "Profile2", "Profile3", "Profile4", "Profile5", "Profile6", "Profile7", "Profile8" };
                        string[] iPSLogics = new string[] { "IPSLogic1", "IPSLogic2", "IPSLogic3", "IPSLogic4", "IPSLogic5", "IPSLogic6", "IPSLogic7", "IPSLogic8" };
                        int j = 1;
                        // Output name of the edited circuit; for example, Profile2 with IPSLogic3
                        // gives IPS11.
                        string equation1 = GenString(m_strProfileName, m_strLogicName);
                        string equation2;
                        if (passResult < 256)
                        {
                            foreach (string profile in profiles)
                            {
                                if ((passResult & j) > 0)
                                {
                                    // The file is read again for each target because each earlier
                                    // pass rewrote it.
                                    var strText = File.ReadAllText(m_circuitEditFile);
                                    equation2 = GenString(profile, m_strLogicName);
                                    // After each copy equation1 takes the new name, since that is
                                    // what the file now holds. Example: IPS11 is renamed to IPS3
                                    // for Profile1, then IPS3 to IPS19 for Profile3.
                                    strText = strText.Replace("\"" + equation1 + "\"", "\"" + equation2 + "\"");
                                    File.WriteAllText(m_circuitEditFile, strText);
                                    updateBigLogicMapWithNewCircuits(m_circuitEditFile, profile, m_strLogicName);
                                    equation1 = equation2;
                                }
                                // Moves the tested bit in step with the profile list.
                                j <<= 1;
                            }
                        }
                        else
                        {
                            // Logic targets start at bit 8.
                            j = 256;
                            foreach (string logic in iPSLogics)
                            {
                                if ((passResult & j) > 0)
                                {
                                    var strText = File.ReadAllText(m_circuitEditFile);
                                    equation2 = GenString(m_strProfileName, logic);
                                    strText = strText.Replace("\"" + equation1 + "\"", "\"" + equation2 + "\"");
                                    File.WriteAllText(m_circuitEditFile, strText);
                                    updateBigLogicMapWithNewCircuits(m_circuitEditFile, m_strProfileName, logic);
                                    equation1 = equation2;
                                }
                                j <<= 1;
                            }

                        }
                        // After all copies the merged equations and binaries are rebuilt, then the
                        // lutrom list is refreshed.
                        if (MakeBigInputEqnFile(true))
                        {
                            if (GenerateLUTs())
                                UpdateLutromList();
                        }
                        else
                        {
                            File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + (m_equationError));
                        }
                    }
                    else
                    {
                        // Cancel or error: logicmap.ips is restored from the backup and the merge
                        // is rebuilt from it.
                        if (File.Exists(origipsdestFilename + "_bak"))
                            File.Copy(origipsdestFilename + "_bak", origipsdestFilename, true);
                        MakeBigInputEqnFile(true);
                        m_editAccepted = true;
                        cleanFolder();
                    }
                    if (!m_editAccepted)
                        showErrorMessage(m_equationError);
                }
                if (File.Exists(m_circuitEditFile))
                {
                    File.Delete(m_circuitEditFile);
                }
                // Runs after the loop whatever the outcome, writing the placeholder binary when
                // the final merged file has no equations.
                CheckAllEmptyLogic(m_outputfilename);
                Close();
            }
            else if (m_state == COPY_IPS_PROFILES)
            {
                // Copies all eight logics of the profile in m_strProfileName to the profile named
                // by the logic argument.
                string[] profiles = new string[] { "Profile1", "Profile2", "Profile3", "Profile4", "Profile5", "Profile6", "Profile7", "Profile8" };
                string[] iPSLogics = new string[] { "IPSLogic1", "IPSLogic2", "IPSLogic3", "IPSLogic4", "IPSLogic5", "IPSLogic6", "IPSLogic7", "IPSLogic8" };
                // Example: Copy4 gives index 3, which selects Profile4. A logic name with no
                // digits left after removing Copy makes int.Parse throw.
                int index = int.Parse(m_strLogicName.Replace("Copy", "")) - 1;
                // Regenerates the per-circuit equation files and the delay and counter tables
                // before copying starts.
                ProcessEightLogics();

                for (int j = 0; j < 8; j++)
                {
                    // Each source circuit is extracted to its own .gcg, and its output is renamed
                    // to the target profile's number.
                    m_circuitEditFile = m_strProfileName + "_" + iPSLogics[j] + ".gcg";
                    if (!MakeXMLFileForEditting(m_strWorkingDirectory + @"\" + m_circuitEditFile, m_strProfileName, iPSLogics[j]))
                    {
                        File.WriteAllText("log.txt", Resource.StringCirError);
                        Close(); 
                        return;
                    }
                    // Example: copying Profile1 IPSLogic2 to Profile4 renames IPS2 to IPS26, that
                    // is (4-1)*8+2.
                    var equation1 = GenString(m_strProfileName, iPSLogics[j]);
                    var quoteEquation = "\"" + equation1 + "\"";
                    var strText = File.ReadAllText(m_circuitEditFile);
                    var equation2 = GenString(profiles[index], iPSLogics[j]);
                    var newStr = "\"" + equation2 + "\"";
                    strText = strText.Replace(quoteEquation, newStr);
                    File.WriteAllText(m_circuitEditFile, strText);
                    // From release 34 the extra output names are renumbered as well, through
                    // CopyVirtualOutputs.
                    if (m_Release_NumberAsInt >= 34)
                    {
                        CopyVirtualOutputs(m_circuitEditFile, profiles[index], iPSLogics[j], index);
                    }
                    // Overwrites or adds the target profile's circuit and its IC definitions in
                    // logicmap.ips.
                    updateBigLogicMapWithNewCircuits(m_circuitEditFile, profiles[index], iPSLogics[j]);
                }
                // The merge is rebuilt once, after all eight copies.
                if (MakeBigInputEqnFile(true))
                {
                    if (GenerateLUTs())
                        UpdateLutromList();
                }
                else
                {
                    File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + (m_equationError));
                }
                // Only the last m_circuitEditFile is still here: ProcessEightLogics, run by the
                // rebuild, deletes every other extracted file.
                if (File.Exists(m_circuitEditFile))
                {
                    File.Delete(m_circuitEditFile);
                }

                Close();
            }
            else if (m_strProfileName.Contains("noprofile") && m_strLogicName.Contains("nologic"))
            {
                if (File.Exists(@"ipslogic.eqn"))
                    File.Delete(@"ipslogic.eqn");
                MakeBigInputEqnFile(true);
                Close();
            }
        }
        /// <summary>
        /// Warning box shown on the default desktop without an owner window.
        /// </summary>
        private void showErrorMessage(string ErrorMsg)
        {
            MessageBox.Show(ErrorMsg, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        /// <summary>
        /// Deletes output files from the current directory, which Form1_Load has made the working
        /// directory.
        /// </summary>
        private void cleanFolder()
        {
            string[] filePaths = { @"ipsrom.bin", @"ledmap.bin", @"lutrom.bin", @"ipslogic.bin", "log.txt" };
            foreach (var fileName in filePaths)
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }

        /// <summary>
        /// Returns one resource-formatted message per type over its limit, joined together. An
        /// empty string means every count is within its limit.
        /// </summary>
        private string checkGatesLimit(GatesCnt numOfGatesAfterCopy)
        {
            string errorStr = "";
            string msgFormat = Resource.StringLimitsReached;
            if (numOfGatesAfterCopy.delay > GatesLimits.delay)
            {
                errorStr = string.Format(msgFormat, "Deley", GatesLimits.delay);
            }
            if (numOfGatesAfterCopy.edge > GatesLimits.edge)
            {
                errorStr += string.Format(msgFormat, "Edge", GatesLimits.edge);
            }
            if (numOfGatesAfterCopy.latch > GatesLimits.latch)
            {
                errorStr += string.Format(msgFormat, "Latch", GatesLimits.latch);
            }
            if (numOfGatesAfterCopy.glbLatch > GatesLimits.glbLatch)
            {
                errorStr += string.Format(msgFormat, "GLBLatch", GatesLimits.glbLatch);
            }
            if (numOfGatesAfterCopy.counter > GatesLimits.counter)
            {
                errorStr += string.Format(msgFormat, "Counter", GatesLimits.counter);
            }

            return errorStr;
        }
        /// <summary>
        /// Counts stateful elements by name in a merged INORDER list, where each element appears
        /// once through its output name, e.g. IPS3_Delay_7_0_O. Positive and negative edges add
        /// into one count.
        /// </summary>
        private string checkGatesLimit(List<string> equiation)
        {
            GatesCnt numOfGatesAfterCopy = new GatesCnt();
            numOfGatesAfterCopy.delay = equiation.Count(inp => inp.Contains("_Delay_"));
            numOfGatesAfterCopy.edge = equiation.Count(inp => inp.Contains("_NEdge_"));
            numOfGatesAfterCopy.edge += equiation.Count(inp => inp.Contains("_PEdge_"));
            // The digit before _Latch keeps GLBLatch names (the letter B comes before Latch) out
            // of the latch count. For example, IPS3_Latch_4_0_Q matches through 3_Latch_4.
            Regex latchRegex = new Regex(@"\d_Latch_\d");
            numOfGatesAfterCopy.latch = equiation.Count(inp => latchRegex.IsMatch(inp));
            numOfGatesAfterCopy.glbLatch = equiation.Count(inp => inp.Contains("_GLBLatch_"));
            numOfGatesAfterCopy.counter = equiation.Count(inp => inp.Contains("_Counter_"));
            return checkGatesLimit(numOfGatesAfterCopy);
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns the circuit file at m_strFileName into equation text and writes it beside it with
        /// an .eqn extension. With bGenerateLUT the circuit is also written back to the logic map,
        /// and when closeapp is also set the merged file and binaries are rebuilt. overrideError
        /// skips the completeness and component checks and lets the compile step run even after a
        /// failed merge.
        /// </summary>
        private void Process_IPSLogic(bool bGenerateLUT, bool overrideError, bool closeapp = true)
        {
            bool goodEquation = true;
            cleanLosContainers();
            string equationstring = "";
            string profilelogicfilename = "";
            
            // With no circuit file nothing is written, so that circuit adds nothing to the merge.
            if (File.Exists(m_strFileName) == true)
            {
                using (StreamReader objReader = new StreamReader(m_strFileName))
                using (XmlReader reader = XmlReader.Create(objReader))
                {
                    m_doc.Load(reader);
                    m_doc.DocumentElement.ToString();
                    // The edited circuit is the only Circuit without a Name attribute; the named
                    // circuits are IC definitions copied in with it.
                    XmlNodeList nl = m_doc.SelectNodes("/CircuitGroup/Circuit[not(@Name)]/Gates/Gate[@Type='UserOutput']");

                    // goodEquation comes back true when at least one output was walked without a
                    // missing wire.
                    var listStrings = ProcessNodeList(nl, out goodEquation, out profilelogicfilename);
                    // Lines are joined with ;\r\n. For example, IPS3 = (A And B) and
                    // IPS3_Delay_7_0_I = (C) give 'IPS3 = (A And B);\r\nIPS3_Delay_7_0_I =
                    // (C);\r\n'.
                    equationstring = string.Join(";\r\n", listStrings.ToArray());
                    equationstring += ";\r\n";
                    Console.WriteLine("equationstringIPSLogic   " + equationstring);
                }
                Console.WriteLine("\r\n\r\n");
                textBox2.Text = m_equationstring;
                Console.WriteLine(" m_equationstring   " + m_equationstring);
                // Records the incomplete-circuit message when no output succeeded, unless the text
                // is only this output's EMPTY equation. The goodEquation test below then writes an
                // empty .eqn.
                if (bGenerateLUT && !overrideError)
                {
                    m_equationError = "";
                    if (!goodEquation && !CheckEmptyLogic(equationstring))
                    {
                        Console.WriteLine("Incomplete Circuit " + m_strFileName);
                        m_equationError = Resource.StringIncompleteCir;
                    }
                }
                // Before release 23 counters are refused: the error is recorded and m_editAccepted
                // cleared, so the edit loop reopens the editor.
                if (m_Release_NumberAsInt < 23)
                {
                    if (equationstring.Contains("Counter"))
                    {
                        if (bGenerateLUT && !overrideError)
                        {
                            m_equationError = Resource.StringUnsupportComponents;
                            m_editAccepted = false;
                        }
                        goodEquation = false;
                    }
                }
                if (goodEquation)
                {
                    // Gate type words left between operands become operators; for example, (A And
                    // (B Or C)) becomes (A * (B + C)). The later lines remove the empty
                    // parenthesis pairs left by gates with no inputs, and the sequences '( ' and '
                    // )'.
                    equationstring = equationstring.Replace("And", "*");
                    equationstring = equationstring.Replace("Or", "+");
                    equationstring = equationstring.Replace("Nand", "*");
                    equationstring = equationstring.Replace("Nor", "+");
                    equationstring = equationstring.Replace("()", "");
                    equationstring = equationstring.Replace("()", "");
                    equationstring = equationstring.Replace("( ", "");
                    equationstring = equationstring.Replace(" )", "");


                    // The order matters. Duplicates are removed, definitions of any aggregate
                    // inputs are put in front of the equations, and only then are those aggregates
                    // in los_Inputs replaced by their members. INORDER thus lists real inputs
                    // while each aggregate is defined as an equation.
                    los_Inputs = RemoveDuplicates(los_Inputs);
                    equationstring = GetNodesUsed(los_Inputs) + equationstring;
                    ExpandSuperNodesTolos_Inputs();
                    los_Inputs = RemoveDuplicates(los_Inputs);
                    // The headers go on top, giving INORDER, then OUTORDER, then the definitions
                    // and equations.
                    equationstring = "OUTORDER = " + string.Join(" ", los_Outputs.ToArray()) + ";\r\n" + equationstring;
                    equationstring = "INORDER = " + string.Join(" ", los_Inputs.ToArray()) + ";\r\n" + equationstring;

                }
                else
                {
                    // A rejected circuit writes an empty .eqn, so the merge takes nothing from it.
                    equationstring = "";
                }
                textBoxInputeqn.Text = equationstring;
                File.WriteAllText(profilelogicfilename, equationstring);
                // Edit path: the circuit is written back into the map first. The merge, which
                // extracts every circuit again from the map, then sees the edit.
                if (bGenerateLUT & closeapp)
                {
                    updateBigLogicMapWithNewCircuits(m_circuitEditFile, m_strProfileName, m_strLogicName);
                    // A failed merge leaves its reason in m_equationError. For a limit error it
                    // also clears m_editAccepted, so the edit loop reopens the editor.
                    if (MakeBigInputEqnFile(true) || overrideError)
                    {
                        if (GenerateLUTs() || overrideError)
                        {
                            UpdateLutromList();
                        }
                    }
                    else if(!overrideError)
                    {
                        File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + m_equationError);
                    }
                }
                else if (bGenerateLUT)
                {
                    // bGenerateLUT without closeapp only writes back; the caller rebuilds later.
                    updateBigLogicMapWithNewCircuits(m_circuitEditFile, m_strProfileName, m_strLogicName);
                }
            }
        }
        /// <summary>
        /// True when the text is empty or is exactly this output's EMPTY equation. Example: with
        /// m_IPSName IPS3_, 'IPS3 = EMPTY;\r\n' loses its spaces and line breaks, becomes
        /// IPS3=EMPTY; and matches.
        /// </summary>
        private bool CheckEmptyLogic(string logic)
        {
            string EmptyEqn = m_IPSName.Replace("_", "").ToUpper() + "=EMPTY;";
            logic = logic.Replace(" ", "").Replace("\r\n", "").ToUpper();
            bool result = (string.IsNullOrEmpty(logic) || logic.Equals(EmptyEqn)) ;
            return result;
        }
        /// <summary>
        /// Returns true when the file name is empty, the file is missing, or it holds only empty
        /// headers; it returns false only for a file with equations. In the empty-headers case it
        /// writes a two-zero-byte ipsrom.bin or ledmap.bin and removes ipslogic.bin and lutrom.bin,
        /// so no earlier binary stays.
        /// </summary>
        private bool CheckAllEmptyLogic(string strFileName)
        {
            bool notEmpty = true;
            if (!string.IsNullOrEmpty(strFileName) && File.Exists(strFileName))
            {
                string logic = File.ReadAllText(strFileName);
                // Example: 'INORDER = ;\r\nOUTORDER = ;\r\n' loses its line breaks and spaces and
                // then equals this.
                string emptyLogic = "INORDER=;OUTORDER=;";
                logic = logic.Replace("\r\n", "");
                if (String.IsNullOrEmpty(logic) || emptyLogic.Equals(logic.Replace(" ", "")))
                {
                    string fileToGenerate = m_logicType == IPSLogic.LogicType.IPS ? "ipsrom.bin" : "ledmap.bin";
                    if (File.Exists(fileToGenerate))
                    {
                        File.Delete(fileToGenerate);
                    }
                    using (var fs = File.Create(fileToGenerate))
                    {
                        fs.WriteByte(0);
                        fs.WriteByte(0);
                    }

                    if (File.Exists(@"ipslogic.bin"))
                    {
                        File.Delete(@"ipslogic.bin");
                    }
                    if (File.Exists(@"lutrom.bin"))
                    {
                        File.Delete(@"lutrom.bin");
                    }
                }
                else
                    notEmpty = false;
            }
            return notEmpty;
        }
        /// <summary>
        /// Writes one EL element per delay and per counter marked used by the firmware renaming,
        /// delays first. With none, the file holds an empty Elements element.
        /// </summary>
        private void MakeElementsXMl(string outputfilename)
        {
            StringBuilder fileContent = new StringBuilder();
            fileContent.AppendLine("<Elements>");
            foreach (GateAttributes delayGate in los_Delays.Values)
            {
                if (delayGate.isUsed)
                {
                    Console.WriteLine(delayGate.gateName);
                    fileContent.AppendLine(GetDelayString(delayGate));
                }
            }
            foreach (GateAttributes cntGate in los_Counters.Values)
            {
                if (cntGate.isUsed)
                {
                    Console.WriteLine(cntGate.gateName);
                    fileContent.AppendLine(GetCounterString(cntGate));
                }
            }
            fileContent.Append("</Elements>");
            File.WriteAllText(outputfilename, fileContent.ToString());
        }

        /// <summary>
        /// Rebuilds every per-circuit .eqn through ProcessEightLogics and merges them into
        /// ipslogic.eqn. It then checks completeness and gate limits, renames stateful elements to
        /// firmware names and writes elements.xml. When a step fails and skipErrors is false, it
        /// returns false with m_equationError set.
        /// </summary>
        private bool MakeBigInputEqnFile(bool cleanup, bool skipErrors = false)
        {
            string equationString = "";
            string equationLine = "";
            string equations = "";
            // Profiles 1-8 before release 25 and 1-9 from 25 on; with no -fv this is 8.
            int eightProfilesFolder = m_Release_NumberAsInt < 25 ? 8 : 9;
            m_outputfilename = m_strWorkingDirectory + @"\ipslogic.eqn";

            // Deleted first, so a failed merge leaves no merged file from earlier.
            if (File.Exists(m_outputfilename))
                File.Delete(m_outputfilename);

            // If extracting any circuit fails, the merge stops unless skipErrors is set.
            if (!ProcessEightLogics() && !skipErrors)
                return false;
            // Clears the lists filled by the last circuit walk. los_Delays and los_Counters are
            // kept, because the firmware renaming needs them for every circuit.
            cleanLosContainers();

            for (int j = 1; j <= eightProfilesFolder; j++)
            {
                for (int i = 1; i <= 8; i++)
                {
                    // Example path: <work>\Profile2_IPSLogic5.eqn.
                    equationString = string.Format(@"{0}\Profile{1}_IPSLogic{2}.eqn", m_strWorkingDirectory, j, i);
                    if (File.Exists(equationString))
                    {
                        equations = File.ReadAllText(equationString);
                        // Line breaks are removed so the text splits cleanly on semicolons into
                        // headers and equations.
                        equations = equations.Replace("\r\n", "");
                        if (m_Release_NumberAsInt >= 22)
                            equations = ModifyInputNames(equations);
                        
                        foreach (string eqn in equations.Split(';'))
                        {
                            // Header tokens go into the lists. INORDER is deduplicated after all
                            // files are read, while OUTORDER entries are not deduplicated.
                            if (eqn.Contains("INORDER = "))
                            {
                                foreach (string inStr in eqn.Replace("INORDER = ", "").Split(' '))
                                {
                                    los_Inputs.Add(inStr);
                                }
                            }
                            else if (eqn.Contains("OUTORDER = "))
                            {
                                foreach (string outStr in eqn.Replace("OUTORDER = ", "").Split(' '))
                                {
                                    los_Outputs.Add(outStr);
                                }
                            }
                            else if (eqn != "")
                            {
                                // An equation is skipped when a line already added contains it as
                                // text. Identical definitions, such as the same aggregate
                                // expansion from several circuits, are thus added once.
                                bool addEqn = true;
                                foreach (string line in los_Equations)
                                {
                                    if (line.Contains(eqn))
                                    {
                                        addEqn = false;
                                    }
                                }
                                // An output whose whole equation is EMPTY (wired to nothing) is
                                // dropped from OUTORDER and its equation left out, so it does not
                                // count as incomplete.
                                if (eqn.Contains("EMPTY"))
                                {
                                    var eqnOut = eqn.Replace(" = EMPTY", "");
                                    los_Outputs.Remove(eqnOut);
                                    addEqn = false;
                                }
                                if (addEqn)
                                    los_Equations.Add(eqn + ";\r\n");
                            }
                        }
                        // cleanup removes each per-circuit file once it has been read.
                        if (cleanup)
                        {
                            File.Delete(equationString);
                        }
                    }
                }
            }

            los_Inputs = RemoveDuplicates(los_Inputs);
            equationLine = string.Concat(los_Equations.ToArray());
            // Any EMPTY left sits inside a longer equation (a partly wired circuit) and fails the
            // merge.
            if (!skipErrors && equationLine.Contains(EmptyInput))
            {
                m_equationError = "Incomplete Circuit.";
                return false;
            }
            if (!skipErrors)
            {
                // Checks the totals over all circuits against GatesLimits. A failure clears
                // m_editAccepted, so the edit loop reopens the editor.
                var errorStr = checkGatesLimit(los_Inputs);
                if (!string.IsNullOrEmpty(errorStr))
                {
                    m_equationError = errorStr;
                    m_editAccepted = false;
                    return false;
                }
            }
            
            equationLine = "OUTORDER = " + string.Join(" ", los_Outputs.ToArray()) + ";\r\n" + equationLine;
            equationLine = "INORDER = " + string.Join(" ", los_Inputs.ToArray()) + ";\r\n" + equationLine;
            // The text box shows the merged text before the LED, button and firmware renaming.
            textBoxInputeqn.Text = equationLine;
            // Before release 22 the LED and button input names are renumbered by the two renamers
            // further down.
            if(m_Release_NumberAsInt < 22)
                equationLine = FixLEDInpusts(equationLine);
            if (m_Release_NumberAsInt < 22)
                equationLine = FixButtonInpusts(equationLine);


            // Each renamer numbers its elements by their order in los_Inputs. The delay and
            // counter renamers also store that number into the gate records MakeElementsXMl writes
            // next, which keeps the ids in the equations and in elements.xml in step.
            equationLine = FixLatchNamesForFirmware(equationLine);
            equationLine = FixDelayNamesForFirmware(equationLine);
            equationLine = FixCounterNamesForFirmware(equationLine);
            equationLine = FixPEdgeNamesForFirmware(equationLine);
            equationLine = FixNEdgeNamesForFirmware(equationLine);
            File.WriteAllText(m_outputfilename, equationLine);
            MakeElementsXMl(m_strWorkingDirectory + @"\elements.xml");

            return true;
        }
        /// <summary>
        /// Renames latch names to firmware names numbered by INORDER position, with a separate
        /// count for global latches. The stem is the Q name minus its last letter. Example:
        /// IPS3_Latch_4_0_Q becomes LQ0, IPS3_Latch_4_0_SET becomes LSET0 and IPS3_Latch_4_0_RST
        /// becomes LRST0; the first global latch gets GLQ0, GLBLSET0 and GLBLRST0.
        /// </summary>
        private string FixLatchNamesForFirmware(string equation)
        {
            int latchNumber = 0, glbLatchNumber = 0;
            string latchSetName = "";
            string latchResetName = "";
            Regex latchRegex = new Regex(@"\d_Latch_\d");
            foreach (string inputStr in los_Inputs)
            {
                // Global latches are tested first, since their names also contain Latch.
                if (inputStr.Contains("_GLBLatch"))
                {
                    var strDevive = inputStr.Substring(0, inputStr.Length - 1);
                    latchSetName = strDevive + "SET";
                    latchResetName = strDevive + "RST";
                    equation = equation.Replace(inputStr, "GLQ" + glbLatchNumber.ToString());
                    equation = equation.Replace(latchSetName, "GLBLSET" + glbLatchNumber.ToString());
                    equation = equation.Replace(latchResetName, "GLBLRST" + glbLatchNumber.ToString());
                    glbLatchNumber++;
                }
                else if (latchRegex.IsMatch(inputStr))
                {
                    var strDevive = inputStr.Substring(0, inputStr.Length - 1);
                    latchSetName = strDevive + "SET";
                    latchResetName = strDevive + "RST";
                    equation = equation.Replace(inputStr, "LQ" + latchNumber.ToString());
                    equation = equation.Replace(latchSetName, "LSET" + latchNumber.ToString());
                    equation = equation.Replace(latchResetName, "LRST" + latchNumber.ToString());
                    latchNumber++;
                }
            }
            return equation;
        }
        /// <summary>
        /// Renames each delay, in INORDER order, to DLYOUTn and its input to DLYINn, then stores n
        /// as the gate's id and marks the gate used for elements.xml. Example: IPS3_Delay_7_0_O
        /// becomes DLYOUT0 and IPS3_Delay_7_0_I becomes DLYIN0.
        /// </summary>
        private string FixDelayNamesForFirmware(string equation)
        {
            int delayNumber = 0;
            string delayIN = "";
            foreach (string inputStr in los_Inputs)
            {
                // Only names recorded by the gate walk count as delays.
                if (los_Delays.ContainsKey(inputStr))
                {
                    var delayNumberAsStr = delayNumber.ToString();
                    delayIN = inputStr.Replace("_O", "_I");
                    equation = equation.Replace(inputStr, "DLYOUT" + delayNumberAsStr);
                    equation = equation.Replace(delayIN, "DLYIN" + delayNumberAsStr);
                    los_Delays[inputStr].gateID = delayNumberAsStr;
                    los_Delays[inputStr].isUsed = true;
                    delayNumber++;
                }
            }
            return equation;
        }

        /// <summary>
        /// Renames each counter to CNTOUTn and its inputs to CNTLn, CNTRSTn, CNTCDn and CNTCUn,
        /// storing n as the gate id. Example: IPS3_Counter_2_0_O has the stem IPS3_Counter_2_0_, so
        /// IPS3_Counter_2_0_RST becomes CNTRST0.
        /// </summary>
        private string FixCounterNamesForFirmware(string equation)
        {
            int counterNum = 0;
            string outputName = "";
            foreach (string inputStr in los_Inputs)
            {
                if (los_Counters.ContainsKey(inputStr))
                {
                    var counterNumberAsStr = counterNum.ToString();
                    outputName = inputStr.Substring(0, inputStr.Length - 1);

                    equation = equation.Replace(inputStr, "CNTOUT" + counterNumberAsStr);
                    los_Counters[inputStr].gateID = counterNumberAsStr;
                    los_Counters[inputStr].isUsed = true;
                    for (int i = 0; i < CounterInputs.Length; i++)
                    {
                        equation = equation.Replace(outputName + CounterInputs[i], "CNT" + CounterInputs[i] + counterNumberAsStr);
                    }
                    counterNum++;
                }
            }
            return equation;
        }


        /// <summary>
        /// Renames positive edges in INORDER order: IPS3_PEdge_5_0_O becomes PEDGEOUT0, and its
        /// input IPS3_PEdge_5_0_I becomes PEDGEIN0.
        /// </summary>
        private string FixPEdgeNamesForFirmware(string fixEdge)
        {
            int edgeNumber = 0;
            string edgeInputName = "";
            foreach (string inputStr in los_Inputs)
            {
                if (inputStr.Contains("_PEdge"))
                {
                    edgeInputName = inputStr.Substring(0, inputStr.Length - 1) + "I";

                    fixEdge = fixEdge.Replace(inputStr, "PEDGEOUT" + edgeNumber.ToString());
                    fixEdge = fixEdge.Replace(edgeInputName, "PEDGEIN" + edgeNumber.ToString());
                    edgeNumber++;
                }
            }
            return fixEdge;
        }
        /// <summary>
        /// Works like the positive-edge renamer, producing NEDGEOUTn and NEDGEINn.
        /// </summary>
        private string FixNEdgeNamesForFirmware(string fixEdge)
        {
            int edgeNumber = 0;
            string edgeInputName = "";
            foreach (string inputStr in los_Inputs)
            {
                if (inputStr.Contains("_NEdge"))
                {
                    edgeInputName = inputStr.Substring(0, inputStr.Length - 1) + "I";

                    fixEdge = fixEdge.Replace(inputStr, "NEDGEOUT" + edgeNumber.ToString());
                    fixEdge = fixEdge.Replace(edgeInputName, "NEDGEIN" + edgeNumber.ToString());
                    edgeNumber++;
                }
            }
            return fixEdge;
        }


        /// <summary>
        /// Returns a new list without repeated names; callers assign it back to the field.
        /// </summary>
        private List<string> RemoveDuplicates(List<string> templist)
        {
            return templist.Distinct().ToList();
        }

        /// <summary>
        /// Replaces each aggregate name in los_Inputs with the member names from its definition.
        /// Example: ANY_F81_T defined as 'ANY_F81_T = F81_1_T + F81_2_T;\r\n' is removed, and
        /// F81_1_T and F81_2_T are appended.
        /// </summary>
        private void ExpandSuperNodesTolos_Inputs()
        {
            string expandString;
            // Only the original entries are visited; appended members lie beyond tempCount and are
            // not expanded again.
            int tempCount = los_Inputs.Count;

            int index = 0;
            while (index < tempCount)
            {
                string temp = los_Inputs[index];
                expandString = GetSuperNodeString(temp, false);
                // With clear set to false, a name that is not an aggregate comes back as
                // 'name;\r\n', and that is how it is recognised.
                if (expandString != temp + ";\r\n")
                {
                    // After the removal the next entry moves into this index, so index is not
                    // advanced.
                    los_Inputs.RemoveAt(index);
                    tempCount--;
                    expandString = expandString.Replace(temp, "");
                    expandString = expandString.Replace(" = ", "");
                    expandString = expandString.Replace(" + ", "+");
                    // The _3PH_ definitions join their members with *, which becomes + here so one
                    // split separates them.
                    expandString = expandString.Replace(" * ", "+");
                    expandString = expandString.Replace(";\r\n", "");
                    los_Inputs.AddRange(expandString.Split('+'));
                }
                else
                {
                    index++;
                }
            }
        }

        /// <summary>
        /// Concatenates the definitions of every aggregate name in the list. Names that are not
        /// aggregates add nothing, because clear defaults to true.
        /// </summary>
        private string GetNodesUsed(List<string> templist)
        {
            string equationString = "";
            foreach (string str in templist)
            {
                equationString += GetSuperNodeString(str);
            }
            return equationString;

        }

        /// <summary>
        /// Returns 'NAME = member + member ...;\r\n' for a known aggregate name. Fixed lists are
        /// written out in full. The getAllElements cases list numbered elements only while they
        /// exist in the status bits, and give NAME = _LOGIC_FALSE when none exist. For other names
        /// the result is empty, or 'name;\r\n' when clear is false.
        /// </summary>
        private string GetSuperNodeString(string temp, bool clear = true)
        {
            string rtnValue = "";
            if (!clear)
                rtnValue = temp + ";\r\n";
            switch (temp)
            {
                case "ANY_F46_T":
                    rtnValue = "ANY_F46_T = F46DT_1_T + F46DT_2_T + F46DT_3_T + F46DT_4_T + F46DT_5_T + F46IT_1_T + F46IT_2_T + F46IT_3_T + F46IT_4_T + F46IT_5_T;\r\n";
                    break;
                case "ANY_F46_P":
                    rtnValue = "ANY_F46_P = F46DT_1_P + F46DT_2_P + F46DT_3_P + F46DT_4_P + F46DT_5_P + F46IT_1_P + F46IT_2_P + F46IT_3_P + F46IT_4_P + F46IT_5_P;\r\n";
                    break;
                case "ANY_F27_P":
                    rtnValue = "ANY_F27_P = F27_1A_P + F27_1B_P + F27_1C_P + F27_2A_P + F27_2B_P + F27_2C_P + F27_3A_P + F27_3B_P + F27_3C_P + F27_4A_P + F27_4B_P + F27_4C_P;\r\n";
                    break;
                case "ANY_F27_T":
                    rtnValue = "ANY_F27_T = F27_1A_T + F27_1B_T + F27_1C_T + F27_2A_T + F27_2B_T + F27_2C_T + F27_3A_T + F27_3B_T + F27_3C_T + F27_4A_T + F27_4B_T + F27_4C_T;\r\n";
                    break;
                case "ANY_F27_P1_P":
                    var strAllElements = getAllElements("F27_{0}_P1_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = "ANY_F27_P1_P = " + strAllElements;
                    break;
                case "ANY_F27_P1_T":
                    strAllElements = getAllElements("F27_{0}_P1_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F27_P2_P":
                    strAllElements = getAllElements("F27_{0}_P2_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F27_P2_T":
                    strAllElements = getAllElements("F27_{0}_P2_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F50_P1_P":
                    strAllElements = getAllElements("F50_{0}_P1_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F50_P1_T":
                    strAllElements = getAllElements("F50_{0}_P1_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F50_P2_P":
                    strAllElements = getAllElements("F50_{0}_P2_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F50_P2_T":
                    strAllElements = getAllElements("F50_{0}_P2_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F51_P1_P":
                    strAllElements = getAllElements("F51_{0}_P1_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F51_P1_T":
                    strAllElements = getAllElements("F51_{0}_P1_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F51_P2_P":
                    strAllElements = getAllElements("F51_{0}_P2_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F51_P2_T":
                    strAllElements = getAllElements("F51_{0}_P2_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F50_F51_A_Z_P":
                    rtnValue = "ANY_F50_F51_A_Z_P = F50_1A_P + F50_2A_P + F50_3A_P + F50_4A_P + F50_5A_P + F51_1A_P + F51_2A_P + F51_3A_P + F51_4A_P + F51_5A_P;\r\n";
                    break;
                case "ANY_F50_F51_B_Z_P":
                    rtnValue = "ANY_F50_F51_B_Z_P = F50_1B_P + F50_2B_P + F50_3B_P + F50_4B_P + F50_5B_P + F51_1B_P + F51_2B_P + F51_3B_P + F51_4B_P + F51_5B_P;\r\n";
                    break;
                case "ANY_F50_F51_C_Z_P":
                    rtnValue = "ANY_F50_F51_C_Z_P = F50_1C_P + F50_2C_P + F50_3C_P + F50_4C_P + F50_5C_P + F51_1C_P + F51_2C_P + F51_3C_P + F51_4C_P + F51_5C_P;\r\n";
                    break;
                case "ANY_F50_A_Z_P":
                    rtnValue = "ANY_F50_A_Z_P = F50_1A_P + F50_2A_P + F50_3A_P + F50_4A_P + F50_5A_P;\r\n";
                    break;
                case "ANY_F50_B_Z_P":
                    rtnValue = "ANY_F50_B_Z_P = F50_1B_P + F50_2B_P + F50_3B_P + F50_4B_P + F50_5B_P;\r\n";
                    break;
                case "ANY_F50_C_Z_P":
                    rtnValue = "ANY_F50_C_Z_P = F50_1C_P + F50_2C_P + F50_3C_P + F50_4C_P + F50_5C_P;\r\n";
                    break;
                case "ANY_F50_A_Z_T":
                    rtnValue = "ANY_F50_A_Z_T = F50_1A_T + F50_2A_T + F50_3A_T + F50_4A_T + F50_5A_T;\r\n";
                    break;
                case "ANY_F50_B_Z_T":
                    rtnValue = "ANY_F50_B_Z_T = F50_1B_T + F50_2B_T + F50_3B_T + F50_4B_T + F50_5B_T;\r\n";
                    break;
                case "ANY_F50_C_Z_T":
                    rtnValue = "ANY_F50_C_Z_T = F50_1C_T + F50_2C_T + F50_3C_T + F50_4C_T + F50_5C_T;\r\n";
                    break;

                case "ANY_F50_G_N_P":
                    rtnValue = "ANY_F50_G_N_P = F50N_1_P + F50N_2_P + F50N_3_P + F50N_4_P + F50N_5_P + F50G_1_P + F50G_2_P + F50G_3_P + F50G_4_P + F50G_5_P;\r\n";
                    break;
                case "ANY_F50_G_N_T":
                    rtnValue = "ANY_F50_G_N_T = F50N_1_T + F50N_2_T + F50N_3_T + F50N_4_T + F50N_5_T + F50G_1_T + F50G_2_T + F50G_3_T + F50G_4_T + F50G_5_T;\r\n";
                    break;

                case "ANY_F51_A_Z_P":
                    rtnValue = "ANY_F51_A_Z_P = F51_1A_P + F51_2A_P + F51_3A_P + F51_4A_P + F51_5A_P;\r\n";
                    break;
                case "ANY_F51_B_Z_P":
                    rtnValue = "ANY_F51_B_Z_P = F51_1B_P + F51_2B_P + F51_3B_P + F51_4B_P + F51_5B_P;\r\n";
                    break;
                case "ANY_F51_C_Z_P":
                    rtnValue = "ANY_F51_C_Z_P = F51_1C_P + F51_2C_P + F51_3C_P + F51_4C_P + F51_5C_P;\r\n";
                    break;
                case "ANY_F51_A_Z_T":
                    rtnValue = "ANY_F51_A_Z_T = F51_1A_T + F51_2A_T + F51_3A_T + F51_4A_T + F51_5A_T;\r\n";
                    break;
                case "ANY_F51_B_Z_T":
                    rtnValue = "ANY_F51_B_Z_T = F51_1B_T + F51_2B_T + F51_3B_T + F51_4B_T + F51_5B_T;\r\n";
                    break;
                case "ANY_F51_C_Z_T":
                    rtnValue = "ANY_F51_C_Z_T = F51_1C_T + F51_2C_T + F51_3C_T + F51_4C_T + F51_5C_T;\r\n";
                    break;

                case "ANY_F51_G_N_P":
                    rtnValue = "ANY_F51_G_N_P = F51N_1_P + F51N_2_P + F51N_3_P + F51N_4_P + F51N_5_P + F51G_1_P + F51G_2_P + F51G_3_P + F51G_4_P + F51G_5_P;\r\n";
                    break;
                case "ANY_F51_G_N_T":
                    rtnValue = "ANY_F51_G_N_T = F51N_1_T + F51N_2_T + F51N_3_T + F51N_4_T + F51N_5_T + F51G_1_T + F51G_2_T + F51G_3_T + F51G_4_T + F51G_5_T;\r\n";
                    break;


                case "ANY_F81_T":
                    strAllElements = getAllElements("F81_{0}_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = "ANY_F81_T = " + strAllElements;
                    break;
                case "ANY_F81_P":
                    strAllElements = getAllElements("F81_{0}_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = "ANY_F81_P = " + strAllElements;
                    break;
                case "ANY_F59_Z_T":
                    rtnValue = "ANY_F59_Z_T = F59_1A_T + F59_1B_T + F59_1C_T + F59_2A_T + F59_2B_T + F59_2C_T + F59_3A_T + F59_3B_T + F59_3C_T + F59_4A_T + F59_4B_T + F59_4C_T;\r\n";
                    break;

                case "ANY_F59_P":
                    rtnValue = "ANY_F59_P = F59_1A_P + F59_1B_P + F59_1C_P + F59_2A_P + F59_2B_P + F59_2C_P + F59_3A_P + F59_3B_P + F59_3C_P + F59_4A_P + F59_4B_P + F59_4C_P;\r\n";
                    break;

                case "ANY_F59_P1_P":
                    strAllElements = getAllElements("F59_{0}_P1_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F59_P1_T":
                    strAllElements = getAllElements("F59_{0}_P1_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F59_P2_P":
                    strAllElements = getAllElements("F59_{0}_P2_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;
                case "ANY_F59_P2_T":
                    strAllElements = getAllElements("F59_{0}_P2_T");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = temp + " = " + strAllElements;
                    break;

                case "EXTRA_F59":
                    rtnValue = "EXTRA_F59 = F59N_T + F59VX_T + F47_T;\r\n";
                    break;

                case "ANY_HLT_50_P":
                    rtnValue = "ANY_HLT_50_P = FHLT50P_A_P + FHLT50P_B_P + FHLT50P_C_P + FHLT50GS_P + FHLT50N_P;\r\n";
                    break;
                case "ANY_HLT_50_T":
                    rtnValue = "ANY_HLT_50_T = FHLT50P_A_T + FHLT50P_B_T + FHLT50P_C_T + FHLT50GS_T + FHLT50N_T;\r\n";
                    break;

                case "ANY_HLT_51_P":
                    rtnValue = "ANY_HLT_51_P = FHLT51P_A_P + FHLT51P_B_P + FHLT51P_C_P + FHLT51GS_P + FHLT51N_P;\r\n";
                    break;
                case "ANY_HLT_51_T":
                    rtnValue = "ANY_HLT_51_T = FHLT51P_A_T + FHLT51P_B_T + FHLT51P_C_T + FHLT51GS_T + FHLT51N_T;\r\n";
                    break;
                case "ANY_HLT_PH_P":
                    rtnValue = "ANY_HLT_PH_P = FHLT50P_A_P + FHLT50P_B_P + FHLT50P_C_P + FHLT51P_A_P + FHLT51P_B_P + FHLT51P_C_P;\r\n";
                    break;
                case "ANY_HLT_PH_T":
                    rtnValue = "ANY_HLT_PH_T = FHLT50P_A_T + FHLT50P_B_T + FHLT50P_C_T + FHLT51P_A_T + FHLT51P_B_T + FHLT51P_C_T;\r\n";
                    break;
                case "ANY_HLT_GND_P":
                    rtnValue = "ANY_HLT_GND_P = FHLT50GS_P + FHLT51GS_P;\r\n";
                    break;
                case "ANY_HLT_GND_T":
                    rtnValue = "ANY_HLT_GND_T = FHLT50GS_T + FHLT51GS_T;\r\n";
                    break;
                case "ANY_HLT_N_P":
                    rtnValue = "ANY_HLT_N_P = FHLT50N_P + FHLT51N_P;\r\n";
                    break;
                case "ANY_HLT_N_T":
                    rtnValue = "ANY_HLT_N_T = FHLT50N_T + FHLT51N_T;\r\n";
                    break;

                case "ANY_HLT_PH_P1_P":
                    rtnValue = "ANY_HLT_PH_P1_P = FHLT50P_P1_P + FHLT51P_P1_P;\r\n";
                    break;
                case "ANY_HLT_PH_P1_T":
                    rtnValue = "ANY_HLT_PH_P1_T = FHLT50P_P1_T + FHLT51P_P1_T;\r\n";
                    break;

                case "ANY_HLT_PH_P2_P":
                    rtnValue = "ANY_HLT_PH_P2_P = FHLT50P_P2_P + FHLT51P_P2_P;\r\n";
                    break;
                case "ANY_HLT_PH_P2_T":
                    rtnValue = "ANY_HLT_PH_P2_T = FHLT50P_P2_T + FHLT51P_P2_T;\r\n";
                    break;
                case "EXTRA_F59_P":
                    rtnValue = "EXTRA_F59_P = F59N_1_P + F59N_2_P + F59VX_P + F47_P;\r\n";
                    break;
                case "EXTRA_F59_T":
                    rtnValue = "EXTRA_F59_T = F59N_1_T + F59N_2_T + F59VX_T + F47_T;\r\n";
                    break;
                case "ANY_F81R_P":
                    strAllElements = getAllElements("F81R_{0}_P");
                    if (string.IsNullOrEmpty(strAllElements)) break;
                    rtnValue = "ANY_F81R_P = " + strAllElements;
                    break;
                case "ANY_F81R_T":
                    strAllElements = getAllElements("F81R_{0}_T");
                    if (!string.IsNullOrEmpty(strAllElements))
                        rtnValue = "ANY_F81R_T = " + strAllElements;
                    break;
            }
            foreach (var deviceType in new string[] { "F27", "F59" })
            {
                // Checked after the switch, for names like F27_2_3PH_T: the result is the AND of
                // the three phase bits, 'F27_2_3PH_T = F27_2A_T * F27_2B_T * F27_2C_T;\r\n'. The
                // match is not anchored, so it also fires on longer names that contain the
                // pattern, and it replaces any result from the switch.
                Regex nPhaseRegex = new Regex(deviceType + @"_(?<elmNum>[1-4])_3PH_(?<action>[\s\S]+)");
                Match nMatch = nPhaseRegex.Match(temp);
                if (nMatch.Success)
                {
                    rtnValue = string.Format("{0} = {1}_{2}A_{3} * {1}_{2}B_{3} * {1}_{2}C_{3};\r\n",
                                                temp, deviceType, nMatch.Groups["elmNum"].Value, nMatch.Groups["action"].Value);
                    break;
                }
            }
            return rtnValue;
        }
        /// <summary>
        /// Probes format with 1, 2, 3 and so on, and joins every name the status bits contain,
        /// stopping at the first missing number. Example: with F81_1_T to F81_3_T present,
        /// 'F81_{0}_T' gives 'F81_1_T + F81_2_T + F81_3_T;\r\n'. If number 1 is missing the result
        /// is '_LOGIC_FALSE;\r\n', and numbers after a gap are never probed.
        /// </summary>
        private string getAllElements(string format)
        {
            string strAllElements = "";
            for (int i = 1; ; i++)
            {
                var strElm = string.Format(format, i);
                if (m_statBits.contains(strElm))
                {
                    if (i > 1) strAllElements += " + ";
                    strAllElements += strElm;
                }
                else
                {
                    if(!string.IsNullOrEmpty(strAllElements))
                        break;
                    else
                    {
                        // updateStatusBitsFile adds _LOGIC_FALSE to statusbits.txt before
                        // compiling.
                        strAllElements = "_LOGIC_FALSE";
                        break;
                    }
                }
            }
            if (strAllElements != "") strAllElements += ";\r\n";
            return strAllElements;
        }
        /// <summary>
        /// Finds the wire ending at port iPort of gate idvalue in the given circuit (the edited one
        /// when circuitName is empty, otherwise the named IC definition) and walks the gate at its
        /// From end. Only the first matching wire is used. With no wire it appends EMPTY to the
        /// current line and throws; ProcessNodeList catches this and marks the output as failed.
        /// </summary>
        private XmlNode GetFromGate(string idvalue, List<string> strGFromG, int currListInd, string circuitName, int iPort = 0)
        {
            XmlNode node1 = null;
            XmlNodeList nl1;

            string circuitSelection = string.IsNullOrEmpty(circuitName) ? "not(@Name)" : "@Name='" + circuitName + "'";
            string xPathStr = string.Format("/CircuitGroup/Circuit[{0}]/Wires/Wire/To[@ID='{1}' and @Port='{2}']", circuitSelection, idvalue.ToString(), iPort.ToString());
            
            nl1 = m_doc.SelectNodes(xPathStr);
            if (nl1 == null || nl1.Count == 0)
            {
                strGFromG[currListInd] += EmptyInput;
                throw new ApplicationException("Incomplete circuite");
            }
            
            node1 = nl1[0];
            // The From element is read as the To element's previous sibling, so each Wire must
            // list From before To.
            foreach (XmlAttribute at in node1.PreviousSibling.Attributes)
            {
                // Every attribute goes into the trace, but only ID leads on to the feeding gate.
                m_equationstring = m_equationstring + "GetFromGate " + at.Name + "  " + at.Value + "\r\n";
                if (at.Name == "ID")
                {
                    GetFeedingGate(at.Value, strGFromG, currListInd, circuitName);
                }
            }
            return node1;
        }

        /// <summary>
        /// Appends the expression for gate idvalue to line currListInd of strGFG. Inputs and status
        /// bits add their name; logic gates add '(' plus operands joined by the type word plus ')';
        /// stateful elements add their output name and insert new lines for their inputs, which are
        /// then walked. Each line is 'NAME = expr' text built up in place.
        /// </summary>
        private XmlNode GetFeedingGate(string idvalue, List<string> strGFG, int currListInd, string circuitName)
        {
            XmlNode node1 = null;
            int icId;
            XmlNodeList nl1;
            string inputgate, type, text;
            int numinputs;
            // Read before any IC push in this call, so a stateful gate is named with the id of the
            // instance it sits in.
            icId = m_icIdlogic.getCurrID();

            string circuitSelection = string.IsNullOrEmpty(circuitName) ? "not(@Name)" : "@Name='" + circuitName + "'";
            string xPathStr = string.Format("/CircuitGroup/Circuit[{0}]/Gates/Gate[@ID='{1}']", circuitSelection, idvalue.ToString());

            nl1 = m_doc.SelectNodes(xPathStr);
            // A wire to a gate ID that is not in the circuit adds nothing and raises no error.
            if (nl1 == null || nl1.Count == 0)
            {
                return null;
            }
            node1 = nl1[0];
            XmlAttributeCollection atrl = node1.Attributes;
            inputgate = "MISSING";
            type = "MISSING";
            text = "";
            numinputs = 0;
            GateAttributes currentGate = getGateAttributes(atrl);
            text = currentGate.gateID;
            type = currentGate.gateType;
            inputgate = currentGate.gateName;
            numinputs = currentGate.numInputs;
            m_equationstring = m_equationstring + text + " " + type + " " + inputgate + " " + numinputs.ToString() + "\r\n";
            switch (type)
            {
                // A named bit used directly as an input.
                case "LogicBit_":
                    strGFG[currListInd] += inputgate;
                    los_Inputs.Add(inputgate);
                    return null;
                // At top level the name is a real input. Inside an IC it becomes a placeholder,
                // the name plus _<index> plus the IC circuit name, which the IC case below swaps
                // for the outer expression. The swap matches only when the input gate's Name is
                // User_Input.
                case "UserInput":
                    strGFG[currListInd] += inputgate;
                    if (string.IsNullOrEmpty(circuitName))
                    {
                        los_Inputs.Add(inputgate);
                    }
                    else
                    {
                        strGFG[currListInd] += "_" + currentGate.GateIndex.ToString() + circuitName;
                    }
                    return null;
                // IC: first the IC's UserOutput gates are walked inside its own definition, adding
                // their expressions, with input placeholders, to this line. Then each IC input, in
                // Index order (or ID order when the first input has no Index), is resolved from
                // the wire into the matching port of the IC gate in the outer circuit and pasted
                // over its placeholder in every line.
                case "IC":
                    nl1 = m_doc.SelectNodes("/CircuitGroup/Circuit[@Name='" + inputgate + "']/Gates/Gate[@Type='UserOutput']");
                    // The new instance id is pushed only while walking inside, so stateful names
                    // inside the IC carry it; the outer inputs are resolved after the pop, under
                    // the outer id.
                    m_icIdlogic.generateICId(text);
                    foreach (XmlNode itemnode in nl1)
                    {
                        XmlAttributeCollection atrl2 = itemnode.Attributes;
                        GateAttributes icGate = getGateAttributes(atrl2);
                        GetFromGate(icGate.gateID, strGFG, currListInd, inputgate, 0);
                    }
                    m_icIdlogic.popOldId();
                    XmlNodeList ics = m_doc.SelectNodes("/CircuitGroup/Circuit[@Name='" + inputgate + "']/Gates/Gate[@Type='UserInput']");
                    // Whether Index exists is decided from the first input only and then used for
                    // all inputs.
                    bool indexAttrExists = (ics.Count > 0) ? ics[0].Attributes["Index"] != null : false;
                    List<XmlNode> sortedNodeList = ics.Cast<XmlNode>().ToList();
                    sortedNodeList.Sort((firstVal, nextVal) =>
                    {
                        var firstIx = int.Parse((firstVal.Attributes[indexAttrExists ? "Index" : "ID"].Value));
                        return firstIx.CompareTo(int.Parse(nextVal.Attributes[indexAttrExists ? "Index" : "ID"].Value));
                    });
                    // The port number is the position after sorting: inputs with Index 3, 1 and 2
                    // map to ports 2, 0 and 1.
                    int currInputInd = 0;
                    foreach (XmlNode itemnode in sortedNodeList)
                    {
                        string index = itemnode.Attributes[indexAttrExists ? "Index" : "ID"].Value;
                        string inpGateStub = "User_Input_" + index + inputgate;
                        try
                        {
                            var tmpInputs = new List<string>();
                            tmpInputs.Add("");
                            // Resolved into a scratch list so the expression can replace the
                            // placeholder text. Extra lines it creates for stateful elements are
                            // appended to the end of strGFG.
                            GetFromGate(text, tmpInputs, 0, circuitName, currInputInd);
                            currInputInd++;
                            for (int i = 0; i < strGFG.Count; i++)
                            {
                                if (strGFG[i].Contains(inpGateStub))
                                {
                                    strGFG[i] = strGFG[i].Replace(inpGateStub, tmpInputs[0]);
                                }
                            }
                            tmpInputs.RemoveAt(0);
                            if (tmpInputs.Count > 0)
                                strGFG.InsertRange(strGFG.Count, tmpInputs);
                        }
                        catch
                        {
                            // Any failure while resolving an IC input marks the first line EMPTY
                            // and is rethrown as an incomplete-circuit error.
                            strGFG[0] += EmptyInput;
                            throw new ApplicationException(Resource.StringIncompleteCir);
                        }
                    }

                    return null;
                // A Buffer takes one input and ends up in the generic code as '(x)'.
                case "Buffer":
                    numinputs = 1;
                    break;
                // Positive edge: the current line gets <prefix>PEdge_<gate>_<ic>_O. A new line
                // '<prefix>PEdge_<gate>_<ic>_I = ' is inserted after it, and the break hands that
                // new line to the generic code, which walks the single input into it. Example:
                // prefix IPS3_, gate 5 at top level gives IPS3_PEdge_5_0_O and the line
                // IPS3_PEdge_5_0_I = (A).
                case "BufferPEdge":
                    string inpGate = string.Format("PEdge_{0}_{1}_O", text, icId);
                    inpGate = m_IPSName + inpGate;
                    strGFG[currListInd] += inpGate;
                    // An edge already registered, because it was reached by another path, adds
                    // only its name, so its input line is written once.
                    if (los_Inputs.Exists(s => s.Contains(inpGate)))
                        return node1;
                    los_Inputs.Add(inpGate);

                    string outpGate = string.Format("PEdge_{0}_{1}_I", text, icId);
                    outpGate = m_IPSName + outpGate;
                    los_Outputs.Add(outpGate);
                    currListInd++;
                    strGFG.Insert(currListInd, outpGate + " = ");
                    numinputs = 1;
                    break;
                // A negative edge works like the positive one, with NEdge names.
                case "BufferNEdge":
                    inpGate = string.Format("NEdge_{0}_{1}_O", text, icId);
                    inpGate = m_IPSName + inpGate;
                    strGFG[currListInd] += inpGate;
                    if (los_Inputs.Exists(s => s.Contains(inpGate)))
                        return node1;
                    los_Inputs.Add(inpGate);

                    outpGate = string.Format("NEdge_{0}_{1}_I", text, icId);
                    outpGate = m_IPSName + outpGate;
                    los_Outputs.Add(outpGate);
                    currListInd++;
                    strGFG.Insert(currListInd, outpGate + " = ");
                    numinputs = 1;
                    break;
                // NOT prefixes ! and takes a single input, giving !(x).
                case "Not":
                    numinputs = 1;
                    strGFG[currListInd] += "!";
                    break;
                // NOR and NAND prefix ! to the bracketed operands, which are joined by their type
                // word.
                case "Nor":
                    strGFG[currListInd] += "!";
                    break;
                case "Nand":
                    strGFG[currListInd] += "!";
                    break;
                // Latch: the current line gets the Q name. A new element also adds RST and SET
                // lines, walked from ports 0 and 1. It returns at once, so the generic code does
                // not run; a latch already registered only adds its Q name.
                case "Latch":
                    inpGate = string.Format("Latch_{0}_{1}_Q", text, icId);
                    inpGate = m_IPSName + inpGate;
                    strGFG[currListInd] += inpGate;
                    if (!los_Inputs.Exists(s => s.Contains(inpGate)))
                    {
                        los_Inputs.Add(inpGate);
                        outpGate = string.Format("Latch_{0}_{1}_RST", text, icId);
                        outpGate = m_IPSName + outpGate;
                        los_Outputs.Add(outpGate);
                        currListInd++;
                        strGFG.Insert(currListInd, outpGate + " = ");
                        GetFromGate(text, strGFG, currListInd, circuitName, 0);

                        outpGate = string.Format("Latch_{0}_{1}_SET", text, icId);
                        outpGate = m_IPSName + outpGate;
                        los_Outputs.Add(outpGate);
                        currListInd++;
                        strGFG.Insert(currListInd, outpGate + " = ");
                        GetFromGate(text, strGFG, currListInd, circuitName, 1);
                    }
                    return node1;
                // Global latch: same as the latch, with GLBLatch names.
                case "GlobalLatch":
                    inpGate = string.Format("GLBLatch_{0}_{1}_Q", text, icId);
                    inpGate = m_IPSName + inpGate;
                    strGFG[currListInd] += inpGate;
                    if (!los_Inputs.Exists(s => s.Contains(inpGate)))
                    {
                        los_Inputs.Add(inpGate);
                        outpGate = string.Format("GLBLatch_{0}_{1}_RST", text, icId);
                        outpGate = m_IPSName + outpGate;
                        los_Outputs.Add(outpGate);
                        currListInd++;
                        strGFG.Insert(currListInd, outpGate + " = ");
                        GetFromGate(text, strGFG, currListInd, circuitName, 0);

                        outpGate = string.Format("GLBLatch_{0}_{1}_SET", text, icId);
                        outpGate = m_IPSName + outpGate;
                        los_Outputs.Add(outpGate);
                        currListInd++;
                        strGFG.Insert(currListInd, outpGate + " = ");
                        GetFromGate(text, strGFG, currListInd, circuitName, 1);
                    }
                    return node1;
                // Delay: like an edge, with the _O name as the input and an _I line walked by the
                // generic code. The gate record is saved in los_Delays under the _O name for
                // elements.xml.
                case "Delay":
                    inpGate = string.Format("Delay_{0}_{1}_O", text, icId);
                    inpGate = m_IPSName + inpGate;
                    strGFG[currListInd] += inpGate;
                    if (los_Inputs.Exists(s => s.Contains(inpGate)))
                        return node1;
                    los_Inputs.Add(inpGate);
                    outpGate = string.Format("Delay_{0}_{1}_I", text, icId);
                    outpGate = m_IPSName + outpGate;
                    los_Outputs.Add(outpGate);
                    currListInd++;
                    strGFG.Insert(currListInd, outpGate + " = ");
                    numinputs = 1;
                    los_Delays[inpGate] = currentGate;
                    break;
                // Counter: one _O name and four input lines, one per CounterInputs suffix, walked
                // from ports 0-3. The gate record goes into los_Counters.
                case "Counter":
                    inpGate = string.Format("Counter_{0}_{1}_O", text, icId);
                    inpGate = m_IPSName + inpGate;
                    strGFG[currListInd] += inpGate;
                    if (!los_Inputs.Exists(s => s.Contains(inpGate)))
                    {
                        los_Inputs.Add(inpGate);
                        currentGate.numInputs = CounterInputs.Length;
                        for (int i = 0; i < CounterInputs.Length; i++)
                        {
                            outpGate = string.Format("Counter_{0}_{1}_{2}", text, icId, CounterInputs[i]);
                            outpGate = m_IPSName + outpGate;
                            los_Outputs.Add(outpGate);
                            currListInd++;
                            strGFG.Insert(currListInd, outpGate + " = ");
                            GetFromGate(text, strGFG, currListInd, circuitName, i);
                        }
                        los_Counters[inpGate] = currentGate;
                    }
                    return node1;
            }

            // XOR and XNOR use each operand twice, so both operands are walked into scratch lists
            // and formatted in. Example: Xor with A and B gives (!(A) * (B)) + ((A) * !(B)); Xnor
            // gives ((A) * (B)) + (!(A) * !(B)).
            if ((type == "Xor") || (type == "Xnor"))
            {
                var leftCondition = new List<string>();
                var rightCondition = new List<string>();
                leftCondition.Add("");
                rightCondition.Add("");
                GetFromGate(text, leftCondition, 0, circuitName, 0);
                GetFromGate(text, rightCondition, 0, circuitName, 1);

                string format = type == "Xor" ? "(!({0}) * ({1})) + (({0}) * !({1}))" : "(({0}) * ({1})) + (!({0}) * !({1}))";

                strGFG[currListInd] += string.Format(format, leftCondition[0], rightCondition[0]);

                leftCondition.RemoveAt(0);
                rightCondition.RemoveAt(0);
                // Extra lines from the operands go right after the current line, the left
                // operand's first, because the right ones are inserted first at the same index.
                if (rightCondition.Count > 0)
                    strGFG.InsertRange(currListInd + 1, rightCondition);
                if (leftCondition.Count > 0)
                    strGFG.InsertRange(currListInd + 1, leftCondition);
                return node1;
            }
            // Generic gate: '(' then ports 0 to numinputs-1 joined by ' <type> ', then ')'.
            // Example: an And with inputs A and B gives (A And B); a gate with no inputs gives (),
            // which is removed later.
            strGFG[currListInd] += "(";
            for (int i = 0; i < numinputs; i++)
            {
                GetFromGate(text, strGFG, currListInd, circuitName, i);
                if (i < numinputs - 1)
                    strGFG[currListInd] += " " + type + " ";
            }
            strGFG[currListInd] += ")";
            return node1;
        }
        /// <summary>
        /// Replaces only the first occurrence; for example, ('a-b-c', '-', '+') gives a+b-c. Text
        /// without the search string comes back unchanged.
        /// </summary>
        public static string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
        /// <summary>
        /// Extracts each profile/logic circuit from the map to &lt;Profile&gt;_&lt;Logic&gt;.gcg
        /// and runs Process_IPSLogic without compiling, leaving a matching .eqn for each. It
        /// returns false at the first failed extraction. A pair missing from the map writes no
        /// .gcg, so Process_IPSLogic finds no file and writes nothing. Afterwards m_strFileName
        /// points at the last pair and the delay and counter tables hold all circuits.
        /// </summary>
        private bool ProcessEightLogics()
        {
            // Cleared here rather than per circuit, so the tables hold the delays and counters of
            // every circuit for the renaming step.
            los_Delays.Clear();
            los_Counters.Clear();

            int numOfProfiles = m_Release_NumberAsInt < 25 ? 8 : 9;
            for (int i = 1; i <= numOfProfiles; i++)
                for (int j = 1; j <= 8; j++)
                {
                    string logicStr = string.Format("IPSLogic{0}", j);
                    string profileStr = string.Format("Profile{0}", i);
                    string logicName = string.Format("{0}_{1}.gcg", profileStr, logicStr);
                    m_strFileName = string.Format(@"{0}\{1}", m_strWorkingDirectory, logicName);
                    if (MakeXMLFileForEditting(m_strFileName, profileStr, logicStr))
                        Process_IPSLogic(false, false);
                    else
                        return false;
                    // The file being edited is kept; every other extracted copy is deleted.
                    if (m_circuitEditFile != logicName)
                        if (File.Exists(m_strFileName))
                            File.Delete(m_strFileName);
                }
            return true;
        }
        /// <summary>
        /// Interactive path for the hidden select button: a circuit is chosen in a dialog,
        /// extracted, and the editor is run once, without the retry loop.
        /// </summary>
        private void btnSelectIPSLogic_Click(object sender, EventArgs e)
        {
            // open the circuit file you wish to edit
            FormSelectIpslogic formSIpslogic = new FormSelectIpslogic();
            if (formSIpslogic.ShowDialog() == DialogResult.OK)
            {
                m_circuitEditFile = formSIpslogic.IPSLogicFileName;
                m_strProfileName = formSIpslogic.IPSProfile;
                m_strLogicName = formSIpslogic.IPSLogicIdx;
                if (MakeXMLFileForEditting(m_circuitEditFile, m_strProfileName, m_strLogicName))
                {
                    int passResult = EditTheXMLFilePasses();
                    if (passResult == 0)
                    {
                        Process_IPSLogic(true, false);
                    }
                    else if (passResult == -1)
                    {
                        Process_IPSLogic(true, true);
                    }
                    if (File.Exists(m_circuitEditFile))
                    {
                        File.Delete(m_circuitEditFile);
                    }
                }
            }
        }

        /// <summary>
        /// Counts limited gates in a logic map file: over all profiles and top-level circuits when
        /// the IDs are empty, or over one profile and circuit when they are given. Only circuits
        /// named IPSLogic1-8 (IPS) or LED1-LED23 (LED) are counted directly; IC definitions are
        /// counted through the ICs that use them.
        /// </summary>
        private GatesCnt countAllLimitedGates(string xmlFileName, string profileID = "", string logicID = "")
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFileName);
            GatesCnt atMaximum = new GatesCnt();
            // The LED pattern accepts 1-9, 10-19 and 20-23, so LED0 and LED24 are rejected.
            string logicRegexStr = m_logicType == IPSLogic.LogicType.IPS ? @"^IPSLogic[1-8]$" : @"^LED(2[0-3]|1[0-9]|[1-9])$";
            string profileSelection = "/CircuitGroup/Profile" + (string.IsNullOrEmpty(profileID) ? "" : "[@Name='" + profileID + "']");
            foreach (XmlNode nextProfileNode in doc.SelectNodes(profileSelection))
            {
                string logicSelection = "Circuit" + (string.IsNullOrEmpty(logicID) ? "" : "[@Name='" + logicID + "']");
                foreach (XmlNode nextCircuitNode in nextProfileNode.SelectNodes(logicSelection))
                {
                    if (Regex.IsMatch(nextCircuitNode.Attributes["Name"].Value, logicRegexStr))
                    {
                        atMaximum.plus(countGatesInCircuit(nextProfileNode, nextCircuitNode));
                    }
                }
            }
            return atMaximum;
        }
        /// <summary>
        /// Counts the limited gates placed directly in the circuit plus, recursively, those in each
        /// IC's definition in the same profile. Each IC gate counts its definition again, so an IC
        /// used twice adds its gates twice. An IC without a definition adds nothing.
        /// </summary>
        private GatesCnt countGatesInCircuit(XmlNode profile, XmlNode circuit)
        {
            GatesCnt nextLogicGates = new GatesCnt();

            nextLogicGates.delay = circuit.SelectNodes(@"Gates/Gate[@Type='Delay']").Count;
            nextLogicGates.edge = circuit.SelectNodes(@"Gates/Gate[@Type='BufferPEdge']").Count;
            nextLogicGates.edge += circuit.SelectNodes(@"Gates/Gate[@Type='BufferNEdge']").Count;
            nextLogicGates.latch = circuit.SelectNodes(@"Gates/Gate[@Type='Latch']").Count;
            nextLogicGates.glbLatch = circuit.SelectNodes(@"Gates/Gate[@Type='GlobalLatch']").Count;
            nextLogicGates.counter = circuit.SelectNodes(@"Gates/Gate[@Type='Counter']").Count;
            foreach (XmlNode nextIC in circuit.SelectNodes(@"Gates/Gate[@Type='IC']"))
            {
                var nextCircuitName = nextIC.Attributes["Name"].Value;
                var nextCircuit = profile.SelectSingleNode("Circuit[@Name='" + nextCircuitName + "']");
                if (nextCircuit != null)
                    nextLogicGates.plus(countGatesInCircuit(profile, nextCircuit));
            }
            return nextLogicGates;
        }

        /// <summary>
        /// Writes filename as a CircuitGroup holding the chosen circuit, stripped of its
        /// attributes, plus every IC definition it needs from the same profile. On a load or write
        /// failure it returns false with m_equationError set. When the map has no such circuit it
        /// writes nothing and returns true.
        /// </summary>
        private bool MakeXMLFileForEditting(string filename, string strProfile, string logicIdx)
        {
            #region working section 
            // trim the file down to the circuit only
            textBox1.Text = "";
            output.Clear();
            // The full map is always read from the working directory, so edits already written
            // back there are picked up.
            var origdestFilename = m_strWorkingDirectory + @"\" + (m_logicType == IPSLogic.LogicType.IPS ? @"logicmap.ips" : @"logicmap.led");
            XmlDocument originalDoc = new XmlDocument();
            try
            {
                originalDoc.Load(origdestFilename);
            }
            catch (Exception)
            {
                m_equationError = "Failed to load xml file: " + origdestFilename;
                return false;
            }

            var xmlProfileCirclePath = string.Format("/CircuitGroup/Profile[@Name='{0}']/Circuit[@Name='{1}']", strProfile, logicIdx);
            // create an XML reader for a string separate circuit file we will later blank out to contain the XML data we want
            // to edit
            XmlNode circuitNode = originalDoc.SelectSingleNode(xmlProfileCirclePath);
            if (circuitNode != null)
            {
                try
                {
                    // With its Name removed, the extracted circuit is the single Circuit without
                    // @Name, which is how the walkers and updateBigLogicMapWithNewCircuits find
                    // it. Only the in-memory copy of the map changes.
                    circuitNode.Attributes.RemoveAll();
                    using (XmlReader reader = XmlReader.Create(new StringReader(xmlString1)))
                    {
                        XmlWriterSettings sttngs = new XmlWriterSettings();
                        sttngs.Indent = true;

                        using (XmlWriter writer = XmlWriter.Create(filename, sttngs))
                        {
                            // Copies the template; at the CircuitGroup element the circuit is
                            // written right after the start tag. The template's Version attribute
                            // is not carried over, because attributes are not copied.
                            while (reader.Read())
                            {
                                switch (reader.NodeType)
                                {  // Copys the node and all of it's children from the previos file.
                                    case XmlNodeType.Element:
                                        writer.WriteStartElement(reader.Name);
                                        circuitNode.WriteTo(writer);
                                        break;
                                    case XmlNodeType.Text:
                                        writer.WriteRaw(reader.Value);
                                        break;
                                    case XmlNodeType.ProcessingInstruction:
                                    case XmlNodeType.XmlDeclaration:
                                        writer.WriteProcessingInstruction(reader.Name, reader.Value);
                                        break;
                                    case XmlNodeType.Comment:
                                        writer.WriteComment(reader.Value);
                                        break;
                                    case XmlNodeType.EndElement:
                                        writer.WriteFullEndElement();
                                        break;
                                }
                            }
                        }
                    }

                    // Loaded back from disk so tooltips and IC definitions can be added.
                    XmlDocument doc = new XmlDocument();
                    doc.Load(filename);

                    XmlNode profileNode = originalDoc.SelectSingleNode("/CircuitGroup/Profile[@Name='" + strProfile + "']");
                    // Outside profile copy, keeps <output name>_tooltip.txt in line with the
                    // circuit's tooltip comment: written when there is one, deleted when there is
                    // none. A circuit with no UserOutput gate throws here, and the catch turns
                    // that into a false return.
                    if (m_state != COPY_IPS_PROFILES)
                    {
                        string tooltip = "";
                        XmlNode tooltipNode = doc.SelectSingleNode("/CircuitGroup/Circuit/Gates/Gate[ @Type='Comment' and @UseAsTooltip='true']/Comment");
                        if (tooltipNode != null)
                        {
                            tooltip = tooltipNode.InnerText;
                        }

                        string posName = doc.SelectSingleNode("/CircuitGroup/Circuit/Gates/Gate[ @Type='UserOutput' ]").Attributes["Name"].InnerText;

                        string towFileName = string.Format(@"{0}\{1}_tooltip.txt", m_strWorkingDirectory, posName);

                        if (!string.IsNullOrEmpty(tooltip))
                        {
                            File.WriteAllText(towFileName, tooltip);
                        }
                        else if(File.Exists(towFileName))
                        {
                            File.Delete(towFileName);
                        }
                    }
                    // Adds the IC definitions and saves over filename.
                    addAllIC_Circuits(doc, circuitNode, profileNode);
                    doc.Save(filename);
                }
                catch (Exception ex)
                {
                    m_equationError = "Failed to create " + filename + " file.\r\n" + ex.Message;
                    return false;
                }
            }
            return true;
        }
#endregion working section
        /// <summary>
        /// For each IC gate, imports its definition from the profile into the extracted document,
        /// then the definitions those in turn need. InsertAfter with a null reference node inserts
        /// at the start of the root. A definition already present is skipped, which also keeps the
        /// recursion from repeating it.
        /// </summary>
        private void addAllIC_Circuits(XmlDocument selectedCircuitDoc, XmlNode circuitNode, XmlNode profileNode)
        {
            foreach (XmlNode inputgate in circuitNode.SelectNodes(@"Gates/Gate[@Type='IC']"))
            {
                var nextIcName = inputgate.Attributes["Name"].Value;
                var inputgateNew_left = profileNode.SelectSingleNode("Circuit[@Name = '" + nextIcName + "']");
                if(inputgateNew_left != null)
                {
                    XmlNode testNode = selectedCircuitDoc.SelectSingleNode("/CircuitGroup/Circuit[@Name='" + nextIcName + "']");
                    if (testNode == null)
                    {
                        selectedCircuitDoc.DocumentElement.InsertAfter(selectedCircuitDoc.ImportNode(inputgateNew_left, true), null);
                        addAllIC_Circuits(selectedCircuitDoc, inputgateNew_left, profileNode);
                    }
                }
            }
        }

        /// <summary>
        /// Hidden button: runs the editor on the current edit file and ignores the result.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            EditTheXMLFilePasses();
        }

        /// <summary>
        /// Works out the gate budget left for this circuit, runs the external gate editor on the
        /// edit file with those budgets and waits for it, then maps its printed output to a result
        /// code. Example: delay limit 16, 10 delays in the whole map and 3 in this circuit means
        /// others use 7, so the editor may use up to 9. Returns 0 for a save or remove, the mask
        /// after CopyTo, -1 for MakeAmber, and -99 for anything else or an exception.
        /// </summary>
        private int EditTheXMLFilePasses()
        {
            string passOut = "";
            try
            {
                var origdestFilename = m_strWorkingDirectory + @"\" + (m_logicType == IPSLogic.LogicType.IPS ? @"logicmap.ips" : @"logicmap.led");
                var globalLimits = countAllLimitedGates(origdestFilename); 
                var currLogicGates = countAllLimitedGates(origdestFilename, m_strProfileName, m_strLogicName);
                var otherProfilesGates = globalLimits - currLogicGates;
                var currLogicGatesLimit = GatesLimits - otherProfilesGates;
                System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                myProcess.StartInfo.FileName = Application.StartupPath + @"\GatesWpf.exe";

                // Resets m_strFileName to the edit file. This also undoes the value
                // ProcessEightLogics leaves there after a rebuild in the previous pass.
                m_strFileName = m_strWorkingDirectory + @"\" + m_circuitEditFile;
                // Arguments: the quoted file path, the folder name, then the -dl, -el, -ll, -cl
                // and -gl budgets and the -fv release.
                myProcess.StartInfo.Arguments = "\"" + m_strFileName + "\" " + m_IPSLogicFolder +
                                                " -dl" + currLogicGatesLimit.delay.ToString() +
                                                " -el" + currLogicGatesLimit.edge.ToString() +
                                                " -ll" + currLogicGatesLimit.latch.ToString() +
                                                " -cl" + currLogicGatesLimit.counter.ToString() +
                                                " -gl" + currLogicGatesLimit.glbLatch.ToString() +
                                                " -fv" + m_Release_NumberAsInt.ToString();
                myProcess.StartInfo.UseShellExecute = false;
                myProcess.StartInfo.RedirectStandardOutput = true;
                myProcess.Start();
                // Standard output is read to the end before WaitForExit; this order keeps both
                // processes from blocking on a full output pipe.
                passOut = myProcess.StandardOutput.ReadToEnd();
                myProcess.WaitForExit();
                // Kept on disk and deleted when the form closes.
                File.WriteAllText(m_strWorkingDirectory + @"\ipsoutput.txt", passOut);
                myProcess.Close();
                // The tests run in this order, so output that holds both Save and CopyTo counts as
                // a save.
                if (passOut.Contains("Save = true") || passOut.Contains("Save = remove") )
                {
                    return 0;
                }
                else if (passOut.Contains("CopyTo"))
                {
                    var startCopyToIdx = passOut.IndexOf("CopyTo");
                    var endCopyToIdx = passOut.IndexOf("CopyList");
                    // The number sits between CopyTo (6 characters) and CopyList; for example,
                    // CopyTo5CopyList gives 5. Non-digits or a value above 65535 throw and land in
                    // the catch.
                    return UInt16.Parse(passOut.Substring(startCopyToIdx + 6, endCopyToIdx - startCopyToIdx - 6));
                }
                else if (passOut.Contains("MakeAmber"))
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // An error shows a message and closes the form; the -99 result then makes the
                // caller restore the backup.
                showErrorMessage(ex.Message);
                Close();
            }
            return -99;
        }

        /// <summary>
        /// Hidden button: compiles the current merged equations.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            GenerateLUTs();
        }

        /// <summary>
        /// Writes the circuit from an extracted file back into the logic map. The target circuit's
        /// content is replaced (its Name stays, since only the inner XML changes), each IC
        /// definition is updated or added in that profile, and any non-top-level circuit in the
        /// profile that no IC gate names is removed. The file is saved and padded to an even
        /// length. If the target circuit or the unnamed circuit is missing, it records an error and
        /// changes nothing.
        /// </summary>
        private void updateBigLogicMapWithNewCircuits(string nodeFileName, string profile, string logicIdx)
        {
            XmlDocument LogicMapNodesDoc = new XmlDocument();
            LogicMapNodesDoc.Load(nodeFileName);

			// A relative name; it resolves in the working directory, which Form1_Load made
			// current.
			var origdestFilename = m_logicType == IPSLogic.LogicType.IPS  ? @"logicmap.ips" : @"logicmap.led" ;
            var MapLogicRegexStr = m_logicType == IPSLogic.LogicType.IPS  ? @"^IPSLogic[1-8]$" : @"^LED(2[0-3]|1[0-9]|[1-9])$" ;
            string logicSelection;
            XmlDocument doc = new XmlDocument();
            doc.Load(origdestFilename);
            string xMLProfileCirclePath = "/CircuitGroup/Profile[@Name='" + profile + "']/Circuit[@Name='" + logicIdx + "']";
            XmlNode logicMpNode = doc.SelectSingleNode(xMLProfileCirclePath);
            XmlNodeList nodeCircuitNodeList = LogicMapNodesDoc.SelectNodes(@"/CircuitGroup/Circuit[@Name]");
            XmlNode currNodeCircuit = LogicMapNodesDoc.SelectSingleNode(@"/CircuitGroup/Circuit[not(@Name)]");

            if (logicMpNode != null && currNodeCircuit != null)
            {
                logicMpNode.InnerXml = currNodeCircuit.InnerXml;
                foreach (XmlNode nodeCircuitNode in nodeCircuitNodeList)
                {
                    var nextIcName = nodeCircuitNode.Attributes["Name"].Value;
                    logicSelection = "/CircuitGroup/Profile[@Name='" + profile + "']/Circuit[@Name='" + nextIcName + "']";
                    XmlNode newAdditionalIC = doc.SelectSingleNode(logicSelection);
                    // An existing definition in the profile gets the new content; a new one is
                    // imported at the start of the profile.
                    if (newAdditionalIC != null)
                        newAdditionalIC.InnerXml = nodeCircuitNode.InnerXml;
                    else
                        logicMpNode.ParentNode.InsertAfter(doc.ImportNode(nodeCircuitNode, true), null);
                }
            }
            else
            {
                m_equationError = Resource.StringCirFileCorrapted;
                return;
            }

            // A circuit is kept if its name is a top-level logic name or if any IC gate in the
            // profile still names it.
            foreach (XmlNode nodeProfileNode in doc.SelectNodes("/CircuitGroup/Profile[@Name='" + profile + "']/Circuit"))
            {
                var nextIcName = nodeProfileNode.Attributes["Name"].Value;
                if (!Regex.IsMatch(nextIcName, MapLogicRegexStr) &&
                        doc.SelectSingleNode("/CircuitGroup/Profile[@Name='" + profile + "']/Circuit/Gates/Gate[@Type='IC' and @Name='" + nextIcName + "']") == null)
                    nodeProfileNode.ParentNode.RemoveChild(nodeProfileNode);
            }

            doc.Save(origdestFilename);
            updateFileSize(origdestFilename);
        }
        /// <summary>
        /// Pads an odd-length file with one space so its length is even; for example, 1001 bytes
        /// become 1002.
        /// </summary>
        private void updateFileSize(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            if ((fi.Length & 1) > 0)
                File.AppendAllText(fi.FullName, " ");
            
        }
        /// <summary>
        /// Lists the lutrom*.bin files in the current directory by the text between lutrom and
        /// .bin; for example, lutrom3.bin shows as 3. Errors leave the box unchanged.
        /// </summary>
        private void UpdateLutromList()
        {
            string s = "";
            string t = "";
            try
            {
                string[] fileNames = Directory.GetFiles(Directory.GetCurrentDirectory(), @"*.bin", SearchOption.TopDirectoryOnly);
                if (fileNames.Length > 0)
                {
                    foreach (string file in fileNames)
                    {
                        if (file.Contains("lutrom"))
                        {
                            s = Path.GetFileName(file);
                            s = s.Replace("lutrom", "");
                            s = s.Replace(".bin", "");
                            t = t + s + "\r\n";
                        }
                    }

                }
                textBoxProgrammed.Text = t;
            }
            catch
            { }
        }

        /// <summary>
        /// Output name for a profile/logic pair: IPS((profile-1)*8 + logic). Example: Profile1
        /// IPSLogic1 gives IPS1, and Profile2 IPSLogic3 gives IPS11. short.Parse throws if the
        /// names are not of the ProfileN and IPSLogicN form.
        /// </summary>
        private string GenString(string prof, string log)
        {
            var p = short.Parse(prof.Replace("Profile", ""));
            var i = short.Parse(log.Replace("IPSLogic", ""));
            return "IPS" + (((p - 1) * 8 + i)).ToString();
        }

        /// <summary>
        /// LED output name: a colour containing _Red adds 0, and any other colour adds 23. Example:
        /// Color_Red LED5 gives IPS5, and Color_Green LED5 gives IPS28.
        /// </summary>
        private string GenLEDString(string ledcolor, string ledName)
        {
            int colorIdx = ledcolor.Contains("_Red") ? 0 : 23;
            var ledIdx = short.Parse(ledName.Replace("LED", ""));
            return "IPS" + (ledIdx + colorIdx).ToString();
        }

        /// <summary>
        /// Removes the editor's output file and restores the directory that was current before
        /// Load.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (File.Exists(m_strWorkingDirectory + @"\ipsoutput.txt"))
            {
                File.Delete(m_strWorkingDirectory + @"\ipsoutput.txt");
            }
            Directory.SetCurrentDirectory(m_curDir);
        }

        /// <summary>
        /// Hidden button that deletes ipslogic.eqn and the edit file from the current directory.
        /// </summary>
        private void buttonDeleteFile_Click(object sender, EventArgs e)
        {
            File.Delete(@"ipslogic.eqn");
            File.Delete(m_circuitEditFile);

        }
        /// <summary>
        /// Resets the per-circuit state before a walk or a merge; los_Delays and los_Counters are
        /// left alone.
        /// </summary>
        private void cleanLosContainers()
        {
            los_Outputs.Clear();
            los_Inputs.Clear();
            los_Ambers.Clear();
            los_Equations.Clear();
            m_equationstring = "";
        }
        /// <summary>
        /// LED version of Process_IPSLogic. It differs in which components it refuses, in adding
        /// the output prefix to counter, edge and first-found latch text, in skipping the write
        /// when no output file name was found, and in closing the form after a full rebuild.
        /// </summary>
        private void Process_LEDLogic(bool bGenerateLUT, bool overrideError, bool closeapp = true)
        {
            bool goodEquation = true;
            cleanLosContainers();
            string equationstring = "";
            string profilelogicfilename = "";

            if (File.Exists(m_strFileName) == true)
            {
                // Closed explicitly below, after the XmlReader that wraps it has been disposed.
                StreamReader objReader = new StreamReader(m_strFileName);
                if (bGenerateLUT)
                {
                    Console.WriteLine("*************************************************************************************************");
                    Console.WriteLine(" Process led logic  ");
                    Console.WriteLine("  ");
                }
                else
                {
                    Console.WriteLine("* ###############  *");
                }
                using (XmlReader reader = XmlReader.Create(objReader))
                {
                    m_doc.Load(reader);
                    m_doc.DocumentElement.ToString();
                    XmlNodeList nl = m_doc.SelectNodes("/CircuitGroup/Circuit[not(@Name)]/Gates/Gate[@Type='UserOutput']");

                    var listStrings = ProcessNodeList(nl, out goodEquation, out profilelogicfilename);
                    equationstring = string.Join(";\r\n", listStrings.ToArray());
                    equationstring += ";\r\n";
                    Console.WriteLine("equationstringLED   " + equationstring);
                }
                Console.WriteLine("\r\n\r\n");
                textBox2.Text = m_equationstring;
                Console.WriteLine(" m_equationstring   " + m_equationstring);
                if (bGenerateLUT && !overrideError)
                {
                    m_equationError = "";
                    if (!goodEquation && !CheckEmptyLogic(equationstring))
                    {
                        Console.WriteLine("Incomplete Circuit " + m_strFileName);
                        m_equationError = Resource.StringIncompleteCir;
                    }
                }
                // Refused components: delays always; latches, global latches and edges before
                // release 22; counters before release 23. && binds tighter than ||, so each
                // release test applies only to its own group.
                if (equationstring.Contains("Delay") ||
                    m_Release_NumberAsInt < 22 && (equationstring.Contains("Latch") || equationstring.Contains("GLBLatch") ||
                                            equationstring.Contains("PEdge") || equationstring.Contains("NEdge")) ||
                    m_Release_NumberAsInt < 23 && equationstring.Contains("Counter"))
                {
                    if (bGenerateLUT && !overrideError)
                    {
                        m_equationError = Resource.StringUnsupportComponents;
                        m_editAccepted = false;
                    }
                    goodEquation = false;
                }
                if (goodEquation)
                {
                    equationstring = equationstring.Replace("And", "*");
                    equationstring = equationstring.Replace("Or", "+");
                    equationstring = equationstring.Replace("Nand", "*");
                    equationstring = equationstring.Replace("Nor", "+");
                    equationstring = equationstring.Replace("()", "");
                    equationstring = equationstring.Replace("()", "");
                    equationstring = equationstring.Replace("( ", "");
                    equationstring = equationstring.Replace(" )", "");

                    los_Inputs = RemoveDuplicates(los_Inputs);
                    equationstring = GetNodesUsed(los_Inputs) + equationstring;
                    ExpandSuperNodesTolos_Inputs();
                    los_Inputs = RemoveDuplicates(los_Inputs);
                    equationstring = "OUTORDER = " + string.Join(" ", los_Outputs.ToArray()) + ";\r\n" + equationstring;
                    equationstring = "INORDER = " + string.Join(" ", los_Inputs.ToArray()) + ";\r\n" + equationstring;


                    // Only the first Latch_<digit> text found is prefixed, but every occurrence of
                    // that text is.
                    Regex latchRegex = new Regex(@"Latch_\d");
                    if (latchRegex.IsMatch(equationstring))
                    {
                        var mtch = latchRegex.Match(equationstring);
                        string origMtch = mtch.Value;
                        Regex newProfileRegex = new Regex(origMtch);
                        equationstring = newProfileRegex.Replace(equationstring, m_IPSName + origMtch);
                    }
                    equationstring = equationstring.Replace("Counter", m_IPSName + "Counter");
                    equationstring = equationstring.Replace("PEdge", m_IPSName + "PEdge");
                    equationstring = equationstring.Replace("NEdge", m_IPSName + "NEdge");
                }
                else
                {
                    equationstring = "";
                }
                Console.WriteLine("     equationstringLocal   " + equationstring);
                textBoxInputeqn.Text = equationstring;
                // With no output file name (no UserOutput gate) nothing is written.
                if (!String.IsNullOrEmpty(profilelogicfilename))
                    File.WriteAllText(profilelogicfilename, equationstring);

                objReader.Close();
                Console.WriteLine(" ----------------------------------------------------------------------------------------------------- ");
                if (bGenerateLUT & closeapp)
                {
                    updateBigLogicMapWithNewCircuits(m_circuitEditFile, m_strProfileName, m_strLogicName);

                    if (MakeBigLEDInputEqnFile(true) || overrideError)
                    {
                        if (GenerateLUTs() || overrideError)
                        {
                            UpdateLEDLutromList();
                        }
                    }
                    else if (!overrideError)
                    {
                        File.WriteAllText(m_strWorkingDirectory + @"\log.txt", "Message:" + m_equationError);
                    }
                    // The full-rebuild path ends the program run here.
                    Close();
                }
                else if (bGenerateLUT)
                {
                    updateBigLogicMapWithNewCircuits(m_circuitEditFile, m_strProfileName, m_strLogicName);
                }

            }
        }

        /// <summary>
        /// Copies the known attribute names into a new GateAttributes and ignores any others.
        /// NumInputs and Index are parsed with int.Parse, which throws on non-numeric values.
        /// </summary>
        private GateAttributes getGateAttributes(XmlAttributeCollection _gateAttrs)
        {
            GateAttributes newGate = new GateAttributes();
            foreach (XmlAttribute at in _gateAttrs)
            {
                m_equationstring = "Start Outpout   " + at.Name + "  " + at.Value + "\r\n";
                Console.WriteLine("m_equationstring" + m_equationstring);
                switch (at.Name)
                {
                    case "Name":        newGate.gateName = at.Value;        break;
                    case "ID":          newGate.gateID = at.Value;          break;
                    case "Type":        newGate.gateType = at.Value;        break;
                    case "NumInputs":   newGate.numInputs = int.Parse(at.Value);  break;
                    case "MillisecondsRD":  newGate.strRiseDelay = at.Value;        break;
                    case "MillisecondsFD":  newGate.strFallDelay = at.Value;    break;
                    case "Preset":  newGate.strPreset = at.Value;           break;
                    case "Compare": newGate.strCompare = at.Value;          break;
                    case "CompLogic":   newGate.strCompLogic = at.Value;    break;
                    case "Index":       newGate.GateIndex = int.Parse(at.Value);
                        break;
                }
            }
            return newGate;
        }

        /// <summary>
        /// Starts one line 'Name = ' per gate in nl and walks its input into it; stateful elements
        /// add lines after it, so the returned list holds every equation of the circuit.
        /// bEquationGood is true when at least one output was walked without error.
        /// profilelogicfilename is m_strFileName with gcg changed to eqn, e.g.
        /// Profile1_IPSLogic2.gcg becomes Profile1_IPSLogic2.eqn.
        /// </summary>
        private List<string> ProcessNodeList(XmlNodeList nl, out bool bEquationGood, out string profilelogicfilename)
        {
            List<string> ListStrings = new List<string>();
            List<string> EquationResults = new List<string>();
            // Fresh numbering for each circuit, starting again at 1.
            m_icIdlogic = new ICIdentification();
            profilelogicfilename = "";
            int currGate = -1;
            bEquationGood = false;
            foreach (XmlNode node in nl)
            {
                // Taken from the list length because earlier walks may have inserted lines.
                currGate = ListStrings.Count;
                XmlAttributeCollection atrl = node.Attributes;
                var weGates = getGateAttributes(atrl);
                if (weGates.gateType != "")
                {
                    los_Outputs.Add(weGates.gateName);
                    ListStrings.Add(weGates.gateName + " = ");
                    if (weGates.gateType == "UserOutput")
                    {
                        // Set before the walk so every stateful name from this output gets this
                        // prefix.
                        m_IPSName = weGates.gateName + "_";
                        profilelogicfilename = m_strFileName.Replace("gcg", "eqn");
                    }
                    try
                    {
                        // A missing wire throws out of the walk; the partial line, with EMPTY in
                        // it, stays in the list.
                        GetFromGate(weGates.gateID, ListStrings, currGate, "", 0);
                        EquationResults.Add("true");
                    }
                    catch (Exception)
                    {
                        EquationResults.Add("false");
                    }
                }
            }
            foreach (string result in EquationResults)
            {
                if(result.Equals("true"))
                {
                    bEquationGood = true;
                    break;
                }
            }
            return ListStrings;
        }

        /// <summary>
        /// LED version of MakeBigInputEqnFile: merges the .eqn files of the three colours for
        /// LED1-23 into bigled.eqn. Amber outputs are set aside and merged into the red and green
        /// output equations. There is no delay renaming, since delays are refused for LEDs. Unlike
        /// the IPS merge, an EMPTY equation is not dropped, so any EMPTY fails the merge unless
        /// skipErrors is set.
        /// </summary>
        private bool MakeBigLEDInputEqnFile(bool cleanup, bool skipErrors = false)
        {
            string[] colors = new string[] { "Color_Red", "Color_Green", "Color_Amber" };
            string equationString = "";
            string m_eqnFileName = "";
            string equationLine = "";
            string equations = "";
            m_outputfilename = m_strWorkingDirectory + @"\bigled.eqn";

            if (File.Exists(m_outputfilename))
                File.Delete(m_outputfilename);

            // Regenerates every colour/LED .eqn from the map first. The first failed extraction
            // stops the merge unless skipErrors is set.
            if (!ProcessRedAndGreenLEDs() && !skipErrors)
                return false;

            cleanLosContainers();

            foreach (var color in colors)
            {
                for (int i = 1; i <= 23; i++)
                {
                    equationString = "LED" + i.ToString();
                    m_eqnFileName = color + "_" + equationString + ".eqn";
                    string eqnPath = m_strWorkingDirectory + @"\" + m_eqnFileName;
                    if (File.Exists(eqnPath))
                    {
                        equations = File.ReadAllText(eqnPath);
                        equations = equations.Replace("\r\n", "");
                        if (m_Release_NumberAsInt >= 22)
                            equations = ModifyInputNames(equations);
                        foreach (string eqn in equations.Split(';'))
                        {
                            if (eqn.Contains("INORDER = "))
                            {
                                foreach (string inStr in eqn.Replace("INORDER = ", "").Split(' '))
                                {
                                    // Inputs are deduplicated as they are added, and again further
                                    // down.
                                    if (!los_Inputs.Contains(inStr))
                                        los_Inputs.Add(inStr);
                                }
                            }
                            else if (eqn.Contains("OUTORDER = "))
                            {
                                // Matches names such as Amber7 and nothing with more after the
                                // digits.
                                string amberRegex = @"^Amber\d+$";
                                foreach (string outStr in eqn.Replace("OUTORDER = ", "").Split(' '))
                                {
                                    if (Regex.IsMatch(outStr, amberRegex))
                                        los_Ambers.Add(outStr);
                                    else
                                        los_Outputs.Add(outStr);
                                }
                            }
                            else if (eqn != "")
                            {
                                bool addEqn = true;
                                foreach (string line in los_Equations)
                                {
                                    if (line.Contains(eqn))
                                    {
                                        addEqn = false;
                                    }
                                }
                                if (addEqn)
                                    los_Equations.Add(eqn + ";\r\n");
                            }

                        }
                        if (cleanup)
                        {
                            File.Delete(eqnPath);
                        }
                    }
                }
            }
            // go through los_Ambers and add IPSnn and IPS(23+nn) to the los_Outputs
            string tempStr = "";
            // Each Amber n adds IPSn and IPS(n+23) to OUTORDER when they are missing; for example,
            // Amber7 adds IPS7 and IPS30.
            foreach (String lOAmber in los_Ambers)
            {

                int ledNumber = int.Parse(lOAmber.Replace("Amber", ""));
                tempStr = "IPS" + ledNumber.ToString();
                if (!los_Outputs.Contains(tempStr))
                    los_Outputs.Add(tempStr);

                tempStr = "IPS" + (ledNumber + 23).ToString();
                if (!los_Outputs.Contains(tempStr))
                    los_Outputs.Add(tempStr);
            }
            los_Inputs = RemoveDuplicates(los_Inputs);
            equationLine = string.Concat(los_Equations.ToArray());
            if (!skipErrors && equationLine.Contains(EmptyInput))
            {
                m_equationError = Resource.StringIncompleteCir;
                return false;
            }
            if (!skipErrors)
            {
                var errorStr = checkGatesLimit(los_Inputs);
                if (!string.IsNullOrEmpty(errorStr))
                {
                    m_equationError = errorStr;
                    m_editAccepted = false;
                    return false;
                }
            }
            
            equationLine = "OUTORDER = " + string.Join(" ", los_Outputs.ToArray()) + ";\r\n" + equationLine;
            equationLine = "INORDER = " + string.Join(" ", los_Inputs.ToArray()) + ";\r\n" + equationLine;
            textBoxInputeqn.Text = equationLine;
            if (m_Release_NumberAsInt < 22)
                equationLine = FixLEDInpusts(equationLine);
            if (m_Release_NumberAsInt < 22)
                equationLine = FixButtonInpusts(equationLine);
            // Amber merging runs after the headers are built and before the firmware renaming.
            equationLine = FixAmberLEDs(equationLine, los_Ambers);

            equationLine = FixLatchNamesForFirmware(equationLine);
            equationLine = FixCounterNamesForFirmware(equationLine);
            equationLine = FixPEdgeNamesForFirmware(equationLine);
            equationLine = FixNEdgeNamesForFirmware(equationLine);
            Console.WriteLine("   equationstringBigLED  " + equationLine);
            File.WriteAllText(m_outputfilename, equationLine);
            // The LED merged file is padded to an even length; the IPS merged file is not.
            updateFileSize(m_outputfilename);
            MakeElementsXMl(m_strWorkingDirectory + @"\elements.xml");
            return true;
        }

        /// <summary>
        /// One EL element for a delay. The id is the firmware index written by the delay renaming,
        /// and the delays are the raw attribute text.
        /// </summary>
        private string GetDelayString(GateAttributes gate)
        {
            Console.WriteLine("gateName " + gate.gateName + " gateID " + gate.gateID + " gateType " + gate.gateType + " gateDelay " + gate.strRiseDelay + " strFallDelay " + gate.strFallDelay);
            return string.Format("<EL type=\"DELAY\" id=\"{0}\" rise_delay=\"{1}\" fall_delay=\"{2}\"></EL>", gate.gateID, gate.strRiseDelay, gate.strFallDelay);
        }
        /// <summary>
        /// One EL element for a counter, with its firmware index, preset, compare value and
        /// compare-logic text.
        /// </summary>
        private string GetCounterString(GateAttributes gate)
        {
            Console.WriteLine("gateName:" + gate.gateName + " gateID:" + gate.gateID + " gateType:" + gate.gateType + " strPreset:" + gate.strPreset + " strCompare:" + gate.strCompare + "compLogic: " + gate.strCompLogic);
            return string.Format("<EL type=\"COUNTER\" id=\"{0}\" preset=\"{1}\" compare=\"{2}\" comp_logic=\"{3}\"></EL>",
                                      gate.gateID, gate.strPreset, gate.strCompare, gate.strCompLogic);
        }
        /// <summary>
        /// Same as UpdateLutromList.
        /// </summary>
        private void UpdateLEDLutromList()
        {
            string s = "";
            string t = "";
            try
            {
                string[] fileNames = Directory.GetFiles(Directory.GetCurrentDirectory(), @"*.bin", SearchOption.TopDirectoryOnly);
                if (fileNames.Length > 0)
                {
                    foreach (string file in fileNames)
                    {
                        if (file.Contains("lutrom"))
                        {
                            s = Path.GetFileName(file);
                            s = s.Replace("lutrom", "");
                            s = s.Replace(".bin", "");
                            t = t + s + "\r\n";
                        }
                    }
                }
                textBoxProgrammed.Text = t;
            }
            catch
            { }
        }
        /// <summary>
        /// Extracts and walks all 69 circuits (three colours, Amber included, times LED1-23) into
        /// per-circuit .eqn files, returning false at the first failed extraction. The .gcg is
        /// written under a bare name in the current directory, which is the same file as the full
        /// path in m_strFileName.
        /// </summary>
        private bool ProcessRedAndGreenLEDs()
        {
            string[] colors = new string[] { "Color_Red", "Color_Green", "Color_Amber" };
            string logicidx = "";
            foreach (var color in colors)
            {
                for (int i = 1; i <= 23; i++)
                {
                    logicidx = "LED" + i.ToString();
                    var logicName = color + "_" + logicidx + ".gcg";

                    m_strFileName = m_strWorkingDirectory + @"\" + logicName;
                    if (!MakeXMLFileForEditting(logicName, color, logicidx))
                        return false;

                    Process_LEDLogic(false, false);
                    if (m_circuitEditFile != logicName)
                    {
                        if (File.Exists(logicName))
                            File.Delete(logicName);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the logic library with a script that reads the merged equation file and writes
        /// out.blif. It passes four paths: out.blif, statusbits.txt, the output binary name and
        /// elements.xml. Paths are quoted in the script so that spaces survive.
        /// </summary>
        private static void LogicDLLThreadOutput(string g_strWorkingDirectory, string s_inputfilename, string s_outputfilename)
        {
            string[] commandline = new string[] {
                g_strWorkingDirectory + @"\out.blif",
                g_strWorkingDirectory + @"\statusbits.txt",
                g_strWorkingDirectory + @"\" + s_outputfilename,
                g_strWorkingDirectory + @"\elements.xml" ,
            };

            string formatedInputString = "\"" + s_inputfilename + "\"";
            string output = "\"" + commandline[0] + "\"";

            string fmt = String.Format("-q read {0}; if -K 5; write_blif {1}", formatedInputString, output);
            Logic.Run(fmt, commandline);

        }
        /// <summary>
        /// Compiles m_outputfilename into a binary named ipsrom.bin or ledmap.bin. Empty equations
        /// skip the library and get the placeholder from CheckAllEmptyLogic instead. log.txt ends
        /// up holding the library log, or Message: plus m_equationError when an error was recorded.
        /// It returns false only when an exception is thrown, after showing it.
        /// </summary>
        private bool GenerateLUTs()
        {
            string strLog = String.Empty;
            string platformName = "lutrom.bin";
            string bigInput = string.Empty;
            string nameToGenerate = m_logicType == IPSLogic.LogicType.IPS ? "ipsrom.bin" : "ledmap.bin";
            try
            {
                // This also deletes log.txt, which is written again at the end.
                cleanFolder();

                // No merge has run in this session: ipslogic.eqn is compiled and ipslogic.bin is
                // passed as the output name.
                if (m_outputfilename == "")
                {
                    m_outputfilename = m_strWorkingDirectory + @"\ipslogic.eqn";
                    platformName = "ipslogic.bin";
                }
                // Makes sure _LOGIC_FALSE, which aggregate expansion uses, and _LOGIC_TRUE are in
                // statusbits.txt.
                updateStatusBitsFile();
                // The library is given elements.xml, so an empty one is created when no merge
                // wrote it.
                if (!File.Exists(m_strWorkingDirectory + @"\elements.xml"))
                    File.WriteAllText(m_strWorkingDirectory + @"\elements.xml", "<Elements>\r\n</Elements>");
                // Also true when the file is missing; in that case the library is not run.
                if (CheckAllEmptyLogic(m_outputfilename))
                {
                    strLog = "strashed and balanced ";
                }
                else
                {
                    // logic_log is read relative to the current directory and removed after
                    // reading.
                    string outputStr = "logic_log";
                    LogicDLLThreadOutput(m_strWorkingDirectory, m_outputfilename, platformName);
                    if (File.Exists(outputStr))
                    {
                        strLog = File.ReadAllText(outputStr);
                        File.Delete(outputStr);
                    }
                    // Whichever binary the library produced is renamed to the final name,
                    // replacing an older one.
                    if (File.Exists(@"lutrom.bin"))
                    {
                        if (File.Exists(nameToGenerate))
                            File.Delete(nameToGenerate);
                        File.Move(@"lutrom.bin", nameToGenerate);
                        File.Delete(@"lutrom.bin"); // a little extra to make sure it is deleted.
                    }
                    else if (File.Exists(@"ipslogic.bin"))
                    {
                        if (File.Exists(nameToGenerate))
                            File.Delete(nameToGenerate);
                        File.Move(@"ipslogic.bin", nameToGenerate);
                        File.Delete(@"ipslogic.bin");  // a little extra to make sure it is deleted.
                    }

                    if (File.Exists(m_strWorkingDirectory + @"\out.blif"))
                    {
                        bigInput = File.ReadAllText(m_strWorkingDirectory + @"\out.blif");
                        textBoxOutBlif.Text = bigInput;
                    }
                    else
                    {
                        textBoxOutBlif.Text = "File out.blif was no generated!!!";
                    }
                }
                File.WriteAllText(m_strWorkingDirectory + @"\log.txt", 
                    string.IsNullOrEmpty(m_equationError) ? strLog : "Message:" + m_equationError);
                textBoxLUTs.Text = strLog;
            }
            catch (Exception logException)
            {
                strLog = "Error - " + logException.Message + Environment.NewLine + strLog;
                MessageBox.Show(strLog, "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends the _LOGIC_FALSE and _LOGIC_TRUE lines once; the presence of _LOGIC_TRUE is
        /// taken to mean both are there. A missing file is left alone.
        /// </summary>
        private void updateStatusBitsFile()
        {
            string stabFile = m_strWorkingDirectory + @"\statusbits.txt";
            if (File.Exists(stabFile))
            {
                if (!File.ReadAllText(stabFile).Contains("_LOGIC_TRUE"))
                {
                    File.AppendAllText(stabFile, "\r\n_LOGIC_FALSE       65534\r\n_LOGIC_TRUE        65535");
                }
            }
        }

        /// <summary>
        /// Renumbers LEDn_ input names for n from 7 to 23: 7 to 9 become 21 to 23, and 10 to 23
        /// become 7 to 20; 1 to 6 stay as they are. Going through LED_n_ first keeps a renamed name
        /// from being renamed again. Example: LED10_X becomes LED_10_X and then LED7_X, while
        /// LED7_X becomes LED_7_X and then LED21_X.
        /// </summary>
        private string FixLEDInpusts(string instring)
        {
            string rtnStr = instring;

            string[] arLedIs_7p = new string[] { "LED7_", "LED8_", "LED9_", "LED10_", "LED11_", "LED12_", "LED13_", "LED14_", "LED15_", "LED16_", "LED17_", "LED18_", "LED19_", "LED20_", "LED21_", "LED22_", "LED23_" };
            string[] arLed7p_Is = new string[] { "LED_7_", "LED_8_", "LED_9_", "LED_10_", "LED_11_", "LED_12_", "LED_13_", "LED_14_", "LED_15_", "LED_16_", "LED_17_", "LED_18_", "LED_19_", "LED_20_", "LED_21_", "LED_22_", "LED_23_" };
            string[] arLed10p_up = new string[] { "LED21_", "LED22_", "LED23_", "LED7_", "LED8_", "LED9_", "LED10_", "LED11_", "LED12_", "LED13_", "LED14_", "LED15_", "LED16_", "LED17_", "LED18_", "LED19_", "LED20_" };


            for (int i = 0; i < arLedIs_7p.Count(); i++)
            {
                rtnStr = rtnStr.Replace(arLedIs_7p[i], arLed7p_Is[i]);
            }

            for (int i = 0; i < arLedIs_7p.Count(); i++)
            {
                rtnStr = rtnStr.Replace(arLed7p_Is[i], arLed10p_up[i]);
            }
            return rtnStr;
        }

        /// <summary>
        /// Renumbers Button names: Button1 to Button15 move up by one, Button16 becomes Button1,
        /// and Button17 stays. Example: Button3 becomes Button_3_ and then Button4.
        /// </summary>
        private string FixButtonInpusts(string instring)
        {
            string rtnStr = instring;

            string[] arLedIs_7p = new string[] { "Button2", "Button3", "Button4", "Button5", "Button6", "Button7", "Button8",
                                    "Button9", "Button10", "Button11", "Button12", "Button13", "Button14", "Button15", "Button16", "Button1" ,"Button17"};
            string[] arLed7p_Is = new string[] { "Button_1_", "Button_2_", "Button_3_", "Button_4_", "Button_5_", "Button_6_", "Button_7_", "Button_8_",
                                    "Button_9_", "Button_10_", "Button_11_", "Button_12_", "Button_13_", "Button_14_", "Button_15_", "Button_16_", "Button_17_"  };
            string[] arLed10p_up = new string[] { "Button1", "Button2", "Button3", "Button4", "Button5", "Button6", "Button7", "Button8",
                                    "Button9", "Button10", "Button11", "Button12", "Button13", "Button14", "Button15", "Button16", "Button17"};

            // Runs from Button17 downward so the longer names are replaced before Button1, which
            // is a prefix of Button10 to Button17.
            for (int i = arLedIs_7p.Count() - 1; i > -1; i--)
            {
                rtnStr = rtnStr.Replace(arLed10p_up[i], arLed7p_Is[i]);
            }
            for (int i = 0; i < arLed10p_up.Count(); i++)
            {
                rtnStr = rtnStr.Replace(arLed7p_Is[i], arLedIs_7p[i]);
            }


            return rtnStr;
        }
        /// <summary>
        /// Applies oldNewF59N_IDs by plain text replacement; for example, F59N_T becomes F59N_1_T.
        /// </summary>
        private string ModifyInputNames(string inString)
        {
            foreach (KeyValuePair<string, string> key_and_value in oldNewF59N_IDs)
            {
                if (inString.Contains(key_and_value.Key))
                {
                    inString = inString.Replace(key_and_value.Key, key_and_value.Value);
                }
            }
            return inString;
        }

        /// <summary>
        /// Merges each Amber n into the red and green outputs IPSn and IPS(n+23). An existing 'IPSn
        /// =' becomes 'IPSn = Ambern +'; otherwise 'IPSn = Ambern;' is appended. Example: Amber3
        /// with 'IPS3 = A;' gives 'IPS3 = Amber3 + A;', and with no IPS26 equation it adds 'IPS26 =
        /// Amber3;'.
        /// </summary>
        private string FixAmberLEDs(string instring, List<string> los)
        {
            string rtnStr = instring;
            string colorForm1 = "";
            string colorForm2 = "";
            foreach (string loStr in los)
            {
                int ledNumber = int.Parse(loStr.Replace("Amber", ""));
                colorForm1 = "IPS" + ledNumber.ToString() + " =";
                colorForm2 = colorForm1 + " Amber" + ledNumber.ToString();
                if (rtnStr.Contains(colorForm1))
                {
                    rtnStr = rtnStr.Replace(colorForm1, colorForm2 + " +");
                }
                else
                {
                    rtnStr = rtnStr + colorForm2 + ";\r\n";
                }
                colorForm1 = "IPS" + (ledNumber + 23).ToString() + " =";
                colorForm2 = colorForm1 + " Amber" + ledNumber.ToString();
                if (rtnStr.Contains(colorForm1))
                {
                    rtnStr = rtnStr.Replace(colorForm1, colorForm2 + " +");
                }
                else
                {
                    rtnStr = rtnStr + colorForm2 + ";\r\n";
                }
            }
            Console.Write("Hello");
            return rtnStr;
        }
        /// <summary>
        /// Renumbers 32 quoted IPS names in the edit file from the source profile's block to the
        /// target's. Example: source Profile1, destProfIdx 1 (Profile2) and k = 1 turn IPS73 (72 +
        /// 0*32 + 1) into IPS105 (72 + 1*32 + 1). The file is read and rewritten for every name,
        /// and any exception is ignored.
        /// </summary>
        private void CopyVirtualOutputs(string nodeFileName, string profile, string logicIdx, int destProfIdx)
        {
            try
            {
                int STRT_ADDR = 72;
                int NUM24LGCS = 32;
                // The source index comes 1-based from the profile name and is shifted down by one,
                // while destProfIdx is already 0-based.
                int sourceProfIdx = int.Parse(m_strProfileName.Replace("Profile", ""));

                for (int iNum = 1; iNum <= NUM24LGCS; iNum++)
                {
                    var equation1 = "\"IPS" + (STRT_ADDR + (sourceProfIdx - 1) * NUM24LGCS + iNum).ToString() + "\"";
                    var strText = File.ReadAllText(m_circuitEditFile);
                    var equation2 = "\"IPS" + (STRT_ADDR + destProfIdx * NUM24LGCS + iNum).ToString() + "\"";
                    strText = strText.Replace(equation1, equation2);
                    File.WriteAllText(m_circuitEditFile, strText);
                }
            }
            catch
            { }
           
        }

    }
#endregion Handlers
}

/*
 * Abstract base for a device model: it carries identity strings, channel and function collections,
 * a setpoint table and option flags, and leaves parsing and function generation to subclasses. The
 * Initialize overloads choose an authentication path through CAccessControl, load the INIT
 * setpoint block over the given flow, then call initOtherSettings. That method reads SYSTEM and
 * FACTORY setpoints through the CDataSet singleton's DataFlow into ContextStaticVaris and the LEA
 * and breaker properties. So the singleton and its SetpointsSet must exist first. The flow given
 * to Initialize is kept for the login-status timer.
 */
using Setpoint;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;



namespace DeviceDataSet
{
    public abstract class CDeviceBase
    {

        public CAccessControl m_accessControl;


        // The Name of the device like "P254","P742"
        public String DeviceName = "";

        // The version number
        public String Version = "";

        public String FirmwareVersion = "";
        // The software version number
        public String softwareVersion = "";

        // The serialNumber
        public String serialNumber = "";

        public String DeviceLabel = "";

        public String DeviceUserLabel = "";

        /// <summary>
        /// In milliseconds. Only the constructor reads it, to set the timer interval, so later
        /// changes do not affect the timer.
        /// </summary>
        public Int32 time_out = 5000;

        /// <summary>
        /// Authentication mode recorded by Initialize: -1 until then, 0 for no login, 1 for login
        /// without authentication, 2 for full login. LogOut uses it to decide whether to log out.
        /// </summary>
        public Int32 type_of_aithentification = -1;

        private int m_PickUpLimit_CT5A = 20;

        // event occuring when data  have been changed
        public DeviceEvent OnUpdataeDeviceData;
        public DeviceEvent OnDeviceInitialized;

        protected Setpoint.CSetpointsSet m_Table;

        /// <summary>
        /// Default permission mask, kept until a login replaces it with the access control's
        /// PermitionsValue.
        /// </summary>
        public uint userPermissions= (uint)0x00FFFF;

        public Int32 DeviceID;
        public Int32 Nominal_Frequency;
        public int Nominal_Current;
        public int Nominal_Voltage;
        public Boolean Phase_Rotation_Is_ABC;
        public Int32 SamplingRate;
        public Object Tag;
        public Int32 FactorySetting;
        public Int32 FactoryPurchased;

        public int OutputsNumber = 12;
        public int InputsNumber = 12;
        public int VirtualInpNum = 3;
        public int FLInpNum = 1;
        /// <summary>
        /// With the defaults this is 12 + 1 + 3 = 16; on release 30 and above, initOtherSettings
        /// sets VirtualInpNum to 19, giving 12 + 1 + 19 = 32.
        /// </summary>
        public int TotalInputsNumber { get { return InputsNumber + FLInpNum + VirtualInpNum; } }
        public const int MaxIONum = 16;

        public Setpoint.CCollection<CAnalogChannel> AnalogChannels;
        public Setpoint.CCollection<CDigitalChannel> InputChannels;    // source for PICKUP and user Function
        public Setpoint.CCollection<CDigitalChannel> OutputChannels;

        protected CFunctions m_functions;
        protected CFunctions m_allFunctions;

        public abstract bool checkIfFunction(string funSpID);

        public abstract Dictionary<string, string[]> OptionalFunctionsSBPrefixes { get; }

        public abstract void GenerateFunctions(int iVersion, string strSubfolder, long purchasedfunctions);
        public CCalibdatas Calib;
        public InputOutputs InpOut;
        public Setpoint.CCollection<CPhasorVector> PhasorVectors;
        // Contains the configuration such as CT ratio and protocol
        public Setpoint.CCollectionBase Config;

        private DeviceDataSet.OpMode m_operationType;
        private int m_termConfig;
        private DeviceDataSet.OpType m_BreakerOperationType;
        public Setpoint.CCollectionBase DataCollection;
        /// <summary>
        /// Passes straight through to DataCollection, so keys behave as that collection's indexer
        /// defines.
        /// </summary>
        public object this[System.String key]
        {
            get { return DataCollection[key]; }
            set { DataCollection[key] = value; }
        }
        abstract public Setpoint.CSetpointsSet CreateSetpointsSetFromString(System.String text, Setpoint.CSetpointsSet set);
        abstract public Setpoint.CSetpointsSet CreateSetpointsFromStringSDC(System.String text);
        abstract public Setpoint.CSetpointsSet CreateTableFromString(System.String text);
        public Setpoint.CEnumsSet EnumsSet { get; set; }
        abstract public Setpoint.CEnumsSet createEnumsSetFromString(System.String xml);
        abstract public CurveDataset CreateCurveFromString(System.String text);
        abstract public Setpoint.CSetpointsSet CreateSetpointsSetFromFile(System.String fileName);
        /// <summary>
        /// CDataSet.setDataFromXML replaces this with a table built from the setpoint XML.
        /// </summary>
        public Setpoint.CSetpointsSet Table { get { return m_Table; } set { m_Table = value; } }
        protected LookupDataSource m_AnaOutLookupDS = null;
        public CAccessControl AccessControl { get { return m_accessControl; } }


        public DeviceDataSet.OpMode OperationMode
        {
            get { return m_operationType; }
            set { m_operationType = value; }
        }
        public int TerminalEnabled
        {
            get { return m_termConfig; }
            set { m_termConfig = value; }
        }

        public OpType BreakerOperationType
        {
            get { return m_BreakerOperationType; }
            set { m_BreakerOperationType = value; }
        }

        private int m_LEAvalue;

        public int LEAValue
        {
            get { return m_LEAvalue; }
            set { m_LEAvalue = value; }
        }

        /// <summary>
        /// Write-only. The text is trimmed and looked up in leaEnum, and an unknown code leaves
        /// LEAValue unchanged. Example: " l6 " becomes "L6" and sets LEAValue to 4.
        /// </summary>
        public String LEAValueStr
        {
            set
            {
                String strTemp = value.Trim().ToUpper();


                if (leaEnum.ContainsKey(strTemp))
                {
                    m_LEAvalue = leaEnum[strTemp];
                }
            }
        }

        /// <summary>
        /// True for codes 3 to 5, which leaEnum maps from H6, L6 and X6.
        /// </summary>
        public bool LEA_Is6Channels
        {
            get
            {
                if (m_LEAvalue > 2 && m_LEAvalue < 6)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// True for codes 1, 2 and 6 (L4, X4, H4). Code 0 (VT) is in neither group, and neither is
        /// any value outside 0 to 6.
        /// </summary>
        public bool LEA_Is4Channels
        {
            get
            {
                if (m_LEAvalue == 1 || m_LEAvalue == 2 || m_LEAvalue == 6)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        public bool LEA_IsOldVT
        {
            get
            {
                if (m_LEAvalue == 0)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Needs both release 8 or later and a non-zero breaker operation type; on older releases
        /// it is false whatever BreakerOperationType holds.
        /// </summary>
        public bool IsTripleSingle
        {
            get
            {
                if (ContextStaticVaris.Release_NumberAsInt >= 8)
                {
                    if (m_BreakerOperationType != 0)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        public bool IsThreePhase
        {
            get
            {
                if (m_BreakerOperationType == DeviceDataSet.OpType.ThreePhase)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        public LookupDataSource AnaOutLookupDS
        {
            get { return m_AnaOutLookupDS; }
            set
            {
                m_AnaOutLookupDS = value;

            }
        }

        public int PickUpLimit_CT5A
        {
            get
            {
                return m_PickUpLimit_CT5A;
            }
        }


        /// <summary>
        /// The comparer ignores case, so matches do not depend on the upper-casing in LEAValueStr.
        /// </summary>
        private static Dictionary<String, int> leaEnum = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            {"VT", 0},
            {"L4", 1},
            {"X4", 2},
            {"H6", 3},
            {"L6", 4},
            {"X6", 5},
            {"H4", 6},
        };

        public System.Timers.Timer checkLoginStatusTimer;

        /// <summary>
        /// Every collection is created here, so none is null after construction. The timer is wired
        /// to OnTimerEvent but not started.
        /// </summary>
        public CDeviceBase()
        {
            AnalogChannels = new Setpoint.CCollection<CAnalogChannel>();
            InputChannels = new Setpoint.CCollection<CDigitalChannel>();
            OutputChannels = new Setpoint.CCollection<CDigitalChannel>();
            m_functions = new DeviceDataSet.CFunctions();
            m_allFunctions = new DeviceDataSet.CFunctions();
            m_Table = new Setpoint.CSetpointsSet();
            EnumsSet = new Setpoint.CEnumsSet();
            Calib = new CCalibdatas();
            InpOut = new InputOutputs();
            DataCollection = new Setpoint.CCollectionBase();
            PhasorVectors = new Setpoint.CCollection<CPhasorVector>();
            m_accessControl = new CAccessControl();
            Config = new Setpoint.CCollectionBase();
            checkLoginStatusTimer = new System.Timers.Timer(time_out);
            checkLoginStatusTimer.Elapsed += new ElapsedEventHandler(OnTimerEvent);
        }

        private CDataFlow currentdataFlow;

        /// <summary>
        /// Reloads DATETIMECORRECT through the flow stored by the last call to one of the first two
        /// Initialize overloads, so one of them must have run. Stop then Start restarts the
        /// interval from this point. With no SynchronizingObject set, this runs on a thread-pool
        /// thread.
        /// </summary>
        public void OnTimerEvent(Object source, EventArgs e)
        {
            //get status and login status register
            currentdataFlow.LoadData(DeviceDataSet.GLOBAL_ID.DATETIMECORRECT);
            checkLoginStatusTimer.Stop();
            checkLoginStatusTimer.Start();


        }

        public CFunctions GetFunctions
        {
            get { return m_functions; }
        }



        public CSubFunctions GetAllSubFunctions
        {
            get { return m_functions.AllSubFunctions; }
        }

        /// <summary>
        /// Returns 0 when no function with this ID is loaded, because the indexer then yields null.
        /// </summary>
        public Int32 getFunctionNumOfElements(String funcId)
        {
            int numOfEle = 0;

            DeviceDataSet.CFunction temp = m_functions[funcId];

            if (temp != null)
            {
                numOfEle = temp.NumOfElements;
            }

            return numOfEle;

        }

        /// <summary>
        /// Looks the function up by key, whereas checkIfFunctionUsed scans for a matching
        /// setpointID.
        /// </summary>
        public bool isFunctionUsed(String funcName)
        {
            return m_functions[funcName] != null;
        }

        /// <summary>
        /// Linear scan that stops at the first function whose setpointID equals the argument; false
        /// when none match or the collection is empty.
        /// </summary>
        public bool checkIfFunctionUsed(string funSpID)
        {
            bool bCheck = false;
            foreach (DeviceDataSet.CFunction elemF in m_functions)
            {
                if (elemF.setpointID == funSpID)
                {

                    bCheck = true;
                    break;
                }
            }

            return bCheck;
        }

        /// <summary>
        /// Returns 1 on success, 0 on failure or type -1, and -1 when the login is cancelled. A
        /// disconnected flow in local mode forces type 0 and returns 1 without loading anything or
        /// running initOtherSettings. Types 1 and 2 hand the permission list and userPermissions
        /// back; a null list leaves the result 0. Any other type loads nothing but still runs
        /// initOtherSettings and returns 0. Any exception, including a null flow reaching LoadData,
        /// shows a message and returns 0.
        /// </summary>
        public virtual Int32 Initialize(Setpoint.CSetpointsSet spsSet, CDataFlow dataFlow, ref Dictionary<DeviceDataSet.CAccessControl.ACCESS_LEVEL_TYPE, uint> accessListValue, ref int type)
        {
            Int32 iret = 0;


            try
            {
                iret = 0;
                currentdataFlow = dataFlow;
                if (dataFlow != null)
                {
                    if (dataFlow.IsConnected == false && dataFlow.IsLocalMode == true)
                    {
                        this.type_of_aithentification = type = 0;

                        return 1;
                    }

                }

                this.type_of_aithentification = type;



                switch (type)
                {
                    case 0:
                        if (dataFlow.LoadData(spsSet["INIT"]))
                            iret = 1;
                        break;

                    case 1:

                        m_accessControl.LoginWithoutAuthentification(dataFlow);
                        if (m_accessControl.OperationCancelled == true)
                            return -1;

                        accessListValue = m_accessControl.getPermissionsList();
                        userPermissions = m_accessControl.PermitionsValue;
                        if (accessListValue != null)
                        {
                            if (dataFlow.LoadData(spsSet["INIT"]))
                                iret = 1;

                        }
                        break;

                    case 2:

                        m_accessControl.Login(dataFlow, false);
                        if (m_accessControl.OperationCancelled == true)
                            return -1;

                        accessListValue = m_accessControl.getPermissionsList();
                        userPermissions = m_accessControl.PermitionsValue;

                        if (accessListValue != null)
                        {
                            if (dataFlow.LoadData(spsSet["INIT"]))
                                iret = 1;

                        }

                        break;

                    case -1:

                        return 0;
                }

                // Runs after every login path that did not return early, even if the INIT load
                // failed; an exception here is caught below and makes the result 0.
                initOtherSettings();
            }

            catch
            {
                MessageBox.Show("Could not Load Data. Code 0x0001");
                return 0;
            }
            return iret;
        }

        /// <summary>
        /// Outside disconnected local mode, which returns 1 as in the overload above, this always
        /// takes the full-login path with the flag true and records mode 2. newAuth becomes true
        /// only on success and otherwise keeps the caller's value; type is written only in the
        /// local-mode branch.
        /// </summary>
        public virtual Int32 Initialize(Setpoint.CSetpointsSet spsSet, CDataFlow dataFlow, ref Dictionary<DeviceDataSet.CAccessControl.ACCESS_LEVEL_TYPE, uint> accessListValue, ref int type, ref bool newAuth)
        {
            Int32 iret = 0;


            try
            {
                iret = 0;
                currentdataFlow = dataFlow;
                if (dataFlow != null)
                {
                    if (dataFlow.IsConnected == false && dataFlow.IsLocalMode == true)
                    {
                        this.type_of_aithentification = type = 0;

                        return 1;
                    }

                }

                this.type_of_aithentification = 2;

                m_accessControl.Login(dataFlow, true);
                if (m_accessControl.OperationCancelled == true)
                    return -1;
                accessListValue = m_accessControl.getPermissionsList();
                userPermissions = m_accessControl.PermitionsValue;
                if (accessListValue != null)
                {
                    if (dataFlow.LoadData(spsSet["INIT"]))
                    {
                        newAuth = true;
                        iret = 1;
                    }

                }

                initOtherSettings();
            }

            catch
            {
                MessageBox.Show("Could not Load Data. Code 0x0001");
                return 0;
            }
            return iret;
        }

        /// <summary>
        /// The virtual input count is set before the bootloader check, so it changes even when the
        /// reads after it are skipped. The helpers run in a fixed order and read through
        /// CDataSet.DataSet, not through the flow given to Initialize. Helpers without their own
        /// try block pass exceptions on to Initialize's catch.
        /// </summary>
        public void initOtherSettings()
        {
            if (ContextStaticVaris.Release_NumberAsInt < 30)
            {
                VirtualInpNum = 3;
            }
            else
            {
                VirtualInpNum = 19;
            }

            if (ContextStaticVaris.IsBootLoader)
                return;
            LOType_69();
            neutral_OP();
            extended();
            SEFenable();
            phctratEnable();
            NominalFreq();
            LEAoption();
            TripleSingleSetting();
            IECpurchased();
            AutorecloseEnable();
            LoadPhaseAssignment();

        }
        /// <summary>
        /// ID of the pole configuration setpoint, loaded last in LoadPhaseAssignment.
        /// </summary>
        public static string PoleEnableSpID = "POLECONFIG";

        /// <summary>
        /// Loads the INIT block only; an exception shows a message and gives false.
        /// </summary>
        public virtual Boolean Initialize(Setpoint.CSetpointsSet spsSet, CDataFlow dataFlow)
        {
            try
            {

                return dataFlow.LoadData(spsSet["INIT"]);
            }
            catch
            {
                MessageBox.Show("Could not Load Data. Code 0x0002");
            }
            return false;
        }

        /// <summary>
        /// A null fileSetpointsSet delegates to the two-argument overload; otherwise the same INIT
        /// load runs here, with a different message on exception.
        /// </summary>
        public virtual Boolean Initialize(Setpoint.CSetpointsSet spsSet, CDataFlow dataFlow, Setpoint.CSetpointsSet fileSetpointsSet)
        {

            try
            {

                //  initialize the session
                if (fileSetpointsSet == null)
                {
                    return Initialize(spsSet, dataFlow);
                }
                return dataFlow.LoadData(spsSet["INIT"]);
            }
            catch
            {
                MessageBox.Show("Could not Initialize.");
            }
            return false;
        }

        /// <summary>
        /// Returns the INIT load result, not the logout outcome. The access-control logout runs
        /// only for modes 1 and 2; mode 0 and the initial -1 skip it.
        /// </summary>
        public virtual Boolean LogOut(Setpoint.CSetpointsSet spsSet, CDataFlow dataFlow, Boolean bSuppressMessage = false)
        {
            try
            {
                // Load Memory Map for init variable
                Boolean b = dataFlow.LoadData(spsSet["INIT"]);

                switch (type_of_aithentification)
                {
                    case 1:

                        m_accessControl.LogOut(dataFlow, bSuppressMessage);
                        break;

                    case 2:
                        m_accessControl.LogOut(dataFlow, bSuppressMessage);
                        break;

                    case 0:
                        break;

                }
                return b;
            }
            catch
            {
                MessageBox.Show("Could not Load Data. Code 0x0003");
            }
            return false;
        }

        /// <summary>
        /// Returns false if the INIT load fails; otherwise returns whatever createNewUser reports.
        /// </summary>
        public virtual Boolean CreateNewUser(Setpoint.CSetpointsSet spsSet, CDataFlow dataFlow)
        {
            try
            {

                Boolean b = dataFlow.LoadData(spsSet["INIT"]);
                if (!b)
                    return false;

                b = m_accessControl.createNewUser(dataFlow);

                return b;


            }
            catch
            {
                MessageBox.Show("Could not Load Data. Code 0x0004");
            }
            return false;
        }

        /// <summary>
        /// The deletion runs whatever the INIT load returned, and only the load result is returned.
        /// </summary>
        public virtual Boolean DeleteUser(Setpoint.CSetpointsSet spsSet, CDataFlow dataFlow)
        {
            try
            {
                Boolean b = dataFlow.LoadData(spsSet["INIT"]);
                m_accessControl.DeleteUser(dataFlow);


                return b;

            }
            catch
            {
                MessageBox.Show("Could not Load Data. Code 0x0005");
            }
            return false;
        }

        /// <summary>
        /// Takes the COMACCESS group from the CDataSet singleton's setpoint set, not from this
        /// device's table. Any exception, such as the singleton not yet existing, gives false with
        /// no message.
        /// </summary>
        public virtual Boolean CheckCommunicationCode(CDataFlow dataFlow)
        {
            try
            {
                CSetpoints alterNativeSetpoints = CDataSet.DataSet.SetpointsSet["COMACCESS"];



                return m_accessControl.CheckCommunicationAccess(dataFlow, alterNativeSetpoints);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Base default of 0 for the purchased-function bitfield; subclasses override it.
        /// </summary>
        public virtual Int64 GetPurchaseFunctionBitfield(CCommDataFlow dataflow)
        {
            return 0;
        }

        public virtual void CreateAnalogChannels()
        {
        }


        /// <summary>
        /// Copies values into localSet from spsSet, matching groups and then setpoints by ID. An
        /// item missing from spsSet goes to a query hook; the base hooks return true, so it is
        /// skipped. A hook returning false stops at once with false, and values copied earlier stay
        /// changed. Entries in spsSet with no match in localSet are ignored.
        /// </summary>
        public virtual Boolean LoadValueFromSetpointsSet(Setpoint.CSetpointsSet localSet, Setpoint.CSetpointsSet spsSet)
        {
            for (int i = 0; i < localSet.Count; i++)
            {
                Setpoint.CSetpoints sps = localSet[i];
                Setpoint.CSetpoints sps2 = spsSet[sps.ID];
                if (sps2 == null)
                {
                    if (!this.On_QueryUndefinedSetpoints(spsSet, sps.ID))
                    {
                        return false;
                    }
                }
                else
                {
                    for (int j = 0; j < sps.Count; j++)
                    {
                        Setpoint.CSetpoint sp2 = sps[j];
                        Setpoint.CSetpoint sp = sps2[sp2.ID];
                        if (sp == null)
                        {
                            if (!this.On_QueryUndefinedSetpoint(sps2, sp2.ID))
                            {
                                return false;
                            }
                        }
                        else
                        {

                            // sp2 belongs to localSet and sp to spsSet, so the value flows from
                            // spsSet into localSet.
                            sp2.LoadFromDevice(sp.Value);
                        }
                    }
                }
            }
            return true;
        }

        public virtual string[] GetAlterSetpointString(CSetpointsSet spsSet)
        {
            return null;
        }

        public virtual Boolean On_VerifyAfterLoadValue(Setpoint.CSetpoints sps)
        {
            return true;
        }

        public virtual Boolean On_VerifyBeforeSaveValue(Setpoint.CSetpoints sps)
        {
            return true;
        }

        public virtual Boolean On_QueryUndefinedSetpoint(CSetpoints sps, String id)
        {
            return true;
        }
        public virtual Boolean On_QueryUndefinedSetpoints(CSetpointsSet spsSet, String id)
        {
            return true;
        }
        /// <summary>
        /// Reset to false first and set only when the load succeeds, so a failed load or an
        /// exception leaves the flag false.
        /// </summary>
        private void LOType_69()
        {
            ContextStaticVaris.LOType_69 = false;
            try
            {
                bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["69LOOPER"]);
                if (done)
                {
                    ContextStaticVaris.LOType_69 = CDataSet.DataSet.SetpointsSet["SYSTEM"]["69LOOPER"].Value == 1;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Same pattern as LOType_69: the flag stays false unless the NEUTOPCURR load succeeds and
        /// reads 1.
        /// </summary>
        private void neutral_OP()
        {
            ContextStaticVaris.Neutral_OP = false;
            try
            {
                bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["NEUTOPCURR"]);
                if (done)
                {
                    ContextStaticVaris.Neutral_OP = CDataSet.DataSet.SetpointsSet["SYSTEM"]["NEUTOPCURR"].Value == 1;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// No try block, and the load result is not checked: the flag comes from the setpoint's
        /// current Value, and an exception goes up to Initialize's catch.
        /// </summary>
        private void extended()
        {
            bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["FACTORY"]["Extended Option"]);
            ContextStaticVaris.extendedIO = CDataSet.DataSet.SetpointsSet["FACTORY"]["Extended Option"].Value == 1;
        }

        /// <summary>
        /// Runs only on release 9 and later; below that both IEC flags keep their earlier values.
        /// The IEC60870 setpoint is null-checked, so a table without it leaves IEC60870purchase
        /// unchanged.
        /// </summary>
        private void IECpurchased()
        {
            if (ContextStaticVaris.Release_NumberAsInt >= 9)
            {
                bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["FACTORY"]["IEC61850_purch_opt"]);
                bool donr = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["FACTORY"]["IEC60870_purch_opt"]);
                ContextStaticVaris.IECpurchase = CDataSet.DataSet.SetpointsSet["FACTORY"]["IEC61850_purch_opt"].Value == 1;

                if (CDataSet.DataSet.SetpointsSet["FACTORY"]["IEC60870_purch_opt"] != null)
                {
                    ContextStaticVaris.IEC60870purchase = CDataSet.DataSet.SetpointsSet["FACTORY"]["IEC60870_purch_opt"].Value == 1;
                }
            }
        }

        /// <summary>
        /// SEF counts as enabled for stored values 2 to 5; 0, 1 and anything above 5 disable it.
        /// The raw value is kept in sefvalue as well.
        /// </summary>
        private void SEFenable()
        {
            bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["FACTORY"]["SEFENABLE"]);
            ContextStaticVaris.sefvalue = CDataSet.DataSet.SetpointsSet["FACTORY"]["SEFENABLE"].Value;
            ContextStaticVaris.enableSEF = ContextStaticVaris.sefvalue == 2 || ContextStaticVaris.sefvalue == 3 || ContextStaticVaris.sefvalue == 4
                                            || ContextStaticVaris.sefvalue == 5;
        }

        private void phctratEnable()
        {
            bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["CTSECOND"]);
            ContextStaticVaris.phctrat = CDataSet.DataSet.SetpointsSet["SYSTEM"]["CTSECOND"].Value;
        }

        /// <summary>
        /// Nominal_Freq60HZ is true only when NOMFREQ reads 1; the raw value is also copied to
        /// ControlFreq.
        /// </summary>
        private void NominalFreq()
        {
            ContextStaticVaris.Nominal_Freq60HZ = false;
            bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["NOMFREQ"]);
            ContextStaticVaris.Nominal_Freq60HZ = CDataSet.DataSet.SetpointsSet["SYSTEM"]["NOMFREQ"].Value == 1;
            ContextStaticVaris.ControlFreq = CDataSet.DataSet.SetpointsSet["SYSTEM"]["NOMFREQ"].Value;
        }

        /// <summary>
        /// The option counts as available when the DISABLE setpoint reads 0; the load uses the
        /// DEBUG message level.
        /// </summary>
        private void AutorecloseEnable()
        {
            bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["FACTORY"]["AutoRec.DISABLE"], Utility.CMessages.MsgLVL.DEBUG);
            ContextStaticVaris.bAutorecloseOption = CDataSet.DataSet.SetpointsSet["FACTORY"]["AutoRec.DISABLE"].Value == 0;
        }

        /// <summary>
        /// From release 7 the stored code goes to LEAValue, which drives the LEA_ properties; older
        /// releases keep the previous value. Errors only produce a debug message.
        /// </summary>
        private void LEAoption()
        {
            try
            {
                if (ContextStaticVaris.Release_NumberAsInt >= 7)
                {
                    bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["FACTORY"]["LEAOPTION"]);
                    LEAValue = CDataSet.DataSet.SetpointsSet["FACTORY"]["LEAOPTION"].Value;
                }
            }
            catch (Exception ex)
            {
                Utility.CMessages.ShowDebugErrorMessage("LEAOPTION error");
            }
        }

        /// <summary>
        /// From release 8 the breaker operation type and purchased operation mode are cast from raw
        /// values to their enums, and TripleSingleOpt is derived from the mode; older releases
        /// clear TripleSingleOpt. An exception partway keeps whatever was already assigned.
        /// </summary>
        private void TripleSingleSetting()
        {
            try
            {
                if (ContextStaticVaris.Release_NumberAsInt >= 8)
                {
                    bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["BREAKOPTYPE"]);
                    BreakerOperationType = (OpType)CDataSet.DataSet.SetpointsSet["SYSTEM"]["BREAKOPTYPE"].Value;

                    done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["FACTORY"]["PurchaseTrSingle"]);
                    OperationMode = (OpMode)CDataSet.DataSet.SetpointsSet["FACTORY"]["PurchaseTrSingle"].Value;
                    ContextStaticVaris.TripleSingleOpt = ContextStaticVaris.isIndependentPhaseMode(OperationMode);
                }
                else
                {
                    ContextStaticVaris.TripleSingleOpt = false;
                }
            }
            catch (Exception ex)
            {
                Utility.CMessages.ShowDebugErrorMessage("TripleSingleSetting error");
            }
        }

        /// <summary>
        /// Loads the terminal assignment and pole configuration setpoints into the singleton's
        /// SYSTEM group, where other code reads their values. Load results are not checked, and the
        /// first exception skips the remaining loads.
        /// </summary>
        private void LoadPhaseAssignment()
        {
            try
            {
                bool done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.I1"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.I2"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.I3"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.Ig"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.V1"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.V2"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.V3"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.Vx"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.V4"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["TERMSET.V5"]);
                done = CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"][PoleEnableSpID]);
            }
            catch (Exception ex)
            {
                Utility.CMessages.ShowDebugErrorMessage("phaseAssignment error");
            }
        }
    }

}

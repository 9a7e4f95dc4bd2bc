/*
 * Authenticates the user against a connected device and manages its user accounts. It does this by
 * writing command codes and data blocks to named registers of the "USERACCESS" setpoint group and
 * polling a status register for the reply. Entry points such as Login, LogOut, createNewUser and
 * changePasswordWithAuth store the data flow and setpoint group in shared fields and set
 * current_command_code, and most of them show a form; executeAuthorizationCommand relies on those
 * fields, so they must be set before it runs the sequence the stored command selects. Each
 * sequence records the command code it writes in current_control_command_status and accepts a
 * status equal to that code as success, while the same code plus 0x8000 is handled as a refusal.
 * After a login the 32-bit permission word is read back, unpacked into one flag per
 * ACCESS_LEVEL_TYPE and kept until a later login, logout or user edit clears it. Byte buffers
 * travel as 16-bit registers built from byte pairs, first byte high.
 */
using Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Setpoint;

namespace DeviceDataSet
{
    public partial class CAccessControl
    {
        /// <summary>
        /// Plain holder for a user id and password as strings; the credentials sent to the device
        /// by the sequences below travel in the byte buffers m_usernameByte and m_passwordByte
        /// instead.
        /// </summary>
        public class User
        {
            public string userId;
            public string passwd;
            public User() { }
        }

        /// <summary>
        /// Values 1 to 32 name the bits of the device's 32-bit permission word: setPermissions maps
        /// bit i to the value i + 1, so PERM_VIEW_DATA is bit 0 and PERM_MANAGE_USERS, which gates
        /// adding and deleting users, is bit 7. NO_ACCESS is the level set after a failed login,
        /// and NUMBER_OF_PERMISSIONS minus 2 gives the 32-entry size of the per-bit array.
        /// </summary>
        public enum ACCESS_LEVEL_TYPE
        {
            NO_ACCESS = 0,
            PERM_VIEW_DATA = 1, // This protects (real-time) data and (real-time) status:
            PERM_VIEW_SP = 2, // This protects setpoints.
            PERM_CHANGE_SP = 3, // This protects writing setpoints, operations and clearings.
            PERM_READ_FILES = 4, // COMTRADE files and SNMP files.
            PERM_VIEW_CFG = 5, // Ethernet configurations such as IP address.
            PERM_CHANGE_CFG = 6, // Ethernet configurations such a IP addres
            PERM_FW_UPGRADE = 7, // Firmware Upgrades and Readbacks
            PERM_MANAGE_USERS = 8, // This allows network managers to access control network administration functions         
            PERM_VIEW_AUDIT_LOG = 9, // **Audit Logs and Alarms**                                    
            PERM_CHANGE_FACTORY_SP = 10, // This enables the ability to change Factory Setpoints like Calibrations and high level engineering settings.                               
            PERM_REMOTE_CTL = 11, // This represent the changes of states for Output Relays, Virtual Output Relays, Breakers and Switches                              
            PERM_CHANGE_RTC = 12, // This represent the changes of Date/Time for the device      
            PERM_ALWAYS_ON = 13,
            PERM_13 = 14,
            PERM_14 = 15,
            PERM_15 = 16,
            PERM_16 = 17,
            PERM_17 = 18,
            PERM_18 = 19,
            PERM_19 = 20,
            PERM_20 = 21,
            PERM_21 = 22,
            PERM_22 = 23,
            PERM_23 = 24,
            PERM_24 = 25,
            PERM_25 = 26,
            PERM_26 = 27,
            PERM_27 = 28,
            PERM_28 = 29,
            PERM_29 = 30,
            PERM_30 = 31,
            PERM_31 = 32,
            PERM_32 = 33,
            NUMBER_OF_PERMISSIONS=34
        }



        /// <summary>
        /// Client-side selector for the branch that executeAuthorizationCommand runs; these values
        /// are only compared in code and are not written to the device, unlike
        /// CONTROL_COMMAND_STATUS.
        /// </summary>
        public enum COMMAND_CODE
        {
            NONE,
            LOG_IN,
            LOG_IN_WITHOUT_AUTH,
            LOG_OUT,
            ADD_USER,
            DELETE_USER,
            CHANGE_PASSWORD,
            NUMBER_OF_COMMANDS,
            LOG_IN_FACTORY,
            PRE_INIT_FACTORY_AUTH,
        };

        /// <summary>
        /// These integer values are written to the "USER ACC CMD" register and compared with what
        /// "USER ACC STATUS" returns, so the member order fixes the codes on the wire:
        /// UA_MBCMD_ADD_USER is 1, UA_MBCMD_DELETE_USER 2, UA_MBCMD_AUTH_CLEAR 4, UA_MBCMD_LOGOUT
        /// 6, UA_MBCMD_INIT_AUTH 7, UA_MBCMD_AUTH_ENCRYPTED 8 and UA_MBCMD_AUTH_FACTORY 11.
        /// Inserting or reordering members changes the codes sent. NONE is 0, the value
        /// readStatusRegister treats as no reply yet.
        /// </summary>
        public enum CONTROL_COMMAND_STATUS
        {
            NONE,
            UA_MBCMD_ADD_USER,
            UA_MBCMD_DELETE_USER,
            UA_MBCMD_CH_PWD_PERM,
            UA_MBCMD_AUTH_CLEAR,
            UA_MBCMD_CLR_STATUS,
            UA_MBCMD_LOGOUT,
            UA_MBCMD_INIT_AUTH,
            UA_MBCMD_AUTH_ENCRYPTED,
            UA_MBCMD_CHPWD_ENCRP,
            UA_MBCMD_GEN_HASH,
            UA_MBCMD_AUTH_FACTORY,
        };

        /// <summary>
        /// Sizes of the blocks exchanged with the device, in bytes. Each register holds two bytes,
        /// so the 16-byte hash and user name take 8 registers each, the 20-byte password 10, the
        /// 132-byte public key 66 and the 4-byte permission word 2. Hash, user name and password
        /// together make the 52 bytes named by DATA_LENGTH.
        /// </summary>
        const int KEY_LENGTH = 128;
        public const int HASH_LENGTH = 16;
        public const int USER_NAME_LENGTH = 16;
        public const int USER_PASSWORD_LENGTH = 20;
        const int PUBLIC_KEY_LENGTH = 132;
        const int PERMISSIONS_LENGTH = 4;
        const int DATA_LENGTH = 52;
        /// <summary>
        /// Bound on how many times a single register read or write is reissued after the protocol
        /// call reports failure; a step fails once all 10 tries fail.
        /// </summary>
        const int MAX_NUMBER_OF_TRYES = 10;
        /// <summary>
        /// Shared by all instances. The ADD_USER branch writes roles[0].Value as the new user's
        /// permission word, so the list needs at least one entry before a user is added or the
        /// indexer throws.
        /// </summary>
        public static List<KeyValuePair<String, uint>> roles = new List<KeyValuePair<String, uint>>();
        /// <summary>
        /// Static, so one access key is shared by every instance through CommunicationAccessKey.
        /// </summary>
        static protected string m_CommunicationAccessKey;

        public static string CommunicationAccessKey
        {
            get { return CAccessControl.m_CommunicationAccessKey; }
            set { CAccessControl.m_CommunicationAccessKey = value; }
        }
        /// <summary>
        /// Set to NO_ACCESS by each login branch that fails; otherwise changed only through the
        /// AccessLevel setter.
        /// </summary>
        protected ACCESS_LEVEL_TYPE m_AccessLevel;
        protected bool m_LocalMode;
        
        private User m_currUser = new User();
        /// <summary>
        /// Credentials used by the login, add and delete sequences. SetAccessLevel and
        /// changePassword replace these arrays with the caller's, so their length decides how many
        /// bytes createInputData sends; getUserName and the login branches decode the first 16
        /// bytes and throw if fewer exist.
        /// </summary>
        protected byte[] m_usernameByte = new byte[16];
        protected byte[] m_passwordByte = new byte[20];
        protected string key = "";
        /// <summary>
        /// Name of the logged-in user as the 16 decoded bytes, trailing NUL characters included;
        /// set by each successful login branch and emptied by the LOG_OUT branch whatever its
        /// outcome.
        /// </summary>
        protected string current_login_user = "";
        /// <summary>
        /// Picks the sequence the next executeAuthorizationCommand call runs and keeps its value
        /// afterwards. Most entry points assign it just before running a sequence; SetAccessLevel
        /// does not, so its caller must set it first, as changePasswordWithAuth does with the login
        /// code.
        /// </summary>
        public COMMAND_CODE current_command_code = COMMAND_CODE.NONE;
        /// <summary>
        /// Last command code written to the device. The helpers set it before each write and the
        /// status checks compare against it, so a sequence that skips a write, such as
        /// LOG_IN_FACTORY skipping UA_MBCMD_INIT_AUTH, compares against whatever an earlier call
        /// left here.
        /// </summary>
        public CONTROL_COMMAND_STATUS current_control_command_status = CONTROL_COMMAND_STATUS.NONE;
        /// <summary>
        /// Set from the caller's data flow by the entry points that take one, through an explicit
        /// cast that throws InvalidCastException for any other CDataFlow type; every register
        /// helper dereferences it.
        /// </summary>
        private CCommDataFlow m_currDataFlow;
        /// <summary>
        /// The "USERACCESS" setpoint group whose named registers the helpers address; reloaded by
        /// the entry points before they run a sequence.
        /// </summary>
        private CSetpoints sps;

        /// <summary>
        /// Last permission bytes read, most significant first after readPermissions reorders them;
        /// null after a failed login or read.
        /// </summary>
        private byte[] permissions;
           
        /// <summary>
        /// Updated by setPermissions whenever it receives non-null bytes, including a word of 0.
        /// </summary>
        private uint permitionsValue ;

        /// <summary>
        /// One entry of 0 or 1 per permission bit, index i holding bit i; null means no permissions
        /// are known, and getPermission then reports 0 for every level.
        /// </summary>
        private uint[] m_bitPermissions;
        private bool m_bOperationCancelled;

        /// <summary>
        /// The same bits keyed by ACCESS_LEVEL_TYPE for callers; set to null by the login, logout
        /// and user-edit entry points and by failed logins, so getPermissionsList can return null.
        /// </summary>
        private Dictionary<ACCESS_LEVEL_TYPE, uint> ACCESS_PERMISSIONS_LIST;

        /// <summary>
        /// Exposes the packed word from the last non-null permission read.
        /// </summary>
        public uint PermitionsValue
        {
            get { return permitionsValue; }
        }

        /// <summary>
        /// True after Login or LoginWithoutAuthentification ends without a completed login,
        /// including a refused forced password change.
        /// </summary>
        public bool OperationCancelled
        {
            get { return m_bOperationCancelled; }
        }

        #region constructors
        /// <summary>
        /// Starts with no permissions known and with local mode on.
        /// </summary>
        public CAccessControl()
        {
            m_bitPermissions = null;
            m_LocalMode = true;
        }
        #endregion

        #region methods
        /// <summary>
        /// updateDefaultAdminPwd compares the entered credentials against this name and
        /// DefaultAdmPwd to decide whether to force a password change.
        /// </summary>
        public static string DefaultAdmUser { get { return "admin1"; } }

        public static string DefaultAdmPwd { get { return "<DEFAULT_ADMIN_PASSWORD>"; } }
        public virtual ACCESS_LEVEL_TYPE AccessLevel
        {
            get { return m_AccessLevel; }
            set { m_AccessLevel = value; }
        }

        /// <summary>
        /// Use this function only if you have the functionality of disabling the login
        ///
        /// </summary>
        public virtual bool IsLocalMode
        {
            get { return m_LocalMode; }
        }

        /// <summary>
        /// Lets a caller choose the sequence, for example before SetAccessLevel, which runs
        /// whatever command is stored.
        /// </summary>
        public virtual void setCurrentCommand(COMMAND_CODE command)
        {
            current_command_code = command;
        }

        /// <summary>
        /// Builds the text from the enum member name, for example "Access Type NO_ACCESS was
        /// granted." after a failed login.
        /// </summary>
        public virtual string GrantedAccessLevelMessage
        {
            get { return "Access Type " + m_AccessLevel.ToString() + " was granted."; }
        }



        /// <summary>
        /// If in factory it should bypass the authentication, this function allows 2 KEY HASH to appear in relay as 0
        /// </summary>
        public virtual bool FactoryHashInitForNoAuthorization()
        {
            // Runs the PRE_INIT_FACTORY_AUTH branch with messages suppressed. With authentication
            // type 0 that leaves UA_MBCMD_INIT_AUTH as the last command written, which a following
            // LOG_IN_FACTORY compares its block write against.
            current_command_code = COMMAND_CODE.PRE_INIT_FACTORY_AUTH;
            return executeAuthorizationCommand(true);
        }


        public virtual uint[] SetAccessLevel(byte[] UserNameBytes, byte[] textPasswordBytes, bool bSuppressMessage, bool isFactory = false)
        {

         
            // Decoding fixed lengths requires the name array to hold at least 16 bytes and the
            // password array at least 20, or GetString throws.
            if (Encoding.ASCII.GetString(textPasswordBytes,0,USER_PASSWORD_LENGTH) == ""
                || Encoding.ASCII.GetString(UserNameBytes, 0, USER_NAME_LENGTH) == "")
            {
                m_AccessLevel = ACCESS_LEVEL_TYPE.NO_ACCESS;
            }
            // The caller's arrays are kept by reference and reused by createInputData and the
            // user-edit branches until replaced.
            m_usernameByte = UserNameBytes;
            m_passwordByte = textPasswordBytes;
            // Cleared before the command runs, so the returned array is null unless the sequence
            // reads a nonzero permission word. A login that reads a word of 0 still returns null,
            // which changePasswordWithAuth treats as failure.
            m_bitPermissions = null;
            ACCESS_PERMISSIONS_LIST = null;
            // Runs whichever command current_command_code holds, normally a login code set by the
            // caller; a false result returns null.
            if (!executeAuthorizationCommand(bSuppressMessage))
            {
                return null;
            }
            return m_bitPermissions;
        }
        /// <summary>
        /// Stores the given buffers as the credentials to encrypt and runs the CHANGE_PASSWORD
        /// sequence with messages suppressed; the arrays must hold at least 16 and 20 bytes, as for
        /// SetAccessLevel.
        /// </summary>
        public bool changePassword(byte[] UserNameBytes, byte[] textPasswordBytes)
        {
            
            bool testing = false;
            if (Encoding.ASCII.GetString(textPasswordBytes, 0, USER_PASSWORD_LENGTH) != ""
                && Encoding.ASCII.GetString(UserNameBytes, 0, USER_NAME_LENGTH) != "")
            {
                m_usernameByte = UserNameBytes;
                m_passwordByte = textPasswordBytes;
                current_command_code = COMMAND_CODE.CHANGE_PASSWORD;
                testing = executeAuthorizationCommand(true);
                
            }
            return testing;
        }
        /// <summary>
        /// Returns the 16 stored bytes as characters, trailing NUL padding included; the
        /// DELETE_USER message removes that padding with TrimEnd('\0').
        /// </summary>
        public string getUserName()
        {
            
            string testing = Encoding.ASCII.GetString(this.m_usernameByte, 0, USER_NAME_LENGTH);
            return testing;
        }

        /// <summary>
        /// Base version accepts every data flow without checking; derived classes can override it
        /// and report a refusal through ShowCommunicationAccessError.
        /// </summary>
        public virtual bool CheckCommunicationAccess(CDataFlow dataFlow, CSetpoints access)
        {
            return true;
        }

        protected virtual void ShowCommunicationAccessError()
        {

            CMessages.ShowErrorMessage(" Invalid communication access code. Please try it again.   ", "");
        }



        public int getUserAccessCFG(CDataFlow dataFlow)
        {
            // Returns -1 when the setpoint group cannot be loaded, when the data flow is null
            // after the cast, or when all 10 reads of "USER ACCESS CFG MX" return -1; otherwise it
            // returns the first value read that is not -1.
            sps = CDataSet.DataSet.SetpointsSet["USERACCESS"];
            if (!dataFlow.LoadData(sps))
            {
                return -1;
            }
            m_currDataFlow = (CCommDataFlow)dataFlow;
            if (m_currDataFlow == null)
            {
                return -1;
            }
            int read_result = -1;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                read_result = m_currDataFlow.LoadData(sps["USER ACCESS CFG MX"].Register);
                if (read_result != -1) break;
            }
            return read_result;
        }
      /// <summary>
      /// Prepares the shared fields, stores the chosen login command and shows the password form
      /// with this instance. Cancel, or any result other than OK, sets OperationCancelled. On OK
      /// the entered credentials go to updateDefaultAdminPwd, and a false result from it also
      /// counts as cancelled. Success is signalled only by OperationCancelled staying false.
      /// </summary>
      public virtual void Login(CDataFlow dataFlow, bool IsForFactory = false)
        {
            ACCESS_PERMISSIONS_LIST = null;
            m_bOperationCancelled = false;
            sps = CDataSet.DataSet.SetpointsSet["USERACCESS"];
            m_currDataFlow = (CCommDataFlow)dataFlow;


            FormPassword frm = new FormPassword(this);

            // && binds tighter than ||, so the factory command needs IsForFactory plus either
            // firmware of at least 10500 with Is7651 or firmware of at least 31018 with Is7679.
            // Example: IsForFactory true, Firmware_VersionAsInt 10499 and only Is7651 set gives
            // LOG_IN. The local copy keeps this code for updateDefaultAdminPwd whatever
            // current_command_code holds after the dialog.
            COMMAND_CODE commandCode = current_command_code = (IsForFactory && ((ContextStaticVaris.Firmware_VersionAsInt >= 10500) && ContextStaticVaris.Is7651|| (ContextStaticVaris.Firmware_VersionAsInt >=31018)&&ContextStaticVaris.Is7679)) ? COMMAND_CODE.LOG_IN_FACTORY : COMMAND_CODE.LOG_IN;

            DialogResult result;
            if ((result = frm.ShowDialog()) == DialogResult.Cancel)
            {
                m_bOperationCancelled = true;
                return;
            }
            else if (result != DialogResult.OK)
            {
                m_bOperationCancelled = true;
                // In factory mode a failed dialog only resets the flag and shows no error message.
                if (FormPassword.FactoryModeEnabled)
                {
                    FormPassword.FactoryModeEnabled = false;
                }
                else
                {
                    CMessages.ShowErrorMessage("Cannot connect to control.", "Authentication Error");
                }
                return;
            }
            else if (!updateDefaultAdminPwd(frm.UserName, frm.Password, commandCode))
            {
                m_bOperationCancelled = true;
                return;
                
            }
        }



        /// <summary>
        /// Same flow as Login, but it always uses the plain LOG_IN command and always reports a
        /// dialog result other than OK or Cancel as a connection error.
        /// </summary>
        public virtual void LoginWithoutAuthentification(CDataFlow dataFlow)
        {
            ACCESS_PERMISSIONS_LIST = null;
            m_bOperationCancelled = false;
            sps = CDataSet.DataSet.SetpointsSet["USERACCESS"];
            m_currDataFlow = (CCommDataFlow)dataFlow;
            

            FormPassword frm = new FormPassword(this);

            current_command_code = COMMAND_CODE.LOG_IN;
            DialogResult result;
            if ((result = frm.ShowDialog()) == DialogResult.Cancel)
            {
                m_bOperationCancelled = true;
                return;
            }
            else if (result!= DialogResult.OK)
            {
                m_bOperationCancelled = true;
                CMessages.ShowErrorMessage("Cannot connect to control.", "Authentication Error");
                return;
            }
            else if (!updateDefaultAdminPwd(frm.UserName, frm.Password, COMMAND_CODE.LOG_IN))
            {
                m_bOperationCancelled = true;
                return;

            } 
        }

        /// <summary>
        /// Forces a password change when Release_NumberAsInt is at least 28 and the entered name
        /// and password equal DefaultAdmUser and DefaultAdmPwd; for any other input it returns true
        /// at once. If changePasswordWithAuth returns false, the user is logged out with messages
        /// suppressed and false is returned, which Login turns into a cancelled operation.
        /// </summary>
        private bool updateDefaultAdminPwd(string user, string pwd,COMMAND_CODE login_command_code)
        {
            CSetpoint readSp;
            bool bRes = true;
            //Security measure for M865
            if (ContextStaticVaris.Release_NumberAsInt >= 28 && user == CAccessControl.DefaultAdmUser && pwd == CAccessControl.DefaultAdmPwd)
            {
                // While the notice and the change dialog are open, the timer reads "USER ACCESS
                // CFG MX" every 15000 ms on a thread-pool thread, since no SynchronizingObject is
                // set; the using block disposes it even if an exception escapes.
                using (System.Timers.Timer poolingTimer = new System.Timers.Timer(15000))
                {
                    readSp = CDataSet.DataSet.SetpointsSet["USERACCESS"]["USER ACCESS CFG MX"];
                    poolingTimer.Elapsed += (s, e) => {
                        if (m_currDataFlow != null && readSp != null)
                        {
                            m_currDataFlow.LoadData(readSp.Register);
                            return;
                        }
                        Console.WriteLine("updateDefaultAdminPwd poolTimer can't read a data.");
                    };
                    poolingTimer.Start();
                
                    CMessages.ShowInformationMessage(BasicControls.Resources.Resources.StringChangeAdmPwd, "Change Password");
                    // Passing the login code makes changePasswordWithAuth log out and log back in
                    // with the new credentials after a successful change.
                    if (!changePasswordWithAuth(CDataSet.DataSet.SetpointsSet, m_currDataFlow, login_command_code))
                    {
                        this.LogOut(m_currDataFlow, true);
                        bRes = false;

                    }
                    poolingTimer.Stop();
                }
            }
            return bRes;
        }
        /// <summary>
        /// Permissions are discarded after the command whatever its result, so even a failed logout
        /// leaves this client with no permissions; the LOG_OUT branch also empties
        /// current_login_user.
        /// </summary>
        public virtual bool LogOut(CDataFlow dataFlow, bool bSuppressMessage)
        {
            sps = CDataSet.DataSet.SetpointsSet["USERACCESS"];
            m_currDataFlow = (CCommDataFlow)dataFlow;
            current_command_code = COMMAND_CODE.LOG_OUT;
            bool res = executeAuthorizationCommand(bSuppressMessage);
            m_bitPermissions = null;
            ACCESS_PERMISSIONS_LIST = null;
            return res;

        }
        #endregion

        #region Edit USERS
        /// <summary>
        /// Only prepares state, selects ADD_USER and shows the edit form; the return value just
        /// reports whether the form closed with OK. Any device work for this command is done by the
        /// ADD_USER branch of executeAuthorizationCommand.
        /// </summary>
        public virtual bool createNewUser(CDataFlow dataFlow)
        {
          m_bitPermissions = null;
          ACCESS_PERMISSIONS_LIST = null;
          sps = CDataSet.DataSet.SetpointsSet["USERACCESS"];
          m_currDataFlow = (CCommDataFlow)dataFlow;

            FormEditUser frm = new FormEditUser(this);

            current_command_code = COMMAND_CODE.ADD_USER;
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as createNewUser with DELETE_USER; it differs from the private DeleteUser
        /// overload, which takes the name bytes and performs the register writes.
        /// </summary>
        public virtual bool DeleteUser(CDataFlow dataFlow)
        {
          m_bitPermissions = null;
          ACCESS_PERMISSIONS_LIST = null;
          sps = CDataSet.DataSet.SetpointsSet["USERACCESS"];
          m_currDataFlow = (CCommDataFlow)dataFlow;

            FormEditUser frm = new FormEditUser(this);

            current_command_code = COMMAND_CODE.DELETE_USER;



            if (frm.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            frm.Close();
            return true;


        }

        /// <summary>
        /// Loads the "INIT" setpoints first and shows an error without opening the form if that
        /// fails. When the form closes with OK and a login code is given, it logs out and logs in
        /// again with the new name and password, so the result is true only if the logout succeeds
        /// and the new login yields a non-null permission array. Any exception, including GetBytes
        /// throwing on a name longer than 16 or a password longer than 20 characters, is reported
        /// and returns false.
        /// </summary>
        public virtual bool changePasswordWithAuth(CSetpointsSet spsSet, CDataFlow dataFlow, COMMAND_CODE login_code = COMMAND_CODE.NONE)
        {
          m_bitPermissions = null;
          ACCESS_PERMISSIONS_LIST = null;
          sps = spsSet["USERACCESS"];
          m_currDataFlow = (CCommDataFlow)dataFlow;

            bool function_result = false;

            try
            {
                if (dataFlow.LoadData(spsSet["INIT"]))
                {

                    FormEditUser frm = new FormEditUser(this, login_code);

                    current_command_code = COMMAND_CODE.CHANGE_PASSWORD;
                    function_result = frm.ShowDialog() == DialogResult.OK;
                    if (function_result && login_code != COMMAND_CODE.NONE)
                    {
                        function_result = LogOut(m_currDataFlow, true);
                        if (function_result)
                        {
                            // SetAccessLevel runs whatever command is stored, so the login code
                            // must be assigned first. Example: with LOG_IN, the name "admin1" is
                            // padded with ten zero bytes to 16 and the password is padded to 20
                            // before the encrypted login.
                            current_command_code = login_code;

                            function_result = SetAccessLevel(GetBytes(frm.UserName, USER_NAME_LENGTH), GetBytes(frm.Password, USER_PASSWORD_LENGTH), true) != null;

                        }
                    }
                }
                else { CMessages.ShowErrorMessage("Could not Load Data. Code 0x0006", ""); }
            }
            catch
            {
                CMessages.ShowErrorMessage(BasicControls.Resources.Resources.StringErrorEncountered, "");
                function_result = false;
            }
            return function_result;
        }

        #endregion


        #region PRIVATE


        /// <summary>
        /// Base version always returns true; derived classes may override it.
        /// </summary>
        protected virtual bool VerifyAccessLevel()
        {

            return true;
        }
        /// <summary>
        /// Dispatcher for current_command_code: each branch issues its register sequence through
        /// the helpers and returns whether it succeeded. A code with no branch, such as NONE,
        /// returns false without any device access.
        /// </summary>
        public bool executeAuthorizationCommand(bool bSuppressMessage)
        {
            byte[] pub_key = null;
            byte[] hash_n = null;
            byte[] input_data = null;
            byte[] encryptedData = null;
            // A status equal to the command code plus 0x8000 is handled as a refusal; for
            // UA_MBCMD_AUTH_ENCRYPTED (8) that is 0x8008, or 32776. Any other status that does not
            // match the command also counts as failure.
            const int  dummy_number = (int)(0x8000);//32768
            
            int status = 0;
            bool command_result = false;
            switch (current_command_code)
            {
                case COMMAND_CODE.LOG_IN:
                    {
                        // Encrypted login sequence: clear the command register, start
                        // authentication with UA_MBCMD_INIT_AUTH and require it to be echoed, read
                        // the public key and hash, encrypt hash plus user name plus password,
                        // write the result, then send UA_MBCMD_AUTH_ENCRYPTED. Each step runs only
                        // if the previous one succeeded, and every failure leaves command_result
                        // false.
                        command_result = clearCMD();
                        if (command_result)
                        {
                            command_result = false;
                            command_result = initializeAUTH();

                            {
                                if (command_result)
                                {

                                    // readPublicKey and readHash do not change
                                    // current_control_command_status, so writeDataToControl below
                                    // still expects the INIT_AUTH code 7 in the status register
                                    // after the block write.
                                    pub_key = readPublicKey();
                                    if (pub_key != null)
                                    {
                                        command_result = false;
                                        hash_n = readHash();
                                        if (hash_n != null)
                                        {
                                            command_result = false;
                                            // 52 bytes for full-size buffers: 16 of hash, 16 of
                                            // user name and 20 of password. EncryptData returning
                                            // null ends the sequence as a failure.
                                            input_data = this.createInputData(hash_n);
                                            encryptedData = new byte[52];
                                            encryptedData = this.EncryptData(input_data, pub_key);
                                            if (encryptedData == null)
                                            {
                                                command_result = false;
                                            }
                                            else
                                            {
                                                command_result = true;
                                            }
                                        }
                                        if (command_result)
                                        {
                                            command_result = false;
                                            command_result = this.writeDataToControl(encryptedData);
                                            if (command_result)
                                            {
                                                command_result = false;
                                                status = 0;
                                                command_result = initializeAUTHENCRYPTED(ref status);
                                                
                                                if (command_result)
                                                {
                                                    command_result = false;
                                                    // Only an exact echo of UA_MBCMD_AUTH_ENCRYPTED
                                                    // counts as a successful login, and only then are
                                                    // the permissions read and the user name recorded.
                                                    if (status == (int)current_control_command_status)
                                                    {
                                                        permissions = readPermissions();
                                                        current_login_user = Encoding.ASCII.GetString(m_usernameByte, 0, USER_NAME_LENGTH);
                                                        command_result = true;
                                                    }
                                                    else if (status == ((int)dummy_number) + (int)current_control_command_status)
                                                    {
                                                        command_result = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Runs on every outcome. A failed login discards any earlier read
                        // before it is applied.
                        if (!command_result)
                        {
                            m_AccessLevel = ACCESS_LEVEL_TYPE.NO_ACCESS;
                            permissions = null;
                            ACCESS_PERMISSIONS_LIST = null;
                        }
                        // After a failed login this receives null and sets the permission array to
                        // null; after a successful one it unpacks the word read above.
                        setPermissions(permissions);
                        break;
                    }

                case COMMAND_CODE.LOG_IN_FACTORY:
                    {
                        // Factory login starts straight at the key read. It skips clearing and
                        // UA_MBCMD_INIT_AUTH, so writeDataToControl compares against whatever
                        // command was last written, for example UA_MBCMD_INIT_AUTH left by
                        // FactoryHashInitForNoAuthorization. The final command is
                        // UA_MBCMD_AUTH_FACTORY (11), and success needs its exact echo.
                        command_result=true;
                        if (command_result)
                        {
                            {
                                {
                                    pub_key = readPublicKey();
                                    if (pub_key != null)
                                    {
                                        command_result = false;
                                        hash_n = readHash();
                                        if (hash_n != null)
                                        {
                                            command_result = false;
                                            input_data = this.createInputData(hash_n);
                                            encryptedData = new byte[52];
                                            encryptedData = this.EncryptData(input_data, pub_key);
                                            if (encryptedData == null)
                                            {
                                                command_result = false;
                                            }
                                            else
                                            {
                                                command_result = true;
                                            }
                                        }

                                        if (command_result)
                                        {
                                            command_result = false;
                                            command_result = this.writeDataToControl(encryptedData);
                                            if (command_result)
                                            {
                                                command_result = false;
                                                status = 0;
                                                command_result = initializeFACTORYAUTHENCRYPTED(ref status);
                                                if (command_result)
                                                {
                                                    command_result = false;
                                                    if (status == (int)current_control_command_status)
                                                    {
                                                        permissions = readPermissions();
                                                        current_login_user = Encoding.ASCII.GetString(m_usernameByte, 0, USER_NAME_LENGTH);
                                                        command_result = true;
                                                    }
                                                    else if (status == ((int)dummy_number) + (int)current_control_command_status)
                                                    {
                                                        command_result = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (!command_result)
                        {
                            m_AccessLevel = ACCESS_LEVEL_TYPE.NO_ACCESS;
                            permissions = null;
                            ACCESS_PERMISSIONS_LIST = null;
                        }
                        setPermissions(permissions);
                        break;
                    }

                case COMMAND_CODE.PRE_INIT_FACTORY_AUTH:
                    {
                        // Only authentication type 0 clears the command register and then sends
                        // UA_MBCMD_INIT_AUTH; the branch returns true only when both writes
                        // succeed and the device echoes code 7.
                        if (ContextStaticVaris.type_of_authentification == 0)
                        {
                            command_result = clearCMD();
                        }

                        if (command_result)
                        {
                            command_result = false;
                            if (ContextStaticVaris.type_of_authentification == 0)
                            {
                                command_result = initializeAUTH();
                            }
                            else
                            {
                                command_result = true;
                            }

                        }
                        break;
                    }

                case COMMAND_CODE.LOG_IN_WITHOUT_AUTH:
                    {
                        // Plain login: clear the command register, write the name and password in
                        // clear text to the LOGIN and PWD registers, then send UA_MBCMD_AUTH_CLEAR
                        // (4) again and require that code to be echoed. The stored bytes are
                        // decoded to strings and re-encoded by GetBytes, so any byte above 0x7F
                        // becomes '?' on the way.
                        command_result = clearCMD();
                        if (command_result)
                        {
                            command_result = false;

                            command_result = writeUserName(Encoding.ASCII.GetString(m_usernameByte, 0, USER_NAME_LENGTH));
                            if (command_result)
                            {
                                command_result = false;

                                command_result = writePassword(Encoding.ASCII.GetString(m_passwordByte, 0, USER_PASSWORD_LENGTH));
                                if (command_result)
                                {
                                    command_result = false;

                                    status = 0;
                                    command_result = writeUA_MBCMD_AUTH_CLEAR(ref status);
                                    if (command_result)
                                    {
                                        command_result = false;

                                        if (status == (int)current_control_command_status)
                                        {
                                            permissions = readPermissions();
                                            current_login_user = Encoding.ASCII.GetString(m_usernameByte, 0, USER_NAME_LENGTH);
                                            command_result = true;
                                        }
                                        else if (status == ((int)dummy_number) + (int)current_control_command_status)
                                        {
                                            command_result = false;
                                        }
                                    }
                                }



                            }

                        }
                        if (!command_result)
                        {
                            m_AccessLevel = ACCESS_LEVEL_TYPE.NO_ACCESS;
                            permissions = null;
                            ACCESS_PERMISSIONS_LIST = null;
                        }
                        setPermissions(permissions);
                        break;

                    }

                case COMMAND_CODE.LOG_OUT:
                    command_result = false;
                    // The message is shown only when not suppressed, and current_login_user is
                    // emptied whether or not the device confirmed the logout.
                    command_result = this.executeLogout();
                    
                    var message = command_result ? "Log Out success" : "Log Out fail";
                  
                    if (!bSuppressMessage)
                        CMessages.ShowInformationMessage(message, "Log Out");
                    current_login_user = "";
                    break;

                case COMMAND_CODE.ADD_USER:
                    // AddNewUser writes roles[0].Value as the new user's permission word. Messages
                    // here ignore bSuppressMessage, and any failure, whether a communication error
                    // or a missing PERM_MANAGE_USERS bit, is reported with the permission-denied
                    // text.
                    byte[] new_user_permissions = new byte[4];
                    for (int i = 0; i < new_user_permissions.Length; i++)
                    {
                        new_user_permissions[i] = 0b11111111;
                    }
                    command_result = AddNewUser(m_usernameByte, m_passwordByte, new_user_permissions, roles[0].Value);
                    if (!command_result)
                    {
                        CMessages.ShowInformationMessage("Permisssion Denied", "Authentication");

                    }
                    else
                    {
                            CMessages.ShowInformationMessage("User " + Encoding.ASCII.GetString(m_usernameByte, 0, USER_NAME_LENGTH) + " has been created", "Add User");
                    }
                    break;

                case COMMAND_CODE.DELETE_USER:
                    // Deletes the user named by m_usernameByte; the success message decodes the
                    // whole array and trims its NUL padding.
                    byte[] user_name = this.m_usernameByte;
                    command_result =  this.DeleteUser(user_name);
                    if (!command_result)
                    {
                            CMessages.ShowInformationMessage("Permisssion Denied", "Delete User");

                    }
                    else
                    {

                            CMessages.ShowInformationMessage("User " + Encoding.ASCII.GetString(user_name).TrimEnd('\0') + " has been deleted", "Delete User");
                    }
                    break;

                case COMMAND_CODE.CHANGE_PASSWORD:
                    // Runs the encrypted password change with the current m_usernameByte and
                    // m_passwordByte; the result reflects only whether that sequence's reads and
                    // writes went through.
                    byte[] new_userpermissions = new byte[] {0x00000000,0x00000000,0x00000000,0b00000101}; 
                    command_result = false;
                    command_result = this.ChangepasswordWithAUTh(new_userpermissions, 0);
                    break;


            }
            return command_result;

        }


        /// <summary>
        /// Packs four bytes, first one most significant, into permitionsValue and, when that word
        /// is nonzero, rebuilds both the 32-entry bit array and the dictionary. Example:
        /// {0x00,0x00,0x00,0x05} gives 5, so bits 0 and 2 set PERM_VIEW_DATA and PERM_CHANGE_SP to
        /// 1 and every other level to 0. A word of 0 leaves both collections as they were; null
        /// sets only the bit array to null.
        /// </summary>
        private void setPermissions(byte[] permissions)
        {
            if (permissions != null)
            {
                permitionsValue = ToUInt32(permissions[0], permissions[1], permissions[2], permissions[3]);
                if (permitionsValue > 0)
                {
                    m_bitPermissions = new uint[(int)ACCESS_LEVEL_TYPE.NUMBER_OF_PERMISSIONS - 2];

                    ACCESS_PERMISSIONS_LIST = new Dictionary<ACCESS_LEVEL_TYPE, uint>();


                    for (int i = 0; i < m_bitPermissions.Length; i++)
                    {
                        // Bit i maps to level i + 1, so the dictionary holds PERM_VIEW_DATA
                        // through PERM_32 and never NO_ACCESS.
                        m_bitPermissions[i] = ((permitionsValue >> i) & 1);
                        ACCESS_PERMISSIONS_LIST.Add((ACCESS_LEVEL_TYPE)(i + 1), m_bitPermissions[i]);
                    }

                    return;
                }
            }
            else
            {
                m_bitPermissions = null;
            }
        }

        private uint[] getPermissions()
        {
            return m_bitPermissions;
        }
        /// <summary>
        /// May return null before any successful login or after an entry point has reset it.
        /// </summary>
        public Dictionary<ACCESS_LEVEL_TYPE, uint> getPermissionsList()
        {
            return ACCESS_PERMISSIONS_LIST;
        }
        /// <summary>
        /// Valid for levels 1 to 32 only: NO_ACCESS would index -1 and NUMBER_OF_PERMISSIONS would
        /// index 33, and both throw IndexOutOfRangeException. With no known permissions it reports
        /// 0, so permission-gated operations are refused.
        /// </summary>
        private uint getPermission(ACCESS_LEVEL_TYPE value)
        {
            if (m_bitPermissions != null)
            {
                return m_bitPermissions[((int)value) - 1];
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// A zero reading is treated as no reply yet, so the loop reads again with no count or time
        /// limit. Any nonzero value is returned, including -1, which getUserAccessCFG treats as a
        /// failed read.
        /// </summary>
        private int readStatusRegister()
        {
            int result_status = 0;
            do
            {
                result_status = m_currDataFlow.LoadData(sps["USER ACC STATUS"].Register);
            } while (result_status == 0 );
            return result_status;
        }
        /// <summary>
        /// Writes UA_MBCMD_AUTH_CLEAR (4) up to 10 times until a write succeeds; it does not read
        /// the status register, so success means only that the write went through.
        /// </summary>
        private bool clearCMD()
        {
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_AUTH_CLEAR;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                    break;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Same as clearCMD but with UA_MBCMD_CLR_STATUS (5), used before the encrypted password
        /// change.
        /// </summary>
        private bool clearPWDCMD()
        {
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_CLR_STATUS;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// After the first successful write the status is read once and the method stops, so a
        /// mismatched status is not retried; the result is true only when the echo equals 7.
        /// </summary>
        private bool initializeAUTH()
        {
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_INIT_AUTH;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                    result = false;
                    int status = readStatusRegister();
                    if (status != (int)current_control_command_status)
                    {
                        break;
                    }
                    else result = true;
                    break;
                }
            }
            return result;
        }
        
        /// <summary>
        /// this will force to com get the hash
        /// </summary>
        /// <returns></returns>
        private bool authenticateHASH() 
        {
            // Writes UA_MBCMD_GEN_HASH (10) on all 10 passes and returns the result of the last
            // write, while current_control_command_status is set to UA_MBCMD_INIT_AUTH.
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_INIT_AUTH;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)CONTROL_COMMAND_STATUS.UA_MBCMD_GEN_HASH);
            }
            return result;
        }

        /// <summary>
        /// Reads the 132-byte key as one block and, after the first successful read, reads the
        /// status once without using it. It then swaps each byte pair: bytes received as
        /// {0x12,0x34} come out as {0x34,0x12}. Returns null when all 10 reads fail.
        /// </summary>
        private byte[] readPublicKey()
        {
            byte[] buffer = new byte[PUBLIC_KEY_LENGTH];
            byte[] result_buffer = new byte[PUBLIC_KEY_LENGTH];
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.ReadBlock(sps["USER ACC PUB KEY 0"].Register, buffer, 0, buffer.Length);
                if (result)
                {
                    readStatusRegister();
                    break;
                }
            }
            if (result)
            {
                for (int i = 0; i < buffer.Length; i += 2)
                {
                    result_buffer[i] = buffer[i + 1];
                    result_buffer[i + 1] = buffer[i];
                }
                return result_buffer;
            }
            return null;
        }
        /// <summary>
        /// Same pattern as readPublicKey for the 16-byte hash at "USER ACC HASH 0", including the
        /// pairwise byte swap and the unused status read.
        /// </summary>
        private byte[] readHash()
        {
            byte[] buffer = new byte[HASH_LENGTH];
            byte[] result_buffer = new byte[HASH_LENGTH];
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.ReadBlock(sps["USER ACC HASH 0"].Register, buffer, 0, buffer.Length);
                if (result)
                {
                    readStatusRegister();
                    break;
                }
            }
            if (result)
            {
                for (int i = 0; i < buffer.Length; i += 2)
                {
                    result_buffer[i] = buffer[i + 1];
                    result_buffer[i + 1] = buffer[i];
                }
                return result_buffer;
            }
            return null;
        }

        /// <summary>
        /// Concatenates hash, user name and password in that order; with full-size buffers that is
        /// 16 + 16 + 20 = 52 bytes, the input handed to EncryptData.
        /// </summary>
        private byte[] createInputData(byte[] hash)
        {
            return (hash.Concat(m_usernameByte).Concat(m_passwordByte)).ToArray(); 
        }



        /// <summary>
        /// Packs the buffer two bytes per register, first byte high, into a 64-register array and
        /// always writes all 64, leaving unused registers at 0. The buffer needs an even length of
        /// at most 128 bytes, or the indexing throws. Example: {0xAB,0xCD} becomes 0xABCD, 43981.
        /// Success needs the status after the write to equal current_control_command_status.
        /// </summary>
        private bool writeDataToControl(byte[] buffer)
        {
            int[] iNewbuffer = new int[64];

            int j = 0;

            for (int i = 0; i < buffer.Length;)
            {
                iNewbuffer[j] = ToInt(buffer[i], buffer[i + 1]);
                i = i + 2;
                j++;
            }
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.WriteData(sps["USER ACC AUTH 0"].Register, iNewbuffer, 64);
                if (result)
                {
                    result = false;
                    int status = readStatusRegister();
                    if (status != (int)current_control_command_status)
                    {
                        break;
                    }
                    else result = true;
                    break;
                }

            }
            return result;
        }

        /// <summary>
        /// Same packing and block write as writeDataToControl, but after a successful write it
        /// keeps reading the status for up to 300 seconds until the value is nonzero. The status
        /// value itself is not checked, so the result only tells whether the write succeeded.
        /// </summary>
        private bool writeDataToControlPWD(byte[] buffer)
        {
            int[] iNewbuffer = new int[64];

            int j = 0;

            for (int i = 0; i < buffer.Length;)
            {
                iNewbuffer[j] = ToInt(buffer[i], buffer[i + 1]);
                i = i + 2;
                j++;
            }
            int result = 0;
            bool writeSuccess = false;

            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                writeSuccess = m_currDataFlow.Protocol.WriteData(sps["USER ACC AUTH 0"].Register, iNewbuffer, 64);
                if (writeSuccess)
                {
                    Stopwatch waitTimer = new Stopwatch();
                    waitTimer.Start();
                    while (waitTimer.Elapsed < TimeSpan.FromSeconds(300) && result == 0)
                    {
                        result = m_currDataFlow.LoadData(sps["USER ACC STATUS"].Register);
                    }
                    waitTimer.Stop();

                    break;
                }

            }
            return writeSuccess;
        }
        /// <summary>
        /// Writes UA_MBCMD_AUTH_ENCRYPTED (8) and passes the status read back through status; the
        /// return value reflects only the write, so the caller must compare status itself.
        /// </summary>
        private bool initializeAUTHENCRYPTED(ref int status) {
            bool result=false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_AUTH_ENCRYPTED;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                    status = readStatusRegister();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Factory counterpart that writes UA_MBCMD_AUTH_FACTORY (11), with the same split between
        /// the write result and the returned status.
        /// </summary>
        private bool initializeFACTORYAUTHENCRYPTED(ref int status)
        {
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_AUTH_FACTORY;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                    status = readStatusRegister();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes UA_MBCMD_CHPWD_ENCRP (9) and hands back the status; as with the other command
        /// writers, the return value covers only the write.
        /// </summary>
        private bool intializeCHANGEPWD(ref int status)
        {
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_CHPWD_ENCRP;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                    status = readStatusRegister();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the two permission registers from the "USER ACC PERM" group of the global data set
        /// rather than sps, then swaps the two 16-bit halves so the second register becomes the
        /// high half. Example: a read of {0x00,0x05,0x00,0x01} gives {0x00,0x01,0x00,0x05}, which
        /// setPermissions packs to 0x00010005 with levels 1, 3 and 17 set. Returns null when all 10
        /// reads fail.
        /// </summary>
        private byte[] readPermissions()
        {
            byte[] pmsRead = new byte[PERMISSIONS_LENGTH];
            byte[] permisions = new byte[PERMISSIONS_LENGTH];
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.ReadBlock(CDataSet.DataSet.SetpointsSet["USER ACC PERM"]["USER ACC PERMISSION 0"].Register, pmsRead, 0, pmsRead.Length);
                if (result)
                {
                    break;
                }

            }
            if (result)
            {
                permisions[0] = pmsRead[2];
                permisions[1] = pmsRead[3];
                permisions[2] = pmsRead[0];
                permisions[3] = pmsRead[1];
                return permisions;
            }
            return null;
        }
        /// <summary>
        /// Writes raw permission bytes to the device, unlike the private setPermissions, which only
        /// unpacks them locally. Each of its 10 tries calls writePermissions, which itself retries
        /// 10 times, so up to 100 writes may be attempted.
        /// </summary>
        public bool SetPermissions(byte[] permissions)
        {
            int[] iNewbuffer = new int[2];

            iNewbuffer[1] = 0xff;
            iNewbuffer[0] = 0xff;
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = writePermissions(permissions);
                if (result)
                {
                    break;
                }

            }

            if (result)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Unlike the other command writers, a mismatched status here causes another try: the loop
        /// rewrites UA_MBCMD_LOGOUT (6) until the status echoes 6 or all 10 tries are spent.
        /// </summary>
        private bool executeLogout()
        {
            bool result_command = false;

            for (int i = 0; i < MAX_NUMBER_OF_TRYES && !result_command; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_LOGOUT;
                result_command = m_currDataFlow.SaveData(
                    sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result_command)
                {
                    result_command=(int)current_control_command_status == readStatusRegister();
                }
            }
            return result_command;

        }

        /// <summary>
        /// Continues only when PERM_MANAGE_USERS (bit 7) is set after refreshing the local
        /// permissions; otherwise it returns false without writing. It then writes the name to the
        /// 8 LOGIN registers, the password to the 10 PWD registers and the permission word, and
        /// finally sends UA_MBCMD_ADD_USER (1), succeeding only on an echo of 1; 0x8001 or any
        /// other status fails. The method stops as soon as any step fails.
        /// </summary>
        private bool AddNewUser(byte[] new_username, byte[] new_password, byte[] new_userpermissions, uint new_user_permissions)
        {
            bool result = false;
            const int  dummy_number = (int)(0x8000);//32768
            // A failed read passes null to setPermissions, which clears the bit array, so
            // getPermission returns 0 and the add is refused.
            permissions = readPermissions();
            setPermissions(permissions);
            if (getPermission(ACCESS_LEVEL_TYPE.PERM_MANAGE_USERS) == 1)
            {
                int[] hash_new_username = new int[16 / 2];

                int actlngUserName = 0;

                // The name is copied into a zeroed 16-byte array, so a shorter name is padded with
                // zeros and one longer than 16 bytes throws. Registers are filled only up to the
                // name length, rounded up to a whole pair, and the rest stay 0; for example, a
                // 7-byte name fills 4 of the 8.
                byte[] aux = new byte[16];
                for (int i = 0; i < new_username.Length ; i++)
                {
                    aux[i] = new_username[i];
                }



                for (int i = 0; i < new_username.Length;)
                {

                    hash_new_username[actlngUserName] = ToInt(aux[i], aux[i + 1]);
                    i = i + 2;
                    actlngUserName++;
                }

                for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
                {
                    result = m_currDataFlow.Protocol.WriteData(sps["USER ACC LOGIN 0"].Register, hash_new_username, 8);
                    if (result)
                    {
                        break;
                    }
                }

                if (!result) return false;

                int[] hash_new_password = new int[USER_PASSWORD_LENGTH / 2];

                actlngUserName = 0;

                // The password is handled the same way with a 20-byte buffer, filling at most 10
                // registers.
                aux = new byte[20];

                for (int i = 0; i < new_password.Length ; i++)
                {
                    aux[i] = new_password[i];
                }



                for (int i = 0; i < new_password.Length;)
                {

                    hash_new_password[actlngUserName] = ToInt(aux[i], aux[i + 1]);
                    i = i + 2;
                    actlngUserName++;
                }
                result = false;
                for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
                {
                    result = m_currDataFlow.Protocol.WriteData(
                        sps["USER ACC PWD 0"].Register, hash_new_password, USER_PASSWORD_LENGTH / 2);
                    if (result)
                    {
                        break;
                    }
                }
                if (!result) return false;

                result = false;


                // The uint overload is chosen here, so the permission word written is the role
                // value from roles[0] that the ADD_USER branch passed.
                result = writePermissions(new_user_permissions);


                if (!result) return false;
                result = false;
                for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
                {
                    current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_ADD_USER;
                    result = m_currDataFlow.SaveData(
                        sps["USER ACC CMD"].Register, (int)current_control_command_status);
                    if (result)
                    {
                        result = false;
                        int status = readStatusRegister();
                        if (status == (int)current_control_command_status)
                        {
                            result = true;
                            break;
                        }

                        else if (status == ((int)dummy_number) + (int)current_control_command_status)
                        {
                            result = false;
                            break;
                        }
                        break;
                    }
                }

            }

            return result;
        }
        /// <summary>
        /// Packs the bytes pairwise, first byte high, into two registers written in array order:
        /// {0x00,0x00,0x00,0x05} writes 0x0000 then 0x0005. At most 4 bytes of even length fit.
        /// </summary>
        private bool writePermissions(byte[] perm)
        {
            bool result = false;

            int[] iperm = new int[2];

            int j = 0;

            for (int i = 0; i < perm.Length;)
            {
                iperm[j] = ToInt(perm[i], perm[i + 1]);
                i = i + 2;
                j++;
            }


            result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.WriteData(
                    CDataSet.DataSet.SetpointsSet["USER ACC PERM"]["USER ACC PERMISSION 0"].Register,
                    iperm, iperm.Length);
                if (result)
                {
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Writes the low 16 bits to the first register and the high 16 bits to the second, the
        /// order that readPermissions undoes when it swaps the halves. Example: 0x00010005 writes
        /// 0x0005 then 0x0001.
        /// </summary>
        private bool writePermissions(uint perm)
        {
            bool result = false;

            int[] iperm = new int[2];

            iperm[1] = HByte(perm);
            iperm[0] = LByte(perm);

            result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.WriteData(CDataSet.DataSet.SetpointsSet["USER ACC PERM"]["USER ACC PERMISSION 0"].Register, iperm, iperm.Length);
                if (result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Pads the name with zeros to 16 bytes and writes all 8 registers to "USER ACC LOGIN 0"; a
        /// name longer than 16 characters makes GetBytes throw.
        /// </summary>
        private bool writeUserName(string username)
        {
            bool result = false;



            byte[] new_username = GetBytes(username, USER_NAME_LENGTH);

            int[] hash_new_username = new int[16 / 2];

            int j = 0;

            for (int i = 0; i < new_username.Length;)
            {
                hash_new_username[j] = ToInt(new_username[i], new_username[i + 1]);
                i = i + 2;
                j++;
            }

            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.WriteData(sps["USER ACC LOGIN 0"].Register, hash_new_username, 8);

                if (result)
                {
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Same for the password: 20 zero-padded bytes are written as 10 registers to "USER ACC PWD
        /// 0".
        /// </summary>
        private bool writePassword(string password)
        {
            bool result = false;



            byte[] new_password = GetBytes(password, USER_PASSWORD_LENGTH);

            int[] hash_new_password = new int[USER_PASSWORD_LENGTH / 2];

            int j = 0;

            for (int i = 0; i < new_password.Length;)
            {
                hash_new_password[j] = ToInt(new_password[i], new_password[i + 1]);
                i = i + 2;
                j++;
            }

            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                result = m_currDataFlow.Protocol.WriteData(sps["USER ACC PWD 0"].Register, hash_new_password, USER_PASSWORD_LENGTH / 2);

                if (result)
                {
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Same write as clearCMD, but the status read afterwards is returned so the caller can
        /// compare it with code 4.
        /// </summary>
        private bool writeUA_MBCMD_AUTH_CLEAR(ref int   status) {
            bool result = false;
            for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
            {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_AUTH_CLEAR;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                    //used for login with access level, clear old cmd in memory 
                    status = readStatusRegister();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same permission gate and name packing as AddNewUser. After writing the name to
        /// the LOGIN registers it sends UA_MBCMD_DELETE_USER (2) and succeeds only on an echo of 2;
        /// 0x8002 or any other status fails.
        /// </summary>
        private bool DeleteUser(byte[] user_name)
        {
            bool result = false;
            const int dummy_number = (int)(0x8000);//32768
            permissions = readPermissions();
            setPermissions(permissions);
            if (getPermission(ACCESS_LEVEL_TYPE.PERM_MANAGE_USERS) == 1)
            {
                int[] hash_new_username = new int[16 / 2];

                int actlngUserName = 0;

                byte[] aux = new byte[16];
                for (int i = 0; i < user_name.Length; i++)
                {
                    aux[i] = user_name[i];
                }



                for (int i = 0; i < user_name.Length;)
                {

                    hash_new_username[actlngUserName] = ToInt(aux[i], aux[i + 1]);
                    i = i + 2;
                    actlngUserName++;
                }

                for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
                {
                    result = m_currDataFlow.Protocol.WriteData(sps["USER ACC LOGIN 0"].Register, hash_new_username, 8);
                    if (result)
                    {
                        break;
                    }
                }

                if (!result) return false;

                result = false;
                for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
                {
                    current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_DELETE_USER;
                    result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                    if (result)
                    {
                        result = false;
                        int status = readStatusRegister();
                        if (status == (int)current_control_command_status)
                        {
                            result = true;
                            break;
                        }

                        else if (status == ((int)dummy_number) + (int)current_control_command_status)
                        {
                            result = false;
                            break;
                        }
                        break;
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Encrypted password change: refresh the permissions, clear the status with
        /// UA_MBCMD_CLR_STATUS, request a hash with UA_MBCMD_GEN_HASH, read the key and hash,
        /// encrypt the hash plus the stored name and password, write the block and wait for a
        /// status, then send UA_MBCMD_CHPWD_ENCRP. The result reports only whether these reads and
        /// writes went through; no status value is compared.
        /// </summary>
        private bool ChangepasswordWithAUTh(byte[] new_userpermissions, uint new_user_permissions)
        {
            bool result = false;
            byte[] pub_key = null;
            byte[] hash_n = null;
            byte[] input_data = null;
            byte[] encryptedData = null;
            permissions = readPermissions();
            setPermissions(permissions);
            result = clearPWDCMD();
            if (result)
            {
                result = false;
                result = authenticateHASH();
                if (result)
                {
                    pub_key = readPublicKey();
                    if (pub_key != null)
                    {
                        result = false;
                        hash_n = readHash();
                        if (hash_n != null)
                        {
                            result = false;
                            input_data = this.createInputData(hash_n);
                            encryptedData = this.EncryptData(input_data, pub_key);
                            if (encryptedData == null)
                            {
                                result = false;
                            }
                            else
                            {
                                result = true;
                            }
                        }
                        if (result)
                        {
                            result = false;
                            result = this.writeDataToControlPWD(encryptedData);
                            if (result)
                            {
                                result = false;
                                int status = 9;
                                result = intializeCHANGEPWD(ref status);
                            }
                        }

                    }
                }
            }

            return result;
        }




        private bool ChangePassword(string new_password, byte[] new_userpermissions, uint new_user_permissions)
        {
            bool result = false;

            permissions = readPermissions();
            setPermissions(permissions);

            {
              int actlngUserName = 0;
              int[] hash_new_username = new int[16 / 2];

              byte[] aux = new byte[16];
              for (int i = 0; i < current_login_user.Length; i++)
              {
                aux[i] = Convert.ToByte(current_login_user[i]);
              }



              for (int i = 0; i < current_login_user.Length;)
              {
                
                hash_new_username[actlngUserName] = ToInt(aux[i], aux[i + 1]);
                i = i + 2;
                actlngUserName++;
              }

              for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
              {
                result = m_currDataFlow.Protocol.WriteData(sps["USER ACC LOGIN 0"].Register, hash_new_username, 8);
                if (result)
                {
                  break;
                }
              }

              if (!result) return false;

              int[] hash_new_password = new int[USER_PASSWORD_LENGTH /2];

              actlngUserName = 0;
              
              aux = new byte[USER_PASSWORD_LENGTH];

              for (int i = 0; i < new_password.Length; i++)
              {
                aux[i] = Convert.ToByte(new_password[i]);
              }



              for (int i = 0; i < new_password.Length;)
              {
                
                hash_new_password[actlngUserName] = ToInt(aux[i], aux[i + 1]);
                i = i + 2;
                actlngUserName++;
              }
              result = false;
              for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
              {
                result = m_currDataFlow.Protocol.WriteData(sps["USER ACC PWD 0"].Register, hash_new_password, USER_PASSWORD_LENGTH / 2);
                if (result)
                {
                  break;
                }
              }


              if (!result) return false;

              result = false;

              result = writePermissions(permitionsValue);


              if (!result) return false;
              result = false;
              for (int i = 0; i < MAX_NUMBER_OF_TRYES; i++)
              {
                current_control_command_status = CONTROL_COMMAND_STATUS.UA_MBCMD_CH_PWD_PERM;
                result = m_currDataFlow.SaveData(sps["USER ACC CMD"].Register, (int)current_control_command_status);
                if (result)
                {
                  int status = readStatusRegister();
                  break;
                }
              }
            }
            return result;
        }


        /// <summary>
        /// Copies each character as one byte and pads with zeros up to length. Example: "admin1"
        /// with length 16 gives six character bytes and ten zeros. A string longer than length
        /// throws IndexOutOfRangeException, and a character above 255 makes Convert.ToByte throw
        /// OverflowException.
        /// </summary>
        public static byte[] GetBytes(string temp, int length)
        {
            byte[] arr = new byte[length];
            int i = 0;
            for (; i < temp.Length; i++)
            {
                arr[i] = Convert.ToByte(temp[i]);
            }

            for (; i < length; i++)
            {
                arr[i] = 0;
            }
            return arr;
        }



        /// <summary>
        /// The first argument becomes the most significant byte. Example: (0x00,0x01,0x00,0x05)
        /// gives 0x00010005, which is 65541. The masks leave byte values unchanged.
        /// </summary>
        public UInt32 ToUInt32(byte x, byte y, byte a, byte b)
        {
            uint res = Convert.ToUInt32(
                ((Convert.ToUInt64(x) &0xFFFF) << 24) +
                ((Convert.ToUInt64(y) & 0xFFFF) << 16) +
                ((Convert.ToUInt64(a) & 0xFFFF) << 8) +
                  (Convert.ToUInt64(b) & 0xFFFF));
            return res;
        }
        /// <summary>
        /// Joins two bytes into one register value, first byte high: (0x12,0x34) gives 0x1234,
        /// which is 4660; results range from 0 to 65535.
        /// </summary>
        public int ToInt(byte x, byte y)
        {
            return Convert.ToInt32(((Convert.ToInt16(x) & 0xff) << 8) + (Convert.ToInt32(y) & 0xff));
        }

        /// <summary>
        /// Returns bits 16 to 31 as a value from 0 to 65535; 0x00010005 gives 1.
        /// </summary>
        public int HByte(uint v)
        {
            return ((int)(v >> 16) & 0xFFFF);
        }

        /// <summary>
        /// Returns bits 0 to 15; 0x00010005 gives 5.
        /// </summary>
        public int LByte(uint v)
        {
            return ((int)v & 0xFFFF);
        }
        #endregion




    }
}

/*
 * Builds a device identifier string from configuration codes. Integer option indices pass through
 * the Update methods into enum fields of a single CONTROL_INFO value. GetSmartFileName then joins
 * those fields in a fixed order, optionally followed by serial number and version.
 * SetSmartFileName updates every field except auto-reclose, which only UpdateReclose changes; that
 * flag matters only for breaker type A, so set it before reading the name. An index outside a
 * method's cases leaves the previous value, which on a new instance is the enum member numbered 0.
 */
namespace Utility
{
    public class CSmartFileName
    {
        /// <summary>
        /// GetSmartFileName writes enum member names into the output through ToString, so renaming
        /// a member changes the string; the leading underscores in the other enums appear in it
        /// too.
        /// </summary>
        public enum Control_Type
        {
            M7679,
            M7651A
        }
        /// <summary>
        /// Declaration order makes _6 the member numbered 0, so a new instance defaults to _6 even
        /// though UpdateFreq maps index 0 to _5.
        /// </summary>
        public enum Operating_Frequency
        {
            _6,
            _5
        }
        public enum Phase_Current_Inputs
        {
            _1,
            _5,
            _S
        }
        public enum Ground_Current_Inputs
        {
            _1,
            _5,
            _H,
            _M,
            _L,
            _S
        }
        public enum Voltage_Inputs
        {
            H4,
            L4,
            X4,
            H6,
            L6,
            X6,
            VT
        }
        public enum IO_Options
        {
            Sx,
            Ex
        }
        public enum Breaker_Type_Operation
        {
            A,
            T,
            V,
            W,
            S,
            P
        }
        public enum Ethernet_Hardware
        {
            _00,
            _E0,
            _EE
        }


        /// <summary>
        /// Held in a field and changed in place; the Update methods write its members directly on
        /// m_contInfo.
        /// </summary>
        public struct CONTROL_INFO
        {
            public Control_Type contType;
            public Operating_Frequency opFreq;
            public Phase_Current_Inputs phaseCurInputs;
            public Ground_Current_Inputs groundCurInputs;
            public Voltage_Inputs voltageInputs;
            public IO_Options ioOptions;
            public Breaker_Type_Operation breakerType;
            public string strVersion;
            public string strSerialNumber;
            public bool bAutoReclose;
            public int IECProtocol;
            public Ethernet_Hardware ethHardware;
        }

        private CONTROL_INFO m_contInfo;

        /// <summary>
        /// Arguments are option indices, not enum values; each call writes a separate field, so the
        /// order of the calls does not change the result.
        /// </summary>
        public void SetSmartFileName(int type, int freq, int phase, int ground, int volt, int io, int breaker, int ethHardware,
            int iec61850,  string serialNumber, string version)
        {
            UpdateVersion(version);
            UpdateSerialNumber(serialNumber);
            UpdateType(type);
            UpdateFreq(freq);
            UpdatePhase(phase);
            UpdateGround(ground);
            UpdateVolt(volt);
            UpdateIO(io);
            UpdateBreaker(breaker);
            UpdateIECProtocol(iec61850);
            UpdateEthernetHardware(ethHardware);
        }

        public void UpdateVersion(string version)
        {
            m_contInfo.strVersion = version;
        }

        public void UpdateSerialNumber(string serialNumber)
        {
            m_contInfo.strSerialNumber = serialNumber;
        }


        /// <summary>
        /// Not called by SetSmartFileName; it affects only how breaker type A is printed.
        /// </summary>
        public void UpdateReclose(bool autoReclose)
        {
            m_contInfo.bAutoReclose = autoReclose;
        }

        /// <summary>
        /// Stored as given with no range check and printed as a decimal number at the end of the
        /// template.
        /// </summary>
        public void UpdateIECProtocol(int val)
        {
            m_contInfo.IECProtocol = val;
        }

        /// <summary>
        /// Index 0 is M7679 and 1 is M7651A; the type also decides how breaker type A is printed.
        /// </summary>
        public void UpdateType(int type)
        {
            switch (type)
            {
                case 0:
                    m_contInfo.contType = Control_Type.M7679;
                    break;
                case 1:
                    m_contInfo.contType = Control_Type.M7651A;
                    break;

            }

        }
        /// <summary>
        /// Index 0 selects _5 and 1 selects _6, the reverse of the enum's declaration order.
        /// </summary>
        public void UpdateFreq(int freq)
        {
            switch (freq)
            {
                case 0:
                    m_contInfo.opFreq = Operating_Frequency._5;
                    break;
                case 1:
                    m_contInfo.opFreq = Operating_Frequency._6;
                    break;
            }
        }
        /// <summary>
        /// Indices 0, 1 and 2 select _1, _5 and _S; any other value is ignored.
        /// </summary>
        public void UpdatePhase(int phase)
        {
            switch (phase)
            {
                case 0:
                    m_contInfo.phaseCurInputs = Phase_Current_Inputs._1;
                    break;
                case 1:
                    m_contInfo.phaseCurInputs = Phase_Current_Inputs._5;
                    break;
                case 2:
                    m_contInfo.phaseCurInputs = Phase_Current_Inputs._S;
                    break;
            }

        }
        /// <summary>
        /// Indices 0–5 follow the enum's declaration order; any other value is ignored.
        /// </summary>
        public void UpdateGround(int ground)
        {
            switch (ground)
            {
                case 0:
                    m_contInfo.groundCurInputs = Ground_Current_Inputs._1;
                    break;
                case 1:
                    m_contInfo.groundCurInputs = Ground_Current_Inputs._5;
                    break;
                case 2:
                    m_contInfo.groundCurInputs = Ground_Current_Inputs._H;
                    break;
                case 3:
                    m_contInfo.groundCurInputs = Ground_Current_Inputs._M;
                    break;
                case 4:
                    m_contInfo.groundCurInputs = Ground_Current_Inputs._L;
                    break;
                case 5:
                    m_contInfo.groundCurInputs = Ground_Current_Inputs._S;
                    break;
            }
        }
        /// <summary>
        /// Indices 0–6 follow the enum's declaration order; any other value is ignored.
        /// </summary>
        public void UpdateVolt(int volt)
        {
            switch (volt)
            {
                case 0:
                    m_contInfo.voltageInputs = Voltage_Inputs.H4;
                    break;
                case 1:
                    m_contInfo.voltageInputs = Voltage_Inputs.L4;
                    break;
                case 2:
                    m_contInfo.voltageInputs = Voltage_Inputs.X4;
                    break;
                case 3:
                    m_contInfo.voltageInputs = Voltage_Inputs.H6;
                    break;
                case 4:
                    m_contInfo.voltageInputs = Voltage_Inputs.L6;
                    break;
                case 5:
                    m_contInfo.voltageInputs = Voltage_Inputs.X6;
                    break;
                case 6:
                    m_contInfo.voltageInputs = Voltage_Inputs.VT;
                    break;
            }
        }
        /// <summary>
        /// Index 0 is Sx and 1 is Ex; any other value is ignored.
        /// </summary>
        public void UpdateIO(int io)
        {

            switch (io)
            {
                case 0:
                    m_contInfo.ioOptions = IO_Options.Sx;
                    break;
                case 1:
                    m_contInfo.ioOptions = IO_Options.Ex;
                    break;
            }
        }
        /// <summary>
        /// Indices 0–5 select A, T, V, W, S and P in declaration order; any other value is ignored.
        /// </summary>
        public void UpdateBreaker(int breaker)
        {
            switch (breaker)
            {
                case 0:
                    m_contInfo.breakerType = Breaker_Type_Operation.A;
                    break;
                case 1:
                    m_contInfo.breakerType = Breaker_Type_Operation.T;
                    break;
                case 2:
                    m_contInfo.breakerType = Breaker_Type_Operation.V;
                    break;
                case 3:
                    m_contInfo.breakerType = Breaker_Type_Operation.W;
                    break;
                case 4:
                    m_contInfo.breakerType = Breaker_Type_Operation.S;
                    break;
                case 5:
                    m_contInfo.breakerType = Breaker_Type_Operation.P;
                    break;
            }
        }

        /// <summary>
        /// Indices 0–2 select _00, _E0 and _EE; the output shows them without the underscore.
        /// </summary>
        public void UpdateEthernetHardware(int ethHardware)
        {
            switch (ethHardware)
            {
                case 0:
                    m_contInfo.ethHardware = Ethernet_Hardware._00;
                        break;
                case 1:
                    m_contInfo.ethHardware = Ethernet_Hardware._E0;
                    break;
                case 2:
                    m_contInfo.ethHardware = Ethernet_Hardware._EE;
                    break;


            }
        }
        /// <summary>
        /// With every field at its default, serial "123" and version "2.0", the result is
        /// "M7679_6_1_1_H4_Sx_A_00_0_123_2.0"; in the first part the enum members' own underscores
        /// act as separators.
        /// </summary>
        public string GetSmartFileName(bool getOnlyString=false)
        {
            string SmartFileName = "";

            SmartFileName = m_contInfo.contType.ToString();
            SmartFileName += m_contInfo.opFreq.ToString();
            SmartFileName += m_contInfo.phaseCurInputs.ToString();
            SmartFileName += m_contInfo.groundCurInputs.ToString();
            // Explicit separators start here because the voltage, IO, breaker and Ethernet strings
            // carry no leading underscore.
            SmartFileName += "_";
            SmartFileName += m_contInfo.voltageInputs.ToString();
            SmartFileName += "_";
            SmartFileName +=GetIOTypeString(m_contInfo.ioOptions);
            SmartFileName += "_";
            SmartFileName += GetBreakerTypeString(m_contInfo.breakerType);
            SmartFileName += "_";
            SmartFileName += GetEthernetHardwareString(m_contInfo.ethHardware);
            SmartFileName += "_";
            SmartFileName += m_contInfo.IECProtocol.ToString();


            // return it if you want just the template
            if (getOnlyString == true)
            {
                // Template only: everything except serial number and version.
                return SmartFileName;
            }


            // and the serial number and version to it
            SmartFileName += "_";
            // A null serial number or version adds nothing, because string concatenation treats
            // null as empty.
            SmartFileName += m_contInfo.strSerialNumber;
            SmartFileName += "_";
            SmartFileName += m_contInfo.strVersion;

            

            return SmartFileName;
        }

        /// <summary>
        /// T, V, W, S and P print as their letter; A prints "A" only for M7679 or when auto-reclose
        /// is on, and "0" otherwise.
        /// </summary>
        private string GetBreakerTypeString(Breaker_Type_Operation bto)
        {
            if (bto == Breaker_Type_Operation.T)
            {
                return "T";

            }
            else if (bto == Breaker_Type_Operation.V)
            {
                return "V";
            }
            else if (bto == Breaker_Type_Operation.W)
            {
                return "W";
            }else if (bto == Breaker_Type_Operation.S)
            {
                return "S";
            }else if (bto == Breaker_Type_Operation.P)
            {
                return "P";
            }else
            if (m_contInfo.contType == Control_Type.M7679|| m_contInfo.bAutoReclose == true)
            {

                return "A";
            }
            else
            {
                // E.g. an M7651A with breaker type A and auto-reclose off gets "0" here.
                return "0";
            }

        }

        /// <summary>
        /// Any value other than _00 or _E0 prints "EE".
        /// </summary>
        private string GetEthernetHardwareString(Ethernet_Hardware ethHardwareStr)
        {
            if(ethHardwareStr == Ethernet_Hardware._00)
            {
                return "00";
            }else if (ethHardwareStr == Ethernet_Hardware._E0)
            {
                return "E0";
            }else 
            {
                return "EE";
            }

        }
        /// <summary>
        /// Any value other than Ex prints "Sx".
        /// </summary>
        private string GetIOTypeString(IO_Options io)
        {
            if (io == IO_Options.Ex)
            {
                return "Ex";

            }
            else return "Sx";
        }

    }
}

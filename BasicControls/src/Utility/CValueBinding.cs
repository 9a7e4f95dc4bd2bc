/*
 * Binds an integer value to an optional setpoint and formats it as a scaled decimal. Binding
 * copies range, scale, increment and precision from the setpoint. After that, Value reads from the
 * setpoint on every get and writes rounded values back on every set. An unbound instance works on
 * its own field, with defaults of 0 to 65535, scale 1 and increment 1.
 */
namespace Utility
{
    using Setpoint;

    /// <summary>
    /// Summary description for CValueBinding.
    /// </summary>
    public class CValueBinding
    {
        private CSetpoint m_Setpoint;
        private int       m_Value;
        private int       m_Min;
        private int       m_Max;
        private int       m_Scale;
        private int 	  m_Increment;
        private int 	  m_Precision;
        public CValueBinding()
        {
            m_Value = 0;
            m_Min = 0;
            m_Max = 65535;
            m_Scale = 1;
            m_Increment = 1;
        }
        public bool IsSigned
        {
            get { return m_Setpoint != null && m_Setpoint.Min < 0; }
        }
        /// <summary>
        /// Decimal places follow Scale / Increment. Scale 100 with increment 1 gives a ratio of
        /// 100, which is not over 100, so F02. Scale 10 with increment 5 gives 2, so F01.
        /// </summary>
        public string FormatString
        {
            get
            {
                if(Scale == 1)
                    return "d";
                else
                {
                    int ratio = Scale / Increment;
                    if(ratio > 1000)
                        return "F04";
                    else if(ratio > 100)
                        return "F03";
                    else if(ratio > 10)
                        return "F02";
                    else if(ratio > 1)
                        return "F01";
                    else
                        return "g";
                }
            }
        }
        /// <summary>
        /// Divides by Scale for display: 1234 at scale 100 prints as 12.34.
        /// </summary>
        public string GetFormattedValue(int value)
        {
            if(Scale != 1)
                return ((double)value / Scale).ToString(FormatString);
            else
                return value.ToString("d");
        }
        public override string ToString()
        {
            return GetFormattedValue(m_Value);
        }
        public double getRealValue()
        {
            return ((double)Value / (double)Scale);
        }
        public bool IsChanged
        {
            get { return m_Setpoint != null && m_Setpoint.IsChanged; }
        }
        public int Value
        {
            get
            {
                refreshValue();
                return m_Value;
            }
            set
            {
				// Rounds to the nearest multiple of Increment, with halves going away from zero.
				// With increment 5, 12 becomes (12+2)/5*5 = 10, 13 becomes 15, and -13 becomes
				// (-13-2)/5*5 = -15.
				int signSegment = value > 0  ? m_Increment/2 : -m_Increment/2; 
				m_Value = ((value + signSegment ) / m_Increment)*m_Increment;
				if(m_Setpoint != null)
                    m_Setpoint.Value32 = m_Value;
            }
        }
        public int DeviceValue
        {
            get
            {
                int deviceValue = 0;
                // An unbound instance reports 0.
                if(m_Setpoint != null)
                {
                    deviceValue = m_Setpoint.DeviceValue;
                }
                return deviceValue;
            }
        }
        /// <summary>
        /// Reads Value, so the value is refreshed from the bound setpoint before it is compared
        /// with the copied range.
        /// </summary>
        public bool IsValid
        {
            get { return Value <= m_Max && Value >= m_Min; }
        }
        private void refreshValue()
        {
            if(m_Setpoint != null)
                m_Value = m_Setpoint.Value32;
        }
        private void updateValues()
        {
            refreshValue();
            setRange();
        }
        /// <summary>
        /// Calling this again replaces a scale fixed by the two-argument BindingSetpoint with the
        /// setpoint's own scale.
        /// </summary>
        public void setRange()
        {
            if(m_Setpoint != null)
            {
                m_Min = m_Setpoint.Min;
                m_Max = m_Setpoint.Max;
                m_Scale = m_Setpoint.Scale;
                m_Increment = m_Setpoint.Increment;
                m_Precision = m_Setpoint.Precision;
            }
        }
        public CSetpoint BindingSetpoint(CSetpoint setpoint, int fixScaleFactor)
        {
            m_Setpoint = setpoint;
            updateValues();
            // Set after updateValues so the fixed factor replaces the scale just copied from the
            // setpoint.
            m_Scale = fixScaleFactor;
            return m_Setpoint;
        }
        public CSetpoint BindingSetpoint(CSetpoint setpoint1)
        {
            m_Setpoint = setpoint1;
            updateValues();
            return m_Setpoint;
        }
        public CSetpoint Setpoint
        {
            get { return m_Setpoint;}
        }
        public int Min
        {
            get { return m_Min; } 
            set{m_Min = value;}
        }
        public int Max
        {
            get { return m_Max; } 
            set{m_Max = value;}
        }
        public int Scale
        {
            get { return m_Scale; }
            set	{ m_Scale = value; }		
        }
        public int Increment
        {
            get { return m_Increment; } 
            set{m_Increment = value;}
        }
    }
}

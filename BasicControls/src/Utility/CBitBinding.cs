/*
 * Exposes the bits of up to count setpoints as one flat bit array, 16 bits per setpoint. A cached
 * copy of each setpoint's value backs the array. Binding reads each non-null setpoint's value into
 * the cache once. The indexer reads bits from the cache and writes each change to both the cache
 * and the bound setpoint.
 */
using Setpoint;

namespace Utility
{
	/// <summary>
	/// Summary description for CBitBinding.
	/// </summary>
	public class CBitBinding
	{
        /// <summary>
        /// Bits per slot: bit n lives in slot n / 16 at position n % 16.
        /// </summary>
        private const int m_BitSegment = 16;
        private CSetpoint[] m_Setpoint;
        private uint[]      m_Value;

		public CBitBinding(int count)
		{
            m_Setpoint = new CSetpoint[count];
            m_Value = new uint[count];
            for (int i = 0; i < count; i++)
            {
                m_Value[i] = 0;
                m_Setpoint[i] = null;
            }
            
		}
        public CSetpoint[] Setpoints
        {
            get
            {
                return m_Setpoint;
            }
        }

		public CSetpoint[] BindingSetpoint(CSetpoint setpoint)
		{
		    // Binds slot 0 only; other slots keep what they held.
		    m_Setpoint[0] = setpoint;
			if(m_Setpoint[0] != null)
			{
			    m_Value[0] = (uint)m_Setpoint[0].Value;
			}
			
			return m_Setpoint;
		}
		public CSetpoint[] BindingSetpoint(CSetpoint setpoint1, CSetpoint setpoint2)
		{
            m_Setpoint[0] = setpoint1;
            m_Setpoint[1] = setpoint2;

            for (int i = 0; i < m_Setpoint.Length; i++)
            {
                if (m_Setpoint[i] != null)
                    m_Value[i] = (uint)m_Setpoint[i].Value;
            }
			
			return m_Setpoint;
		}
        /// <summary>
        /// Copies as many entries as there are slots, so the argument needs at least that many. A
        /// null entry leaves that slot's cached value as it was.
        /// </summary>
        public CSetpoint[] BindingSetpoint(CSetpoint[] setpoint)
        {
            for (int i = 0; i < m_Setpoint.Length; i++)
            {
                m_Setpoint[i] = setpoint[i];
                if (m_Setpoint[i] != null)
                {
                    m_Value[i] = (uint)m_Setpoint[i].Value;
                }
            }

            return m_Setpoint;
        }

		public uint GetValue(int index)
		{
		    return m_Value[index];
		}

		public bool this[int bit]
		{
		    // Bit 21, for example, reads slot 1 with mask 1 << 5 = 32. Reads use the cache, so
		    // changes made to the setpoint elsewhere after binding are not seen here.
		    get { return ((m_Value[bit / m_BitSegment] & (1 << (bit % m_BitSegment))) != 0); }
            set
            {
                if(value)
                {
                    m_Value[bit / m_BitSegment] |= (uint)(1 << (bit % m_BitSegment));
                    // An unbound slot still updates the cache, so the bit can be read back.
                    if (m_Setpoint[bit / m_BitSegment] != null)
                        m_Setpoint[bit / m_BitSegment].Value |= (1 << (bit % m_BitSegment));
                }
                else
                {
                    m_Value[bit / m_BitSegment] &= ~((uint)(1 << (bit % m_BitSegment)));
                    if (m_Setpoint[bit / m_BitSegment] != null)
                        m_Setpoint[bit / m_BitSegment].Value &= ~(1 << (bit % m_BitSegment));
                }
            }
        }
	}
}

/*
 * Holds LogicType, which picks the skip list that CStatusBits applies.
 */
namespace IPSLogicCmn
{
	public class IPSLogic
	{
        public enum LogicType 
		{
			IPS =0,
			LED
		};

		public IPSLogic()
		{
        }
    }
} 

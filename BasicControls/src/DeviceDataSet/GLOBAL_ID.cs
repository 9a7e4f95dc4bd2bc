using System;
using Setpoint;

namespace DeviceDataSet
{
	/// <summary>Registers that the device code addresses by name, looked up in the device's register map (CDataSet.SetpointsSet).</summary>
	public static class GLOBAL_ID
	{
		/// <summary>The date/time and login status register, read by the 5 s login-status timer.</summary>
		public static int DATETIMECORRECT { get { return Register("DATETIMECORRECT"); } }

		/// <summary>The register of the setpoint with this ID in any set of the map, or -1.</summary>
		private static int Register(string id)
		{
			CSetpointsSet set = CDataSet.DataSet.SetpointsSet;
			if (set != null)
				foreach (CSetpoints setpoints in set)
					if (setpoints[id] != null)
						return setpoints[id].Register;
			return -1;
		}
	}

	/// <summary>The device's set-up files that cannot be sized through GetFileLength.</summary>
	public enum EnulFileID
	{
		File_EDevSetup_Status,
		File_EDevSetup_Creg,
		File_EDevSetup_Dictionary
	}
}

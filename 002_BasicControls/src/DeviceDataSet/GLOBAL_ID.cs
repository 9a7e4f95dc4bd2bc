using System;

namespace DeviceDataSet
{
	/// <summary>Registers that the device code addresses by name.</summary>
	public static class GLOBAL_ID
	{
		public static int DATETIMECORRECT { get { throw new NotImplementedException(); } }
	}

	/// <summary>The device's set-up files that cannot be sized through GetFileLength.</summary>
	public enum EnulFileID
	{
		File_EDevSetup_Status,
		File_EDevSetup_Creg,
		File_EDevSetup_Dictionary
	}
}

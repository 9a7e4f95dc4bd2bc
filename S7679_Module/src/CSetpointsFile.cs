using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class CSetpointsFile
	{
		public static void SaveChangedSetpointsToFile(bool enableSEF) { throw new NotImplementedException(); }
	}
}

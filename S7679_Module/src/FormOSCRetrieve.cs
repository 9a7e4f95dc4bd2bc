using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormOSCRetrieve : Form
	{
		public bool createComTrade(string cfgPath, byte[] osc, ushort frequency) { throw new NotImplementedException(); }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class Form79MonitorFileMode : Form
	{
		public Form79MonitorFileMode(string file) { throw new NotImplementedException(); }
	}
}

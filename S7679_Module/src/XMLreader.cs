using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class XMLreader
	{
		public byte[] buffercfg;
		public void replaceversions(byte[] config) { throw new NotImplementedException(); }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class SDCFileConvert
	{
		public void ConvertSDCFile() { throw new NotImplementedException(); }
	}
}

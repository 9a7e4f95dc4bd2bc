using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormFileCompare : Form
	{
		public FormFileCompare(int mode, string firstFile, string secondFile) { throw new NotImplementedException(); }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormFileNewSmartString : Form
	{
		public FormFileNewSmartString(string model, RecentFiles mru) { throw new NotImplementedException(); }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormRecloseMonitorFileView : Form
	{
		public static void ShowForm(Form owner) { throw new NotImplementedException(); }
	}
}

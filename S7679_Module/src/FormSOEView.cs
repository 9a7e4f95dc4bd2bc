using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormSOEView : Form
	{
		public FormSOEView(string file, bool faultRecorder) { throw new NotImplementedException(); }
		public static void ShowForm(Form owner, bool faultRecorder) { throw new NotImplementedException(); }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormDisplayAuditLog : Form
	{
		public FormDisplayAuditLog(string file, bool a, int b, bool c, bool d) { throw new NotImplementedException(); }
	}
}

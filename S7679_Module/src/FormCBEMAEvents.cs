using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormCBEMAEvents : Form
	{
		public static void ShowForm(Form owner) { throw new NotImplementedException(); }
	}
}

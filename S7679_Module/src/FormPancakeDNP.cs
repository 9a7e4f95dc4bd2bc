using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormPancakeDNP : Form
	{
		public FormPancakeDNP(int mode) { throw new NotImplementedException(); }
	}
}

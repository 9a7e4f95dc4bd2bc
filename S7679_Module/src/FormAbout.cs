using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormAbout : Form
	{
		public FormAbout() { throw new NotImplementedException(); }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormSDCard : Form
	{
		public FormSDCard() { throw new NotImplementedException(); }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class FormContext7651 : Form
	{
		public FormContext7651(Form owner, string firmware, string spfFile, string swVersion) { throw new NotImplementedException(); }
		public int ContextAuthenticate(CDevice device, RecentFiles mru) { throw new NotImplementedException(); }
		public void EnablePollTimer(bool enable) { throw new NotImplementedException(); }
	}
}

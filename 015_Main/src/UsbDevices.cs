using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace Main
{
	public class CUSBController
	{
		public USBEvent OnPlugin;
		public void SetDeviceSearchString(string search) { throw new NotImplementedException(); }
		public void StartMonitorPlugin() { throw new NotImplementedException(); }
		public void StopMonitorPlugin() { throw new NotImplementedException(); }
	}

	public static class Win32Usb
	{
		public static List<string> getDeviceDescriptorData(string devicePath) { throw new NotImplementedException(); }
	}

	public static class CSystemDeviceInfo
	{
		public static string[] EnumerateDevices(string deviceClass) { throw new NotImplementedException(); }
	}

	public class FormFlash : Form
	{
		public Label label_flash;
		public FormFlash() { throw new NotImplementedException(); }
	}
}

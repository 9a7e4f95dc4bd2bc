using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using HidSharp;
using Utility;

namespace Main
{
	/// <summary>Watches the USB HID devices (HidSharp) and reports a newly attached one whose path matches the search string (such as "VID_1FDA").</summary>
	public class CUSBController
	{
		public USBEvent OnPlugin;
		private string m_Search = "";
		private HashSet<string> m_Known = new HashSet<string>();

		public void SetDeviceSearchString(string search) { m_Search = search.ToLowerInvariant(); }

		/// <summary>The paths of the attached HID devices whose path or vendor id (for "VID_xxxx") matches.</summary>
		private IEnumerable<string> Matching()
		{
			int vid;
			if (!m_Search.StartsWith("vid_") || !int.TryParse(m_Search.Substring(4), System.Globalization.NumberStyles.HexNumber, null, out vid)) vid = -1;
			return DeviceList.Local.GetHidDevices().Where(d => d.VendorID == vid || d.DevicePath.ToLowerInvariant().Contains(m_Search)).Select(d => d.DevicePath);
		}

		public void StartMonitorPlugin()
		{
			m_Known = new HashSet<string>(Matching());
			DeviceList.Local.Changed += OnChanged;
		}

		public void StopMonitorPlugin() { DeviceList.Local.Changed -= OnChanged; }

		private void OnChanged(object sender, DeviceListChangedEventArgs e)
		{
			foreach (string path in Matching().ToList())
				if (m_Known.Add(path) && OnPlugin != null)
					OnPlugin(path);
		}
	}

	public static class Win32Usb
	{
		/// <summary>The device's descriptor strings: [0] manufacturer, [1] product, [2] serial number; null when the device is gone.</summary>
		public static List<string> getDeviceDescriptorData(string devicePath)
		{
			HidDevice device = DeviceList.Local.GetHidDevices().FirstOrDefault(d => d.DevicePath == devicePath);
			if (device == null) return null;
			var data = new List<string>();
			foreach (Func<string> read in new Func<string>[] { device.GetManufacturer, device.GetProductName, device.GetSerialNumber })
			{
				try { data.Add(read()); }
				catch (Exception) { data.Add(""); }
			}
			return data;
		}
	}

	public static class CSystemDeviceInfo
	{
		/// <summary>
		/// Descriptions of the devices of a class ("Ports"), each naming its port: from WMI on
		/// Windows, elsewhere "&lt;port&gt; &lt;USB product&gt;" from /sys/class/tty.
		/// </summary>
		public static string[] EnumerateDevices(string deviceClass)
		{
			try
			{
				using (var searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_PnPEntity WHERE PNPClass = '" + deviceClass + "'"))
					return searcher.Get().Cast<ManagementBaseObject>().Select(o => (string)o["Name"]).ToArray();
			}
			catch (Exception)
			{
			}
			var names = new List<string>();
			foreach (string port in System.IO.Ports.SerialPort.GetPortNames())
			{
				string product = Path.Combine("/sys/class/tty", Path.GetFileName(port), "device/../../product");
				names.Add(port + (File.Exists(product) ? " " + File.ReadAllText(product).Trim() : ""));
			}
			return names.ToArray();
		}
	}

	/// <summary>A notice with an OK button (the connected message of the USB job).</summary>
	public class FormFlash : Form
	{
		public Label label_flash = new Label { Location = new Point(12, 18), Size = new Size(270, 40), TextAlign = ContentAlignment.MiddleCenter };

		public FormFlash()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(294, 100);
			var ok = new Button { Text = "OK", Location = new Point(110, 66), DialogResult = DialogResult.OK };
			Controls.AddRange(new Control[] { label_flash, ok });
			AcceptButton = ok;
		}
	}
}

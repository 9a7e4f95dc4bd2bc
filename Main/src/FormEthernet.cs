/*
 * Shows a fixed-size TCP/IP connect dialog, fills it from saved settings, and runs the device
 * handshake when Connect is pressed. Connect opens a CEthernet link and binds it to the chosen
 * protocol and to a CCommDataFlow, which becomes the data set's flow. It then reads the firmware
 * version and picks a device context from the version's prefix: 349 goes straight to the boot
 * loader, while other versions first pass an authentication read and then load the 7679 or 7651
 * context. Settings are saved on the success paths, and failures show a message and enable Connect
 * again for a retry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Communication;
using DeviceDataSet;
using Utility;
using CSetpointsSet = Setpoint.CSetpointsSet;

namespace Main
{
	/// <summary>
	/// Connects to a device over TCP/IP (Modbus TCP), in the shape of FormSerialPort. Settings:
	/// TCPLAST/LAST "host;port;address;protocol index", TCP/&lt;n&gt; the recent hosts, and
	/// TCPTIMEOUTS/timeouts "reconnect flag;read ms;write ms".
	/// </summary>
	public class FormEthernet : FormConnectionbase
	{
		private readonly bool m_Reconnect;
		private readonly RecentFiles mruMenu;
		private readonly CDevice m_Device = new CDevice(150, "M-7679");
		private readonly ComboBox _combo_Host = new ComboBox { Location = new Point(130, 14), Width = 150 };
		private readonly NumericUpDown num_Port = new NumericUpDown { Location = new Point(130, 44), Width = 150, Minimum = 1, Maximum = 65535, Value = 502 };
		private readonly NumericUpDown num_Address = new NumericUpDown { Location = new Point(130, 74), Width = 150, Minimum = 0, Maximum = 255, Value = 1 };
		private readonly ComboBox _combo_Protocol = new ComboBox { Location = new Point(130, 104), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly Button _Connect = new Button { Text = "Connect", Location = new Point(124, 142) };
		/// <summary>
		/// Read and write timeouts in milliseconds, handed to CEthernet.SetTimeout on each attempt;
		/// LoadSettings may replace the 1000 defaults.
		/// </summary>
		private int m_ReadTimeout = 1000, m_WriteTimeout = 1000;
		private bool m_EthernetReconnect = true;

		public FormEthernet(bool reconnect, RecentFiles mru)
		{
			m_Reconnect = reconnect;
			mruMenu = mru;
			Text = reconnect ? "Ethernet Reconnect" : "TCP/IP";
			Font = CDeviceContext.SystemFont;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(294, 176);
			var cancel = new Button { Text = "Cancel", Location = new Point(205, 142), DialogResult = DialogResult.Cancel };
			// Because Connect is also the AcceptButton, pressing Enter starts the same attempt.
			_Connect.Click += (s, e) => Connect();
			Controls.AddRange(new Control[] {
				new Label { Text = "IP Address:", Location = new Point(12, 17), AutoSize = true }, _combo_Host,
				new Label { Text = "Port:", Location = new Point(12, 47), AutoSize = true }, num_Port,
				new Label { Text = "Device Address:", Location = new Point(12, 77), AutoSize = true }, num_Address,
				new Label { Text = "Protocol:", Location = new Point(12, 107), AutoSize = true }, _combo_Protocol, _Connect, cancel });
			AcceptButton = _Connect;
			CancelButton = cancel;
			SetProtocols(_combo_Protocol);
			LoadSettings();
		}

		private void LoadSettings()
		{
			// If any value fails to parse, the catch keeps whatever was loaded before it, and the
			// rest stays at its defaults.
			try
			{
				CSettings settings = CDataSet.DataSet.SystemSettings;
				foreach (string host in settings.CreateSetting("TCP"))
					_combo_Host.Items.Add(host);
				string[] timeouts = settings.CreateSetting("TCPTIMEOUTS").GetString("timeouts", "1;1000;1000").Split(';');
				m_EthernetReconnect = timeouts[0] != "0";
				m_ReadTimeout = int.Parse(timeouts[1]);
				m_WriteTimeout = int.Parse(timeouts[2]);
				string[] last = settings.CreateSetting("TCPLAST").GetString("LAST", "127.0.0.1;502;1;0").Split(';');
				_combo_Host.Text = last[0];
				num_Port.Value = int.Parse(last[1]);
				num_Address.Value = int.Parse(last[2]);
				// Math.Min keeps a saved index inside the protocol list; for example, a saved 5
				// with three protocols selects index 2.
				_combo_Protocol.SelectedIndex = Math.Min(int.Parse(last[3]), _combo_Protocol.Items.Count - 1);
			}
			catch
			{
			}
		}

		/// <summary>In reconnect mode the last device is connected at once.</summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// In reconnect mode the attempt starts only once the dialog is visible, so its message
			// boxes have a shown owner.
			if (m_Reconnect) Connect();
		}

		/// <summary>The command line "TCP_S7600 HOST [PORT [ADDRESS]]" (args[0] names TCP and S7600) connects without the dialog.</summary>
		public void _Connect_Click_AlvoliaSuite(string[] arguments)
		{
			// arguments[0] is skipped; the host, port and address follow it, and each is optional
			// from the right.
			if (arguments.Length > 1) _combo_Host.Text = arguments[1];
			if (arguments.Length > 2) num_Port.Value = int.Parse(arguments[2]);
			if (arguments.Length > 3) num_Address.Value = int.Parse(arguments[3]);
			Connect();
		}

		private void Connect()
		{
			string host = _combo_Host.Text.Trim();
			CEthernet connection = new CEthernet();
			connection.SetTimeout(m_ReadTimeout, m_WriteTimeout);
			// Disabled so a second click cannot start a parallel attempt; each failure path
			// enables it again.
			_Connect.Enabled = false;
			try
			{
				CStringCollection collection = CDataSet.DataSet.SystemSettings.CreateSetting("STATUS");
				string[] msg_ann = new string[2];
				foreach (string m_status in collection)
					msg_ann = m_status.Split(new char[] { ';' }, 2);
				if (msg_ann[0] == "1")
					MessageBox.Show(msg_ann[1], "Security Banner", MessageBoxButtons.OK, MessageBoxIcon.Information);

				if (!connection.Open(host, (int)num_Port.Value))
				{
					MessageBox.Show(null, " Cannot connect to " + host + ":" + num_Port.Value + ". Please try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					_Connect.Enabled = true;
					return;
				}
				SelectContext context = new SelectContext();
				CProtocol protocol = CreateProtocol(_combo_Protocol.Text);
				protocol.BindConnection(connection);
				protocol.SetAddress((int)num_Address.Value);

				CCommDataFlow comm = new CCommDataFlow(250);
				comm.Protocol = protocol;
				comm.Connection = connection;
				comm.EthernetReconnect = m_EthernetReconnect;
				comm.OnInitialize(CDataSet.DataSet);
				// The flow is installed on the data set before the setpoints are built and before
				// any LoadData call.
				CDataSet.DataSet.DataFlow = comm;

				// This setpoint set supplies the FIRMVER.REG, USERACCESS and COMMUNICATION entries
				// used below.
				CDataSet.DataSet.SetpointsSet = m_Device.CreateSetpointsSetFromString(S7679_Module.Resources.Resources.S7600_SYSTEM, new CSetpointsSet());
				int FirmwareRegister = int.Parse(CDataSet.DataSet.SetpointsSet.Settings["SYSTEM"]["FIRMVER.REG"]) - 1;
				int[] data = new int[2];
				// A result of 1 is success and -1 is a cancel; any other value is reported as a
				// failed version read.
				int result = comm.LoadData(FirmwareRegister, data, 0, 2, true);
				if (result != 1)
				{
					MessageBox.Show(null, result == -1 ? " Operation Cancelled! " : " Cannot load version. Please try again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					_Connect.Enabled = true;
					comm.Close();
					return;
				}
				// data[0] is the low 16 bits and data[1] the high ones. For example, 5 and 1 give
				// 65541, so the version string is "65541".
				ContextStaticVaris.Firmware_Version = ((uint)(data[0] + (data[1] << 16))).ToString();
				if (ContextStaticVaris.CommDllDebugMode)
					protocol.OpenLogFile(ContextStaticVaris.WorkingDirectory + "\\CommLog.txt");

				// A version shorter than three characters throws here and ends in the catch.
				if (ContextStaticVaris.Firmware_Version.Substring(0, 3) == "349")
				{
					// The boot loader path skips the authentication read, passes no recent-files
					// menu and starts the engines with false.
					ContextStaticVaris.type_of_authentification = 0;
					context.GetContext7679(Owner, ContextStaticVaris.Firmware_Version, m_Device, "", "", null);
					CDeviceContext.DeviceContext.MainForm.Text = "IPScom [Boot Loader] - " + host;
					SaveSettings();
					DialogResult = DialogResult.OK;
					context.StartYourEngines(false, ContextStaticVaris.Firmware_Subfolder);
					return;
				}

				int i;
				// The authentication read is tried up to three times; the first value above -1 is
				// kept and ends the loop.
				for (i = 0; i != 3; i++)
					if ((ContextStaticVaris.type_of_authentification = comm.LoadData(CDataSet.DataSet.SetpointsSet["USERACCESS"]["USER ACCESS CFG MX"].Register)) > -1)
						break;
				// i reaches 3 only when all three reads returned -1 or less.
				if (i == 3)
				{
					MessageBox.Show(null, " Failed to authenticate the connection to the device. Check your setup and try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					_Connect.Enabled = true;
					comm.Close();
					return;
				}
				string ms = "IPScom S-7679 - ";
				if (ContextStaticVaris.Firmware_Version.Substring(0, 3) == "347")
					context.GetContext7679(Owner, ContextStaticVaris.Firmware_Version, m_Device, "", "", mruMenu);
				else
				{
					context.GetContext7651(Owner, ContextStaticVaris.Firmware_Version, m_Device, "", mruMenu);
					ms = "IPScom S-7651A - ";
				}
				// A nonzero result from the context's own authentication returns to the main
				// context and closes the link.
				if (context.contextAuthentication != 0)
				{
					_Connect.Enabled = true;
					CDeviceContext.DeviceContext.SwitchContextToMain(false);
					comm.Close();
					return;
				}
				// When UseINDSETMode is true the method ends here, without saving settings or
				// setting DialogResult.
				if (ContextStaticVaris.UseINDSETMode == false)
				{
					int[] channel = new int[1];
					comm.LoadData(CDataSet.DataSet.SetpointsSet["COMMUNICATION"]["ChannelID"].Register, channel);
					// channel[0] indexes ChannelNames, so the window title shows the name of the
					// channel the device reports.
					CDeviceContext.DeviceContext.MainForm.Text = ms + host + " (" + ContextStaticVaris.ChannelNames[channel[0]] + ")";
					SaveSettings();
					DialogResult = DialogResult.OK;
					context.StartYourEngines(true, ContextStaticVaris.Firmware_Subfolder);
					MessageBox.Show("You are now connected through Ethernet", "Connected");
				}
			}
			catch
			{
				// Any exception during the attempt ends here; only the CEthernet connection is
				// closed.
				MessageBox.Show(null, " Communication Error. Cannot connect to device. Please try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				_Connect.Enabled = true;
				connection.Close();
			}
		}

		/// <summary>Keeps the last connection and the host in the recent list; the file is written only on a change.</summary>
		protected override void SaveSettings()
		{
			try
			{
				CSettings settings = CDataSet.DataSet.SystemSettings;
				string host = _combo_Host.Text.Trim();
				string last = host + ";" + num_Port.Value + ";" + num_Address.Value + ";" + _combo_Protocol.SelectedIndex;
				CStringCollection hosts = settings.CreateSetting("TCP");
				bool known = false;
				// The host counts as known only if it matches an entry exactly after trimming.
				foreach (string h in hosts) known |= h == host;
				// Settings are written only when the last connection string changed or the host is
				// new.
				if (settings.CreateSetting("TCPLAST").GetString("LAST", "") != last || !known)
				{
					settings["TCPLAST"]["LAST"] = last;
					// The new host's key is the current count; with three hosts stored, it goes
					// under "3".
					if (!known) hosts[hosts.Count.ToString()] = host;
					settings.SaveToDefault();
				}
			}
			catch
			{
			}
		}
	}
}

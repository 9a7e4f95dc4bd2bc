/*
 * Serial-port connection dialog. The Load handler restores the controls from a semicolon-separated
 * string stored under COMM/LAST, and SaveSettings writes that string back in the same field order.
 * The Connect handler opens the port, binds a Modbus protocol and a data flow, and publishes the
 * data flow on the shared CDataSet.DataSet. It then builds the setpoint set, reads the firmware
 * version and the authentication type from device registers, and hands off to a device context
 * chosen by the version prefix. The version and authentication type are left in ContextStaticVaris
 * for later code to read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using DeviceDataSet;
using Communication;

namespace Main
{
	using CConnection = Communication.CConnection;
	using CSerialPrt = System.IO.Ports.SerialPort;
	using System.IO.Ports;
	using BasicControls;
	using Utility;
	using CSetpoint = Setpoint.CSetpoint;
	using CSetpoints = Setpoint.CSetpoints;
	using CSetpointsSet = Setpoint.CSetpointsSet;
	using CCollection = Setpoint.CCollection<string>;
	using Microsoft.VisualBasic;

	public class FormSerialPort : FormConnectionbase
	{
		const int Register_DeviceID = 0;
		/// <summary>
		/// Firmware version as the decimal text of the two joined version registers; set by
		/// _Connect_Click before any context is chosen.
		/// </summary>
		string tempver;
		/// <summary>
		/// Channel names copied from ContextStaticVaris and indexed by the channel ID read from the
		/// device to build the main window title.
		/// </summary>
		string[] HLTstatus;
		/// <summary>
		/// Recent-files menu handed to the context factories; it stays null when the constructor
		/// gets none, and the boot loader path always passes null.
		/// </summary>
		Utility.RecentFiles mruMenu;
		/// <summary>
		/// Device description built once per dialog; each Connect rebuilds the setpoint set from it
		/// and passes it to the chosen context.
		/// </summary>
		CDevice m_Device;
		public FormSerialPort(Utility.RecentFiles MRUMenu = null)
		{
			InitializeComponent();

			this.m_Device = new CDevice(150, "M-7679");

			this.Font = CDeviceContext.SystemFont;

			// Redraw of the port list is suspended while it is filled, so a fallback list of 255
			// entries is added in one pass.
			_combo_Port.BeginUpdate();        
			if (!EnumComPort(_combo_Port))
			{
				// With no ports found or an enumeration error, COM1 to COM255 are offered instead.
				for (int i = 1; i < 256; ++i)
				{
					_combo_Port.Items.Add("COM" + i.ToString());
				}
			}

			SetProtocols(_combo_Protocol);
			
			_combo_Port.EndUpdate();

			// The handshake items come from InitializeComponent ("None" and "Hardware"), so
			// nothing is added between these calls.
			_combo_Handshake.BeginUpdate();
			_combo_Handshake.EndUpdate();
			if (MRUMenu!=null)
				this.mruMenu = MRUMenu;
		}
		/// <summary>
		/// Adds every name of the System.IO.Ports.Handshake enum to the list and returns true; any
		/// exception is swallowed and gives false. The loop variable holds handshake names despite
		/// its name.
		/// </summary>
		protected bool EnumHandshake(ComboBox list)
		{
			try
			{
				foreach (string Parity in Enum.GetNames(typeof(Handshake)))
				{
					list.Items.Add(Parity);
				}
				return true;
			}
			catch
			{
			}
			return false;
		}
		/// <summary>
		/// Returns false on no ports or on any exception, which makes the constructor offer the
		/// fixed COM1 to COM255 list instead.
		/// </summary>
		protected bool EnumComPort(ComboBox list)
		{
			try
			{
				string[] names = CSerialPrt.GetPortNames();
				if (names.Length < 1)
				{
					return false;
				}
				// With at least two USB entries, ports whose device description contains the first
				// entry are left out of the list.
				string[] usbSettings = (string[])CDeviceControl.DeviceControl.Devices.GetCollection("SETTING")["USB"];
				if (usbSettings == null || usbSettings.Length < 2)
				{
					list.Items.AddRange(names);
					return true;
				}

				// Descriptions of the devices in the "Ports" class, checked against each port name
				// and the first USB setting string.
				string[] devices = CSystemDeviceInfo.EnumerateDevices("Ports");
				foreach (string name in names)
				{
					bool found = false;
					foreach (string device in devices)
					{
						if (device.Contains(name) && device.Contains(usbSettings[0]))
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						list.Items.Add(name);
					}
				}
				return true;                
			}
			catch
			{
				
			}
			return false;
		}

		/// <summary>
		/// Fields are applied one after another, so a bad value part way through leaves the earlier
		/// controls set. The catch then overwrites LAST with a default string and resets the
		/// handshake and both timeouts.
		/// </summary>
		private void FormSerialPort_Load(object sender, EventArgs e)
		{
			try
			{
				// LAST holds 13 fields separated by ';' in the order SaveSettings writes them:
				// access code, address, protocol, port, baud, data, parity, stop, echo, save flag,
				// handshake, read and write timeout.
				string[] last = (CDataSet.DataSet.SystemSettings["COMM"] ?? CDataSet.DataSet.SystemSettings.Add("COMM", new CStringCollection())).GetString("LAST", "0;1;0;0;0;1;0;0;0;0;0;100;100").Split(new char[] { ';' });
				this.edit_AccessCode.Text = last[0];
				this.num_Address.Value = decimal.Parse(last[1]);
				// An index past a combo's item count throws here and lands in the catch, just like
				// a parse failure.
				this._combo_Protocol.SelectedIndex = int.Parse(last[2]);
				this._combo_Baud.SelectedIndex = int.Parse(last[4]);
				this._combo_Data.SelectedIndex = int.Parse(last[5]);
				this._combo_Parity.SelectedIndex = int.Parse(last[6]);
				this._combo_Stop.SelectedIndex = int.Parse(last[7]);
				this.check_EchoCancel.Checked = (int.Parse(last[8]) != 0);
				this.checkSaveAccessCode.Checked = (int.Parse(last[9]) != 0);
				this._combo_Handshake.SelectedIndex = int.Parse(last[10]);
				// A saved timeout of 0 or above 10000 becomes 100, since 10000 is the control
				// maximum.
				this.numericUpDownReadTimeout.Value = (decimal)(int.Parse(last[11]) == 0 || int.Parse(last[11]) > 10000 ? 100 : int.Parse(last[11]));
				// A saved timeout of 10 passes the clamp but lies below the control minimum of 25.
				// Assigning it throws, and the catch sets both timeouts to 250.
				this.numericUpDownWriteTimeout.Value = (decimal)(int.Parse(last[12]) == 0 || int.Parse(last[12]) > 10000 ? 100 : int.Parse(last[12]));
				int port = int.Parse(last[3]);
				// A saved port index past the current list, as when a port has gone, falls back to
				// the first port.
				if (port >= this._combo_Port.Items.Count)
				{
					this._combo_Port.SelectedIndex = 0;
				}
				else
				{
					this._combo_Port.SelectedIndex = port;
				}
			}
			catch
			{
				// The reset string differs from the Load default only in the baud index, 1 instead
				// of 0, so the next Load selects the second baud rate.
				CDataSet.DataSet.SystemSettings["COMM"]["LAST"] = "0;1;0;0;1;1;0;0;0;0;0;100;100";
				this._combo_Handshake.SelectedIndex = 0;
				this.numericUpDownReadTimeout.Value = 250;
				this.numericUpDownWriteTimeout.Value = 250;
			}
		}
		/// <summary>
		/// The button is disabled at once to block a second click. Each failure path re-enables it,
		/// while success leaves it disabled as the dialog closes with OK.
		/// </summary>
		private void _Connect_Click(object sender, EventArgs e)
		{
			string fsn = "";
			int Stopbits = this._combo_Stop.SelectedIndex;
			// The echo cancel flag goes to the connection constructor, and both timeouts are set
			// before Open is called.
			CSerialPort connection = new CSerialPort(this.check_EchoCancel.Checked);
			connection.SetReadTimeOut((int)this.numericUpDownReadTimeout.Value, 1, 0);
			connection.SetWriteTimeOut((int)this.numericUpDownWriteTimeout.Value, 0);
			this._Connect.Enabled = false;

			try
			{
				// With no STATUS entries, msg_ann[0] stays null, the comparison below is false and
				// no banner is shown.
				CStringCollection collection = CDataSet.DataSet.SystemSettings.CreateSetting("STATUS");
				string[] msg_ann = new string[2];
				// Only the last STATUS entry counts; its first field "1" shows the second field as
				// a banner.
				foreach (string m_status in collection)
				{
					msg_ann = m_status.ToString().Split(new char[] { ';' }, 2);
				}

				if (msg_ann[0] == "1")
				{
					MessageBox.Show(msg_ann[1], "Security Banner", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}


				// The "\\.\" device prefix lets Windows open ports numbered COM10 and above. Data
				// bits are always 8, the stop bit index (0 or 1) is passed as is, and any
				// handshake but "None" turns flow control on.
				if (!connection.Open(System.Text.Encoding.ASCII.GetBytes("\\\\.\\" + this._combo_Port.Text),
					int.Parse(this._combo_Baud.Text ?? "9600"), 8, Stopbits,
					this._combo_Parity.SelectedIndex, this._combo_Handshake.Text == "None" ? false : true))
				{
					MessageBox.Show(null, " Cannot open Comm Port. Please try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._Connect.Enabled = true;
					return;
				}
				SelectContext context = new SelectContext();
				int result = 0;

				// The full device address from num_Address is sent, not the masked 8-bit value
				// shown in modbus_Address.
				CModbusProtocol protocol = new CModbusProtocol();
				protocol.BindConnection(connection);
				protocol.SetAddress((int)this.num_Address.Value);

				// Protocol and Connection are assigned before OnInitialize, and the data flow is
				// then published on the shared data set so later reads go through it.
				CCommDataFlow comm = new CCommDataFlow(250);
				comm.Protocol = protocol;
				comm.Connection = connection;
				comm.OnInitialize(CDataSet.DataSet);
				CDataSet.DataSet.DataFlow = comm;

				// The setpoint set must be built before the version read, because the firmware
				// register number comes from its SYSTEM settings.
				string myString = S7679_Module.Resources.Resources.S7600_SYSTEM;
				// A fresh set is created on each Connect and replaced by the one built from the
				// SYSTEM resource text, so nothing from a previous device remains.
				CDataSet.DataSet.SetpointsSet = new CSetpointsSet();
				CDataSet.DataSet.SetpointsSet = this.m_Device.CreateSetpointsSetFromString(myString, CDataSet.DataSet.SetpointsSet);

				int FirmwareRegister = int.Parse(CDataSet.DataSet.SetpointsSet.Settings["SYSTEM"]["FIRMVER.REG"]);
				// LoadData is given the stored register number minus one.
				FirmwareRegister--;
				// Holds the two version registers, low word at index 0 and high word at index 1.
				int[] data = new int[2];

				// LoadData returns 1 on success and -1 when the user cancels; any other value is a
				// read failure.
				if ((result = (CDataSet.DataSet.DataFlow as CCommDataFlow).LoadData(FirmwareRegister, data, 0, 2, true)) != 1)
				{
					if (result == -1)
					{
						MessageBox.Show(null, " Operation Cancelled! ", "Cancel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						this._Connect.Enabled = true;
						connection.Close();
						comm.Close();
						return;
					}
					MessageBox.Show(null, " Cannot load version. Please try again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._Connect.Enabled = true;
					comm.Close();
					return;
				}

				// The version is two registers joined low word first; data[0]=5, data[1]=1 gives 5
				// + (1 << 16) = 65541. The uint cast keeps a set top bit from printing as a
				// negative number.
				int tempver1 = data[0] + (data[1] << 16);
				tempver = ((uint)tempver1).ToString();

				ContextStaticVaris.Firmware_Version = tempver;

				// The first three digits choose the path: "349" is the boot loader, "347" the
				// S-7679 context and anything else the S-7651A. A version shorter than three
				// digits throws and ends in the communication error message.
				if (tempver.Substring(0, 3) == "349")//S7600 BootLoader
				{
					ContextStaticVaris.type_of_authentification = 0;
					// The boot loader context gets empty strings and no recent-files menu;
					// settings are saved before the engines start, with flag false.
					context.GetContext7679(this.Owner, ContextStaticVaris.Firmware_Version, this.m_Device, "", "", null);
					CDeviceContext.DeviceContext.MainForm.Text = "IPScom [Boot Loader] - " + this._combo_Port.Text;

					this.SaveSettings();
					this.DialogResult = DialogResult.OK;
					context.StartYourEngines(false, ContextStaticVaris.Firmware_Subfolder);// 0 means no hlt, 1 means with hlt
					return;
				}

				int i = 0;
				// Up to three tries; a result above -1 is kept as the authentication type, so i
				// stays at 3 only when every try failed.
				for (i = 0; i != 3; i++)
				{
					// The register of the "USER ACCESS CFG MX" setpoint is read. The returned
					// value is stored straight into the shared authentication type, so a later
					// failed try cannot overwrite a success.
					if ((ContextStaticVaris.type_of_authentification = comm.LoadData(CDataSet.DataSet.SetpointsSet["USERACCESS"]["USER ACCESS CFG MX"].Register)) > -1)
						break;
				}

				if (i == 3)
				{
					MessageBox.Show(null, " Failed to authenticate the connection to the device. Check your setup and try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._Connect.Enabled = true;

					connection.Close();
					comm.Close();
					return;
				}
				string ms = "IPScom S-7679 - ";
				// Firmware_Version holds the same text as tempver, so this prefix test matches the
				// boot loader test above.
				if(ContextStaticVaris.Firmware_Version.Substring(0,3) == "347")
					context.GetContext7679(this.Owner, ContextStaticVaris.Firmware_Version, this.m_Device, "", "",mruMenu);
				else
				{
					context.GetContext7651(this.Owner, ContextStaticVaris.Firmware_Version, this.m_Device, "", mruMenu);
					ms = "IPScom S-7651A - ";
				}
				
				// A nonzero result from the context means the session was refused, so control
				// returns to the main context and the data flow is closed.
				if (context.contextAuthentication != 0)
				{
					_Connect.Enabled = true;
					CDeviceContext.DeviceContext.SwitchContextToMain(false);
					comm.Close();
					return;
				}
				// In INDSET mode nothing is titled, saved or started here, and DialogResult is
				// left unset.
				if (ContextStaticVaris.UseINDSETMode == false)
				{
				
					// ChannelNames is read only after the context has been set up, because
					// GetContext7679 or GetContext7651 runs first on this path.
					HLTstatus = ContextStaticVaris.ChannelNames;
					int[] readHLT1 = new int[1];
					(CDataSet.DataSet.DataFlow as CCommDataFlow).LoadData(CDataSet.DataSet.SetpointsSet["COMMUNICATION"]["ChannelID"].Register, readHLT1);
					// The channel ID read from the device is used directly as an index into
					// ChannelNames.
					CDeviceContext.DeviceContext.MainForm.Text = (ms + this._combo_Port.Text + " (" + HLTstatus[readHLT1[0]] + ")");

					// Saving happens only once the context has accepted the session, so a failed
					// connect never overwrites the stored settings.
					SaveSettings();
					this.DialogResult = DialogResult.OK;
					context.StartYourEngines(true, ContextStaticVaris.Firmware_Subfolder);
					MessageBox.Show("You are now connected through Serial", "Connected");
				}
			}
			catch
			{
				MessageBox.Show(null, " Communication Error. Cannot connect to device. Please try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this._Connect.Enabled = true;
				connection.Close();
				return;
			}
		}

		public void _Connect_Click_AlvoliaSuite(string[] arguments)
		{
		}
		/// <summary>
		/// Field 3 is the port index, which Load falls back to 0 when the list has shrunk. Any
		/// exception is swallowed, so a failing save never stops a connect. Default controls give,
		/// for example, "…;0;250;250" at the end.
		/// </summary>
		protected override void SaveSettings()
		{
			try
			{
				// The access code is stored only when Save is checked; otherwise its field is left
				// empty.
				string reg = ((this.checkSaveAccessCode.Checked == true) ? this.edit_AccessCode.Text : "") + ";"
					+ this.num_Address.Value.ToString() + ";" + this._combo_Protocol.SelectedIndex.ToString() + ";"
					+ this._combo_Port.SelectedIndex.ToString() + ";" + this._combo_Baud.SelectedIndex.ToString() + ";"
					+ this._combo_Data.SelectedIndex.ToString() + ";" + this._combo_Parity.SelectedIndex.ToString() + ";"
					+ this._combo_Stop.SelectedIndex.ToString() + ";" + ((this.check_EchoCancel.Checked == true) ? "1" : "0") + ";"
					+ ((this.checkSaveAccessCode.Checked == true) ? "1" : "0") + ";"
					+ this._combo_Handshake.SelectedIndex.ToString() + ";" + this.numericUpDownReadTimeout.Value.ToString() + ";"
					+ this.numericUpDownWriteTimeout.Value.ToString();

				// The settings file is written only when the string has changed.
				if (CDataSet.DataSet.SystemSettings["COMM"]["LAST"] != reg)
				{
					// Assigning the same key first and then calling SaveToDefault persists the
					// whole system settings collection.
					CDataSet.DataSet.SystemSettings["COMM"]["LAST"] = reg;

					CDataSet.DataSet.SystemSettings.SaveToDefault();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The display copy is disabled and limited to 0..255, while num_Address allows 1..65519.
		/// </summary>
		private void _num_Address_ValueChanged(object sender, EventArgs e)
		{
			// The Modbus address shows the low 8 bits, so device address 300 shows as 44.
			int Address = (int)this.num_Address.Value;

			// Address is limited to 8 bits
			Address = Address & 0xFF;
			this.modbus_Address.Value = Address;
			this.modbus_Address.Validate();
		}

		/// <summary>
		/// Reuses the ValueChanged handler, passing the key event args as plain EventArgs, so the
		/// Modbus display refreshes on key entry as well.
		/// </summary>
		private void _num_Address_KeyPress(object sender, KeyPressEventArgs e)
		{
			this._num_Address_ValueChanged(sender, e);
			this.modbus_Address.Validate();
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// components is checked for null before it is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The data bits combo and the access code controls are hidden, and both
		/// timeout controls are limited to 25..10000 msec, which the clamp in Load depends on.
		/// </summary>
		private void InitializeComponent()
		{
			this._Cancel = new System.Windows.Forms.Button();
			this._combo_Data = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.modbus_Address = new BasicControls.ExUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.edit_AccessCode = new System.Windows.Forms.TextBox();
			this.checkSaveAccessCode = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.check_EchoCancel = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this._combo_Protocol = new System.Windows.Forms.ComboBox();
			this.num_Address = new BasicControls.ExUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this._Connect = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this._combo_Handshake = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.numericUpDownWriteTimeout = new System.Windows.Forms.NumericUpDown();
			this._combo_Stop = new System.Windows.Forms.ComboBox();
			this.numericUpDownReadTimeout = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this._combo_Parity = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this._combo_Baud = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this._combo_Port = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.modbus_Address)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_Address)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWriteTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownReadTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// _Cancel
			// 
			this._Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Cancel.Location = new System.Drawing.Point(219, 360);
			this._Cancel.Name = "_Cancel";
			this._Cancel.Size = new System.Drawing.Size(82, 24);
			this._Cancel.TabIndex = 35;
			this._Cancel.Text = "&Cancel";
			this._Cancel.UseVisualStyleBackColor = true;
			// 
			// _combo_Data
			// 
			this._combo_Data.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._combo_Data.Enabled = false;
			this._combo_Data.ForeColor = System.Drawing.Color.Blue;
			this._combo_Data.Items.AddRange(new object[] {
            "7",
            "8"});
			this._combo_Data.Location = new System.Drawing.Point(59, 366);
			this._combo_Data.Name = "_combo_Data";
			this._combo_Data.Size = new System.Drawing.Size(44, 21);
			this._combo_Data.TabIndex = 17;
			this._combo_Data.Visible = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 366);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(51, 13);
			this.label7.TabIndex = 16;
			this.label7.Text = "Data Bit: ";
			this.label7.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.modbus_Address);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.edit_AccessCode);
			this.groupBox1.Controls.Add(this.checkSaveAccessCode);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.check_EchoCancel);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this._combo_Protocol);
			this.groupBox1.Controls.Add(this.num_Address);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Location = new System.Drawing.Point(9, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(286, 143);
			this.groupBox1.TabIndex = 38;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Device";
			// 
			// modbus_Address
			// 
			this.modbus_Address.Enabled = false;
			this.modbus_Address.ForeColor = System.Drawing.Color.Blue;
			this.modbus_Address.Location = new System.Drawing.Point(123, 43);
			this.modbus_Address.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.modbus_Address.Name = "modbus_Address";
			this.modbus_Address.Size = new System.Drawing.Size(106, 20);
			this.modbus_Address.TabIndex = 41;
			this.modbus_Address.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Enabled = false;
			this.label9.Location = new System.Drawing.Point(27, 46);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(89, 13);
			this.label9.TabIndex = 40;
			this.label9.Text = "Modbus Address:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edit_AccessCode
			// 
			this.edit_AccessCode.ForeColor = System.Drawing.Color.Blue;
			this.edit_AccessCode.Location = new System.Drawing.Point(223, 117);
			this.edit_AccessCode.MaxLength = 6;
			this.edit_AccessCode.Name = "edit_AccessCode";
			this.edit_AccessCode.PasswordChar = '*';
			this.edit_AccessCode.Size = new System.Drawing.Size(69, 20);
			this.edit_AccessCode.TabIndex = 39;
			this.edit_AccessCode.UseSystemPasswordChar = true;
			this.edit_AccessCode.Visible = false;
			// 
			// checkSaveAccessCode
			// 
			this.checkSaveAccessCode.AutoSize = true;
			this.checkSaveAccessCode.Location = new System.Drawing.Point(198, 101);
			this.checkSaveAccessCode.Name = "checkSaveAccessCode";
			this.checkSaveAccessCode.Size = new System.Drawing.Size(51, 17);
			this.checkSaveAccessCode.TabIndex = 20;
			this.checkSaveAccessCode.Text = "Save";
			this.checkSaveAccessCode.UseVisualStyleBackColor = true;
			this.checkSaveAccessCode.Visible = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(47, 100);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(71, 13);
			this.label8.TabIndex = 19;
			this.label8.Text = "Echo Cancel:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// check_EchoCancel
			// 
			this.check_EchoCancel.AutoSize = true;
			this.check_EchoCancel.Location = new System.Drawing.Point(123, 99);
			this.check_EchoCancel.Name = "check_EchoCancel";
			this.check_EchoCancel.Size = new System.Drawing.Size(128, 17);
			this.check_EchoCancel.TabIndex = 18;
			this.check_EchoCancel.Text = "( for Fiber Optic Loop)";
			this.check_EchoCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(67, 75);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Protocol: ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _combo_Protocol
			// 
			this._combo_Protocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._combo_Protocol.ForeColor = System.Drawing.Color.Blue;
			this._combo_Protocol.Items.AddRange(new object[] {
            "ALVOLIA",
            "MODBUS"});
			this._combo_Protocol.Location = new System.Drawing.Point(123, 71);
			this._combo_Protocol.Name = "_combo_Protocol";
			this._combo_Protocol.Size = new System.Drawing.Size(106, 21);
			this._combo_Protocol.TabIndex = 4;
			// 
			// num_Address
			// 
			this.num_Address.ForeColor = System.Drawing.Color.Blue;
			this.num_Address.Location = new System.Drawing.Point(123, 19);
			this.num_Address.Maximum = new decimal(new int[] {
            65519,
            0,
            0,
            0});
			this.num_Address.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.num_Address.Name = "num_Address";
			this.num_Address.Size = new System.Drawing.Size(106, 20);
			this.num_Address.TabIndex = 3;
			this.num_Address.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.num_Address.ValueChanged += new System.EventHandler(this._num_Address_ValueChanged);
			this.num_Address.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._num_Address_KeyPress);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(31, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Device Address: ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(101, 118);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(113, 17);
			this.label16.TabIndex = 0;
			this.label16.Text = "Comm Access Code: ";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label16.Visible = false;
			// 
			// _Connect
			// 
			this._Connect.Location = new System.Drawing.Point(129, 360);
			this._Connect.Name = "_Connect";
			this._Connect.Size = new System.Drawing.Size(84, 24);
			this._Connect.TabIndex = 36;
			this._Connect.Text = "C&onnect";
			this._Connect.UseVisualStyleBackColor = true;
			this._Connect.Click += new System.EventHandler(this._Connect_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label14);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this._combo_Handshake);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.numericUpDownWriteTimeout);
			this.groupBox4.Controls.Add(this._combo_Stop);
			this.groupBox4.Controls.Add(this.numericUpDownReadTimeout);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this._combo_Parity);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this._combo_Baud);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this._combo_Port);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Location = new System.Drawing.Point(9, 154);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(286, 189);
			this.groupBox4.TabIndex = 15;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Comm";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(235, 168);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 13);
			this.label14.TabIndex = 47;
			this.label14.Text = "msec";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(235, 144);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(32, 13);
			this.label13.TabIndex = 46;
			this.label13.Text = "msec";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(37, 168);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(76, 13);
			this.label11.TabIndex = 45;
			this.label11.Text = "Write Timeout:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _combo_Handshake
			// 
			this._combo_Handshake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._combo_Handshake.ForeColor = System.Drawing.Color.Blue;
			this._combo_Handshake.Items.AddRange(new object[] {
            "None",
            "Hardware"});
			this._combo_Handshake.Location = new System.Drawing.Point(123, 115);
			this._combo_Handshake.Name = "_combo_Handshake";
			this._combo_Handshake.Size = new System.Drawing.Size(106, 21);
			this._combo_Handshake.TabIndex = 17;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(36, 144);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(77, 13);
			this.label12.TabIndex = 44;
			this.label12.Text = "Read Timeout:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(45, 119);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(68, 13);
			this.label10.TabIndex = 16;
			this.label10.Text = "Handshake: ";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownWriteTimeout
			// 
			this.numericUpDownWriteTimeout.Location = new System.Drawing.Point(123, 166);
			this.numericUpDownWriteTimeout.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numericUpDownWriteTimeout.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
			this.numericUpDownWriteTimeout.Name = "numericUpDownWriteTimeout";
			this.numericUpDownWriteTimeout.Size = new System.Drawing.Size(106, 20);
			this.numericUpDownWriteTimeout.TabIndex = 43;
			this.numericUpDownWriteTimeout.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
			// 
			// _combo_Stop
			// 
			this._combo_Stop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._combo_Stop.ForeColor = System.Drawing.Color.Blue;
			this._combo_Stop.Items.AddRange(new object[] {
            "1",
            "2"});
			this._combo_Stop.Location = new System.Drawing.Point(123, 91);
			this._combo_Stop.Name = "_combo_Stop";
			this._combo_Stop.Size = new System.Drawing.Size(106, 21);
			this._combo_Stop.TabIndex = 15;
			// 
			// numericUpDownReadTimeout
			// 
			this.numericUpDownReadTimeout.Location = new System.Drawing.Point(123, 142);
			this.numericUpDownReadTimeout.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numericUpDownReadTimeout.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
			this.numericUpDownReadTimeout.Name = "numericUpDownReadTimeout";
			this.numericUpDownReadTimeout.Size = new System.Drawing.Size(106, 20);
			this.numericUpDownReadTimeout.TabIndex = 42;
			this.numericUpDownReadTimeout.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(63, 95);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(50, 13);
			this.label6.TabIndex = 14;
			this.label6.Text = "Stop Bit: ";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _combo_Parity
			// 
			this._combo_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._combo_Parity.ForeColor = System.Drawing.Color.Blue;
			this._combo_Parity.Items.AddRange(new object[] {
            "NONE",
            "ODD",
            "EVEN"});
			this._combo_Parity.Location = new System.Drawing.Point(123, 67);
			this._combo_Parity.Name = "_combo_Parity";
			this._combo_Parity.Size = new System.Drawing.Size(106, 21);
			this._combo_Parity.TabIndex = 13;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(74, 71);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(39, 13);
			this.label5.TabIndex = 12;
			this.label5.Text = "Parity: ";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _combo_Baud
			// 
			this._combo_Baud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._combo_Baud.ForeColor = System.Drawing.Color.Blue;
			this._combo_Baud.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
			this._combo_Baud.Location = new System.Drawing.Point(123, 43);
			this._combo_Baud.Name = "_combo_Baud";
			this._combo_Baud.Size = new System.Drawing.Size(106, 21);
			this._combo_Baud.TabIndex = 11;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(23, 46);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(90, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Baud Rate (bps): ";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _combo_Port
			// 
			this._combo_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._combo_Port.ForeColor = System.Drawing.Color.Blue;
			this._combo_Port.Location = new System.Drawing.Point(123, 19);
			this._combo_Port.Name = "_combo_Port";
			this._combo_Port.Size = new System.Drawing.Size(106, 21);
			this._combo_Port.TabIndex = 9;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(49, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Comm Port: ";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormSerialPort
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this._Cancel;
			this.ClientSize = new System.Drawing.Size(305, 397);
			this.Controls.Add(this._combo_Data);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._Connect);
			this.Controls.Add(this._Cancel);
			this.Controls.Add(this.groupBox4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSerialPort";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Serial Port";
			this.Load += new System.EventHandler(this.FormSerialPort_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.modbus_Address)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_Address)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWriteTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownReadTimeout)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private IContainer components;
		private GroupBox groupBox4;
		/// <summary>
		/// The new modifier hides an inherited member of the same name, so the code in this class
		/// binds to this combo and not to the base one.
		/// </summary>
		private new ComboBox _combo_Stop;
		private Label label6;
		private ComboBox _combo_Parity;
		private Label label5;
		private ComboBox _combo_Baud;
		private Label label4;
		private ComboBox _combo_Port;
		private Label label3;
		private Button _Connect;
		private Button _Cancel;
		private GroupBox groupBox1;
		private Label label1;
		private ComboBox _combo_Protocol;
		/// <summary>
		/// Device address entry limited to 1..65519; its ValueChanged and KeyPress events feed the
		/// 8-bit Modbus address display.
		/// </summary>
		private ExUpDown num_Address;
		/// <summary>
		/// Also declared with new, so this label hides an inherited label2.
		/// </summary>
		private new Label label2;
		private Label label16;
		private ComboBox _combo_Data;
		private Label label7;
		private CheckBox check_EchoCancel;
		private Label label8;
		private CheckBox checkSaveAccessCode;
		private TextBox edit_AccessCode;
		/// <summary>
		/// Disabled display of the low byte of num_Address, updated by _num_Address_ValueChanged.
		/// </summary>
		private ExUpDown modbus_Address;
		private Label label9;
		private ComboBox _combo_Handshake;
		private Label label10;
		private Label label11;
		private Label label12;
		private NumericUpDown numericUpDownWriteTimeout;
		private NumericUpDown numericUpDownReadTimeout;
		private Label label14;
		private Label label13;
	}
}

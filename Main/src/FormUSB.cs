/*
 * A USB connection dialog. On load it lists devices that have the fixed vendor ID and one of two
 * product IDs. It shows their descriptor strings in a port combo and keeps their device paths in a
 * parallel list. If none are found it disables the controls and waits for a plug-in notification,
 * which repeats the scan on the UI thread. Connect opens the chosen path, binds a MODBUS protocol
 * and reads the firmware version from two registers. The version prefix then selects a
 * boot-loader, 7679 or 7651 context, and settings are saved on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BasicControls;
using Communication;
using DeviceDataSet;
using Setpoint;
using S7679_Module.Resources;
using Utility;

namespace Main
{
	public class FormUSB : FormConnectionbase
	{
		private const int Register_DeviceID = 0;

		private CCommDataFlow dataFlow;

		private List<string> m_exclusionList = new List<string>();

		/// <summary>
		/// Static and built in the constructor rather than in InitializeComponent; each new FormUSB
		/// replaces the instance.
		/// </summary>
		public static ComboBox _combo_Port;

		private string tempver;

		private CUSB m_USB;

		/// <summary>
		/// Holds device paths in the same order as the items of _combo_Port, so the combo's
		/// SelectedIndex picks the path to open.
		/// </summary>
		private List<string> m_DevicePathIndexList;

		/// <summary>
		/// 8154 is 0x1FDA; it is passed as a number to FindDevice and formatted as hex for the
		/// plug-in search string.
		/// </summary>
		protected const int VID = 8154;

		protected const int PID7679 = 9;

		protected const int PID7651 = 11;

		private CUSBController m_USBController;

		private string[] TELRORIX_DEVICE = new string[2] { "eb03", "1fda" };

		private RecentFiles mruMenu;

		private CDevice m_Device;

		private const int TestSpeedRegister = 0;

		private IContainer components;

		private Label label3;

		private Button _Connect;

		private Button _Cancel;

		private GroupBox groupBox1;

		private Label label1;

		private ComboBox _combo_Protocol;

		private ExUpDown _num_Address;

		private Label label2;

		private Label label16;

		private CheckBox checkSaveAccessCode;

		private TextBox edit_AccessCode;

		public string DeviceName = "M-7679 HID&";

		public static string selected_vid = "";

		public static string selected_pid = "";

		public FormUSB(RecentFiles MRUMenu = null)
		{
			try
			{
				InitializeComponent();
				m_Device = new CDevice(150, "M-7679");
				CDataSet.DataSet.SetpointsSet = new CSetpointsSet();
				CDataSet.DataSet.SetpointsSet = m_Device.CreateSetpointsSetFromString(Resources.S7600_SYSTEM, CDataSet.DataSet.SetpointsSet);
				_combo_Port = new ComboBox();
				_combo_Port.DropDownStyle = ComboBoxStyle.DropDownList;
				_combo_Port.ForeColor = Color.Blue;
				// Places the port combo 10 pixels to the right of the "USB Device:" label, inside
				// groupBox1.
				_combo_Port.Location = new Point(label3.Location.X + label3.Size.Width + 10, 19);
				_combo_Port.Name = "_combo_Port";
				_combo_Port.Size = new Size(273, 21);
				_combo_Port.TabIndex = 9;
				groupBox1.Controls.Add(_combo_Port);
				Font = CDeviceContext.SystemFont;
				SetProtocols(_combo_Protocol);
				if (MRUMenu != null)
				{
					mruMenu = MRUMenu;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void FormUSB_Load(object sender, EventArgs e)
		{
			try
			{
				m_USB = new CUSB();
				m_DevicePathIndexList = new List<string>();
				m_USBController = new CUSBController();
				// "X04" gives the upper-case search string "VID_1FDA".
				m_USBController.SetDeviceSearchString("VID_" + VID.ToString("X04"));
				CheckDeviceList();
			}
			catch
			{
				// Any failure while creating the USB objects or scanning disposes the form.
				Dispose();
			}
		}

		protected void CheckDeviceList()
		{
			if (!UpdateDeviceList())
			{
				// With no device found the controls stay disabled until a plug-in event triggers
				// another scan.
				groupBox1.Enabled = false;
				_Connect.Enabled = false;
				CUSBController cUSBController = m_USBController;
				cUSBController.OnPlugin = (USBEvent)Delegate.Combine(cUSBController.OnPlugin, new USBEvent(OnPlugin));
				m_USBController.StartMonitorPlugin();
			}
			else
			{
				_combo_Port.SelectedIndex = 0;
				groupBox1.Enabled = true;
				_Connect.Enabled = true;
			}
		}

		private void OnPlugin(string devicePropertyValue)
		{
			// Posts the rescan to the form's UI thread, because the scan and the control updates
			// touch WinForms controls.
			BeginInvoke((MethodInvoker)delegate
			{
				CheckDeviceList();
			});
		}

		protected bool UpdateDeviceList()
		{
			string[] array = m_USB.FindDevice(VID);
			if (array == null || array.Length == 0)
			{
				m_DevicePathIndexList.Clear();
				_combo_Port.BeginUpdate();
				_combo_Port.Items.Clear();
				_combo_Port.EndUpdate();
				return false;
			}
			_combo_Port.BeginUpdate();
			_combo_Port.Items.Clear();
			m_DevicePathIndexList.Clear();
			// Lower-case "x04" yields "&pid_000b" and "&pid_0009", matched case-sensitively
			// against each device path.
			string text = "&pid_" + PID7651.ToString("x04");
			string text2 = "&pid_" + 9.ToString("x04");
			for (int i = 0; i < array.Length; i++)
			{
				string text3 = array[i];
				if (text3.Contains(text) || text3.Contains(text2))
				{
					List<string> deviceDescriptorData = Win32Usb.getDeviceDescriptorData(text3);
					// A device is listed only if its descriptor data has at least three entries;
					// entries 1 and 2 form the combo text.
					if (deviceDescriptorData != null && deviceDescriptorData.Count > 2)
					{
						_combo_Port.Items.Add(deviceDescriptorData[1] + "&" + deviceDescriptorData[2]);
						m_DevicePathIndexList.Add(text3);
					}
				}
			}
			_combo_Port.EndUpdate();
			// True only if at least one device passed both filters, even when FindDevice returned
			// paths.
			return m_DevicePathIndexList.Count > 0;
		}

		private void _Connect_Click(object sender, EventArgs e)
		{
			string stitchingCtrlDisplayName = "IPScom S-7679 - ";
			string text = "";
			_Connect.Enabled = false;
			try
			{
				// Ignores a click when no port is selected or the selection no longer matches the
				// path list.
				if (_combo_Port.SelectedIndex < 0 || _combo_Port.SelectedIndex >= m_DevicePathIndexList.Count)
				{
					return;
				}
				_Connect.Enabled = false;
				string devicePath = m_DevicePathIndexList[_combo_Port.SelectedIndex];
				if (!m_USB.Connect(devicePath))
				{
					MessageBox.Show(null, " Cannot connect to the device. Please try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					_Connect.Enabled = true;
					return;
				}
				CProtocol cProtocol = CreateProtocol("MODBUS");
				cProtocol.BindConnection(m_USB);
				// Uses address 255 with per-request limits of 56 and 64 and 10-second read and
				// write timeouts.
				cProtocol.SetAddress(255);
				cProtocol.SetLimitCountForReadWrite(56, 64);
				m_USB.SetTimeout(10000, 10000);
				if (cProtocol.ReadData(65529) == 44225)
				{
					cProtocol.ExtendedCommandMode = true;
				}
				SelectContext selectContext = new SelectContext();
				dataFlow = new CCommDataFlow(250);
				dataFlow.OnInitialize(CDataSet.DataSet);
				CDataSet.DataSet.DataFlow = dataFlow;
				dataFlow.Protocol = cProtocol;
				dataFlow.Connection = m_USB;
				text = Resources.S7600_SYSTEM;
				CDataSet.DataSet.SetpointsSet = new CSetpointsSet();
				CDataSet.DataSet.SetpointsSet = m_Device.CreateSetpointsSetFromString(text, CDataSet.DataSet.SetpointsSet);
				// The firmware-version register comes from the SYSTEM settings and is reduced by
				// one before it is read.
				int num = int.Parse(CDataSet.DataSet.SetpointsSet.Settings["SYSTEM"]["FIRMVER.REG"]);
				num--;
				int[] data = new int[2];
				int num2;
				if (((CCommDataFlow)CDataSet.DataSet.DataFlow).LoadData(num, data, 0, 2))
				{
					// Joins two 16-bit words, low word first; e.g. data[0]=0x1234 and data[1]=1
					// give 0x11234, printed as "70196".
					tempver = ((uint)(data[0] + (data[1] << 16))).ToString();
				}
				else
				{
					MessageBox.Show(null, " Cannot load version. Please try again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					_Connect.Enabled = true;
					dataFlow.Close();
					return;
				}
				ContextStaticVaris.Firmware_Version = tempver;
				if (ContextStaticVaris.CommDllDebugMode)
				{
					dataFlow.Protocol.OpenLogFile(ContextStaticVaris.WorkingDirectory + "\\CommLog.txt");
				}
				// Firmware starting with "349" takes the boot-loader path, which passes no
				// recent-files menu and skips the access check.
				if (tempver.Substring(0, 3) == "349")
				{
					ContextStaticVaris.type_of_authentification = 0;
					selectContext.GetContext7679(Owner, ContextStaticVaris.Firmware_Version, m_Device, "", "", null);
					CDeviceContext.DeviceContext.MainForm.Text = "IPScom [Boot Loader] (USB)";
					SaveSettings();
					base.DialogResult = DialogResult.OK;
					selectContext.StartYourEngines(false, ContextStaticVaris.Firmware_Subfolder);
					return;
				}
				else
				{
					num2 = 0;
					ContextStaticVaris.type_of_authentification = -1;
					// Reads the user-access configuration up to three times; a negative result
					// counts as a failed attempt.
					while (num2 != 3)
					{
						ContextStaticVaris.type_of_authentification = dataFlow.LoadData(CDataSet.DataSet.SetpointsSet["USERACCESS"]["USER ACCESS CFG MX"].Register);
						if (ContextStaticVaris.type_of_authentification > -1)
						{
							break;
						}
						num2++;
					}
					if (num2 == 3)
					{
						MessageBox.Show(null, " Cannot connect to device. Please try it again. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						_Connect.Enabled = true;
						dataFlow.Close();
					}
					else
					{
						stitchingCtrlDisplayName = "IPScom S-7679 - ";
						// A "347" prefix selects the 7679 context; any other prefix selects the
						// 7651 context and its window title.
						if (ContextStaticVaris.Firmware_Version.Substring(0, 3) == "347")
						{
							selectContext.GetContext7679(Owner, ContextStaticVaris.Firmware_Version, m_Device, "", "", mruMenu);
						}
						else
						{
							selectContext.GetContext7651(Owner, ContextStaticVaris.Firmware_Version, m_Device, "", mruMenu);
							stitchingCtrlDisplayName = "IPScom S-7651A - ";
						}
						// A nonzero authentication result returns to the main context and closes
						// the data flow, so the dialog can retry.
						if (selectContext.contextAuthentication != 0)
						{
							_Connect.Enabled = true;
							CDeviceContext.DeviceContext.SwitchContextToMain(false);
							dataFlow.Close();
						}
						else
						{
							// When UseINDSETMode is set, the method does nothing more after
							// authentication.
							if (!ContextStaticVaris.UseINDSETMode)
							{
								int[] data2 = new int[1];
								CDataSet.DataSet.DataFlow.LoadData(CDataSet.DataSet.SetpointsSet["COMMUNICATION"]["ChannelID"].Register, data2);
								CDeviceContext.DeviceContext.MainForm.Text = stitchingCtrlDisplayName + " (USB)  [" + _combo_Port.SelectedItem?.ToString() + "]";
								SaveSettings();
								base.DialogResult = DialogResult.OK;
								new FormFlash
								{
									Text = "Connected - USB",
									label_flash = 
									{
										Text = "You are now connected through USB"
									}
								}.ShowDialog(this);
								selectContext.StartYourEngines(true, ContextStaticVaris.Firmware_Subfolder);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				_Connect.Enabled = true;
				MessageBox.Show(null, " Cannot connect to device. Check your setup. ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Close();
			}
			// Runs only when the try block finishes without returning, or after the catch.
			_Connect.Enabled = true;
		}

		/// <summary>
		/// Times one read of register 0. E.g. 25 ms: (2500 + 1000) / 1000 = 3 in integer division,
		/// giving 3000. A negative read result gives 2000.
		/// </summary>
		private int CheckConnectionSpeed(CProtocol protocol)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			int num = protocol.ReadData(0);
			stopwatch.Stop();
			if (num >= 0)
			{
				return ((int)stopwatch.ElapsedMilliseconds * 100 + 1000) / 1000 * 1000;
			}
			return 2000;
		}

		protected override void SaveSettings()
		{
			try
			{
				// Semicolon-separated fields: the access code when Save is checked, the address,
				// the protocol index, the port index, five zeros and the save flag.
				string text = (checkSaveAccessCode.Checked ? edit_AccessCode.Text : "") + ";" + _num_Address.Value.ToString() + ";" + _combo_Protocol.SelectedIndex + ";" + _combo_Port.SelectedIndex + ";0;0;0;0;0" + (checkSaveAccessCode.Checked ? ";1" : ";0");
				// Writes and saves the settings only when the text has changed.
				if (CDataSet.DataSet.SystemSettings["USB"]["LAST"] != text)
				{
					CDataSet.DataSet.SystemSettings["USB"]["LAST"] = text;
					CDataSet.DataSet.SystemSettings.SaveToDefault();
				}
			}
			catch
			{
				CMessages.ShowDebugErrorMessage(Text + " SaveSettings error.");
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Stops plug-in monitoring so no rescan is posted to a form that is closing.
			m_USBController.StopMonitorPlugin();
			base.OnClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			label3 = new System.Windows.Forms.Label();
			_Connect = new System.Windows.Forms.Button();
			_Cancel = new System.Windows.Forms.Button();
			groupBox1 = new System.Windows.Forms.GroupBox();
			edit_AccessCode = new System.Windows.Forms.TextBox();
			checkSaveAccessCode = new System.Windows.Forms.CheckBox();
			label1 = new System.Windows.Forms.Label();
			_combo_Protocol = new System.Windows.Forms.ComboBox();
			_num_Address = new BasicControls.ExUpDown();
			label2 = new System.Windows.Forms.Label();
			label16 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)_num_Address).BeginInit();
			SuspendLayout();
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(15, 20);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(69, 13);
			label3.TabIndex = 8;
			label3.Text = "USB Device:";
			_Connect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_Connect.DialogResult = System.Windows.Forms.DialogResult.OK;
			_Connect.Location = new System.Drawing.Point(216, 75);
			_Connect.Name = "_Connect";
			_Connect.Size = new System.Drawing.Size(84, 24);
			_Connect.TabIndex = 35;
			_Connect.Text = "C&onnect";
			_Connect.UseVisualStyleBackColor = true;
			_Connect.Click += new System.EventHandler(_Connect_Click);
			_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_Cancel.CausesValidation = false;
			_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_Cancel.Location = new System.Drawing.Point(306, 75);
			_Cancel.Name = "_Cancel";
			_Cancel.Size = new System.Drawing.Size(82, 24);
			_Cancel.TabIndex = 36;
			_Cancel.Text = "&Cancel";
			_Cancel.UseVisualStyleBackColor = true;
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(edit_AccessCode);
			groupBox1.Controls.Add(checkSaveAccessCode);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(_combo_Protocol);
			groupBox1.Controls.Add(_num_Address);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(label16);
			groupBox1.Location = new System.Drawing.Point(9, 5);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(379, 60);
			groupBox1.TabIndex = 38;
			groupBox1.TabStop = false;
			groupBox1.Text = "Device";
			edit_AccessCode.ForeColor = System.Drawing.Color.Blue;
			edit_AccessCode.Location = new System.Drawing.Point(119, 43);
			edit_AccessCode.MaxLength = 15;
			edit_AccessCode.Name = "edit_AccessCode";
			edit_AccessCode.PasswordChar = '*';
			edit_AccessCode.Size = new System.Drawing.Size(82, 20);
			edit_AccessCode.TabIndex = 39;
			edit_AccessCode.UseSystemPasswordChar = true;
			edit_AccessCode.Visible = false;
			checkSaveAccessCode.AutoSize = true;
			checkSaveAccessCode.Location = new System.Drawing.Point(212, 49);
			checkSaveAccessCode.Name = "checkSaveAccessCode";
			checkSaveAccessCode.Size = new System.Drawing.Size(51, 17);
			checkSaveAccessCode.TabIndex = 20;
			checkSaveAccessCode.Text = "Save";
			checkSaveAccessCode.UseVisualStyleBackColor = true;
			checkSaveAccessCode.Visible = false;
			label1.Location = new System.Drawing.Point(156, 78);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(52, 13);
			label1.TabIndex = 5;
			label1.Text = "Protocol: ";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label1.Visible = false;
			_combo_Protocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_combo_Protocol.Enabled = false;
			_combo_Protocol.ForeColor = System.Drawing.Color.Blue;
			_combo_Protocol.Items.AddRange(new object[2]
			{
				"ALVOLIA",
				"MODBUS"
			});
			_combo_Protocol.Location = new System.Drawing.Point(213, 73);
			_combo_Protocol.Name = "_combo_Protocol";
			_combo_Protocol.Size = new System.Drawing.Size(53, 21);
			_combo_Protocol.TabIndex = 4;
			_combo_Protocol.Visible = false;
			_num_Address.ForeColor = System.Drawing.Color.Blue;
			_num_Address.Location = new System.Drawing.Point(107, 71);
			_num_Address.Maximum = new decimal(new int[4]
			{
				255,
				0,
				0,
				0
			});
			_num_Address.Name = "_num_Address";
			_num_Address.Size = new System.Drawing.Size(53, 20);
			_num_Address.TabIndex = 3;
			_num_Address.Value = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			_num_Address.Visible = false;
			label2.Location = new System.Drawing.Point(15, 75);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(88, 13);
			label2.TabIndex = 1;
			label2.Text = "Device Address: ";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label2.Visible = false;
			label16.Location = new System.Drawing.Point(2, 45);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(113, 17);
			label16.TabIndex = 0;
			label16.Text = "Access Level Code:";
			label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label16.Visible = false;
			base.AcceptButton = _Connect;
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.CancelButton = _Cancel;
			base.ClientSize = new System.Drawing.Size(399, 105);
			base.Controls.Add(groupBox1);
			base.Controls.Add(_Connect);
			base.Controls.Add(_Cancel);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormUSB";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "USB";
			base.Load += new System.EventHandler(FormUSB_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)_num_Address).EndInit();
			ResumeLayout(false);
		}
	}
}

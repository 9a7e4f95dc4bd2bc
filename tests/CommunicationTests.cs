/*
 * Drives the Communication classes end to end against a Device object served in this process over
 * a local TCP port or a serial pseudo terminal. It also checks Modbus RTU framing against an
 * in-memory line. StandIn builds the device and installs the matching setpoints set into the
 * shared CDataSet singleton, and the tests look up register numbers there. Flow binds a Modbus
 * protocol at address 1 to a connection. The jobs block on modal dialogs, so Answer runs each job
 * while a WinForms timer closes message boxes and fills in the login dialog. Every test that
 * starts a device stops it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Communication;
using DeviceDataSet;
using DeviceStandIn;
using Main;
using Utility;
using Xunit;
using CSetpointsSet = Setpoint.CSetpointsSet;

namespace Tests
{
	/// <summary>The Communication jobs against the device stand-in (started here, in this process), and the Modbus framing rules.</summary>
	public class CommunicationTests
	{
		/// <summary>
		/// The Device's registers and the setpoints set are both built from this one resource text,
		/// so register numbers looked up in CDataSet index the Device's Registers directly.
		/// </summary>
		static string Map { get { return S7679_Module.Resources.Resources.S7600_SYSTEM; } }

		static Device StandIn()
		{
			Device device = new Device(Map);
			// Pairs the user name "operator" with "Operator-1" and AllPermissions; Answer always
			// types this user name, so tests pass "Operator-1" for a good login and anything else
			// for a refused one.
			device.Users["operator"] = new KeyValuePair<string, uint>("Operator-1", Device.AllPermissions);
			// CDataSet is a process-wide singleton that is created only once, so later tests see
			// whatever earlier ones left in it.
			if (CDataSet.DataSet == null) CDataSet.CreateInstance();
			// The setpoints set is replaced on every call, so each test looks up registers in a
			// set freshly parsed from Map.
			CDataSet.DataSet.SetpointsSet = new CDevice(150, "M-7679").CreateSetpointsSetFromString(Map, new CSetpointsSet());
			return device;
		}

		static CCommDataFlow Flow(CConnection connection)
		{
			CModbusProtocol protocol = new CModbusProtocol();
			protocol.BindConnection(connection);
			// Every request from this protocol goes to device address 1.
			protocol.SetAddress(1);
			return new CCommDataFlow(250) { Protocol = protocol, Connection = connection };
		}

		/// <summary>Runs the job, answering the login dialog with this password; returns the texts of the message boxes shown.</summary>
		static List<string> Answer(Action job, string password = null)
		{
			List<string> messages = new List<string>();
			// A System.Windows.Forms.Timer ticks through this thread's message loop, so it fires
			// only while job pumps messages, for example inside a modal dialog's own loop; that is
			// how the dialogs the job opens get answered.
			using (Timer timer = new Timer { Interval = 30 })
			{
				timer.Tick += (s, e) =>
				{
					// ToArray takes a snapshot because closing or accepting a form changes
					// Application.OpenForms during the loop; DialogWorker forms are left alone.
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is DialogWorker)).ToArray())
					{
						// A message box is recognised by its private msgbox_text field, read
						// through reflection; a modal form that has neither this field nor the
						// FormPassword type stays open.
						FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						if (text != null)
						{
							messages.Add((string)text.GetValue(form));
							form.Close();
						}
						else if (form is FormPassword)
						{
							// The first text box in the form's Controls order gets the user name
							// and the second gets the password.
							TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
							boxes[0].Text = "operator";
							boxes[1].Text = password;
							((Button)form.AcceptButton).PerformClick();
						}
					}
				};
				// The timer starts before the job so that a dialog opened at once is answered;
				// disposing it after the job stops any further ticks.
				timer.Start();
				job();
			}
			return messages;
		}

		[Fact]
		public void TcpJob_LogsIn_ThenAWrittenValueIsReadBack_AndTheStandInStopIsADisconnect()
		{
			Device device = StandIn();
			CEthernet ethernet = new CEthernet();
			Assert.True(ethernet.Open("127.0.0.1", device.StartTcp(0)));
			CCommDataFlow flow = Flow(ethernet);
			// The FIRMVER.REG setting is one above the register index used here. The 32-bit value
			// takes its low word from firmware and its high word from firmware + 1, so the words
			// 0x0001 and 0x0002 read as 0x00020001.
			int firmware = int.Parse(CDataSet.DataSet.SetpointsSet.Settings["SYSTEM"]["FIRMVER.REG"]) - 1;
			Assert.Equal((uint)(device.Registers[firmware] | device.Registers[firmware + 1] << 16), (uint)flow.LoadData32(firmware));

			CAccessControl access = new CAccessControl();
			// A good login shows no message box at all.
			Assert.Empty(Answer(() => access.Login(flow), "Operator-1"));
			Assert.False(access.OperationCancelled);
			Assert.Equal(Device.AllPermissions, access.PermitionsValue);
			int permissions = CDataSet.DataSet.SetpointsSet["USER ACC PERM"]["USER ACC PERMISSION 0"].Register;
			// The four bytes land as two big-endian words, 0x0080 and 0x0001, in two consecutive
			// permission registers.
			Assert.True(access.SetPermissions(new byte[] { 0x00, 0x80, 0x00, 0x01 }));
			Assert.Equal(new[] { 0x0080, 0x0001 }, new[] { (int)device.Registers[permissions], device.Registers[permissions + 1] });
			int channel = CDataSet.DataSet.SetpointsSet["COMMUNICATION"]["ChannelID"].Register;
			// After the login this write is accepted; the login test shows that the device refuses
			// the same write before any login.
			Assert.True(flow.SaveData(channel, 1));
			Assert.Equal(1, device.Registers[channel]);
			Assert.Equal(1, flow.LoadData(channel));

			bool disconnected = false;
			ethernet.SetDisconnectedEvent(() => disconnected = true);
			// Stopping the device drops the link: the next read returns -1, the disconnected
			// callback fires and Reconnect fails.
			device.Stop();
			Assert.Equal(-1, flow.LoadData(channel));
			Assert.True(disconnected);
			Assert.False(ethernet.IsConnected || ethernet.Reconnect());
			flow.Close();
		}

		[Fact]
		public void CommandLineTcpJob_ConnectsThroughTheLogin_ToTheDeviceScreen()
		{
			// Forces MainWindowTests' static constructor to run before FormMain is built here.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MainWindowTests).TypeHandle);
			Device device = StandIn();
			string port = device.StartTcp(0).ToString();
			FormMain form = null;
			// Debug mode is what makes the connection write the CommLog.txt frame log that is
			// checked below.
			ContextStaticVaris.CommDllDebugMode = true;
			ContextStaticVaris.Firmware_Version = "339010500";
			// (A security banner set by another test may come first.)
			Assert.Equal("You are now connected through Ethernet", Answer(() => form = new FormMain(new[] { "TCP_S7600", "127.0.0.1", port, "1" }), "Operator-1").Last());
			Assert.StartsWith("IPScom S-7679 - 127.0.0.1", form.Text);
			Assert.True(CDataSet.DataSet.DataFlow.IsConnected && CDataSet.DataSet.DataFlow.ConnectionName == "Ethernet");
			// -commdebug logs in the device's working folder, known once the firmware is read.
			ContextStaticVaris.CommDllDebugMode = false;
			string log = ContextStaticVaris.WorkingDirectory + "\\CommLog.txt";
			Assert.True(System.IO.File.Exists(log));
			// A value edited in the device screen is written to the device when its box is left.
			BasicControls.EditBox ratio = (BasicControls.EditBox)form.Controls.Find("CT RATIO", true).Single();
			ratio.Text = "600";
			// OnValidated is protected, so it is invoked through reflection to take the same path
			// as leaving the box, without needing focus to move.
			typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ratio, new object[] { EventArgs.Empty });
			Assert.Equal(600, device.Registers[CDataSet.DataSet.SetpointsSet["SYSTEM"]["CT RATIO"].Register]);
			// A second connection of the same run appends its frames to the same log.
			long length = new System.IO.FileInfo(log).Length;
			CEthernet second = new CEthernet();
			second.Open("127.0.0.1", int.Parse(port));
			CCommDataFlow flow = Flow(second);
			// The second protocol is pointed at the same file, and the read below must make that
			// file grow.
			Assert.True(flow.Protocol.OpenLogFile(log));
			Assert.Equal(600, flow.LoadData(CDataSet.DataSet.SetpointsSet["SYSTEM"]["CT RATIO"].Register));
			flow.Close();
			Assert.True(new System.IO.FileInfo(log).Length > length);
			device.Stop();
			CDataSet.DataSet.DataFlow.Close();
			form.Dispose();
		}

		[Fact]
		public void Login_WrongPasswordIsRefused_AndTheDeviceRefusesWritesUntilALogin()
		{
			Device device = StandIn();
			CEthernet ethernet = new CEthernet();
			ethernet.Open("127.0.0.1", device.StartTcp(0));
			CCommDataFlow flow = Flow(ethernet);
			int channel = CDataSet.DataSet.SetpointsSet["COMMUNICATION"]["ChannelID"].Register;
			// Before any login the device refuses the write, and the protocol reports
			// ERR_INVALIDPOINT.
			Assert.False(flow.SaveData(channel, 1));
			Assert.Equal(CProtocol.ERR_INVALIDPOINT, flow.Protocol.GetLastError());

			CAccessControl access = new CAccessControl();
			// A wrong password yields exactly one message box with this text, cancels the
			// operation and leaves no permissions list.
			Assert.Equal(new[] { "Cannot connect to control." }, Answer(() => access.Login(flow), "wrong"));
			Assert.True(access.OperationCancelled);
			Assert.Null(access.getPermissionsList());
			Assert.False(flow.SaveData(channel, 1));

			// The factory login (firmware 31018 and later) is refused: the option is not purchased.
			string firmware = ContextStaticVaris.Firmware_Version;
			// ContextStaticVaris is shared process-wide, so the firmware version is swapped only
			// for this block and restored afterwards.
			ContextStaticVaris.Firmware_Version = "347031500";
			FormPassword.FactoryModeEnabled = true;
			// The true argument requests the factory login. It shows no message box, and
			// afterwards both factory flags are off.
			Assert.Empty(Answer(() => access.Login(flow, true), "Operator-1"));
			ContextStaticVaris.Firmware_Version = firmware;
			Assert.False(FormPassword.FactoryModeEnabled || ContextStaticVaris.factoryEnabled);
			Assert.Null(access.getPermissionsList());

			// A refusal does not stay: the next login of the same session is taken.
			Assert.Empty(Answer(() => access.Login(flow), "Operator-1"));
			Assert.False(access.OperationCancelled);
			Assert.True(flow.SaveData(channel, 1));

			// A later refusal drops the permissions read in the session before it.
			Assert.NotNull(access.getPermissionsList());
			Assert.Equal(new[] { "Cannot connect to control." }, Answer(() => access.Login(flow), "wrong"));
			Assert.Null(access.getPermissionsList());
			device.Stop();
			flow.Close();
		}

		[Fact]
		public void PollTask_AFailingReadWaitsForTheNextPass_SoTheOtherTasksRun()
		{
			Device device = StandIn();
			CEthernet ethernet = new CEthernet();
			ethernet.Open("127.0.0.1", device.StartTcp(0));
			CCommDataFlow flow = Flow(ethernet);
			var read = new System.Threading.ManualResetEvent(false);
			// A two-register read starting at 65535 fails on every pass. The test passes only if
			// POLL's callback still runs, which shows that the failing task does not block the
			// others.
			flow.CommTask.AddReadTask("PAST THE MAP", 65535, 2, (id, buffer) => { }, null);
			flow.CommTask.AddReadTask("POLL", CDataSet.DataSet.SetpointsSet["COMMUNICATION"]["ChannelID"].Register, 1, (id, buffer) => read.Set(), null);
			flow.CommTask.EnableTask("PAST THE MAP", true);
			flow.CommTask.EnableTask("POLL", true);
			// WaitOne returns false if no POLL callback arrives within 5000 ms, and the test then
			// fails.
			Assert.True(read.WaitOne(5000));
			device.Stop();
			flow.Close();
		}

		[Fact]
		public void SerialJob_ReadsThroughAPseudoTerminal_AndLosingItIsADisconnect()
		{
			Device device = StandIn();
			CSerialPort serial = new CSerialPort(false);
			serial.SetReadTimeOut(500, 1, 0);
			// StartSerial returns a pseudo terminal name. The \\.\ prefix turns it into a Windows
			// device path, which is passed as ASCII bytes and opened at 19200 baud with 8 data
			// bits.
			Assert.True(serial.Open(Encoding.ASCII.GetBytes(@"\\.\" + device.StartSerial()), 19200, 8, 0, 0, false));
			CCommDataFlow flow = Flow(serial);
			int access = CDataSet.DataSet.SetpointsSet["USERACCESS"]["USER ACCESS CFG MX"].Register;
			Assert.Equal(device.Registers[access], flow.LoadData(access));

			bool disconnected = false;
			serial.SetDisconnectedEvent(() => disconnected = true);
			device.Stop();
			// Losing the serial device behaves as a TCP drop does: the read returns -1, the
			// callback fires and the port reports disconnected.
			Assert.Equal(-1, flow.LoadData(access));
			Assert.True(disconnected && !serial.IsConnected);
			flow.Close();
		}

		/// <summary>A line whose device answers with the given bytes (or nothing).</summary>
		class Line : CConnection
		{
			/// <summary>
			/// The same bytes answer every request, because WriteAll rewinds the read position at
			/// the start of each request.
			/// </summary>
			public byte[] Answer = new byte[0];
			int at;
			/// <summary>
			/// The line is marked connected from the start with a 100 ms read timeout, so no Open
			/// call is needed.
			/// </summary>
			public Line() { m_bConnected = true; m_ReadTimeout = 100; }
			protected override bool WriteAll(byte[] buffer, int length) { at = 0; return true; }
			protected override int ReadSome(byte[] buffer, int offset, int length, int timeout)
			{
				// Hands out at most the bytes still left after at. Once they run out it sleeps for
				// the timeout and returns 0, as a silent device would, so an empty Answer makes
				// the protocol time out.
				int n = Math.Min(length, Answer.Length - at);
				Array.Copy(Answer, at, buffer, offset, n);
				at += n;
				if (n == 0) System.Threading.Thread.Sleep(timeout);
				return n;
			}
		}

		[Fact]
		public void Rtu_ChecksCrc_MapsExceptionResponses_AndTimesOut()
		{
			// Crc16 over a six-byte read request must give this value; the answer frames below
			// carry their CRC in their last two bytes.
			Assert.Equal(0xCDC5, CModbusProtocol.Crc16(new byte[] { 1, 3, 0, 0, 0, 10 }, 6));
			Line line = new Line();
			CModbusProtocol protocol = new CModbusProtocol();
			protocol.BindConnection(line);
			protocol.SetAddress(1);
			// The frame is address 1, function 3, a byte count of 2, data 0x12 0x34 and then the
			// CRC, so ReadData returns 0x1234.
			line.Answer = new byte[] { 1, 3, 2, 0x12, 0x34, 0xB5, 0x33 };
			Assert.Equal(0x1234, protocol.ReadData(7));
			// Changing one data byte leaves the CRC wrong, so the read returns -1 and sets
			// ERR_CHECK.
			line.Answer[4] = 0x35;
			Assert.Equal(-1, protocol.ReadData(7));
			Assert.Equal(CProtocol.ERR_CHECK, protocol.GetLastError());
			// 0x83 is function 3 with the Modbus exception bit set, and exception code 2 maps to
			// ERR_DATAADDRESS; an exception answer does not count as a timeout.
			line.Answer = new byte[] { 1, 0x83, 2, 0xC0, 0xF1 };
			Assert.Equal(-1, protocol.ReadData(7));
			Assert.Equal(CProtocol.ERR_DATAADDRESS, protocol.GetLastError());
			Assert.False(protocol.IsTimeout());
			// With no answer at all, the write fails after the read timeout and IsTimeout reports
			// it.
			line.Answer = new byte[0];
			Assert.False(protocol.WriteData(7, 1));
			Assert.True(protocol.IsTimeout());
		}

		[Fact]
		public void FileTransfer_ReadsADeviceFile_InBothTransfers()
		{
			Device device = StandIn();
			CEthernet ethernet = new CEthernet();
			ethernet.Open("127.0.0.1", device.StartTcp(0));
			// CFileTransferProtocol receives no flow here, so the connection is installed in
			// CDataSet.DataSet.DataFlow and a login is done first.
			CDataSet.DataSet.DataFlow = Flow(ethernet);
			CAccessControl access = new CAccessControl();
			Assert.Empty(Answer(() => access.Login(CDataSet.DataSet.DataFlow), "Operator-1"));
			// Each byte is i * 7 truncated to a byte; for example i = 40 gives 280, which is
			// stored as 24. A misplaced block would therefore not compare equal.
			device.Files[9] = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
			foreach (bool fast in new[] { false, true })
			{
				// SetTransferProtocol is static, so the chosen mode stays set for the process;
				// with both false and true the read must return the file unchanged.
				CFileTransferProtocol.SetTransferProtocol(fast);
				byte[] back = null;
				Assert.Empty(Answer(() => back = new CFileTransferProtocol().ReadFromDevice(9)));
				Assert.Equal(device.Files[9], back);
			}
			device.Stop();
			CDataSet.DataSet.DataFlow.Close();
		}

		[Fact]
		public void UsbJob_DialogListsNoDeviceWithoutError()
		{
			// FormUSB is built with null and shown; it must show no dialog, stay undisposed and
			// keep its _Connect button disabled.
			using (FormUSB form = new FormUSB(null))
			{
				List<string> seen = MainWindowTests.WithDialogs(() => { form.Show(); Application.DoEvents(); });
				Assert.Empty(seen);
				Assert.False(form.IsDisposed);
				Assert.False(MainWindowTests.Field<Button>(form, "_Connect").Enabled);
				form.Close();
			}
		}
	}
}

/*
 * Supplies the three device links behind CConnection's Read and Write: a serial port, a TCP socket
 * and a USB HID device. Each provides ReadSome, which returns the bytes got within a timeout, 0
 * for none yet or -1 for a lost link, and WriteAll, which sends a whole frame or fails; the base
 * class loops over ReadSome and turns -1 or a failed write into a disconnect. The serial port uses
 * System.IO.Ports on Windows and a termios-configured file descriptor elsewhere, and m_Fd tells
 * which is open. Each Close releases its handle and may be called again.
 */
namespace Communication
{
	using System;
	using System.IO;
	using System.IO.Ports;
	using System.Linq;
	using System.Net.Sockets;
	using System.Runtime.InteropServices;
	using HidSharp;

	/// <summary>
	/// A serial port. On Windows through System.IO.Ports; elsewhere through the terminal calls of
	/// the C library, because Mono's SerialPort cannot open a port without modem lines (such as a
	/// pseudo-terminal).
	/// </summary>
	public class CSerialPort : CConnection
	{
		private readonly bool m_EchoCancel;
		/// <summary>
		/// Milliseconds added per byte to the read and write timeouts.
		/// </summary>
		private int m_ReadMultiplier, m_WriteMultiplier;
		private SerialPort m_Port;
		/// <summary>
		/// -1 unless the Unix descriptor is open; ReadSome, WriteAll and DiscardInput take the Unix
		/// path when it is 0 or more.
		/// </summary>
		private int m_Fd = -1;

		public CSerialPort(bool echoCancel) { m_EchoCancel = echoCancel; }

		public override string Name { get { return "Serial"; } }

		/// <summary>Timeout of a read = total + multiplier per byte (the interval is not used).</summary>
		public void SetReadTimeOut(int total, int multiplier, int interval) { m_ReadTimeout = total; m_ReadMultiplier = multiplier; }
		public void SetWriteTimeOut(int total, int multiplier) { m_WriteTimeout = total; m_WriteMultiplier = multiplier; }
		/// <summary>
		/// With 1000 ms total and 2 ms per byte, a 256-byte read may take 1512 ms.
		/// </summary>
		protected override int ReadTimeoutFor(int length) { return m_ReadTimeout + m_ReadMultiplier * length; }

		/// <summary>The name is ASCII and may carry the Windows "\\.\" device prefix; stopBits and parity are combo indexes (1/2, NONE/ODD/EVEN).</summary>
		public bool Open(byte[] name, int baudRate, int dataBits, int stopBits, int parity, bool handshake)
		{
			// Releases any port opened before, so Open can be called again on the same object.
			Close();
			string port = System.Text.Encoding.ASCII.GetString(name);
			if (port.StartsWith(@"\\.\")) port = port.Substring(4);
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					// Parity index 1 is odd and 2 even; stop-bit index 1 means two stop bits, any
					// other one.
					m_Port = new SerialPort(port, baudRate, parity == 1 ? Parity.Odd : parity == 2 ? Parity.Even : Parity.None, dataBits, stopBits == 1 ? StopBits.Two : StopBits.One);
					m_Port.Handshake = handshake ? Handshake.RequestToSend : Handshake.None;
					m_Port.Open();
				}
				else if (!Unix.Open(port, baudRate, dataBits, stopBits == 1, parity, handshake, out m_Fd))
					return false;
				m_bConnected = true;
				return true;
			}
			catch (Exception)
			{
				// Leaves the connected flag false and the handles released when any step throws.
				Close();
				return false;
			}
		}

		protected override int ReadSome(byte[] buffer, int offset, int length, int timeout)
		{
			if (m_Fd >= 0) return Unix.Read(m_Fd, buffer, offset, length, timeout);
			// A TimeoutException means nothing came in time, so 0 lets Read try again with the
			// time left; any other exception counts as a lost link.
			try
			{
				m_Port.ReadTimeout = timeout;
				return m_Port.Read(buffer, offset, length);
			}
			catch (TimeoutException) { return 0; }
			catch (Exception) { return -1; }
		}

		protected override bool WriteAll(byte[] buffer, int length)
		{
			if (m_Fd >= 0) return Unix.Write(m_Fd, buffer, length);
			try
			{
				m_Port.WriteTimeout = m_WriteTimeout + m_WriteMultiplier * length;
				m_Port.Write(buffer, 0, length);
				return true;
			}
			catch (Exception) { return false; }
		}

		/// <summary>On a fibre loop the port hears its own frame first; it is read back and dropped.</summary>
		public override bool Write(byte[] buffer, int length)
		{
			// The echo is read with the normal read timeout, and a missing echo makes the write
			// fail.
			return base.Write(buffer, length) && (!m_EchoCancel || Read(new byte[length], length));
		}

		public override void DiscardInput()
		{
			if (m_Fd >= 0) Unix.tcflush(m_Fd, 0);
			else if (m_Port != null && m_Port.IsOpen) m_Port.DiscardInBuffer();
		}

		public override void Close()
		{
			// The base clears the connected flag before the handles are released.
			base.Close();
			if (m_Port != null) m_Port.Dispose();
			m_Port = null;
			if (m_Fd >= 0) Unix.close(m_Fd);
			m_Fd = -1;
		}

		/// <summary>The C library's terminal interface (glibc layout of struct termios).</summary>
		private static unsafe class Unix
		{
			[DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
			[DllImport("libc")] public static extern int close(int fd);
			[DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte* buffer, IntPtr count);
			[DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte* buffer, IntPtr count);
			[DllImport("libc")] private static extern int poll(ref PollFd fds, uint count, int timeout);
			[DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
			[DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
			[DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
			[DllImport("libc")] private static extern int cfsetspeed(byte[] termios, uint speed);
			[DllImport("libc")] public static extern int tcflush(int fd, int queue);

			private struct PollFd { public int fd; public short events, revents; }

			/// <summary>
			/// Bauds[i] goes to cfsetspeed as Speeds[i]; a rate not in Bauds makes Open fail
			/// without opening the device.
			/// </summary>
			private static readonly int[] Bauds = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400 };
			private static readonly uint[] Speeds = { 9, 11, 12, 13, 14, 15, 0x1001, 0x1002, 0x1003 };

			public static bool Open(string path, int baud, int dataBits, bool twoStopBits, int parity, bool handshake, out int fd)
			{
				int speed = Array.IndexOf(Bauds, baud);
				fd = speed < 0 ? -1 : open(path, 2 | 0x100); // O_RDWR | O_NOCTTY
				// Room for struct termios; its control-flag word is the 32 bits at byte 8.
				var tio = new byte[64];
				if (fd < 0 || tcgetattr(fd, tio) != 0) return Fail(ref fd);
				// Raw mode passes frame bytes through with no line editing, echo or character
				// translation.
				cfmakeraw(tio);
				// Clears the data-bit, stop-bit, parity and handshake bits that the next lines
				// choose, so whatever tcgetattr returned for them does not carry over.
				uint cflag = BitConverter.ToUInt32(tio, 8) & ~(0x30u | 0x40u | 0x100u | 0x200u | 0x80000000u);
				// Any dataBits other than 7 gets the 0x30 setting.
				cflag |= (dataBits == 7 ? 0x20u : 0x30u) | 0x880u; // CSn, CLOCAL | CREAD
				if (twoStopBits) cflag |= 0x40;
				if (parity != 0) cflag |= parity == 1 ? 0x300u : 0x100u;
				if (handshake) cflag |= 0x80000000u;
				BitConverter.GetBytes(cflag).CopyTo(tio, 8);
				// A failing speed or attribute call closes the descriptor and reports failure.
				if (cfsetspeed(tio, Speeds[speed]) != 0 || tcsetattr(fd, 0, tio) != 0) return Fail(ref fd);
				tcflush(fd, 2);
				return true;
			}

			private static bool Fail(ref int fd)
			{
				if (fd >= 0) close(fd);
				fd = -1;
				return false;
			}

			public static int Read(int fd, byte[] buffer, int offset, int length, int timeout)
			{
				var p = new PollFd { fd = fd, events = 1 };
				int ready = poll(ref p, 1, timeout);
				if (ready == 0) return 0;
				// A signal interrupting poll counts as no data yet, so Read retries with the time
				// left; any other poll error is a lost link.
				if (ready < 0) return Marshal.GetLastWin32Error() == 4 ? 0 : -1; // EINTR
				fixed (byte* b = buffer)
				{
					long n = (long)read(fd, b + offset, (IntPtr)length);
					// Once poll reported input, a read of 0 bytes or an error means the device is
					// gone.
					return n > 0 ? (int)n : -1;
				}
			}

			public static bool Write(int fd, byte[] buffer, int length)
			{
				fixed (byte* b = buffer)
				{
					for (int done = 0; done < length;)
					{
						// write may take fewer bytes than asked, so the loop resumes where it
						// stopped; a result of 0 or less fails.
						long n = (long)write(fd, b + done, (IntPtr)(length - done));
						if (n <= 0) return false;
						done += (int)n;
					}
				}
				return true;
			}
		}
	}

	/// <summary>A TCP connection to the device (Modbus TCP), with reconnect to the same host and port.</summary>
	public class CEthernet : CConnection
	{
		private Socket m_Socket;
		private string m_Host;
		private int m_Port;

		public override string Name { get { return "Ethernet"; } }

		public void SetTimeout(int read, int write) { m_ReadTimeout = read; m_WriteTimeout = write; }

		public bool Open(string host, int port)
		{
			// Kept so Reconnect dials the same address again.
			m_Host = host;
			m_Port = port;
			return Reconnect();
		}

		/// <summary>Closes the socket and connects anew; the connect waits at most the read timeout (at least a second).</summary>
		public override bool Reconnect()
		{
			Close();
			var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				IAsyncResult pending = socket.BeginConnect(m_Host, m_Port, null, null);
				// The connect waits the larger of one second and the read timeout: a 500 ms read
				// timeout still gets 1000 ms.
				if (!pending.AsyncWaitHandle.WaitOne(Math.Max(1000, m_ReadTimeout)))
				{
					socket.Close();
					return false;
				}
				socket.EndConnect(pending);
				// Sends each short request frame at once instead of holding it to coalesce.
				socket.NoDelay = true;
				socket.SendTimeout = m_WriteTimeout;
				m_Socket = socket;
				m_bConnected = true;
				return true;
			}
			catch (Exception)
			{
				socket.Close();
				return false;
			}
		}

		protected override int ReadSome(byte[] buffer, int offset, int length, int timeout)
		{
			try
			{
				// Poll takes microseconds, hence × 1000; a closed peer also reads as ready, then
				// Receive returns 0, which becomes -1.
				if (!m_Socket.Poll(timeout * 1000, SelectMode.SelectRead)) return 0;
				int n = m_Socket.Receive(buffer, offset, length, SocketFlags.None);
				return n > 0 ? n : -1;
			}
			catch (Exception) { return -1; }
		}

		protected override bool WriteAll(byte[] buffer, int length)
		{
			// A send that takes fewer bytes than the frame counts as failure.
			try { return m_Socket.Send(buffer, 0, length, SocketFlags.None) == length; }
			catch (Exception) { return false; }
		}

		public override void DiscardInput()
		{
			try
			{
				// Drains whatever arrived before the request, 512 bytes at a time; errors are
				// ignored because this only clears.
				var scrap = new byte[512];
				while (m_Socket != null && m_Socket.Available > 0) m_Socket.Receive(scrap);
			}
			catch (Exception) { }
		}

		public override void Close()
		{
			base.Close();
			if (m_Socket != null) m_Socket.Close();
			m_Socket = null;
		}
	}

	/// <summary>
	/// A USB HID connection (HidSharp). A frame travels in as many reports as it needs; each report
	/// is [report id 0][payload byte count][payload].
	/// </summary>
	public class CUSB : CConnection
	{
		private HidStream m_Stream;
		private byte[] m_Report = new byte[0];
		/// <summary>
		/// The bytes of m_Report from m_ReportAt up to m_ReportEnd are payload not yet handed out.
		/// </summary>
		private int m_ReportAt, m_ReportEnd;

		public override string Name { get { return "USB"; } }

		public string[] FindDevice(int vendorId)
		{
			return DeviceList.Local.GetHidDevices(vendorId).Select(d => d.DevicePath).ToArray();
		}

		public bool Connect(string path)
		{
			Close();
			HidDevice device = DeviceList.Local.GetHidDevices().FirstOrDefault(d => d.DevicePath == path);
			// The report buffer fits the device's largest input report.
			if (device == null || !device.TryOpen(out m_Stream)) return false;
			m_Report = new byte[device.GetMaxInputReportLength()];
			m_bConnected = true;
			return true;
		}

		public void SetTimeout(int read, int write) { m_ReadTimeout = read; m_WriteTimeout = write; }

		protected override int ReadSome(byte[] buffer, int offset, int length, int timeout)
		{
			// A new report is read only when the previous payload is used up.
			if (m_ReportAt >= m_ReportEnd)
			{
				try
				{
					m_Stream.ReadTimeout = timeout;
					int n = m_Stream.Read(m_Report, 0, m_Report.Length);
					m_ReportAt = 2;
					// Payload starts at byte 2 and byte 1 gives its length, capped by what
					// arrived: a 64-byte report with count 10 gives bytes 2 to 11. A report of 2
					// bytes or fewer gives none, so 0 is returned and Read keeps waiting.
					m_ReportEnd = n > 2 ? Math.Min(n, 2 + m_Report[1]) : 2;
				}
				catch (TimeoutException) { return 0; }
				catch (Exception) { return -1; }
			}
			// Asking for fewer bytes than remain leaves the rest for the next call: taking 3 of 10
			// leaves 7.
			int count = Math.Min(length, m_ReportEnd - m_ReportAt);
			Array.Copy(m_Report, m_ReportAt, buffer, offset, count);
			m_ReportAt += count;
			return count;
		}

		protected override bool WriteAll(byte[] buffer, int length)
		{
			try
			{
				m_Stream.WriteTimeout = m_WriteTimeout;
				var report = new byte[m_Stream.Device.GetMaxOutputReportLength()];
				for (int done = 0; done < length;)
				{
					// Each report carries up to its length minus 2 payload bytes: with 64-byte
					// reports a 100-byte frame goes as 62 and then 38.
					int count = Math.Min(length - done, report.Length - 2);
					// Zeroing sets report id 0 and pads a short last report.
					Array.Clear(report, 0, report.Length);
					report[1] = (byte)count;
					Array.Copy(buffer, done, report, 2, count);
					m_Stream.Write(report);
					done += count;
				}
				return true;
			}
			catch (Exception) { return false; }
		}

		/// <summary>
		/// Forgets the unread rest of the buffered report.
		/// </summary>
		public override void DiscardInput() { m_ReportAt = m_ReportEnd = 0; }

		public override void Close()
		{
			base.Close();
			if (m_Stream != null) m_Stream.Dispose();
			m_Stream = null;
		}
	}
}

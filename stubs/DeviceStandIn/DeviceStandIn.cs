// Device stand-in: the relay is not rebuilt. This is a plain Modbus slave on loopback for trying the
// program's Communication jobs. It keeps its own register store, filled from the REG/DFLT attributes
// of the S7600_SYSTEM register map (read from S7679_Module.dll beside it, or from --map FILE), and
// answers reads and writes from that store over Modbus TCP and, through a pseudo-terminal, Modbus RTU.
// It holds an RSA key pair and a user table for the login registers (USERACCESS); factory login and
// purchase options answer "not purchased".
//   mono DeviceStandIn.exe [--tcp PORT] [--serial [LINK]] [--map FILE] [--user NAME:PASSWORD]...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace DeviceStandIn
{
	/// <summary>
	/// Requests from the TCP connection threads and the pseudo-terminal thread reach the register
	/// store only through Handle, whose lock serializes them with the user table, the session and
	/// the files. A write to the command register runs Command at once and leaves its result in the
	/// status register. The login that Command opens is a single session shared by every link. File
	/// requests go through Files, where a block-0 request sets the block size that later block
	/// numbers are multiplied by. File id 1 is built afresh from the other files on each read.
	/// </summary>
	public class Device
	{
		/// <summary>All permission bits of the users the stand-in starts with.</summary>
		public const uint AllPermissions = 0x1FFF;
		private const int AUTH_CLEAR = 4, INIT_AUTH = 7, AUTH_ENCRYPTED = 8, AUTH_FACTORY = 11, GEN_HASH = 10, LOGOUT = 6,
			CHPWD_ENCRP = 9, ADD_USER = 1, DELETE_USER = 2, CH_PWD_PERM = 3, REFUSED = 0x8000;

		public readonly ushort[] Registers = new ushort[65536];
		public readonly Dictionary<string, int> Map = new Dictionary<string, int>();
		public readonly Dictionary<string, KeyValuePair<string, uint>> Users = new Dictionary<string, KeyValuePair<string, uint>>();
		public readonly Dictionary<int, byte[]> Files = new Dictionary<int, byte[]>();
		private readonly HashSet<int> m_Open = new HashSet<int>();
		private readonly RSACryptoServiceProvider m_Key = new RSACryptoServiceProvider(1024);
		private readonly byte[] m_Hash = new byte[16];
		private readonly object m_Sync = new object();
		private string m_SessionUser;
		private uint m_SessionPermissions;
		private TcpListener m_Listener;
		private readonly List<IDisposable> m_Links = new List<IDisposable>();

		/// <summary>Fills the store from the register map XML (register number REG is address REG-1).</summary>
		public Device(string mapXml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(mapXml);
			foreach (XmlElement str in doc.SelectNodes("//SETTING//STR[@REG]"))
			{
				int address = int.Parse(str.GetAttribute("REG")) - 1;
				uint value;
				if (uint.TryParse(str.Attributes[1].Value, out value)) { Registers[address] = (ushort)value; Registers[address + 1] = (ushort)(value >> 16); }
				Map[str.GetAttribute("ID")] = address;
			}
			foreach (XmlElement sps in doc.SelectNodes("//SPs"))
			{
				int address = -1;
				long high = 0;
				foreach (XmlElement sp in sps.SelectNodes("SP"))
				{
					int reg;
					address = int.TryParse(sp.GetAttribute("REG"), out reg) ? reg - 1 : address + 1;
					if (address < 0) continue;
					Map[sp.GetAttribute("ID")] = address;
					if (sps.GetAttribute("ID") == "USERACCESS") LoginRegisters.Add(address);
					string inc = sp.GetAttribute("INC"), sca = sp.GetAttribute("SCA");
					int precision = inc.Contains('.') ? inc.Length - inc.IndexOf('.') - 1 : 0;
					double dflt;
					long value = double.TryParse(sp.GetAttribute("DFLT"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dflt)
						? (long)Math.Round(dflt * Math.Pow(10, precision)) * (sca == "" ? 1 : int.Parse(sca)) : 0;
					if (sp.GetAttribute("ID").EndsWith(".H")) value = high;
					else high = value >> 16;
					Registers[address] = (ushort)value;
				}
			}
			// The public key: modulus (128 bytes) then exponent (4 bytes), both big-endian.
			RSAParameters pub = m_Key.ExportParameters(false);
			byte[] key = Swapped(pub.Modulus.Concat(new byte[4 - pub.Exponent.Length]).Concat(pub.Exponent).ToArray());
			if (Map.ContainsKey("USER ACC PUB KEY 0")) Put(Map["USER ACC PUB KEY 0"], key);
			foreach (var block in new[] { new KeyValuePair<string, int>("USER ACC AUTH 0", 64), new KeyValuePair<string, int>("USER ACC LOGIN 0", 8), new KeyValuePair<string, int>("USER ACC PWD 0", 10) })
				for (int i = 0; Map.ContainsKey(block.Key) && i < block.Value; i++) LoginRegisters.Add(Map[block.Key] + i);
		}

		/// <summary>The map from S7679_Module.dll (Resources.S7600_SYSTEM), loaded from this program's folder.</summary>
		public static string MapFromModule()
		{
			string folder = Path.GetDirectoryName(typeof(Device).Assembly.Location);
			Assembly module = Assembly.LoadFrom(Path.Combine(folder, "S7679_Module.dll"));
			return (string)module.GetType("S7679_Module.Resources.Resources", true).GetProperty("S7600_SYSTEM").GetValue(null, null);
		}

		public int this[string id] { get { return Registers[Map[id]]; } set { Registers[Map[id]] = (ushort)value; } }

		/// <summary>Bytes as the login code reads them back: each register's two bytes swapped.</summary>
		private static byte[] Swapped(byte[] bytes)
		{
			var r = (byte[])bytes.Clone();
			for (int i = 0; i + 1 < r.Length; i += 2) { r[i] = bytes[i + 1]; r[i + 1] = bytes[i]; }
			return r;
		}

		private void Put(int address, byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i += 2) Registers[address + i / 2] = (ushort)((bytes[i] << 8) | (i + 1 < bytes.Length ? bytes[i + 1] : 0));
		}

		private byte[] Get(string id, int count)
		{
			var bytes = new byte[count];
			for (int i = 0; i < count; i++) bytes[i] = (byte)(Registers[Map[id] + i / 2] >> (i % 2 == 0 ? 8 : 0));
			return bytes;
		}

		private static string Text(byte[] bytes, int start, int length) { return Encoding.ASCII.GetString(bytes, start, length).TrimEnd('\0'); }

		/// <summary>Answers one Modbus PDU (function code first) with a response PDU.</summary>
		public byte[] Handle(byte[] pdu)
		{
			lock (m_Sync)
			{
				int function = pdu[0], a = pdu.Length > 2 ? (pdu[1] << 8) | pdu[2] : 0, n = pdu.Length > 4 ? (pdu[3] << 8) | pdu[4] : 0;
				switch (function)
				{
					case 3:
					case 4:
						if (n < 1 || n > 125) return Exception(function, 3);
						if (a + n > 65536) return Exception(function, 2);
						var read = new byte[2 + 2 * n];
						read[0] = (byte)function; read[1] = (byte)(2 * n);
						for (int i = 0; i < n; i++) { read[2 + 2 * i] = (byte)(Registers[a + i] >> 8); read[3 + 2 * i] = (byte)Registers[a + i]; }
						return read;
					case 6:
						if (!Writable(a, 1)) return Exception(function, 1);
						Write(a, n);
						return pdu;
					case 16:
						if (n < 1 || n > 123 || pdu.Length != 6 + 2 * n || pdu[5] != 2 * n) return Exception(function, 3);
						if (!Writable(a, n)) return Exception(function, 1);
						for (int i = 0; i < n; i++) Write(a + i, (pdu[6 + 2 * i] << 8) | pdu[7 + 2 * i]);
						return pdu.Take(5).ToArray();
					case 0x14: case 0x65: return ReadFile(pdu);
					case 0x15: case 0x66: return WriteFile(pdu);
					default: return Exception(function, 1);
				}
			}
		}

		private static byte[] Exception(int function, int code) { return new byte[] { (byte)(function | 0x80), (byte)code }; }

		/// <summary>While the login is on (USER ACCESS CFG MX not 0), only the login registers take writes before a login.</summary>
		private bool Writable(int address, int count)
		{
			if (m_SessionUser != null || !Map.ContainsKey("USER ACCESS CFG MX") || this["USER ACCESS CFG MX"] == 0) return true;
			for (int i = address; i < address + count; i++)
				if (!LoginRegisters.Contains(i)) return false;
			return true;
		}

		/// <summary>The USERACCESS set plus the login, password and encrypted blocks.</summary>
		private readonly HashSet<int> LoginRegisters = new HashSet<int>();

		private void Write(int address, int value)
		{
			Registers[address] = (ushort)value;
			if (Map.ContainsKey("USER ACC CMD") && address == Map["USER ACC CMD"])
				this["USER ACC STATUS"] = Command(value);
		}

		/// <summary>The login command register: returns the status (the command echoed, or 0x8000 + command when refused).</summary>
		private int Command(int command)
		{
			switch (command)
			{
				case INIT_AUTH:
				case GEN_HASH:
					new Random().NextBytes(m_Hash);
					Put(Map["USER ACC HASH 0"], Swapped(m_Hash));
					return command;
				case AUTH_CLEAR:
					byte[] login = Get("USER ACC LOGIN 0", 16), pwd = Get("USER ACC PWD 0", 20);
					Put(Map["USER ACC LOGIN 0"], new byte[16]);
					Put(Map["USER ACC PWD 0"], new byte[20]);
					return Text(login, 0, 16) == "" || LogIn(Text(login, 0, 16), Text(pwd, 0, 20)) ? command : REFUSED + command;
				case AUTH_ENCRYPTED:
				case CHPWD_ENCRP:
					byte[] block;
					try { block = m_Key.Decrypt(Get("USER ACC AUTH 0", 128), false); }
					catch (CryptographicException) { return REFUSED + command; }
					if (block.Length != 52 || !block.Take(16).SequenceEqual(m_Hash)) return REFUSED + command;
					new Random().NextBytes(m_Hash);
					string user = Text(block, 16, 16), password = Text(block, 32, 20);
					if (command == AUTH_ENCRYPTED) return LogIn(user, password) ? command : REFUSED + command;
					if (m_SessionUser != user) return REFUSED + command;
					Users[user] = new KeyValuePair<string, uint>(password, Users[user].Value);
					return command;
				case 5: // clear status
					return command;
				case LOGOUT:
					LogIn(null, null);
					return command;
				case ADD_USER:
				case DELETE_USER:
				case CH_PWD_PERM:
					string name = Text(Get("USER ACC LOGIN 0", 16), 0, 16);
					bool manage = (m_SessionPermissions & 0x80) != 0;
					if (command == ADD_USER && manage && name != "" && !Users.ContainsKey(name))
						Users[name] = new KeyValuePair<string, uint>(Text(Get("USER ACC PWD 0", 20), 0, 20), (uint)(Registers[Map["USER ACC PERMISSION 0"]] | Registers[Map["USER ACC PERMISSION 0"] + 1] << 16));
					else if (command == DELETE_USER && manage && Users.ContainsKey(name) && name != m_SessionUser)
						Users.Remove(name);
					else if (command == CH_PWD_PERM && name == m_SessionUser && name != null)
						Users[name] = new KeyValuePair<string, uint>(Text(Get("USER ACC PWD 0", 20), 0, 20), Users[name].Value);
					else return REFUSED + command;
					ShowPermissions();
					return command;
				case AUTH_FACTORY: // the factory option is not purchased
				default:
					return REFUSED + command;
			}
		}

		/// <summary>Checks the user table; success opens the session and shows its permission word (low half first).</summary>
		private bool LogIn(string user, string password)
		{
			KeyValuePair<string, uint> entry;
			bool ok = user != null && Users.TryGetValue(user, out entry) && entry.Key == password;
			m_SessionUser = ok ? user : null;
			m_SessionPermissions = ok ? Users[user].Value : 0;
			ShowPermissions();
			return ok;
		}

		private void ShowPermissions()
		{
			if (!Map.ContainsKey("USER ACC PERMISSION 0")) return;
			Registers[Map["USER ACC PERMISSION 0"]] = (ushort)m_SessionPermissions;
			Registers[Map["USER ACC PERMISSION 0"] + 1] = (ushort)(m_SessionPermissions >> 16);
		}

		/// <summary>File id 1 is the directory: 10-byte records (id, size, time stamp; little-endian), 2000 bytes.</summary>
		private byte[] FileBytes(int id)
		{
			if (id != 1) return Files.ContainsKey(id) ? Files[id] : null;
			var directory = new byte[2000];
			int at = 0;
			foreach (var file in Files.Where(f => f.Key != 1).Take(200))
			{
				BitConverter.GetBytes((ushort)file.Key).CopyTo(directory, at);
				BitConverter.GetBytes(file.Value.Length).CopyTo(directory, at + 2);
				at += 10;
			}
			return directory;
		}

		/// <summary>0x14 (file, record = block, length in registers) and 0x65 (file, block, length in bytes); blocks are as long as requested.</summary>
		private byte[] ReadFile(byte[] pdu)
		{
			bool fast = pdu[0] == 0x65;
			int o = fast ? 1 : 3;
			if (pdu.Length != o + 6) return Exception(pdu[0], 3);
			int id = (pdu[o] << 8) | pdu[o + 1], block = (pdu[o + 2] << 8) | pdu[o + 3], length = ((pdu[o + 4] << 8) | pdu[o + 5]) * (fast ? 1 : 2);
			byte[] file = FileBytes(id);
			if (file == null) return Exception(pdu[0], 2);
			if (block == 0) m_BlockSize[id] = length;
			int blockSize = m_BlockSize.ContainsKey(id) ? m_BlockSize[id] : length;
			var data = new byte[length];
			int start = block * blockSize;
			if (start < file.Length) Array.Copy(file, start, data, 0, Math.Min(length, file.Length - start));
			var head = fast ? new byte[] { pdu[0], (byte)(length >> 8), (byte)length } : new byte[] { pdu[0], (byte)(length + 2), (byte)(length + 1), 6 };
			return head.Concat(data).ToArray();
		}

		private readonly Dictionary<int, int> m_BlockSize = new Dictionary<int, int>();

		private byte[] WriteFile(byte[] pdu)
		{
			bool fast = pdu[0] == 0x66;
			int o = fast ? 1 : 3;
			if (pdu.Length < o + 6 || m_SessionUser == null && this["USER ACCESS CFG MX"] != 0) return Exception(pdu[0], fast ? 3 : 1);
			int id = (pdu[o] << 8) | pdu[o + 1], block = (pdu[o + 2] << 8) | pdu[o + 3], length = ((pdu[o + 4] << 8) | pdu[o + 5]) * (fast ? 1 : 2);
			// As in ReadFile, 0x15 takes a single sub-request here, while a Modbus Write File
			// Record request may carry several.
			if (id == 1 || pdu.Length != o + 6 + length) return Exception(pdu[0], 3);
			if (block == 0) { Files[id] = new byte[0]; m_BlockSize[id] = length; }
			byte[] file = Files.ContainsKey(id) ? Files[id] : new byte[0];
			int start = block * m_BlockSize[id];
			if (file.Length < start + length) Array.Resize(ref file, start + length);
			Array.Copy(pdu, o + 6, file, start, length);
			Files[id] = file;
			return fast ? pdu.Take(7).ToArray() : pdu;
		}

		/// <summary>Modbus TCP on 127.0.0.1:port (0 picks a free port); returns the port.</summary>
		public int StartTcp(int port)
		{
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = m_Listener.AcceptTcpClient();
						lock (m_Links) m_Links.Add(client);
						new Thread(() => ServeTcp(client)) { IsBackground = true }.Start();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			return ((IPEndPoint)m_Listener.LocalEndpoint).Port;
		}

		private void ServeTcp(TcpClient client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				var header = new byte[7];
				while (ReadAll(stream, header, 7))
				{
					// The protocol identifier in header bytes 2 and 3 is not checked here, though
					// Modbus TCP requires it to be 0; the transaction and unit identifiers are
					// echoed unchanged.
					var pdu = new byte[((header[4] << 8) | header[5]) - 1];
					if (!ReadAll(stream, pdu, pdu.Length)) break;
					byte[] answer = Handle(pdu);
					var frame = header.Take(7).Concat(answer).ToArray();
					frame[4] = (byte)((answer.Length + 1) >> 8); frame[5] = (byte)(answer.Length + 1);
					stream.Write(frame, 0, frame.Length);
				}
			}
			catch (Exception) { }
			client.Close();
		}

		private static bool ReadAll(Stream stream, byte[] buffer, int length)
		{
			for (int done = 0, n; done < length; done += n)
				if ((n = stream.Read(buffer, done, length - done)) <= 0) return false;
			return true;
		}

		public static ushort Crc16(byte[] data, int length)
		{
			ushort crc = 0xFFFF;
			for (int i = 0; i < length; i++)
			{
				crc ^= data[i];
				for (int bit = 0; bit < 8; bit++) crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
			}
			return crc;
		}

		/// <summary>Length of an RTU request frame from its first bytes, or 0 when more bytes are needed to tell, -1 for an unknown function.</summary>
		public static int RtuRequestLength(List<byte> b)
		{
			if (b.Count < 2) return 0;
			switch (b[1])
			{
				case 3: case 4: case 6: return 8;
				case 16: return b.Count < 7 ? 0 : 9 + b[6];
				case 0x14: case 0x15: return b.Count < 3 ? 0 : 5 + b[2];
				case 0x65: return 10;
				case 0x66: return b.Count < 8 ? 0 : 10 + ((b[6] << 8) | b[7]);
				default: return -1;
			}
		}

		/// <summary>Answers one RTU frame; a frame with a bad CRC gets no answer (as on a Modbus line).</summary>
		public byte[] HandleRtu(byte[] frame)
		{
			ushort crc = Crc16(frame, frame.Length - 2);
			if (frame[frame.Length - 2] != (byte)crc || frame[frame.Length - 1] != (byte)(crc >> 8)) return null;
			byte[] answer = new[] { frame[0] }.Concat(Handle(frame.Skip(1).Take(frame.Length - 3).ToArray())).ToArray();
			crc = Crc16(answer, answer.Length);
			return answer.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
		}

		[DllImport("libc")] private static extern int posix_openpt(int flags);
		[DllImport("libc")] private static extern int grantpt(int fd);
		[DllImport("libc")] private static extern int unlockpt(int fd);
		[DllImport("libc")] private static extern IntPtr ptsname(int fd);
		[DllImport("libc")] private static extern int open(string path, int flags);
		[DllImport("libc")] private static extern int close(int fd);
		[DllImport("libc")] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
		[DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
		[DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
		[DllImport("libc")] public static extern int symlink(string target, string link);

		private class Fd : IDisposable
		{
			public int Value;
			public void Dispose() { if (Value >= 0) close(Value); Value = -1; }
		}

		/// <summary>Modbus RTU through a new pseudo-terminal; returns the path of its terminal side.</summary>
		public string StartSerial()
		{
			var master = new Fd { Value = posix_openpt(2 | 0x100) };
			if (master.Value < 0 || grantpt(master.Value) != 0 || unlockpt(master.Value) != 0) throw new IOException("No pseudo-terminal.");
			string path = Marshal.PtrToStringAnsi(ptsname(master.Value));
			// The stand-in keeps the terminal side open too (raw), so a program closing it is no hang-up.
			var slave = new Fd { Value = open(path, 2 | 0x100) };
			var tio = new byte[64];
			tcgetattr(slave.Value, tio);
			cfmakeraw(tio);
			tcsetattr(slave.Value, 0, tio);
			lock (m_Links) { m_Links.Add(slave); m_Links.Add(master); }
			new Thread(() =>
			{
				var pending = new List<byte>();
				var chunk = new byte[512];
				long n;
				while ((n = (long)read(master.Value, chunk, (IntPtr)chunk.Length)) > 0)
				{
					pending.AddRange(chunk.Take((int)n));
					int length;
					while ((length = RtuRequestLength(pending)) != 0 && pending.Count >= length)
					{
						if (length < 0) { pending.Clear(); break; }
						byte[] answer = HandleRtu(pending.Take(length).ToArray());
						pending.RemoveRange(0, length);
						if (answer != null) write(master.Value, answer, (IntPtr)answer.Length);
					}
				}
			}) { IsBackground = true }.Start();
			return path;
		}

		/// <summary>Stops listening and drops every link (the program sees the device go away).</summary>
		public void Stop()
		{
			if (m_Listener != null) m_Listener.Stop();
			lock (m_Links) { m_Links.ForEach(l => l.Dispose()); m_Links.Clear(); }
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			string map = null, link = null;
			int port = -1;
			bool serial = false;
			var users = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--tcp") port = int.Parse(args[++i]);
				else if (args[i] == "--map") map = File.ReadAllText(args[++i]);
				else if (args[i] == "--user") users.Add(args[++i]);
				else if (args[i] == "--serial") { serial = true; if (i + 1 < args.Length && !args[i + 1].StartsWith("--")) link = args[++i]; }
			}
			var device = new Device(map ?? Device.MapFromModule());
			foreach (string user in users.DefaultIfEmpty("operator:Operator-1"))
				device.Users[user.Split(':')[0]] = new KeyValuePair<string, uint>(user.Substring(user.IndexOf(':') + 1), Device.AllPermissions);
			if (port >= 0 || !serial) Console.WriteLine("Modbus TCP on 127.0.0.1:" + device.StartTcp(port >= 0 ? port : 502));
			if (serial)
			{
				string path = device.StartSerial();
				if (link != null)
				{
					File.Delete(link);
					Device.symlink(path, link);
				}
				Console.WriteLine("Modbus RTU on " + path + (link != null ? " (" + link + ")" : ""));
			}
			Console.WriteLine("Users: " + string.Join(", ", device.Users.Keys) + ". Stop it with Ctrl+C.");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

namespace Communication
{
	using System;
	using System.Linq;
	using System.Windows.Forms;

	/// <summary>
	/// The register and file-block requests. A request is a function code with its data; the
	/// protocol class frames it for the bound connection (Request). Error numbers are those of
	/// DeviceDataSet.CCommErrorHandler.ErrorCode.
	/// </summary>
	public partial class CProtocol
	{
		public const int ERR_OPENCOMM = 1, ERR_RXTIMEOUT = 4, ERR_TXTIMEOUT = 5, ERR_DATALENGTH = 6,
			ERR_RECEIVEDDATA = 7, ERR_WRITERESPONSE = 9, ERR_INVALIDPOINT = 12, ERR_CHECK = 15, ERR_DATAADDRESS = 18, ERR_DATA = 19;

		protected int m_LastError;
		protected int m_LimitRead = 125;
		protected int m_LimitWrite = 123;
		private int m_OneTimeDelay;
		private readonly object m_Sync = new object();

		private unsafe void AllocateNative() { m_pProtocol = Module1.New<_Communication._CProtocol>(); }

		public bool IsTimeout() { return m_LastError == ERR_RXTIMEOUT || m_LastError == ERR_TXTIMEOUT; }
		public int GetLastError() { return m_LastError; }

		public string GetLastErrorMessage()
		{
			switch (m_LastError)
			{
				case 0: return "";
				case ERR_OPENCOMM: return "The connection to the device is not open.";
				case ERR_RXTIMEOUT: return "Timed out while waiting for the device's response.";
				case ERR_TXTIMEOUT: return "Timed out while sending to the device.";
				case ERR_DATALENGTH: return "The response has a wrong data length.";
				case ERR_RECEIVEDDATA: return "The response from the device is invalid.";
				case ERR_WRITERESPONSE: return "The device's write response is invalid.";
				case ERR_INVALIDPOINT: return "The device does not support this request.";
				case ERR_CHECK: return "CRC check failed.";
				case ERR_DATAADDRESS: return "The register address is not valid in the device.";
				case ERR_DATA: return "The value is not valid in the device.";
				default: return "Communication error " + m_LastError + ".";
			}
		}

		public void ShowLastErrorMessage()
		{
			MessageBox.Show(GetLastErrorMessage(), "Communication Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public int GetLimitCountForRead() { return m_LimitRead; }

		public void SetLimitCountForReadWrite(int read, int write)
		{
			m_LimitRead = read;
			m_LimitWrite = write;
		}

		/// <summary>The next response gets this much longer to arrive.</summary>
		public void SetOneTimeDelayForResponse(int milliseconds) { m_OneTimeDelay = milliseconds; }

		public void BindConnection(CConnection connection) { m_pConnection = connection; }

		/// <summary>Sends one request and returns the response data (after the function code), or null with the last error set.</summary>
		protected virtual byte[] Request(byte function, byte[] data)
		{
			m_LastError = ERR_INVALIDPOINT;
			return null;
		}

		/// <summary>Serialises request/response pairs between the poller and the UI.</summary>
		protected byte[] Exchange(byte function, byte[] data)
		{
			lock (m_Sync)
			{
				if (m_pConnection == null || !m_pConnection.IsConnected)
				{
					m_LastError = ERR_OPENCOMM;
					return null;
				}
				m_pConnection.DiscardInput();
				m_pConnection.ExtraTimeForNextRead = m_OneTimeDelay;
				m_OneTimeDelay = 0;
				m_LastError = 0;
				return Request(function, data);
			}
		}

		/// <summary>
		/// Reads or writes through the connection, sets the error for a failure, then lets
		/// CheckError raise its events (and throw, when exceptions are enabled).
		/// </summary>
		protected bool Receive(byte[] buffer, int length)
		{
			bool ok = m_pConnection.Read(buffer, length);
			if (ok) Log("RX", buffer, length);
			else m_LastError = m_pConnection.LastReadTimedOut ? ERR_RXTIMEOUT : ERR_OPENCOMM;
			return Checked(ok);
		}

		protected bool Send(byte[] buffer, int length)
		{
			Log("TX", buffer, length);
			bool ok = m_pConnection.Write(buffer, length);
			if (!ok) m_LastError = m_pConnection.IsConnected ? ERR_TXTIMEOUT : ERR_OPENCOMM;
			return Checked(ok);
		}

		/// <summary>A frame that arrived but is wrong: the error is set and reported like a failed read.</summary>
		protected bool Fail(int error)
		{
			m_LastError = error;
			return Checked(false);
		}

		private bool Checked(bool ok)
		{
			if (CheckError(ok) || !m_bEnableException) return ok;
			throw new Exception();
		}

		protected unsafe void Log(string direction, byte[] data, int length)
		{
			Module1.CCommFileLog_Write(&m_pProtocol->Log, direction, data, length);
		}

		private static byte[] Words(int register, params int[] values)
		{
			var b = new byte[2 + values.Length * 2];
			b[0] = (byte)(register >> 8); b[1] = (byte)register;
			for (int i = 0; i < values.Length; i++) { b[2 + 2 * i] = (byte)(values[i] >> 8); b[3 + 2 * i] = (byte)values[i]; }
			return b;
		}

		/// <summary>Reads count registers (in pieces of the read limit) into 16-bit values.</summary>
		private bool ReadRegisters(int register, int count, Action<int, int> store)
		{
			for (int done = 0; done < count;)
			{
				int n = Math.Min(count - done, m_LimitRead);
				byte[] r = Exchange(3, Words(register + done, n));
				if (r == null) return false;
				if (r.Length != 1 + 2 * n || r[0] != 2 * n) return Fail(ERR_DATALENGTH);
				for (int i = 0; i < n; i++) store(done + i, (r[1 + 2 * i] << 8) | r[2 + 2 * i]);
				done += n;
			}
			return true;
		}

		/// <summary>One attempt; -1 when it fails.</summary>
		public int ReadData(int register)
		{
			int value = -1;
			return ReadRegisters(register, 1, (i, v) => value = v) ? value : -1;
		}

		public bool ReadData(int register, int[] buffer, int count) { return ReadData(register, buffer, 0, count); }

		public bool ReadData(int register, int[] buffer, int start, int count)
		{
			return ReadRegisters(register, count, (i, v) => buffer[start + i] = v);
		}

		public bool WriteData(int register, int value)
		{
			byte[] request = Words(register, value);
			byte[] r = Exchange(6, request);
			return r != null && (r.SequenceEqual(request) || Fail(ERR_WRITERESPONSE));
		}

		public bool WriteData(int register, int[] data) { return WriteData(register, data, data.Length); }

		public bool WriteData(int register, int[] data, int count)
		{
			for (int done = 0; done < count;)
			{
				int n = Math.Min(count - done, m_LimitWrite);
				var values = new int[n];
				Array.Copy(data, done, values, 0, n);
				byte[] words = Words(register + done, values);
				byte[] request = new byte[5 + 2 * n];
				Array.Copy(words, 0, request, 0, 2);
				request[2] = 0; request[3] = (byte)n; request[4] = (byte)(2 * n);
				Array.Copy(words, 2, request, 5, 2 * n);
				byte[] r = Exchange(16, request);
				if (r == null) return false;
				if (r.Length != 4 || r[0] != request[0] || r[1] != request[1] || r[3] != n) return Fail(ERR_WRITERESPONSE);
				done += n;
			}
			return true;
		}

		/// <summary>Registers arrive high byte first; length bytes go to buffer at start.</summary>
		public bool ReadBlock(int register, byte[] buffer, int start, int length)
		{
			return ReadRegisters(register, (length + 1) / 2, (i, v) =>
			{
				buffer[start + 2 * i] = (byte)(v >> 8);
				if (2 * i + 1 < length) buffer[start + 2 * i + 1] = (byte)v;
			});
		}

		/// <summary>Clears a register (a counter or a latched flag) by writing 0 to it.</summary>
		public bool ResetData(int register) { return WriteData(register, 0); }

		/// <summary>Sets up the file for the block calls; returns the block count, or 0 with no transfer bound.</summary>
		public unsafe int CreateFileBlock(short fileId, int size, int blockSize)
		{
			if (m_pFileTransfer == null || blockSize <= 0 || size <= 0) return 0;
			var file = (_Communication._CFileTransfer*)m_pFileTransfer._GetFileTransfer();
			file->FileId = fileId;
			file->FileSize = size;
			file->BlockSize = blockSize;
			return (size + blockSize - 1) / blockSize;
		}

		public bool ReadFileBlock(byte[] buffer, int block, int start)
		{
			var transfer = m_pFileTransfer as CModFileTransfer;
			return transfer != null && transfer.ReadBlock(this, buffer, block, start);
		}

		public bool WriteFileBlock(byte[] buffer, int block, int start)
		{
			var transfer = m_pFileTransfer as CModFileTransfer;
			return transfer != null && transfer.WriteBlock(this, buffer, block, start);
		}

		/// <summary>For the file transfer classes.</summary>
		internal byte[] FileRequest(byte function, byte[] data) { return Exchange(function, data); }
		internal bool FileFail(int error) { return Fail(error); }
	}
}

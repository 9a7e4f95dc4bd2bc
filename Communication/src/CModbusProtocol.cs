/*
 * Frames register and file requests as Modbus RTU, or as Modbus TCP when the bound connection is a
 * CEthernet, and checks each response before returning the data after its function code. An RTU
 * response has no length header, so its length is worked out from the function code and the first
 * bytes read. The two file-transfer classes build the data for the file-record and fast file
 * functions from their native file record and check the lengths of the answers.
 */
namespace Communication
{
	using System;

	/// <summary>
	/// Modbus framing of the register and file requests: RTU (address, PDU, CRC-16) over serial and
	/// USB; the TCP form (MBAP header with transaction id, no CRC) over Ethernet.
	/// </summary>
	public class CModbusProtocol : CProtocol
	{
		public const byte READ_FILE_RECORD = 0x14, WRITE_FILE_RECORD = 0x15, FAST_READ_FILE = 0x65, FAST_WRITE_FILE = 0x66;
		/// <summary>
		/// Transaction id of the last TCP request; it is incremented before each send and wraps
		/// from 65535 to 0.
		/// </summary>
		private ushort m_Transaction;

		public override string Name { get { return "MODBUS"; } }

		public void BindFileTransfer(CFileTransfer transfer) { m_pFileTransfer = transfer; }

		/// <summary>Modbus CRC-16 (polynomial 0xA001, start 0xFFFF); sent low byte first.</summary>
		public static ushort Crc16(byte[] data, int length)
		{
			ushort crc = 0xFFFF;
			for (int i = 0; i < length; i++)
			{
				// Each byte is folded into the low end, then eight shifts apply the polynomial
				// whenever a 1 bit drops out.
				crc ^= data[i];
				for (int bit = 0; bit < 8; bit++)
					crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
			}
			return crc;
		}

		protected override byte[] Request(byte function, byte[] data)
		{
			byte address = (byte)GetAddress();
			return m_pConnection is CEthernet ? RequestTcp(address, function, data) : RequestRtu(address, function, data);
		}

		private byte[] RequestRtu(byte address, byte function, byte[] data)
		{
			// Address, function, data, CRC low, CRC high: 3 data bytes make a 7-byte frame.
			var frame = new byte[data.Length + 4];
			frame[0] = address;
			frame[1] = function;
			Array.Copy(data, 0, frame, 2, data.Length);
			ushort crc = Crc16(frame, frame.Length - 2);
			frame[frame.Length - 2] = (byte)crc;
			frame[frame.Length - 1] = (byte)(crc >> 8);
			if (!Send(frame, frame.Length)) return null;

			var head = new byte[4];
			// Address, function and a third byte are enough to know the length of every accepted
			// response; an exception reply (function | 0x80) is these three plus the CRC.
			if (!Receive(head, 3)) return null;
			int known = 3, total;
			if ((head[1] & 0x80) != 0) total = 5;
			else switch (head[1])
			{
				// Byte count in head[2] plus address, function, count and two CRC bytes: reading 2
				// registers answers with count 4, so 9 bytes.
				case 3: case 4: case READ_FILE_RECORD: case WRITE_FILE_RECORD: total = head[2] + 5; break;
				case 6: case 16: total = 8; break;
				case FAST_WRITE_FILE: total = 10; break;
				// This answer has a 16-bit byte count, so one more byte is read first; a count of
				// 1000 gives 1006 bytes.
				case FAST_READ_FILE:
					var low = new byte[1];
					if (!Receive(low, 1)) return null;
					head[3] = low[0];
					known = 4;
					total = ((head[2] << 8) | head[3]) + 6;
					break;
				default: return Error(ERR_RECEIVEDDATA);
			}
			var response = new byte[total];
			Array.Copy(head, response, known);
			var tail = new byte[total - known];
			if (!Receive(tail, tail.Length)) return null;
			Array.Copy(tail, 0, response, known, tail.Length);
			// The CRC is checked before the address, so a garbled address reports ERR_CHECK.
			ushort check = Crc16(response, response.Length - 2);
			if (response[response.Length - 2] != (byte)check || response[response.Length - 1] != (byte)(check >> 8)) return Error(ERR_CHECK);
			if (response[0] != address) return Error(ERR_RECEIVEDDATA);
			return Pdu(function, response, 1, response.Length - 3);
		}

		private byte[] RequestTcp(byte unit, byte function, byte[] data)
		{
			ushort transaction = ++m_Transaction;
			var frame = new byte[data.Length + 8];
			// Bytes 2 and 3, the protocol id, stay 0; the length in bytes 4 and 5 counts unit id,
			// function and data.
			frame[0] = (byte)(transaction >> 8); frame[1] = (byte)transaction;
			int length = data.Length + 2;
			frame[4] = (byte)(length >> 8); frame[5] = (byte)length;
			frame[6] = unit;
			frame[7] = function;
			Array.Copy(data, 0, frame, 8, data.Length);
			if (!Send(frame, frame.Length)) return null;

			var header = new byte[7];
			if (!Receive(header, 7)) return null;
			length = (header[4] << 8) | header[5];
			if (header[2] != 0 || header[3] != 0 || length < 2) return Error(ERR_RECEIVEDDATA);
			// That length includes the unit id already read, so length - 1 bytes remain.
			var pdu = new byte[length - 1];
			if (!Receive(pdu, pdu.Length)) return null;
			// Transaction and unit are compared only after the whole PDU is read, so a stale
			// answer is consumed and not left in the stream.
			if (header[0] != frame[0] || header[1] != frame[1] || header[6] != unit) return Error(ERR_RECEIVEDDATA);
			return Pdu(function, pdu, 0, pdu.Length);
		}

		/// <summary>Checks the function code of a response PDU; an exception response sets its error.</summary>
		private byte[] Pdu(byte function, byte[] frame, int offset, int length)
		{
			// An exception reply is exactly the function with its top bit set plus a code; codes
			// 1, 2 and 3 get their own errors, any other ERR_RECEIVEDDATA.
			if (frame[offset] == (function | 0x80) && length == 2)
				return Error(frame[offset + 1] == 1 ? ERR_INVALIDPOINT : frame[offset + 1] == 2 ? ERR_DATAADDRESS : frame[offset + 1] == 3 ? ERR_DATA : ERR_RECEIVEDDATA);
			if (frame[offset] != function) return Error(ERR_RECEIVEDDATA);
			var data = new byte[length - 1];
			Array.Copy(frame, offset + 1, data, 0, data.Length);
			return data;
		}

		private byte[] Error(int error)
		{
			Fail(error);
			return null;
		}
	}

	/// <summary>A protocol that the settings' PROTOCOL list may name; no framing exists for it, so every request fails.</summary>
	public class CAlvoliaProtocol : CProtocol
	{
	}

	/// <summary>
	/// Legacy file transfer: Modbus Read/Write File Record (0x14/0x15), file number = file id,
	/// record number = block number, record length = block size in registers.
	/// </summary>
	public class CModFileTransfer : CFileTransfer
	{
		public unsafe CModFileTransfer(CModbusProtocol protocol)
		{
			m_pFileTransfer = Module1.New<_Communication._CFileTransfer>();
		}

		protected unsafe int BlockBytes(int start)
		{
			// Bytes in the block starting at start, never below 0: a 2500-byte file in 1000-byte
			// blocks gives 1000, 1000, then 500.
			return Math.Max(0, Math.Min(m_pFileTransfer->BlockSize, m_pFileTransfer->FileSize - start));
		}

		protected unsafe byte[] Head(int block, int bytes)
		{
			int id = m_pFileTransfer->FileId;
			// Six bytes, each value high byte first: file id, block number and the count the
			// caller passes (registers here, bytes in the fast transfer).
			return new byte[] { (byte)(id >> 8), (byte)id, (byte)(block >> 8), (byte)block, (byte)(bytes >> 8), (byte)bytes };
		}

		internal virtual bool ReadBlock(CProtocol protocol, byte[] buffer, int block, int start)
		{
			// An odd byte count rounds up to whole registers: 5 bytes read 3 registers and only 5
			// bytes are copied.
			int bytes = BlockBytes(start), words = (bytes + 1) / 2;
			byte[] head = Head(block, words);
			var request = new byte[8];
			// One sub-request: its length 7, reference type 6, then file, record and register
			// count.
			request[0] = 7; request[1] = 6;
			Array.Copy(head, 0, request, 2, 6);
			byte[] r = protocol.FileRequest(CModbusProtocol.READ_FILE_RECORD, request);
			if (r == null) return false;
			// The answer must be its length byte, the sub-response length 1 + 2 × words, reference
			// type 6, then the registers.
			if (r.Length != 3 + 2 * words || r[1] != 1 + 2 * words || r[2] != 6) return protocol.FileFail(CProtocol.ERR_DATALENGTH);
			Array.Copy(r, 3, buffer, start, bytes);
			return true;
		}

		internal virtual bool WriteBlock(CProtocol protocol, byte[] buffer, int block, int start)
		{
			int bytes = BlockBytes(start), words = (bytes + 1) / 2;
			var request = new byte[8 + 2 * words];
			// The first byte counts the rest of the request; an odd byte count leaves the last
			// register's padding byte 0.
			request[0] = (byte)(request.Length - 1); request[1] = 6;
			Array.Copy(Head(block, words), 0, request, 2, 6);
			Array.Copy(buffer, start, request, 8, bytes);
			byte[] r = protocol.FileRequest(CModbusProtocol.WRITE_FILE_RECORD, request);
			// A write answer of any other length than the request records ERR_WRITERESPONSE and
			// gives false.
			return r != null && (r.Length == request.Length || protocol.FileFail(CProtocol.ERR_WRITERESPONSE));
		}
	}

	/// <summary>
	/// Fast file transfer with larger blocks (1000 bytes, 4000 over USB): user-defined function
	/// codes 0x65 (read: file, block, byte count → byte count, data) and 0x66 (write: file, block,
	/// byte count, data → file, block, byte count).
	/// </summary>
	public class CModFastFileTransfer : CModFileTransfer
	{
		public CModFastFileTransfer(CModbusProtocol protocol) : base(protocol)
		{
		}

		internal override bool ReadBlock(CProtocol protocol, byte[] buffer, int block, int start)
		{
			int bytes = BlockBytes(start);
			byte[] r = protocol.FileRequest(CModbusProtocol.FAST_READ_FILE, Head(block, bytes));
			if (r == null) return false;
			// The answer is a 2-byte count equal to the one asked for, then exactly that many
			// bytes.
			if (r.Length != 2 + bytes || ((r[0] << 8) | r[1]) != bytes) return protocol.FileFail(CProtocol.ERR_DATALENGTH);
			Array.Copy(r, 2, buffer, start, bytes);
			return true;
		}

		internal override bool WriteBlock(CProtocol protocol, byte[] buffer, int block, int start)
		{
			int bytes = BlockBytes(start);
			var request = new byte[6 + bytes];
			Array.Copy(Head(block, bytes), request, 6);
			Array.Copy(buffer, start, request, 6, bytes);
			byte[] r = protocol.FileRequest(CModbusProtocol.FAST_WRITE_FILE, request);
			// The answer echoes file, block and count; only its 6-byte length is checked.
			return r != null && (r.Length == 6 || protocol.FileFail(CProtocol.ERR_WRITERESPONSE));
		}
	}
}

namespace Communication
{
	using System;

	public class CSerialPort : CConnection
	{
		public CSerialPort(bool echoCancel) { throw new NotImplementedException(); }
		public void SetReadTimeOut(int total, int multiplier, int interval) { throw new NotImplementedException(); }
		public void SetWriteTimeOut(int total, int multiplier) { throw new NotImplementedException(); }
		public bool Open(byte[] name, int baudRate, int dataBits, int stopBits, int parity, bool handshake) { throw new NotImplementedException(); }
	}

	public class CEthernet : CConnection
	{
	}

	public class CUSB : CConnection
	{
		public string[] FindDevice(int vendorId) { throw new NotImplementedException(); }
		public bool Connect(string path) { throw new NotImplementedException(); }
		public void SetTimeout(int read, int write) { throw new NotImplementedException(); }
	}
}

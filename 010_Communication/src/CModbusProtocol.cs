namespace Communication
{
	using System;

	public class CModbusProtocol : CProtocol
	{
		public void BindFileTransfer(CFileTransfer transfer) { throw new NotImplementedException(); }
	}

	public class CAlvoliaProtocol : CProtocol
	{
	}

	public class CModFileTransfer : CFileTransfer
	{
		public CModFileTransfer(CModbusProtocol protocol) { throw new NotImplementedException(); }
	}

	public class CModFastFileTransfer : CFileTransfer
	{
		public CModFastFileTransfer(CModbusProtocol protocol) { throw new NotImplementedException(); }
	}
}

namespace Communication
{
	using System;

	public partial class CProtocol
	{
		public bool IsTimeout() { throw new NotImplementedException(); }
		public int GetLastError() { throw new NotImplementedException(); }
		public string GetLastErrorMessage() { throw new NotImplementedException(); }
		public void ShowLastErrorMessage() { throw new NotImplementedException(); }
		public int GetLimitCountForRead() { throw new NotImplementedException(); }
		public void SetLimitCountForReadWrite(int read, int write) { throw new NotImplementedException(); }
		public void SetOneTimeDelayForResponse(int milliseconds) { throw new NotImplementedException(); }
		public void BindConnection(CConnection connection) { throw new NotImplementedException(); }
		public int ReadData(int register) { throw new NotImplementedException(); }
		public bool ReadData(int register, int[] buffer, int count) { throw new NotImplementedException(); }
		public bool ReadData(int register, int[] buffer, int start, int count) { throw new NotImplementedException(); }
		public bool WriteData(int register, int value) { throw new NotImplementedException(); }
		public bool WriteData(int register, int[] data) { throw new NotImplementedException(); }
		public bool WriteData(int register, int[] data, int count) { throw new NotImplementedException(); }
		public bool ReadBlock(int register, byte[] buffer, int start, int length) { throw new NotImplementedException(); }
		public bool ResetData(int register) { throw new NotImplementedException(); }
		public int CreateFileBlock(short fileId, int size, int blockSize) { throw new NotImplementedException(); }
		public bool ReadFileBlock(byte[] buffer, int block, int start) { throw new NotImplementedException(); }
		public bool WriteFileBlock(byte[] buffer, int block, int start) { throw new NotImplementedException(); }
	}
}

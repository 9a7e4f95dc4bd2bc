namespace Communication
{
	using System;

	/// <summary>Raised by a connection when the device goes away.</summary>
	public delegate void DeviceDisconnected();

	public partial class CConnection
	{
		public virtual bool Read(byte[] buffer, int length) { throw new NotImplementedException(); }
		public virtual bool Write(byte[] buffer, int length) { throw new NotImplementedException(); }
		public virtual void Close() { throw new NotImplementedException(); }
		public virtual bool IsConnected { get { throw new NotImplementedException(); } }
		public virtual bool Reconnect() { throw new NotImplementedException(); }
		public void SetDisconnectedEvent(DeviceDisconnected handler) { throw new NotImplementedException(); }
	}
}

namespace Communication
{
	using System;
	using System.Diagnostics;

	/// <summary>Raised by a connection when the device goes away.</summary>
	public delegate void DeviceDisconnected();

	/// <summary>
	/// The transport half of a connection. Read and Write move exactly the given number of bytes
	/// within the timeouts; a transport whose device goes away raises the disconnect event once.
	/// </summary>
	public partial class CConnection
	{
		private DeviceDisconnected m_OnDisconnected;
		protected bool m_bConnected;
		protected int m_ReadTimeout = 1000;
		protected int m_WriteTimeout = 1000;

		private unsafe void AllocateNative() { m_pConnection = Module1.New<_Communication._CConnection>(); }

		/// <summary>Reads up to length bytes into buffer at offset; 0 means nothing came in time, -1 that the link is gone.</summary>
		protected virtual int ReadSome(byte[] buffer, int offset, int length, int timeout) { return -1; }
		protected virtual bool WriteAll(byte[] buffer, int length) { return false; }
		/// <summary>Drops what is waiting in the input, such as a late answer to a timed-out request.</summary>
		public virtual void DiscardInput() { }
		protected virtual int ReadTimeoutFor(int length) { return m_ReadTimeout; }

		/// <summary>Added once to the timeout of the next Read (a device that needs longer for one answer).</summary>
		public int ExtraTimeForNextRead { get; set; }

		/// <summary>True when the last failed Read ran out of time (the link is still up).</summary>
		public bool LastReadTimedOut { get; private set; }

		public virtual bool Read(byte[] buffer, int length)
		{
			LastReadTimedOut = false;
			if (!m_bConnected) return false;
			var clock = Stopwatch.StartNew();
			int timeout = ReadTimeoutFor(length) + ExtraTimeForNextRead;
			ExtraTimeForNextRead = 0;
			for (int done = 0; done < length;)
			{
				int left = timeout - (int)clock.ElapsedMilliseconds;
				int n = left > 0 ? ReadSome(buffer, done, length - done, left) : 0;
				if (n < 0) { LinkLost(); return false; }
				if (n == 0 && left <= 0) { LastReadTimedOut = true; return false; }
				done += n;
			}
			return true;
		}

		public virtual bool Write(byte[] buffer, int length)
		{
			if (!m_bConnected) return false;
			if (WriteAll(buffer, length)) return true;
			LinkLost();
			return false;
		}

		public virtual void Close()
		{
			m_bConnected = false;
		}

		public virtual bool IsConnected { get { return m_bConnected; } }

		public virtual bool Reconnect() { return false; }

		public unsafe void SetDisconnectedEvent(DeviceDisconnected handler)
		{
			m_OnDisconnected = handler;
			m_pConnection->DisconnectedEvent = handler != null ? 1 : 0;
		}

		/// <summary>Marks the link down and raises the disconnect event, once per loss.</summary>
		protected unsafe void LinkLost()
		{
			if (!m_bConnected) return;
			Close();
			if (m_pConnection->DisconnectedEvent != 0 && m_OnDisconnected != null)
				m_OnDisconnected();
		}
	}
}

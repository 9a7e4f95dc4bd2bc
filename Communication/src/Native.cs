// The native half of the connection, protocol and file-transfer objects that the wrapper classes point at.
// Its memory is allocated here (unmanaged, zeroed), so the wrappers' pointer code works as written.
namespace _Communication
{
	using System.Runtime.InteropServices;

	/// <summary>Offset 8 holds the disconnect callback flag that DeleteDisconnectedEvent zeroes.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct _CConnection
	{
		[FieldOffset(8)] public int DisconnectedEvent;
	}

	/// <summary>Offset 56 holds the debug log that OpenLogFile/CloseLogFile use.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct _CProtocol
	{
		[FieldOffset(0)] public int Address;
		[FieldOffset(4)] public int ExtendedCommandMode;
		[FieldOffset(56)] public Communication.CCommFileLog Log;
	}

	/// <summary>The file the blocks belong to, as set by CProtocol.CreateFileBlock.</summary>
	public struct _CFileTransfer
	{
		public int FileId;
		public int FileSize;
		public int BlockSize;
	}
}

namespace Communication
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;

	/// <summary>The -commdebug log: a handle to the open writer, or zero.</summary>
	public struct CCommFileLog
	{
		public IntPtr Writer;
	}

	internal static unsafe class Module1
	{
		public static T* New<T>() where T : unmanaged
		{
			T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
			*p = default(T);
			return p;
		}

		public static void CCommFileLog_Open(CCommFileLog* log, sbyte* fileName)
		{
			CCommFileLog_Close(log);
			try
			{
				// The log's folder (the device's working folder) may not exist yet on a first connection.
				Directory.CreateDirectory(Path.GetDirectoryName(new string(fileName)));
				// Shared, so that each connection of the run (each one's own protocol) appends to the same log.
				var writer = new StreamWriter(new FileStream(new string(fileName), FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
				log->Writer = GCHandle.ToIntPtr(GCHandle.Alloc(writer));
			}
			catch (Exception)
			{
			}
		}

		public static bool CCommFileLog_IsOpened(CCommFileLog* log) { return log->Writer != IntPtr.Zero; }

		public static void CCommFileLog_Close(CCommFileLog* log)
		{
			if (log->Writer == IntPtr.Zero) return;
			GCHandle handle = GCHandle.FromIntPtr(log->Writer);
			log->Writer = IntPtr.Zero;
			((StreamWriter)handle.Target).Dispose();
			handle.Free();
		}

		/// <summary>Writes one time-stamped line of frame bytes, when the log is open.</summary>
		public static void CCommFileLog_Write(CCommFileLog* log, string direction, byte[] data, int length)
		{
			if (log->Writer == IntPtr.Zero) return;
			var writer = (StreamWriter)GCHandle.FromIntPtr(log->Writer).Target;
			lock (writer)
				writer.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + direction + " " + BitConverter.ToString(data, 0, length).Replace('-', ' '));
		}

		public static bool CProtocol_IsExtendedCommandMode(_Communication._CProtocol* protocol) { return protocol->ExtendedCommandMode != 0; }
		public static void CProtocol_SetExtendedCommandMode(_Communication._CProtocol* protocol, bool extended) { protocol->ExtendedCommandMode = extended ? 1 : 0; }
		public static void CProtocol_SetAddress(_Communication._CProtocol* protocol, int address) { protocol->Address = address; }
		public static int CProtocol_GetAddress(_Communication._CProtocol* protocol) { return protocol->Address; }
	}
}

// The native half of the connection, protocol and file-transfer objects that the wrapper classes point at.
namespace _Communication
{
	public struct _CConnection { }
	public struct _CProtocol { }
	public struct _CFileTransfer { }
}

namespace Communication
{
	using System;

	public struct CCommFileLog { }

	internal static unsafe class Module1
	{
		public static void CCommFileLog_Open(CCommFileLog* log, sbyte* fileName) { throw new NotImplementedException(); }
		public static bool CCommFileLog_IsOpened(CCommFileLog* log) { throw new NotImplementedException(); }
		public static void CCommFileLog_Close(CCommFileLog* log) { throw new NotImplementedException(); }
		public static bool CProtocol_IsExtendedCommandMode(_Communication._CProtocol* protocol) { throw new NotImplementedException(); }
		public static void CProtocol_SetExtendedCommandMode(_Communication._CProtocol* protocol, bool extended) { throw new NotImplementedException(); }
		public static void CProtocol_SetAddress(_Communication._CProtocol* protocol, int address) { throw new NotImplementedException(); }
		public static int CProtocol_GetAddress(_Communication._CProtocol* protocol) { throw new NotImplementedException(); }
	}
}

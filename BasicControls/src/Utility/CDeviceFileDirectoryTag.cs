/*
 * Packed record of a file's ID, size and timestamp, laid out without padding.
 */
using System;
using System.Runtime.InteropServices;

namespace Utility
{
	/// <summary>
	/// Pack = 1 keeps the fields back to back, so the struct occupies 2 + 4 + 4 = 10 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CDeviceFileDirectoryTag
	{
		public UInt16 FileID;
		public Int32  FileSize;
		public UInt32 FileTimeStamp;
	}
}

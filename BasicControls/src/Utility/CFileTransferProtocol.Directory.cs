using System;
using System.Runtime.InteropServices;

namespace Utility
{
	public partial class CFileTransferProtocol
	{
		/// <summary>
		/// Looks the file up in the cached directory, a run of packed CDeviceFileDirectoryTag
		/// records; a file that is not listed has size 0.
		/// </summary>
		private int GetFileSizeFromDirectoryBuffer(int fileID)
		{
			int recordSize = Marshal.SizeOf(typeof(CDeviceFileDirectoryTag));
			for (int offset = 0; m_DirectoryBuffer != null && offset + recordSize <= m_DirectoryBuffer.Length; offset += recordSize)
			{
				if (BitConverter.ToUInt16(m_DirectoryBuffer, offset) == fileID)
					return BitConverter.ToInt32(m_DirectoryBuffer, offset + 2);
			}
			return 0;
		}
	}
}

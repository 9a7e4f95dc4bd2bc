using System;
using System.Windows.Forms;
using DeviceDataSet;
using Utility;

namespace S7679_Module
{
	public class CArchiveSuperFile
	{
		public string SuperFileName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool CompareFiles(string type) { throw new NotImplementedException(); }
		public void ClearWorkingFiles(string type) { throw new NotImplementedException(); }
		public string GetFirmwareTypeFromSuperfile_ROMFS(string superFile) { throw new NotImplementedException(); }
		public string GetSetpointsFileFromSuperfile_ROMFS(string superFile, string model, string fileName) { throw new NotImplementedException(); }
		public int GetAnyIntInfoFromInternalSetpointsFile(string superFile, string model, string setpointID) { throw new NotImplementedException(); }
	}
}

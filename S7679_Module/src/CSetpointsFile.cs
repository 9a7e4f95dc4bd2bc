using System.IO;
using DeviceDataSet;
using Setpoint;

namespace S7679_Module
{
	/// <summary>The working setpoint file (temp_working.spf) of the device screen.</summary>
	public class CSetpointsFile
	{
		/// <summary>
		/// Stores the edited setpoints through the data flow and, when any changed, writes the whole set to the
		/// working setpoint file of the current device type (FormMain then compares it with its ".bak" twin).
		/// </summary>
		public static void SaveChangedSetpointsToFile(bool enableSEF)
		{
			CSetpointsSet set = CDataSet.DataSet.SetpointsSet;
			if (set == null)
				return;
			bool changed = false;
			foreach (CSetpoints sps in set)
			{
				if (sps.isSetpointsChanged())
					CDataSet.DataSet.DataFlow.SaveData(sps);
				changed |= sps.IsSetpointChanged;
			}
			if (changed)
				CArchive.writeOutAllPoints(Path.Combine(CArchiveSuperFile.WorkingFolder(CDeviceContext.DeviceContext.m_deviceType), ContextStaticVaris.c_twSPF), set, set.Settings, enableSEF);
		}
	}
}

/*
 * Holds a device's function catalogue and turns XML text or files into setpoint, table, enum and
 * curve sets through the CArchive loaders. GenerateFunctions filters the full catalogue in
 * m_allFunctions into m_functions by version and purchased options. Each Create method builds or
 * fills a set and returns it only when its loader reports success, otherwise null.
 */
using System.Collections.Generic;

namespace DeviceDataSet
{
	/// <summary>
	/// The concrete device. Its setpoint, enum, table and curve databases are read from the device's
	/// XML by the CArchive loaders.
	/// </summary>
	public class CDevice : CDeviceBase
	{
		/// <summary>
		/// Starts empty, and the getter hands out this same instance, so entries added through it
		/// persist.
		/// </summary>
		private readonly Dictionary<string, string[]> m_optionalFunctionsSBPrefixes = new Dictionary<string, string[]>();

		public CDevice(int id, string name)
		{
			DeviceID = id;
			DeviceName = name;
		}

		public override bool checkIfFunction(string funSpID)
		{
			return m_allFunctions[funSpID] != null;
		}

		public override Dictionary<string, string[]> OptionalFunctionsSBPrefixes
		{
			get { return m_optionalFunctionsSBPrefixes; }
		}

		public override void GenerateFunctions(int iVersion, string strSubfolder, long purchasedfunctions)
		{
			// A fresh collection on each call, so functions dropped by a later version or purchase
			// mask do not linger.
			m_functions = new CFunctions();
			foreach (CFunction function in m_allFunctions)
				if (function.VersionCheck(iVersion, strSubfolder) && function.PurchaseCheck(purchasedfunctions))
					m_functions.Add(function.Name, function);
		}

		public CFunctions getCompleteFunctionsList()
		{
			return m_allFunctions;
		}

		/// <summary>
		/// Whether inputs 1 and 2 are general inputs: their bits (input n is bit n, as the I/O map
		/// reads "Input.General") are both set.
		/// </summary>
		public bool inputs1_2AreGeneral(Setpoint.CSetpoints inputs)
		{
			// The mask is 6. An Input.General value of 0b0110 or 0b0111 gives true; 0b0100 gives
			// false because bit 1 is clear.
			const int inputs1And2 = (1 << 1) | (1 << 2);
			return (inputs["Input.General"].Value32 & inputs1And2) == inputs1And2;
		}

		public override Setpoint.CSetpointsSet CreateSetpointsSetFromString(string text, Setpoint.CSetpointsSet set)
		{
			// Fills the caller's set instead of creating one; failure yields null, not the set.
			return CArchive.LoadSetpointsSetFromString(set, text) ? set : null;
		}

		public override Setpoint.CSetpointsSet CreateSetpointsFromStringSDC(string text)
		{
			Setpoint.CSetpointsSet set = new Setpoint.CSetpointsSet();
			return CArchive.LoadSetpointsFromStringSDC(set, text) ? set : null;
		}

		public override Setpoint.CSetpointsSet CreateTableFromString(string text)
		{
			Setpoint.CSetpointsSet set = new Setpoint.CSetpointsSet();
			return CArchive.LoadTableFromString(set, text) ? set : null;
		}

		public override Setpoint.CEnumsSet createEnumsSetFromString(string xml)
		{
			Setpoint.CEnumsSet set = new Setpoint.CEnumsSet();
			return CArchive.LoadEnumsFromString(set, xml) ? set : null;
		}

		public override CurveDataset CreateCurveFromString(string text)
		{
			CurveDataset curves = new CurveDataset();
			return CArchive.LoadCurveFromFile(curves, text) ? curves : null;
		}

		public override Setpoint.CSetpointsSet CreateSetpointsSetFromFile(string fileName)
		{
			Setpoint.CSetpointsSet set = new Setpoint.CSetpointsSet();
			return CArchive.LoadSetpointsSet(set, fileName) ? set : null;
		}
	}
}

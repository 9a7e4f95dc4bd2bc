using System.Resources;

namespace S7679_Module.Resources
{
	/// <summary>The device module's resources (Resources.resx; S7600_SYSTEM is the file S7600_SYSTEM.xml).</summary>
	public class Resources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager("S7679_Module.Resources.Resources", typeof(Resources).Assembly);

		/// <summary>The device definition: known firmware versions with their device screens, and the setpoint database.</summary>
		public static string S7600_SYSTEM { get { return resourceManager.GetString("S7600_SYSTEM"); } }

		/// <summary>The message shown when a file cannot be read.</summary>
		public static string StringFileCorrupted { get { return resourceManager.GetString("StringFileCorrupted"); } }
	}
}

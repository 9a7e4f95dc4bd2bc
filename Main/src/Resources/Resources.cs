using System.Drawing;
using System.Resources;

namespace S7651.Resources
{
	/// <summary>The main window's own resources.</summary>
	internal class Resources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager("S7651.Resources.Resources", typeof(Resources).Assembly);

		/// <summary>The setpoint set the device catalogue starts with.</summary>
		internal static string DeviceInit { get { return resourceManager.GetString("DeviceInit"); } }

		/// <summary>The main settings collection.</summary>
		internal static string MainSettings { get { return resourceManager.GetString("MainSettings"); } }

		/// <summary>The background tile of a pre-release build.</summary>
		internal static Image donot { get { return (Image)resourceManager.GetObject("donot"); } }

		/// <summary>The background of a lab installation.</summary>
		internal static Image LabUseOnly { get { return (Image)resourceManager.GetObject("LabUseOnly"); } }
	}
}

/*
 * Exposes two per-user string settings through one shared, thread-synchronized instance whose
 * properties read and write values by name through the base indexer.
 */
using System.Configuration;

namespace BasicControls.Properties
{
	/// <summary>The user-scoped folders remembered by the file dialogs.</summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so that threads can share its settings.
		/// </summary>
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string PreviousPath
		{
			// The key must equal the property name, because ApplicationSettingsBase stores each
			// value under its property's name.
			get { return (string)this["PreviousPath"]; }
			set { this["PreviousPath"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string EmailSupportPath
		{
			get { return (string)this["EmailSupportPath"]; }
			set { this["EmailSupportPath"] = value; }
		}
	}
}

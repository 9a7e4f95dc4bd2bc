using System;
using System.Globalization;
using System.IO;

namespace AuthorizationUtility
{
	/// <summary>
	/// Checks the factory licence of this computer. The licence is an archive file
	/// (CArchive, root LICENSE with the device name) named after the device, kept for the user or,
	/// when StoreSystemLicense was set on import, for every user of the computer. It is valid for
	/// this computer's system ID from its issue date for ValidDays days, and refused when the clock
	/// is found set back before the last launch.
	/// </summary>
	public class CFactoryAuthorization
	{
		private const string DateFormat = "yyyy-MM-ddTHH:mm:ss";
		private readonly string m_deviceName;

		public CLicenseInformation License;

		public CFactoryAuthorization(string deviceName)
		{
			m_deviceName = deviceName;
		}

		/// <summary>The identity a licence is issued for.</summary>
		public static string SystemID
		{
			get { return Environment.MachineName.ToUpperInvariant(); }
		}

		private string LicenseFile(bool system)
		{
			Environment.SpecialFolder folder = system ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData;
			return Path.Combine(Environment.GetFolderPath(folder), "AuthorizationUtility", m_deviceName + ".lic");
		}

		/// <summary>Loads the user's licence, or else the computer's, and checks it.</summary>
		public bool ValidateLicense()
		{
			foreach (bool system in new[] { false, true })
			{
				string file = LicenseFile(system);
				if (File.Exists(file) && Load(file) && Check())
				{
					License.LastLaunchDate = DateTime.Now;
					Save(file);
					return true;
				}
			}
			return false;
		}

		/// <summary>Takes a licence file handed out for this computer and keeps it if it is valid.</summary>
		public bool ImportLicense(string fileName)
		{
			if (!Load(fileName) || !Check())
				return false;
			License.ImportDate = License.LastLaunchDate = DateTime.Now;
			string file = LicenseFile(License.StoreSystemLicense);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			return Save(file);
		}

		private bool Check()
		{
			DateTime now = DateTime.Now;
			License.IsValid = License.SystemID == SystemID && now >= License.IssueDate && now <= License.ExpireDate && now >= License.LastLaunchDate;
			return License.IsValid;
		}

		private bool Load(string fileName)
		{
			CCollectionBase values = new CCollectionBase();
			License = new CLicenseInformation();
			try
			{
				if (!CArchive.LoadObjects(fileName, values, "LICENSE", m_deviceName))
					return false;
				License.SystemID = (string)values["SystemID"];
				License.Username = (string)values["Username"];
				License.SN = (string)values["SN"];
				License.IssueDate = DateTime.ParseExact((string)values["IssueDate"], DateFormat, CultureInfo.InvariantCulture);
				License.ValidDays = (int)values["ValidDays"];
				License.ImportDate = ParseDate(values["ImportDate"]);
				License.LastLaunchDate = ParseDate(values["LastLaunchDate"]);
				License.UserData = values["UserData"] as byte[];
				License.StoreSystemLicense = values["StoreSystemLicense"] as int? == 1;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static DateTime ParseDate(object value)
		{
			return value == null ? DateTime.MinValue : DateTime.ParseExact((string)value, DateFormat, CultureInfo.InvariantCulture);
		}

		private bool Save(string fileName)
		{
			CCollectionBase values = new CCollectionBase();
			values.Add("SystemID", License.SystemID);
			values.Add("Username", License.Username ?? "");
			values.Add("SN", License.SN ?? "");
			values.Add("IssueDate", License.IssueDate.ToString(DateFormat, CultureInfo.InvariantCulture));
			values.Add("ValidDays", License.ValidDays);
			values.Add("ImportDate", License.ImportDate.ToString(DateFormat, CultureInfo.InvariantCulture));
			values.Add("LastLaunchDate", License.LastLaunchDate.ToString(DateFormat, CultureInfo.InvariantCulture));
			if (License.UserData != null)
				values.Add("UserData", License.UserData);
			values.Add("StoreSystemLicense", License.StoreSystemLicense ? 1 : 0);
			return CArchive.SaveObjects(fileName, values, "LICENSE", m_deviceName);
		}
	}
}

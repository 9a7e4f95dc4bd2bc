using System.Collections.Generic;

namespace S7679_Module
{
	// The IPsec profile and certificate data that the device's IPsec pages keep between sessions;
	// the main window resets it when it closes.

	public class FormConfigurationProfile
	{
		public static List<string> listboxitemsadded;
		public static string[] data1 = new string[30];
		public static string[] data2 = new string[30];
		public static string[] data3 = new string[30];
		public static string[] data4 = new string[30];
		public static List<string[]> DataProfile1 = new List<string[]>();
		public static List<string[]> DataProfile2 = new List<string[]>();
		public static List<string[]> DataProfile3 = new List<string[]>();
		public static List<string[]> DataProfile4 = new List<string[]>();
		public static byte[] AllBuf;
		public static Dictionary<string, byte[]> AllFIle_KeyValues = new Dictionary<string, byte[]>();
	}

	public class FormGeneralSettings
	{
		public static Dictionary<string, byte[]> FIleNmaes_Remote = new Dictionary<string, byte[]>();
		public static int?[] data_Certificate = new int?[4];
	}

	public class FormRemoteFIlesUpload
	{
		public static List<string> FileNames = new List<string>();
		public static string[] FilenamesRemote = new string[4];
	}

	public class FormLocalFilesUpload
	{
		public static string[] FIlenamesLocalPrivate = new string[4];
		public static string[] FileNamesLocalPublic = new string[4];

		/// <summary>Nothing in this program writes temporary certificate files, so there is nothing to remove.</summary>
		public static void RemoveIpsecTempCertificateFiles()
		{
		}
	}
}

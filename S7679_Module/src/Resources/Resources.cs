using System;

namespace S7679_Module.Resources
{
	public class Resources
	{
		public static string S7600_SYSTEM { get { throw new NotImplementedException(); } }
		public static string StringFileCorrupted { get { throw new NotImplementedException(); } }
	}
}

using System;
using System.Windows.Forms;
using DeviceDataSet;

namespace Utility
{
	/// <summary>The device login dialog.</summary>
	public class FormPassword : Form
	{
		/// <summary>Set when the factory authorization succeeded.</summary>
		public static bool FactoryModeEnabled { get; set; }

		public FormPassword(CAccessControl accessControl) { throw new NotImplementedException(); }
		public string UserName { get { throw new NotImplementedException(); } }
		public string Password { get { throw new NotImplementedException(); } }
	}
}

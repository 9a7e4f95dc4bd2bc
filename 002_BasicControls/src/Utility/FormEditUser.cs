using System;
using System.Windows.Forms;
using DeviceDataSet;

namespace Utility
{
	/// <summary>The dialog that adds a device user or changes a password.</summary>
	public class FormEditUser : Form
	{
		public FormEditUser(CAccessControl accessControl) { throw new NotImplementedException(); }
		public FormEditUser(CAccessControl accessControl, CAccessControl.COMMAND_CODE loginCode) { throw new NotImplementedException(); }
		public string UserName { get { throw new NotImplementedException(); } }
		public string Password { get { throw new NotImplementedException(); } }
	}
}

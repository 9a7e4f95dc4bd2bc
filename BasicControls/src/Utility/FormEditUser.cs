/*
 * Collects a user name and password and runs the access control's current command on the device.
 * The command is read at load time to set the title and which boxes are usable, and read again on
 * OK to choose the call. Changing a password goes to changePassword with fixed-length byte fields;
 * other commands go to ExecuteCommandFor, which stores the encoded name and password and runs the
 * pending command. The result decides whether the dialog ends OK or Abort.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DeviceDataSet;

namespace Utility
{
	/// <summary>
	/// The dialog that adds or deletes a device user, or changes the logged-in user's password. OK
	/// carries out the access control's current command (ADD_USER, DELETE_USER, CHANGE_PASSWORD)
	/// on the device; the dialog ends OK when the device accepted it.
	/// </summary>
	public class FormEditUser : Form
	{
		private readonly CAccessControl m_AccessControl;
		/// <summary>
		/// MaxLength uses the same lengths that GetBytes is given for the name and password fields.
		/// </summary>
		private readonly TextBox edit_UserName = new TextBox { Location = new Point(130, 14), Width = 150, MaxLength = CAccessControl.USER_NAME_LENGTH };
		private readonly TextBox edit_Password = new TextBox { Location = new Point(130, 44), Width = 150, MaxLength = CAccessControl.USER_PASSWORD_LENGTH, UseSystemPasswordChar = true };
		private readonly TextBox edit_Confirm = new TextBox { Location = new Point(130, 74), Width = 150, MaxLength = CAccessControl.USER_PASSWORD_LENGTH, UseSystemPasswordChar = true };

		public FormEditUser(CAccessControl accessControl) : this(accessControl, CAccessControl.COMMAND_CODE.NONE)
		{
		}

		public FormEditUser(CAccessControl accessControl, CAccessControl.COMMAND_CODE loginCode)
		{
			m_AccessControl = accessControl;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(294, 142);
			var ok = new Button { Text = "OK", Location = new Point(124, 108) };
			var cancel = new Button { Text = "Cancel", Location = new Point(205, 108), DialogResult = DialogResult.Cancel };
			ok.Click += OK_Click;
			Controls.AddRange(new Control[] {
				new Label { Text = "User Name:", Location = new Point(12, 17), AutoSize = true }, edit_UserName,
				new Label { Text = "Password:", Location = new Point(12, 47), AutoSize = true }, edit_Password,
				new Label { Text = "Confirm Password:", Location = new Point(12, 77), AutoSize = true }, edit_Confirm, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public string UserName { get { return edit_UserName.Text; } }
		public string Password { get { return edit_Password.Text; } }

		/// <summary>The command is set after construction, so the dialog takes its shape here.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			switch (m_AccessControl.current_command_code)
			{
				case CAccessControl.COMMAND_CODE.ADD_USER: Text = "Add User"; break;
				case CAccessControl.COMMAND_CODE.DELETE_USER:
					Text = "Delete User";
					edit_Password.Enabled = edit_Confirm.Enabled = false;
					break;
				// Any command other than ADD_USER and DELETE_USER, NONE included, shows the
				// change-password form with the logged-in user's name fixed, trailing NUL
				// characters removed.
				default:
					Text = "Change Password";
					edit_UserName.Text = m_AccessControl.getUserName().TrimEnd('\0');
					edit_UserName.ReadOnly = true;
					break;
			}
		}

		private void OK_Click(object sender, EventArgs e)
		{
			bool delete = m_AccessControl.current_command_code == CAccessControl.COMMAND_CODE.DELETE_USER;
			// Deleting needs only the name; adding and changing need a non-empty password typed
			// the same twice. Returning here keeps the dialog open, because the OK button sets no
			// DialogResult.
			if (UserName == "" || !delete && (Password == "" || Password != edit_Confirm.Text))
			{
				CMessages.ShowErrorMessage("Enter the user name, and the same password twice.", Text);
				return;
			}
			bool done;
			try
			{
				if (m_AccessControl.current_command_code == CAccessControl.COMMAND_CODE.CHANGE_PASSWORD)
				{
					// Only this path reports its own failure here; a failed ExecuteCommandFor
					// closes with Abort and no message.
					done = m_AccessControl.changePassword(CAccessControl.GetBytes(UserName, CAccessControl.USER_NAME_LENGTH), CAccessControl.GetBytes(Password, CAccessControl.USER_PASSWORD_LENGTH));
					if (!done) CMessages.ShowErrorMessage("The device did not change the password.", Text);
				}
				else
					done = m_AccessControl.ExecuteCommandFor(UserName, Password);
			}
			catch (OverflowException)
			{
				// An OverflowException from any call in the block ends the dialog as Abort instead
				// of escaping the handler.
				done = false;
			}
			DialogResult = done ? DialogResult.OK : DialogResult.Abort;
		}
	}
}

/*
 * Shows a fixed-size login dialog that passes the typed name and password to the access control
 * and closes with a result that reflects the outcome. Log In checks the access control's current
 * command to decide whether this is a factory login, turns both strings into fixed-length byte
 * arrays and calls SetAccessLevel. A null result or an OverflowException gives Abort; otherwise
 * the result is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DeviceDataSet;

namespace Utility
{
	/// <summary>
	/// The device login dialog. Log In runs the access control's current command (set by the
	/// caller: LOG_IN, LOG_IN_FACTORY) with the name and password; the dialog ends OK when the
	/// device granted permissions, Abort when it refused, Cancel when the user cancelled.
	/// </summary>
	public class FormPassword : Form
	{
		/// <summary>Set when the factory authorization succeeded.</summary>
		public static bool FactoryModeEnabled { get; set; }

		private readonly CAccessControl m_AccessControl;
		/// <summary>
		/// MaxLength uses the same length constants that LogIn_Click passes to GetBytes for each
		/// field.
		/// </summary>
		private readonly TextBox edit_UserName = new TextBox { Location = new Point(100, 14), Width = 170, MaxLength = CAccessControl.USER_NAME_LENGTH };
		private readonly TextBox edit_Password = new TextBox { Location = new Point(100, 44), Width = 170, MaxLength = CAccessControl.USER_PASSWORD_LENGTH, UseSystemPasswordChar = true };

		public FormPassword(CAccessControl accessControl)
		{
			m_AccessControl = accessControl;
			Text = "Log In";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(284, 112);
			var logIn = new Button { Text = "Log In", Location = new Point(114, 78) };
			var cancel = new Button { Text = "Cancel", Location = new Point(195, 78), DialogResult = DialogResult.Cancel };
			var show = new CheckBox { Text = "Show", Location = new Point(12, 80), AutoSize = true };
			show.CheckedChanged += (s, e) => edit_Password.UseSystemPasswordChar = !show.Checked;
			logIn.Click += LogIn_Click;
			Controls.AddRange(new Control[] {
				new Label { Text = "User Name:", Location = new Point(12, 17), AutoSize = true }, edit_UserName,
				new Label { Text = "Password:", Location = new Point(12, 47), AutoSize = true }, edit_Password, show, logIn, cancel });
			// Enter runs LogIn_Click, while Escape or the Cancel button closes the dialog with
			// Cancel through that button's DialogResult.
			AcceptButton = logIn;
			CancelButton = cancel;
		}

		public string UserName { get { return edit_UserName.Text; } }
		public string Password { get { return edit_Password.Text; } }

		private void LogIn_Click(object sender, EventArgs e)
		{
			bool factory = m_AccessControl.current_command_code == CAccessControl.COMMAND_CODE.LOG_IN_FACTORY;
			uint[] permissions = null;
			Cursor = Cursors.WaitCursor;
			try
			{
				// If this throws OverflowException, permissions stays null, so the attempt counts
				// as refused.
				permissions = m_AccessControl.SetAccessLevel(CAccessControl.GetBytes(UserName, CAccessControl.USER_NAME_LENGTH),
					CAccessControl.GetBytes(Password, CAccessControl.USER_PASSWORD_LENGTH), false, factory);
			}
			catch (OverflowException)
			{
			}
			Cursor = Cursors.Default;
			// The static flag is set only when a factory attempt returned permissions, and any
			// other attempt clears it.
			ContextStaticVaris.factoryEnabled = factory && permissions != null;
			// Assigning DialogResult closes the modal dialog, so a refused login ends it as well.
			DialogResult = permissions != null ? DialogResult.OK : DialogResult.Abort;
		}
	}
}

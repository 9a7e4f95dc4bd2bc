/*
 * Log-on dialog that lists every enabled role from ContextStaticVaris.RBSMS by user name and keeps
 * each role's password in rolesList. On Log On it checks the typed password against the selected
 * user's entry. A match sets ContextStaticVaris.LoggedUser and shows a brief success dialog; a
 * mismatch or any exception leaves the dialog with Cancel. The Log On button stays disabled until
 * the password box holds text, and the check box toggles whether the typed characters are masked.
 */
using System;
using DeviceDataSet;
using System.Windows.Forms;

namespace Utility
{
    public partial class FormLogin : Form
    {
        #region Public Constructors

        public FormLogin()
        {
            InitializeComponent();
        }
        #endregion

        #region Private Event Handlers
        /// <summary>
        /// The Log On button's DialogResult is OK, so the dialog closes with OK unless a mismatch
        /// or an error below resets it to Cancel.
        /// </summary>
        private void buttonLogOn_Click(object sender, EventArgs e)
        {
            try
            {
                // Ordinal, case-sensitive comparison; an unlisted or empty user name makes the
                // indexer throw, which the catch turns into Cancel.
                if (Password.Equals(rolesList[UserName]))
                {
                    // Looks up the role through RBSMS itself by the same user name, not through
                    // rolesList.
                    ContextStaticVaris.LoggedUser = ContextStaticVaris.RBSMS[UserName];

                    FormDecoy formDecoy = new FormDecoy();
                    formDecoy.ShowProgBar = false;
                    formDecoy.Text = "Login";
                    formDecoy.label1.Text = "Login Successful";
                    formDecoy.ProgressLimit = 1;
                    formDecoy.StartPosition = FormStartPosition.CenterScreen;
                    formDecoy.ShowDialog();
                }
                else
                {
                    CMessages.ShowErrorMessage("Password entered do not match with selected Role." + Environment.NewLine + "File cannot be opened.", "Authentication");
                    DialogResult = DialogResult.Cancel;
                }
            }
            catch
            {
                DialogResult = DialogResult.Cancel;
            }
        }



        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormPassword_Load(object sender, EventArgs e)
        {
            // With UseSystemPasswordChar false, a PasswordChar of '\0' shows the text unmasked;
            // when it is true the text is masked with the system character regardless of
            // PasswordChar.
            if (chkBoxShowCharacters.Checked)
            {
                edit_Password.UseSystemPasswordChar = false;
                edit_Password.PasswordChar = '\0';
            }
            else
            {
                edit_Password.UseSystemPasswordChar = true;
                edit_Password.PasswordChar = '*';
            }

            try
            {
                // A duplicate user name among enabled roles makes Add throw, which stops the loop,
                // so later roles are not listed and the Log On button is not disabled.
                foreach (CAccessRoles TempRole in ContextStaticVaris.RBSMS)
                {
                    if (TempRole.IsRoleEnabled==true)
                    {
                        rolesList.Add(TempRole.UserName, TempRole.Password);
                        edit_UserName.Items.Add(TempRole.UserName);
                    }
                }
                if (edit_UserName.Items.Count > 0)
                {
                    edit_UserName.SelectedIndex = 0;
                }
                // Focus goes to the password box because the first user is already selected.
                edit_Password.Select();
                buttonLogOn.Enabled = false;
            }
            catch
            {
                edit_UserName.Visible = true;
                edit_Password.Visible = true;
            }

        }

        private void chkBoxShowCharacters_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxShowCharacters.Checked)
            {
                edit_Password.UseSystemPasswordChar = false;
                edit_Password.PasswordChar = '\0';
            }
            else
            {
                edit_Password.UseSystemPasswordChar = true;
                edit_Password.PasswordChar = '*';
            }
        }

        private void edit_Password_TextChanged(object sender, EventArgs e)
        {
            if (edit_Password.Text.Length > 0)
                buttonLogOn.Enabled = true;
            else
                buttonLogOn.Enabled = false;
        }
        #endregion
    }
}

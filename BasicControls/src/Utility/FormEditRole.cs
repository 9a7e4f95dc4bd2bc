/*
 * A Windows Forms dialog that sets a new password for the ContextStaticVaris.RBSMS entry chosen by
 * roleTag. On load it reads the 12 stored previous passwords. Each edit in either password box
 * re-runs passwordRequirements, which colours five rule labels, and the change button is enabled
 * only when every rule passes and both boxes match. The click handler repeats these checks,
 * rejects reused or default passwords, writes the new history and password back, shows a
 * confirmation and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DeviceDataSet;
using BasicControls.Resources;
using System.Text.RegularExpressions;


namespace Utility
{
	public class FormEditRole : Form
	{
		/// <summary>
		/// Rebuilt on every passwordRequirements call, with indices 0..4 matching rule labels 1..5.
		/// </summary>
		private Label[] Labelrules;

		private string m_Role;

		private string m_UserName;

		private int m_RoleTag;

		/// <summary>
		/// When true, the old-password box is shown and must hold CAccessControl.DefaultAdmPwd
		/// before a change is accepted.
		/// </summary>
		private bool m_MatchDefPass;

		private IContainer components;

		private Label userNamelbl;

		private Label passwordLbl;

		private TextBox edit_Password;

		private Button btnCancel;

		private TextBox confirmPassword;

		private Label label1;

		private Label lblNotMatch;

		private Button btnChangePassword;

		private TextBox edit_UserName;

		private Label label2;

		private Label labelRule1;

		private Label labelRule2;

		private Label labelRule4;

		private Label labelRule5;

		private Label labelRule3;

		private CheckBox chkBoxShowCharacters;

		private GroupBox groupBox1;

		private TextBox edit_PasswordOld;

		private Label passwordOldlbl;

		/// <summary>
		/// History loaded in FormEditUser_Load; index 0 is the most recent password.
		/// </summary>
		private List<String> savedPasswords = new List<String>();

		public FormEditRole(string role,string userName,int roleTag,bool matchDefPass=false)
		{
			InitializeComponent();
			m_Role = role;

			m_UserName = userName;
			m_RoleTag = roleTag;
			m_MatchDefPass = matchDefPass;

			// Sets the initial button state; the empty password fails rule 1, so the button starts
			// disabled.
			edit_Password_TextChanged(null, null);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		public string Password => edit_Password.Text;

		public string UserName => edit_UserName.Text;

		private void btnChangePassword_Click(object sender, EventArgs e)
		{
			try
			{
				// Checks run in order and each failure returns with the dialog still open: default
				// old password, rules, reuse, default new password, then confirmation match.
				if (m_MatchDefPass && edit_PasswordOld.Text != CAccessControl.DefaultAdmPwd)
				{
					CMessages.ShowErrorMessage("Errors have been encountered creating password, please enter default password in old password.", "");
					return;
				}
				if (!passwordRequirements())
				{
					CMessages.ShowErrorMessage("Errors have been encountered creating password, please check the rules", "");
					return;
				}

				// Ordinal, case-sensitive comparison, so "Abc" and "abc" count as different
				// passwords.
				if (savedPasswords.Any(pw => Password.Equals(pw)))
				{
					MessageBox.Show("Cannot change password.\n" + "New password cannot be the same as the previous 12 passwords.", "Authentication Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				if (edit_Password.Text == CAccessControl.DefaultAdmPwd)
				{
					CMessages.ShowErrorMessage(Resources.StringNotUseDefPwd, "");
					return;
				}

				if(confirmPassword.Text == edit_Password.Text)
				{
                    // Inserting at 0 shifts older entries back and the loop writes only indices
                    // 0..11, so the oldest of the 13 in memory is not stored.
                    savedPasswords.Insert(0, Password);
                    for (int x = 0; x < 12; x++)
                    {
                        CLastPassword lastPasswordObj = new CLastPassword();
                        lastPasswordObj.Index = x.ToString();
                        lastPasswordObj.Password = savedPasswords[x];
                        ContextStaticVaris.RBSMS[m_RoleTag].AccessLastPasswords.AddPassword(lastPasswordObj.Index, lastPasswordObj);
                    }
                    // The password itself is written only after the whole history has been stored.
                    ContextStaticVaris.RBSMS[m_RoleTag].Password = Password;
					lblNotMatch.Visible = false;
					DialogResult = DialogResult.OK;

					FormDecoy progressForm = new FormDecoy();
					progressForm.ShowProgBar = false;
					progressForm.Text = "Change Password";
					progressForm.label1.Text = "Password has been successfully changed.";
					progressForm.ProgressLimit = 1;
					progressForm.StartPosition = FormStartPosition.CenterScreen;
					// Modal, so Close runs only after the confirmation is dismissed.
					progressForm.ShowDialog(this);
					Close();
				}
				else
					lblNotMatch.Visible = true;
			}
			catch
			{
				// Any exception, such as a missing RBSMS entry or history index, ends up here with
				// a generic message.
				CMessages.ShowErrorMessage(Resources.StringErrorEncountered, "");
			}
		}

		private void FormEditUser_Load(object sender, EventArgs e)
		{
			lblNotMatch.Visible = false;
			// Reads exactly indices 0..11 of the stored history.
			for (int x = 0; x < 12; x++)
			{
                savedPasswords.Add(ContextStaticVaris.RBSMS[m_RoleTag].AccessLastPasswords[x].Password);
            }
			// Role strings other than "Administrator" and "Role" leave the designer layout
			// unchanged.
			makeSelection(m_Role);
		}

		private void makeSelection(string Role)
		{
			switch (Role)
			{
				case "Administrator":
					this.Text = "Change Administrator Password";
					edit_UserName.Text = m_UserName;
					edit_UserName.Enabled = false;
					edit_Password.Enabled = true;
					confirmPassword.Enabled = true;
					btnChangePassword.Enabled = false;
					edit_PasswordOld.Visible = m_MatchDefPass;
					passwordOldlbl.Visible = m_MatchDefPass;
					edit_PasswordOld.Select();

					if (!m_MatchDefPass)
					{
						// With the old-password row hidden, the user name moves into its slot so
						// no blank row is left.
						edit_UserName.Location = edit_PasswordOld.Location;
						userNamelbl.Location = passwordOldlbl.Location;
					}
					break;

				case "Role":
					this.Text = "Change Password";
					edit_UserName.Text = m_UserName;
					edit_UserName.Enabled = false;
					edit_Password.Enabled = true;
					confirmPassword.Enabled = true;
					btnChangePassword.Enabled = false;
					edit_UserName.Location = edit_PasswordOld.Location;
					userNamelbl.Location = passwordOldlbl.Location;
					edit_PasswordOld.Visible = m_MatchDefPass;
					passwordOldlbl.Visible = m_MatchDefPass;
					break;
            }
		}

		public void OnFormClosing(CancelEventArgs e)
		{
		}

		/// <summary>
		/// Wired to TextChanged of both edit_Password and confirmPassword, so it re-evaluates
		/// whichever box changes.
		/// </summary>
		private void edit_Password_TextChanged(object sender, EventArgs e)
		{
			if ((passwordRequirements()) && (edit_Password.Text == confirmPassword.Text))
			{
				btnChangePassword.Enabled = true;
			}
			else
				btnChangePassword.Enabled = false;
		}
		private bool passwordRequirements()
		{

			Labelrules = new Label[5];
			Labelrules[0] = labelRule1;
			Labelrules[1] = labelRule2;
			Labelrules[2] = labelRule3;
			Labelrules[3] = labelRule4;
			Labelrules[4] = labelRule5;
			string pass = edit_Password.Text;
			//checks for a too short or too long password
			if ((pass.Length<8)||(pass.Length>20))
			{
				labelRule1.ForeColor = Color.Red;
			}
			else
				labelRule1.ForeColor = Color.Black;

			//checks for uppercase
			if (!pass.Any(c => char.IsUpper(c)))
			{
				labelRule2.ForeColor = Color.Red;
			}
			else
				labelRule2.ForeColor = Color.Black;

			//checks for lowercase
			if (!pass.Any(c => char.IsLower(c)))
			{
				labelRule3.ForeColor = Color.Red;
			}
			else
				labelRule3.ForeColor = Color.Black;

			//checks for numbers
			if (!pass.Any(c => char.IsNumber(c)))
			{
				labelRule4.ForeColor = Color.Red;
			}
			else
				labelRule4.ForeColor = Color.Black;
			// \W matches any non-word character, and _ is added because \W excludes it; "Passw0rd"
			// passes rules 1 to 4 but fails here, so the method returns false.
			Regex search = new Regex(@"\W|_");
			if (!search.Match((pass)).Success)
			{
				labelRule5.ForeColor = Color.Red;
			}
			else
				labelRule5.ForeColor = Color.Black;

			// The result is read back from the label colours, so each rule must turn its label red
			// on failure for it to count.
			for (int x = 0; x < Labelrules.Length; x++)
			{
				if (Labelrules[x].ForeColor == Color.Red)
				{
					return false;
				}
			}
			return true;
		}

		private void chkBoxShowCharacters_CheckedChanged(object sender, EventArgs e)
		{
			if (chkBoxShowCharacters.Checked)
			{
				edit_Password.UseSystemPasswordChar = false;
				confirmPassword.UseSystemPasswordChar = false;
                // '\0' shows the characters; in the else branch UseSystemPasswordChar is true,
                // which takes precedence over the '*' set afterwards.
                edit_Password.PasswordChar = '\0';
				confirmPassword.PasswordChar = '\0';
			}
			else
			{
				edit_Password.UseSystemPasswordChar = true;
				confirmPassword.UseSystemPasswordChar = true;
				edit_Password.PasswordChar = '*';
				confirmPassword.PasswordChar = '*';
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; it also wires Load, both TextChanged handlers and both button clicks,
		/// and sets the Accept and Cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.userNamelbl = new System.Windows.Forms.Label();
			this.passwordLbl = new System.Windows.Forms.Label();
			this.edit_Password = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.confirmPassword = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblNotMatch = new System.Windows.Forms.Label();
			this.btnChangePassword = new System.Windows.Forms.Button();
			this.edit_UserName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labelRule1 = new System.Windows.Forms.Label();
			this.labelRule2 = new System.Windows.Forms.Label();
			this.labelRule4 = new System.Windows.Forms.Label();
			this.labelRule5 = new System.Windows.Forms.Label();
			this.labelRule3 = new System.Windows.Forms.Label();
			this.chkBoxShowCharacters = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.edit_PasswordOld = new System.Windows.Forms.TextBox();
			this.passwordOldlbl = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// userNamelbl
			// 
			this.userNamelbl.AutoSize = true;
			this.userNamelbl.Location = new System.Drawing.Point(16, 48);
			this.userNamelbl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.userNamelbl.Name = "userNamelbl";
			this.userNamelbl.Size = new System.Drawing.Size(83, 17);
			this.userNamelbl.TabIndex = 0;
			this.userNamelbl.Text = "User Name:";
			// 
			// passwordLbl
			// 
			this.passwordLbl.AutoSize = true;
			this.passwordLbl.Location = new System.Drawing.Point(16, 109);
			this.passwordLbl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.passwordLbl.Name = "passwordLbl";
			this.passwordLbl.Size = new System.Drawing.Size(140, 17);
			this.passwordLbl.TabIndex = 42;
			this.passwordLbl.Text = "Type New Password:";
			// 
			// edit_Password
			// 
			this.edit_Password.Location = new System.Drawing.Point(197, 106);
			this.edit_Password.Margin = new System.Windows.Forms.Padding(4);
			this.edit_Password.MaxLength = 20;
			this.edit_Password.Name = "edit_Password";
			this.edit_Password.Size = new System.Drawing.Size(237, 22);
			this.edit_Password.TabIndex = 1;
			this.edit_Password.UseSystemPasswordChar = true;
			this.edit_Password.TextChanged += new System.EventHandler(this.edit_Password_TextChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(332, 178);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(165, 42);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// confirmPassword
			// 
			this.confirmPassword.Location = new System.Drawing.Point(197, 136);
			this.confirmPassword.Margin = new System.Windows.Forms.Padding(4);
			this.confirmPassword.MaxLength = 20;
			this.confirmPassword.Name = "confirmPassword";
			this.confirmPassword.Size = new System.Drawing.Size(237, 22);
			this.confirmPassword.TabIndex = 2;
			this.confirmPassword.UseSystemPasswordChar = true;
			this.confirmPassword.TextChanged += new System.EventHandler(this.edit_Password_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 139);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(156, 17);
			this.label1.TabIndex = 46;
			this.label1.Text = "Confirm New Password:";
			// 
			// lblNotMatch
			// 
			this.lblNotMatch.AutoSize = true;
			this.lblNotMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNotMatch.ForeColor = System.Drawing.Color.Red;
			this.lblNotMatch.Location = new System.Drawing.Point(219, 20);
			this.lblNotMatch.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblNotMatch.Name = "lblNotMatch";
			this.lblNotMatch.Size = new System.Drawing.Size(182, 18);
			this.lblNotMatch.TabIndex = 47;
			this.lblNotMatch.Text = "Password does not Match";
			this.lblNotMatch.Visible = false;
			// 
			// btnChangePassword
			// 
			this.btnChangePassword.Enabled = false;
			this.btnChangePassword.Location = new System.Drawing.Point(131, 178);
			this.btnChangePassword.Margin = new System.Windows.Forms.Padding(4);
			this.btnChangePassword.Name = "btnChangePassword";
			this.btnChangePassword.Size = new System.Drawing.Size(165, 42);
			this.btnChangePassword.TabIndex = 4;
			this.btnChangePassword.Text = "Change Password";
			this.btnChangePassword.UseVisualStyleBackColor = true;
			this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
			// 
			// edit_UserName
			// 
			this.edit_UserName.Location = new System.Drawing.Point(197, 46);
			this.edit_UserName.Margin = new System.Windows.Forms.Padding(4);
			this.edit_UserName.MaxLength = 20;
			this.edit_UserName.Name = "edit_UserName";
			this.edit_UserName.Size = new System.Drawing.Size(237, 22);
			this.edit_UserName.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(40, 42);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(402, 17);
			this.label2.TabIndex = 0;
			this.label2.Text = "The following rules are checked as you change the password -";
			// 
			// labelRule1
			// 
			this.labelRule1.AutoSize = true;
			this.labelRule1.Location = new System.Drawing.Point(39, 71);
			this.labelRule1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelRule1.Name = "labelRule1";
			this.labelRule1.Size = new System.Drawing.Size(561, 17);
			this.labelRule1.TabIndex = 2;
			this.labelRule1.Text = "1. Minimum length must be 8 character(s) and maximum length must be 20 character" +
    "(s).";
			// 
			// labelRule2
			// 
			this.labelRule2.AutoSize = true;
			this.labelRule2.Location = new System.Drawing.Point(39, 101);
			this.labelRule2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelRule2.Name = "labelRule2";
			this.labelRule2.Size = new System.Drawing.Size(278, 17);
			this.labelRule2.TabIndex = 3;
			this.labelRule2.Text = "2. Must have at least one uppercase letter.";
			// 
			// labelRule4
			// 
			this.labelRule4.AutoSize = true;
			this.labelRule4.Location = new System.Drawing.Point(39, 155);
			this.labelRule4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelRule4.Name = "labelRule4";
			this.labelRule4.Size = new System.Drawing.Size(238, 17);
			this.labelRule4.TabIndex = 5;
			this.labelRule4.Text = "4. Must contain at least one number.";
			// 
			// labelRule5
			// 
			this.labelRule5.AutoSize = true;
			this.labelRule5.Location = new System.Drawing.Point(39, 183);
			this.labelRule5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelRule5.Name = "labelRule5";
			this.labelRule5.Size = new System.Drawing.Size(485, 17);
			this.labelRule5.TabIndex = 0;
			this.labelRule5.Text = "5. Must have at least one non-alphanumeric character (e.g., @, %, &, *, etc.).";
			// 
			// labelRule3
			// 
			this.labelRule3.AutoSize = true;
			this.labelRule3.Location = new System.Drawing.Point(39, 128);
			this.labelRule3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelRule3.Name = "labelRule3";
			this.labelRule3.Size = new System.Drawing.Size(278, 17);
			this.labelRule3.TabIndex = 4;
			this.labelRule3.Text = "3. Must have at least one lowercase letter.";
			// 
			// chkBoxShowCharacters
			// 
			this.chkBoxShowCharacters.AutoSize = true;
			this.chkBoxShowCharacters.Location = new System.Drawing.Point(456, 113);
			this.chkBoxShowCharacters.Margin = new System.Windows.Forms.Padding(4);
			this.chkBoxShowCharacters.Name = "chkBoxShowCharacters";
			this.chkBoxShowCharacters.Size = new System.Drawing.Size(137, 21);
			this.chkBoxShowCharacters.TabIndex = 3;
			this.chkBoxShowCharacters.Text = "Show Characters";
			this.chkBoxShowCharacters.UseVisualStyleBackColor = true;
			this.chkBoxShowCharacters.CheckedChanged += new System.EventHandler(this.chkBoxShowCharacters_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelRule3);
			this.groupBox1.Controls.Add(this.labelRule5);
			this.groupBox1.Controls.Add(this.labelRule4);
			this.groupBox1.Controls.Add(this.labelRule2);
			this.groupBox1.Controls.Add(this.labelRule1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(20, 236);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox1.Size = new System.Drawing.Size(608, 226);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Password Requirements";
			// 
			// edit_PasswordOld
			// 
			this.edit_PasswordOld.Location = new System.Drawing.Point(197, 76);
			this.edit_PasswordOld.Margin = new System.Windows.Forms.Padding(4);
			this.edit_PasswordOld.MaxLength = 20;
			this.edit_PasswordOld.Name = "edit_PasswordOld";
			this.edit_PasswordOld.Size = new System.Drawing.Size(237, 22);
			this.edit_PasswordOld.TabIndex = 48;
			this.edit_PasswordOld.UseSystemPasswordChar = true;
			this.edit_PasswordOld.Visible = false;
			// 
			// passwordOldlbl
			// 
			this.passwordOldlbl.AutoSize = true;
			this.passwordOldlbl.Location = new System.Drawing.Point(16, 79);
			this.passwordOldlbl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.passwordOldlbl.Name = "passwordOldlbl";
			this.passwordOldlbl.Size = new System.Drawing.Size(135, 17);
			this.passwordOldlbl.TabIndex = 49;
			this.passwordOldlbl.Text = "Type Old Password:";
			this.passwordOldlbl.Visible = false;
			// 
			// FormEditRole
			// 
			this.AcceptButton = this.btnChangePassword;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(660, 480);
			this.Controls.Add(this.edit_PasswordOld);
			this.Controls.Add(this.passwordOldlbl);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chkBoxShowCharacters);
			this.Controls.Add(this.edit_UserName);
			this.Controls.Add(this.btnChangePassword);
			this.Controls.Add(this.lblNotMatch);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.confirmPassword);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.edit_Password);
			this.Controls.Add(this.passwordLbl);
			this.Controls.Add(this.userNamelbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEditRole";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change Password";
			this.Load += new System.EventHandler(this.FormEditUser_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}

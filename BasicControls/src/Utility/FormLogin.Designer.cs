namespace Utility
{
    partial class FormLogin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.userNamelbl = new System.Windows.Forms.Label();
            this.edit_UserName = new System.Windows.Forms.ComboBox();
            this.buttonLogOn = new System.Windows.Forms.Button();
            this.passwordLbl = new System.Windows.Forms.Label();
            this.edit_Password = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkBoxShowCharacters = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // userNamelbl
            // 
            this.userNamelbl.AutoSize = true;
            this.userNamelbl.Location = new System.Drawing.Point(11, 25);
            this.userNamelbl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.userNamelbl.Name = "userNamelbl";
            this.userNamelbl.Size = new System.Drawing.Size(83, 17);
            this.userNamelbl.TabIndex = 0;
            this.userNamelbl.Text = "User Name:";
            // 
            // edit_UserName
            // 
            this.edit_UserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edit_UserName.ForeColor = System.Drawing.Color.Blue;
            this.edit_UserName.Location = new System.Drawing.Point(167, 25);
            this.edit_UserName.Margin = new System.Windows.Forms.Padding(4);
            this.edit_UserName.MaxLength = 16;
            this.edit_UserName.Name = "edit_UserName";
            this.edit_UserName.Size = new System.Drawing.Size(241, 24);
            this.edit_UserName.TabIndex = 40;
            // 
            // buttonLogOn
            // 
            this.buttonLogOn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonLogOn.Location = new System.Drawing.Point(164, 106);
            this.buttonLogOn.Margin = new System.Windows.Forms.Padding(4);
            this.buttonLogOn.Name = "buttonLogOn";
            this.buttonLogOn.Size = new System.Drawing.Size(119, 28);
            this.buttonLogOn.TabIndex = 42;
            this.buttonLogOn.Text = "Log On";
            this.buttonLogOn.UseVisualStyleBackColor = true;
            this.buttonLogOn.Click += new System.EventHandler(this.buttonLogOn_Click);
            // 
            // passwordLbl
            // 
            this.passwordLbl.AutoSize = true;
            this.passwordLbl.Location = new System.Drawing.Point(16, 71);
            this.passwordLbl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.passwordLbl.Name = "passwordLbl";
            this.passwordLbl.Size = new System.Drawing.Size(69, 17);
            this.passwordLbl.TabIndex = 42;
            this.passwordLbl.Text = "Password";
            // 
            // edit_Password
            // 
            this.edit_Password.ForeColor = System.Drawing.Color.Blue;
            this.edit_Password.Location = new System.Drawing.Point(167, 68);
            this.edit_Password.Margin = new System.Windows.Forms.Padding(4);
            this.edit_Password.MaxLength = 20;
            this.edit_Password.Name = "edit_Password";
            this.edit_Password.Size = new System.Drawing.Size(241, 22);
            this.edit_Password.TabIndex = 41;
            this.edit_Password.UseSystemPasswordChar = true;
            this.edit_Password.TextChanged += new System.EventHandler(this.edit_Password_TextChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(291, 106);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(119, 28);
            this.btnCancel.TabIndex = 44;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkBoxShowCharacters
            // 
            this.chkBoxShowCharacters.AutoSize = true;
            this.chkBoxShowCharacters.Location = new System.Drawing.Point(20, 112);
            this.chkBoxShowCharacters.Margin = new System.Windows.Forms.Padding(4);
            this.chkBoxShowCharacters.Name = "chkBoxShowCharacters";
            this.chkBoxShowCharacters.Size = new System.Drawing.Size(137, 21);
            this.chkBoxShowCharacters.TabIndex = 45;
            this.chkBoxShowCharacters.Text = "Show Characters";
            this.chkBoxShowCharacters.UseVisualStyleBackColor = true;
            this.chkBoxShowCharacters.CheckedChanged += new System.EventHandler(this.chkBoxShowCharacters_CheckedChanged);
            // 
            // FormLogin
            // 
            this.AcceptButton = this.buttonLogOn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 149);
            this.Controls.Add(this.chkBoxShowCharacters);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.edit_Password);
            this.Controls.Add(this.passwordLbl);
            this.Controls.Add(this.buttonLogOn);
            this.Controls.Add(this.edit_UserName);
            this.Controls.Add(this.userNamelbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log On";
            this.Load += new System.EventHandler(this.FormPassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public string Password
        {
            get
            {
                return edit_Password.Text;
            }
        }

        public string UserName
        {
            get
            {
                return edit_UserName.Text;
            }
        }

        private System.Collections.Generic.Dictionary<string, string> rolesList = new System.Collections.Generic.Dictionary<string,string>();



        private System.Windows.Forms.Label userNamelbl;
        private System.Windows.Forms.ComboBox edit_UserName;
        private System.Windows.Forms.Button buttonLogOn;
        private System.Windows.Forms.Label passwordLbl;
        private System.Windows.Forms.TextBox edit_Password;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkBoxShowCharacters;
    }
}

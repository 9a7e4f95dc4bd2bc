/*
 * Edits the security banner setting. On load it takes the collection returned by
 * CreateSetting("STATUS") and splits its last entry into an enabled flag and message text for the
 * checkbox and text box. Save clears that same collection, adds a single entry, then saves the
 * system settings to settings_ini.xml.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DeviceDataSet;

namespace Main
{
	public class FormStatusScreen : Form
	{
		/// <summary>
		/// Set in the Load handler and reused by button1_Click, so saving depends on Load having
		/// run first.
		/// </summary>
		private CStringCollection m_AddressListOriginal;

		private string text;

		private IContainer components;

		private TextBox textBox1;

		private CheckBox checkBox1;

		private Button button1;

		public FormStatusScreen()
		{
			InitializeComponent();
		}

		private void FormStatusScreen_Load(object sender, EventArgs e)
		{
			m_AddressListOriginal = CDataSet.DataSet.SystemSettings.CreateSetting("STATUS");
			string[] array = new string[2];
			// Only the last entry survives the loop. With no entries the array stays two nulls, so
			// the box is unchecked.
			foreach (string item in m_AddressListOriginal)
			{
				// The split is limited to two parts, so later semicolons stay in the message:
				// "1;a;b" gives "1" and "a;b". An entry with no ';' gives one element, and reading
				// array[1] then throws.
				array = item.ToString().Split(new char[] { ';' }, 2);
			}
			// Only an exact "1" checks the box. "0" or any other value leaves it unchecked.
			if (array[0] == "1")
			{
				checkBox1.Checked = true;
			}
			else
			{
				checkBox1.Checked = false;
			}
			textBox1.Text = array[1];
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Stored as "flag;text". For example "1;Authorized use only" saves an enabled banner.
			m_AddressListOriginal.Clear();
			if (checkBox1.Checked)
			{
				// Trim strips leading and trailing whitespace, including blank lines typed into
				// the multiline box.
				text = "1;" + textBox1.Text.Trim();
			}
			else
			{
				text = "0;" + textBox1.Text.Trim();
			}
			m_AddressListOriginal.Add("status", text);
			Savedefaultfile();
		}

		private void Savedefaultfile()
		{
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			// With an ID set, the file sits in a per-ID subfolder of LocalApplicationData.
			folderPath = ((CDataSet.DataSet.SystemSettings.ID == null) ? folderPath : (Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CDataSet.DataSet.SystemSettings.ID));
			folderPath += "\\settings_ini.xml";
			// Saves only to an existing file. Otherwise the change stays in memory only.
			if (System.IO.File.Exists(folderPath))
			{
				CDataSet.DataSet.SystemSettings.Save(folderPath);
			}
			else
			{
				Utility.CMessages.ShowErrorMessage("Failed to find the default file (settings_ini.xml).", "");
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

		private void InitializeComponent()
		{
			textBox1 = new System.Windows.Forms.TextBox();
			checkBox1 = new System.Windows.Forms.CheckBox();
			button1 = new System.Windows.Forms.Button();
			SuspendLayout();
			textBox1.Location = new System.Drawing.Point(17, 41);
			textBox1.Multiline = true;
			textBox1.Name = "textBox1";
			textBox1.Size = new System.Drawing.Size(461, 152);
			textBox1.TabIndex = 0;
			checkBox1.AutoSize = true;
			checkBox1.Location = new System.Drawing.Point(16, 15);
			checkBox1.Name = "checkBox1";
			checkBox1.Size = new System.Drawing.Size(183, 17);
			checkBox1.TabIndex = 1;
			checkBox1.Text = "Enable Security Banner Message";
			checkBox1.UseVisualStyleBackColor = true;
			button1.Location = new System.Drawing.Point(403, 204);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(75, 23);
			button1.TabIndex = 2;
			button1.Text = "Save";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new System.EventHandler(button1_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(495, 235);
			base.Controls.Add(button1);
			base.Controls.Add(checkBox1);
			base.Controls.Add(textBox1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.HelpButton = true;
			base.Name = "FormStatusScreen";
			Text = "Security Banner";
			base.Load += new System.EventHandler(FormStatusScreen_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

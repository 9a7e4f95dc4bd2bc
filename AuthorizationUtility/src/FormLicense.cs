/*
 * Shows whether this computer holds a valid factory licence and lets the user import one. Each
 * status refresh builds a new CFactoryAuthorization and calls ValidateLicense, which on success
 * also stamps and saves the licence's last launch date. Importing runs ImportLicense and then
 * refreshes the status whatever the outcome.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AuthorizationUtility
{
	/// <summary>
	/// Factory Mode Authorization: shows this computer's system ID and the state of its factory
	/// licence, and imports a licence file issued for it.
	/// </summary>
	public class FormLicense : Form
	{
		private readonly Label m_status = new Label { Location = new Point(12, 40), Size = new Size(380, 60) };

		public FormLicense()
		{
			Text = "Factory Mode Authorization";
			Label systemID = new Label { Text = "System ID: " + CFactoryAuthorization.SystemID, Location = new Point(12, 12), AutoSize = true };
			Button import = new Button { Text = "Import License...", Location = new Point(12, 108), Width = 130 };
			Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(312, 108) };
			import.Click += OnImport;
			Controls.AddRange(new Control[] { systemID, m_status, import, close });
			CancelButton = close;
			ClientSize = new Size(400, 144);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ShowStatus();
		}

		private void ShowStatus()
		{
			CFactoryAuthorization authorization = new CFactoryAuthorization(CLicenseInformation.DeviceName);
			// ExpireDate is read only on success. When no licence file exists License stays unset,
			// and the false branch never touches it.
			m_status.Text = authorization.ValidateLicense()
				? "This computer is authorized for factory mode until " + authorization.License.ExpireDate.ToShortDateString() + "."
				: "This computer is not authorized for factory mode.";
		}

		private void OnImport(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = "License files (*.lic)|*.lic|All files (*.*)|*.*" })
			{
				// Cancelling the file dialog returns before any import or status refresh.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				if (!new CFactoryAuthorization(CLicenseInformation.DeviceName).ImportLicense(dialog.FileName))
					MessageBox.Show(this, "The license is not valid for this computer.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The refresh re-reads the stored licence from disk, so the label shows what is
				// stored whether or not the import succeeded.
				ShowStatus();
			}
		}
	}
}

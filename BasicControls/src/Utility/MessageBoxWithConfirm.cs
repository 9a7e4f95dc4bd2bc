/*
 * Shows an OK/Cancel confirmation whose answer can be remembered in the current user's registry.
 * The constructor lays out the text, the optional bold font and the checkbox. ShowDialog consults
 * and records the registry value named by regValName.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Utility
{
	/// <summary>
	/// A confirmation box (OK/Cancel). With remChk it offers "Do not show this again"; that choice
	/// is kept under regValName and later boxes of that name answer OK without showing.
	/// </summary>
	public class MessageBoxWithConfirm : Form
	{
		private const string RegistryKey = @"Software\Becoware\IPSCOM_S7600";
		private readonly CheckBox m_remember;
		private readonly string m_regValName;

		public MessageBoxWithConfirm(string text, string title, bool isBold, int type, bool remChk, string regValName)
		{
			Text = title;
			m_regValName = regValName;
			Label label = new Label { Text = text, Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleCenter };
			if (isBold)
				label.Font = new Font(label.Font, FontStyle.Bold);
			m_remember = new CheckBox { Text = "Do not show this again", Visible = remChk, Location = new Point(12, 64), AutoSize = true };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 90) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 90) };
			Controls.AddRange(new Control[] { label, m_remember, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(320, 124);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Hides Form.ShowDialog rather than overriding it, so the registry check runs only when
		/// called through a MessageBoxWithConfirm reference.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			// Registry.GetValue returns null for a missing key or value, which never equals 1.
			if (m_remember.Visible && Equals(Registry.GetValue(@"HKEY_CURRENT_USER\" + RegistryKey, m_regValName, null), 1))
				return DialogResult.OK;
			DialogResult result = base.ShowDialog();
			// Only an OK answer with the box ticked is stored; Cancel leaves any earlier value
			// unchanged.
			if (m_remember.Visible && m_remember.Checked && result == DialogResult.OK)
				Registry.SetValue(@"HKEY_CURRENT_USER\" + RegistryKey, m_regValName, 1);
			return result;
		}
	}
}

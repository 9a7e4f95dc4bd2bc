using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>
	/// Utility ▸ SD Card Key Generator: a password for the SD card. Nothing in the tree says more of the key than
	/// the menu's text and its field name (sDCardPasswordToolStripMenuItem), so this is its plainest form: a newly
	/// generated random key of letters and digits from a cryptographic random source, shown read-only to be
	/// selected and copied; Generate makes another. Nothing is stored.
	/// </summary>
	public class FormSDCard : Form
	{
		private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
		private const int KeyLength = 16;
		private readonly TextBox m_Key = new TextBox { ReadOnly = true, Dock = DockStyle.Top, Font = new Font(FontFamily.GenericMonospace, 12) };

		public FormSDCard()
		{
			Text = "SD Card Key Generator";
			ClientSize = new Size(380, 70);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Button generate = new Button { Text = "Generate", Dock = DockStyle.Bottom };
			generate.Click += (s, e) => m_Key.Text = NewKey();
			Button close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(m_Key);
			Controls.Add(generate);
			Controls.Add(close);
			CancelButton = close;
			m_Key.Text = NewKey();
		}

		/// <summary>Bytes of 248 and above are drawn again, so that each of the 62 characters is equally likely.</summary>
		private static string NewKey()
		{
			StringBuilder key = new StringBuilder();
			byte[] random = new byte[1];
			using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
				while (key.Length < KeyLength)
				{
					generator.GetBytes(random);
					if (random[0] < 248)
						key.Append(Characters[random[0] % Characters.Length]);
				}
			return key.ToString();
		}
	}
}

/*
 * Shows a text with two captioned buttons that close the box as Yes or No; either button can be
 * shown disabled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Utility
{
	/// <summary>A message box with two buttons of given captions: the first answers Yes, the second No.</summary>
	public class MessageBoxWithCustomButtons : Form
	{
		public MessageBoxWithCustomButtons(string text, string title, string txtBtn1, string txtBtn2, bool enableBtn1, bool enableBtn2)
		{
			Text = title;
			Label label = new Label { Text = text, Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleCenter };
			// No Accept or Cancel button is set, so closing with the title bar's close box returns
			// Cancel rather than Yes or No.
			Button first = new Button { Text = txtBtn1, Enabled = enableBtn1, DialogResult = DialogResult.Yes, Location = new Point(60, 70), Width = 95 };
			Button second = new Button { Text = txtBtn2, Enabled = enableBtn2, DialogResult = DialogResult.No, Location = new Point(165, 70), Width = 95 };
			Controls.AddRange(new Control[] { label, first, second });
			ClientSize = new Size(320, 104);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}

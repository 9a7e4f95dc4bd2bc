using System.Drawing;
using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>
	/// Utility ▸ SD Card Key Generator. Nothing in the program says what key an SD card takes or from
	/// what input it is made (the SD-card files it reads, .OSC and metering files, are read without
	/// one), so this form makes none and says so.
	/// </summary>
	public class FormSDCard : Form
	{
		public FormSDCard()
		{
			Text = "SD Card Key Generator";
			ClientSize = new Size(380, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "No SD card key can be generated: this program holds no description of the SD card key." });
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}

/*
 * Asks for a non-negative whole number through a spin box and reports it as PresetValue.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Utility
{
	/// <summary>Asks for the value a counter is preset to.</summary>
	public class FormPresetEntry : Form
	{
		private readonly NumericUpDown m_value = new NumericUpDown { Maximum = int.MaxValue, Location = new Point(12, 12), Width = 200 };

		public FormPresetEntry()
		{
			Text = "Preset";
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(12, 44) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(100, 44) };
			Controls.AddRange(new Control[] { m_value, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(224, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
		}

		public int PresetValue
		{
			get { return (int)m_value.Value; }
			// The box's range is 0 to int.MaxValue, so assigning a negative value throws
			// ArgumentOutOfRangeException, and the int cast on reading never overflows.
			set { m_value.Value = value; }
		}
	}
}

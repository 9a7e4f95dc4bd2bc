/*
 * Builds a fixed-size About dialog whose centred label shows the program name, the application's
 * product version and the software version held in ContextStaticVaris. The Details button takes
 * that label text as the header of a longer report, which FormAboutDetails shows as a modal child.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BasicControls;
using DeviceDataSet;

namespace S7679_Module
{
	/// <summary>Help ▸ About: the program's name and version; Details opens FormAboutDetails (save to .txt).</summary>
	public class FormAbout : Form
	{
		public const string ProgramName = "IPScom";

		public FormAbout()
		{
			Text = "About " + ProgramName;
			ClientSize = new Size(360, 130);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = ProgramName + Environment.NewLine + "Version " + Application.ProductVersion + " (" + ContextStaticVaris.Software_Version + ")" };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button details = new Button { Text = "Details..." };
			// The lambda captures the label, so Details sees its text exactly as the constructor
			// built it.
			details.Click += (s, e) => ShowDetails(label.Text);
			// Right-to-left flow puts OK, added first, at the far right with Details to its left.
			buttons.Controls.AddRange(new Control[] { ok, details });
			Controls.Add(label);
			Controls.Add(buttons);
			AcceptButton = ok;
		}

		/// <summary>The name and version, then the system and each loaded assembly with its version.</summary>
		private void ShowDetails(string header)
		{
			// The two-line header is joined into one line, and the loaded assemblies are sorted by
			// name, one "Name Version" per line.
			string details = header.Replace(Environment.NewLine, " ") + Environment.NewLine + Environment.NewLine
				+ "OS: " + Environment.OSVersion + Environment.NewLine + "CLR: " + Environment.Version + Environment.NewLine + Environment.NewLine
				+ string.Join(Environment.NewLine, AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName()).OrderBy(n => n.Name).Select(n => n.Name + " " + n.Version));
			// The using block disposes the details dialog once ShowDialog returns.
			using (FormAboutDetails form = new FormAboutDetails { StrDetails = details, StrFilename = ProgramName + " About.txt" })
				form.ShowDialog(this);
		}
	}
}

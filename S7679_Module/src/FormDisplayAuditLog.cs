using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace S7679_Module
{
	/// <summary>
	/// Shows the text of a log file read-only. FormMain (View Firmware Update Log) passes
	/// (file, false, 0, false, true); the other arguments name nothing this view uses.
	/// </summary>
	public class FormDisplayAuditLog : Form
	{
		public readonly TextBox LogText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };

		public FormDisplayAuditLog(string file, bool a, int b, bool c, bool d)
		{
			Text = "Log - " + Path.GetFileName(file);
			Size = new Size(700, 500);
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(LogText);
			try
			{
				LogText.Text = File.ReadAllText(file);
				LogText.Select(0, 0);
			}
			catch (Exception ex)
			{
				CMessages.ShowErrorMessage(ex.Message, "Log");
			}
		}
	}
}

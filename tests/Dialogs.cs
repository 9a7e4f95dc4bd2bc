using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	internal static class Dialogs
	{
		// Runs job while a timer answers its modal dialogs: a file dialog gets the next path, a
		// message box is closed and its text kept, any other form goes to other.
		internal static List<string> Answer(Action job, string[] paths, Action<Form> other = null)
		{
			List<string> messages = new List<string>();
			int next = 0;
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						if (f.GetType().Name == "MessageBoxForm")
						{
							messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
							f.Close();
						}
						else if (f.ActiveControl is ComboBox && next < paths.Length)
						{
							f.ActiveControl.Text = paths[next++];
							((Button)f.AcceptButton).PerformClick();
						}
						else if (other != null && !(f.ActiveControl is ComboBox)) other(f);
						else f.Close();
					}
				};
				timer.Start();
				job();
			}
			return messages;
		}
	}
}

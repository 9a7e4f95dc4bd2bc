using System;
using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>Reclose Monitor File View (hidden menu item): the trip sequence view, opened empty.</summary>
	public class FormRecloseMonitorFileView : Form79MonitorFileMode
	{
		FormRecloseMonitorFileView() : base("", "Reclose Monitor File View") { }

		public static void ShowForm(Form owner)
		{
			using (FormRecloseMonitorFileView view = new FormRecloseMonitorFileView())
				view.ShowDialog(owner);
		}
	}
}

/*
 * Opens the shared event list as the SOE or the fault recorder viewer: faultRecorder chooses the
 * title, the error-message kind and the file filter, and no elapsed column is shown.
 */
using System;
using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>Sequence of Events Viewer, or with faultRecorder the Fault Recorder Event Viewer.</summary>
	public class FormSOEView : FormEventFileView
	{
		public FormSOEView(string file, bool faultRecorder)
			: base(faultRecorder ? "Fault Recorder Event Viewer" : "Sequence of Events Viewer", faultRecorder ? "FLT" : "SOE",
				faultRecorder ? "Fault Recorder File (*.flt)|*.flt|All Files (*.*)|*.*" : "SOE File (*.SOE)|*.SOE|All Files (*.*)|*.*", false)
		{
			// An empty path, as ShowForm passes, opens the viewer with an empty list.
			if (!string.IsNullOrEmpty(file))
				LoadFile(file);
		}

		public static void ShowForm(Form owner, bool faultRecorder)
		{
			using (FormSOEView view = new FormSOEView("", faultRecorder))
				view.ShowDialog(owner);
		}
	}
}

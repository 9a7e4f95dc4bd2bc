using System;
using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>
	/// Trip Sequence Viewer: the records of a TSE file (see FormEventFileView) with the time
	/// elapsed since the first record. "" opens it empty; Open... picks a file.
	/// </summary>
	public class Form79MonitorFileMode : FormEventFileView
	{
		public Form79MonitorFileMode(string file) : this(file, "Trip Sequence Viewer") { }

		protected Form79MonitorFileMode(string file, string title)
			: base(title, "TSE", "Trip Sequence File (*.TSE)|*.TSE|All Files (*.*)|*.*", true)
		{
			if (!string.IsNullOrEmpty(file))
				LoadFile(file);
		}
	}
}

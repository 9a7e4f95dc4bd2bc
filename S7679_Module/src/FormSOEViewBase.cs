/*
 * Shows a recording's events as a list. The constructor builds the columns, an Open button and an
 * info label, and LoadFile fills them. LoadFile reads the whole file, lets XMLreader find where
 * the config ends, checks the record part, then adds one row per 8-byte record, with its time from
 * RecordTime and its name from the config's trigger list. PickFile is also used by SDCFileConvert
 * and remembers the chosen folder through FileLocations.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace S7679_Module
{
	/// <summary>
	/// The list view shared by the SOE, fault recorder and trip sequence viewers. Their files are
	/// a config part (see XMLreader) followed by 8-byte little-endian records: UInt32 seconds since
	/// 1970-01-01, UInt16 milliseconds, UInt16 event number (an index into the config's trigger
	/// list).
	/// </summary>
	public class FormEventFileView : Form
	{
		public const int RecordSize = 8;
		public readonly ListView List = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
		public readonly Label Info = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
		readonly string m_Title, m_Kind;
		readonly bool m_Elapsed;

		protected FormEventFileView(string title, string kind, string filter, bool elapsed)
		{
			Text = m_Title = title;
			m_Kind = kind;
			m_Elapsed = elapsed;
			Size = new Size(640, 480);
			StartPosition = FormStartPosition.CenterParent;
			List.Columns.Add("No.", 50);
			List.Columns.Add("Date/Time", 170);
			List.Columns.Add("Event", 260);
			if (elapsed)
				List.Columns.Add("Elapsed (ms)", 100);
			Button open = new Button { Text = "Open...", Dock = DockStyle.Left };
			open.Click += delegate
			{
				string file = PickFile(filter);
				if (file != null) LoadFile(file);
			};
			Panel top = new Panel { Dock = DockStyle.Top, Height = 28 };
			top.Controls.Add(Info);
			top.Controls.Add(open);
			Controls.Add(List);
			Controls.Add(top);
		}

		public static string PickFile(string filter)
		{
			OpenFileDialog dlg = new OpenFileDialog { Filter = filter, InitialDirectory = FileLocations.SetDefaultPath() };
			if (dlg.ShowDialog() != DialogResult.OK)
				return null;
			FileLocations.SavePreviousPath(Path.GetDirectoryName(dlg.FileName));
			return dlg.FileName;
		}

		public static DateTime RecordTime(byte[] data, int pos)
		{
			// Example: seconds 86400 and milliseconds 500 give 1970-01-02 00:00:00.500.
			return new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt32(data, pos)).AddMilliseconds(BitConverter.ToUInt16(data, pos + 4));
		}

		/// <summary>Lists the records of file in file order; a file that is not one is reported.</summary>
		public bool LoadFile(string file)
		{
			List.Items.Clear();
			Info.Text = "";
			XMLreader config = new XMLreader();
			byte[] data = null;
			int start = -1;
			try
			{
				data = File.ReadAllBytes(file);
				// Gives the offset just past the first closing MAIN tag, or -1 when there is no
				// tag or the text before it is not XML.
				start = config.ReadConvertedFile(data);
			}
			catch (Exception ex)
			{
				CMessages.ShowErrorMessage(ex.Message, m_Kind);
				return false;
			}
			// The records must fill the rest exactly: with the config ending 16 bytes before the
			// end, there are two records. A file that is only a config passes and lists no rows.
			bool valid = start >= 0 && (data.Length - start) % RecordSize == 0;
			for (int p = start; valid && p < data.Length; p += RecordSize)
				valid = BitConverter.ToUInt16(data, p + 4) < 1000;
			if (!valid)
			{
				CMessages.ShowErrorMessage(file + " is not a valid " + m_Kind + " file.", m_Kind);
				return false;
			}
			string[] names = config.EventNames();
			List.BeginUpdate();
			for (int p = start; p < data.Length; p += RecordSize)
			{
				DateTime time = RecordTime(data, p);
				int ev = BitConverter.ToUInt16(data, p + 6);
				// Rows are numbered from 1 in file order.
				ListViewItem item = List.Items.Add(((p - start) / RecordSize + 1).ToString());
				item.SubItems.Add(time.ToString("MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture));
				// An event number past the end of the trigger list is shown as "Event n" and is
				// not rejected.
				item.SubItems.Add(ev < names.Length ? names[ev] : "Event " + ev);
				// The elapsed time is measured from the first record and cut to whole
				// milliseconds.
				if (m_Elapsed)
					item.SubItems.Add(((long)(time - RecordTime(data, start)).TotalMilliseconds).ToString());
			}
			List.EndUpdate();
			// Absent config values show as empty text.
			Info.Text = string.Format("{0}  {1}  SN {2}", config.ConfigValue("NAME"), config.ConfigValue("FIRMWARE"), config.ConfigValue("SN"));
			Text = m_Title + " - " + Path.GetFileName(file);
			return true;
		}
	}
}

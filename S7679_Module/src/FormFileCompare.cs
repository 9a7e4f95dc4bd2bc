/*
 * Loads each of two chosen files into a fresh setpoint set built for the firmware version stored
 * in that file, then lists the setpoints whose raw values differ. Compare is the button handler.
 * The static Differences does the work through Load, which for a control file first copies its
 * setpoint entry into a temporary file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DeviceDataSet;
using Setpoint;
using Utility;

namespace S7679_Module
{
	/// <summary>
	/// File ▸ Compare: the user picks two control files (mode 1, .sup) or two setpoint files (mode 0, .spf);
	/// the setpoints whose values differ are listed with the value in each file.
	/// </summary>
	public class FormFileCompare : Form
	{
		/// <summary>
		/// Mode 1 means control files, and any other value is treated as setpoint files.
		/// </summary>
		private readonly int m_mode;
		public TextBox textFile1, textFile2;
		public Button buttonCompare;
		public ListView listViewDifferences;
		public Label labelResult;

		public FormFileCompare(int mode, string firstFile, string secondFile)
		{
			m_mode = mode;
			Text = mode == 1 ? "Compare .sup Files" : "Compare .spf Files";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(640, 420);
			TableLayoutPanel files = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, AutoSize = true };
			// Each AddFileRow call fills the three columns (caption, path, browse), so both file
			// rows line up.
			textFile1 = AddFileRow(files, "File 1", firstFile);
			textFile2 = AddFileRow(files, "File 2", secondFile);
			buttonCompare = new Button { Text = "Compare" };
			buttonCompare.Click += (s, e) => Compare();
			labelResult = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
			// The button and the result label take the first two cells of the third row.
			files.Controls.Add(buttonCompare);
			files.Controls.Add(labelResult);
			listViewDifferences = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			listViewDifferences.Columns.Add("Setpoint", 240);
			listViewDifferences.Columns.Add("File 1", 180);
			listViewDifferences.Columns.Add("File 2", 180);
			// Docking starts from the last control added, so the file table takes the top and the
			// list fills the rest.
			Controls.Add(listViewDifferences);
			Controls.Add(files);
		}

		private TextBox AddFileRow(TableLayoutPanel table, string caption, string file)
		{
			TextBox text = new TextBox { Text = file ?? "", Width = 480 };
			Button browse = new Button { Text = "...", Width = 30 };
			browse.Click += (s, e) =>
			{
				OpenFileDialog dialog = new OpenFileDialog { Filter = m_mode == 1 ? "M-7600 File (*.sup)|*.sup" : "Setpoint File (*.spf)|*.spf", InitialDirectory = FileLocations.SetDefaultPath() };
				if (dialog.ShowDialog(this) == DialogResult.OK)
					text.Text = dialog.FileName;
			};
			table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
			table.Controls.Add(text);
			table.Controls.Add(browse);
			return text;
		}

		/// <summary>Lists the differences of the two chosen files, or says that there are none.</summary>
		public void Compare()
		{
			listViewDifferences.Items.Clear();
			try
			{
				// Any exception from either file, such as a missing entry or an unreadable
				// firmware version, ends in the one corrupted-file message.
				List<string[]> differences = Differences(textFile1.Text, textFile2.Text, m_mode == 1);
				foreach (string[] row in differences)
					listViewDifferences.Items.Add(new ListViewItem(row));
				labelResult.Text = differences.Count == 0 ? "The files have no difference." : differences.Count + " setpoint(s) differ.";
			}
			catch
			{
				labelResult.Text = "";
				CMessages.ShowErrorMessage(Resources.Resources.StringFileCorrupted, "Compare");
			}
		}

		/// <summary>Each row: group / setpoint, its value in the first file, its value in the second.</summary>
		public static List<string[]> Differences(string file1, string file2, bool superFiles)
		{
			// Both sets come from the same system definition through CreateSetpointsSet, so each
			// group and setpoint ID of the first set is looked up in the second.
			CSetpointsSet first = Load(file1, superFiles), second = Load(file2, superFiles);
			List<string[]> rows = new List<string[]>();
			foreach (CSetpoints sps in first)
				foreach (CSetpoint sp in sps)
				{
					CSetpoint other = second[sps.ID][sp.ID];
					// Only SP and FA setpoints are compared, skipping IDs ending in ".H". Raw
					// Value32 values decide a difference, while the row shows each value's
					// EnumValue text.
					if ((sp.Ctrl == "SP" || sp.Ctrl == "FA") && !sp.ID.EndsWith(".H") && sp.Value32 != other.Value32)
						rows.Add(new string[] { sps.ID + " / " + sp.ID, sp.EnumValue, other.EnumValue });
				}
			return rows;
		}

		/// <summary>The setpoints of a setpoint file, or of the one inside a control file; throws when the file is unreadable.</summary>
		private static CSetpointsSet Load(string file, bool superFile)
		{
			string spf = file;
			if (superFile)
			{
				spf = Path.GetTempFileName();
				// The temporary file gets the entry named c_twSPF. If several entries match, the
				// last write wins.
				foreach (KeyValuePair<string, byte[]> entry in CArchiveSuperFile.ReadImage(file))
					if (entry.Key == ContextStaticVaris.c_twSPF)
						File.WriteAllBytes(spf, entry.Value);
			}
			try
			{
				string firmware = CArchive.GetIndividualSetpoint(spf, "FIRMVER");
				// A result of "catch" or an empty string means no usable firmware version, so the
				// file counts as unreadable.
				if (firmware == "catch" || firmware == "")
					throw new InvalidDataException(file);
				// The device is always built as M-7679, so only the firmware version read from the
				// file varies.
				CSetpointsSet set = FormContextBase.CreateSetpointsSet(new CDevice(150, "M-7679"), firmware);
				CArchive.OpenSPFile(spf, set);
				return set;
			}
			finally
			{
				// The temporary copy is deleted even when loading throws, while a setpoint file
				// given directly is left alone.
				if (superFile)
					File.Delete(spf);
			}
		}
	}
}

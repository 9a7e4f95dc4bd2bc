/*
 * Exercises the main window's file handling through its real WinForms menus and dialogs. It covers
 * opening control files from the menu, the recent list and the command line, importing setpoint
 * files, and saving or discarding changes on close. It also checks the ROMFS image format and some
 * setpoint and edit-control rules. NewSup makes control files in a shared temp folder, creating
 * the CDataSet singleton through a throwaway FormMain when needed. Answer replies to modal dialogs
 * from a queue on a timer while the action blocks. All, Find and Menu walk the control and menu
 * trees by name, and PumpUntil pumps messages until a condition holds or 10 seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BasicControls;
using DeviceDataSet;
using Main;
using Microsoft.Win32;
using S7679_Module;
using Xunit;

namespace Tests
{
	/// <summary>The device screen and its files: File ▸ Open, recent files, command line, .spf import, closing with changes.</summary>
	public class DeviceScreenTests
	{
		/// <summary>
		/// Sets RunOnce and RunOnceSUP to True under the current user's key once, before any test
		/// here builds a FormMain.
		/// </summary>
		static DeviceScreenTests()
		{
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnce", "True");
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnceSUP", "True");
		}

		/// <summary>
		/// Every file these tests make goes into this one temp folder, which other test classes
		/// reach through internal access.
		/// </summary>
		internal static readonly string Dir = Path.Combine(Path.GetTempPath(), "devicescreentests");

		/// <summary>A new control file made as File ▸ New makes it.</summary>
		internal static string NewSup(string name, string model = "M-7679")
		{
			Directory.CreateDirectory(Dir);
			string path = Path.Combine(Dir, name);
			// A FormMain is built and disposed only to create CDataSet.DataSet when it does not
			// exist yet.
			if (CDataSet.DataSet == null)
				new FormMain(new string[0]).Dispose();
			// The file is made with the first version that KnownVersions lists for the model.
			FormFileNewSmartString.CreateFile(path, model, FormFileNewSmartString.KnownVersions(model)[0]);
			return path;
		}

		/// <summary>
		/// Runs the action answering each modal dialog in turn: a string clicks the button of that caption, or types
		/// the path into a file dialog; an Action gets the form. Returns "caption|text" of every dialog seen.
		/// </summary>
		internal static List<string> Answer(Action action, params object[] answers)
		{
			List<string> seen = new List<string>();
			// Queued answers are used one per dialog, in the order the dialogs are seen; once the
			// queue is empty, each dialog is simply closed.
			Queue<object> queue = new Queue<object>(answers);
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					// Every visible modal form is answered, not only message boxes, so a dialog
					// that stays open across ticks takes the next queued answer as well.
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
					{
						List<Control> all = All(f).ToList();
						// The text is read only when the form has msgbox_text; otherwise it is
						// null and the entry ends with "|".
						object text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
						seen.Add(f.Text + "|" + text);
						object answer = queue.Count > 0 ? queue.Dequeue() : null;
						if (answer is Action<Form>)
							((Action<Form>)answer)(f);
						else if (answer is string && all.Any(c => c.GetType().Name == "DirComboBox"))
						{
							// A form containing a DirComboBox is treated as a file dialog: the
							// path goes into the first plain ComboBox whose text has no "*.", and
							// then Open is clicked.
							all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*.")).Text = (string)answer;
							all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
						}
						else if (answer is string)
							all.OfType<Button>().First(b => b.Text.Replace("&", "") == (string)answer).PerformClick();
						else
							f.Close();
					}
				};
				timer.Start();
				action();
			}
			return seen;
		}

		internal static IEnumerable<Control> All(Control c)
		{
			// Depth-first, with each control listed before its children.
			return new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));
		}

		internal static Control Find(Form main, string name)
		{
			return All(main).First(c => c.Name == name);
		}

		static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
		{
			// Flattens the menu tree, recursing only into the drop-downs of ToolStripMenuItem
			// entries.
			return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem ? Items(((ToolStripMenuItem)i).DropDownItems) : new ToolStripItem[0]));
		}

		internal static ToolStripMenuItem Menu(Form main, string name)
		{
			// Returns null when no item has the name, and the command-line test relies on this.
			return (ToolStripMenuItem)Items(main.MainMenuStrip.Items).FirstOrDefault(i => i.Name == name);
		}

		static void PumpUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// Gives up after 10 seconds without failing; the caller's asserts catch a timeout.
			while (!done() && watch.ElapsedMilliseconds < 10000)
				Application.DoEvents();
		}

		[Fact]
		public void Open_ShowsDeviceScreen_RecentFilesReopen_AndMenuLeadsBack()
		{
			string sup = NewSup("open.sup");
			FormMain main = new FormMain(new string[0]);
			// The string answer is typed into the open-file dialog as the path.
			Answer(() => Menu(main, "openToolStripMenuItem").PerformClick(), sup);
			Assert.Equal("IPScom S-7679 (" + sup + ")", main.Text);
			Assert.Equal("500", Find(main, "CT RATIO").Text);
			Assert.False(Menu(main, "iEC61850ToolStripMenuItem").Enabled);

			Menu(main, "closeToolStripMenuItem").PerformClick();
			// Closing brings back the start menu strip and removes the setpoint tabs.
			Assert.Equal("menuStrip1", main.MainMenuStrip.Name);
			Assert.DoesNotContain(All(main), c => c.Name == "tabControlSetpoints");
			ToolStripMenuItem recent = Menu(main, "recentFilesToolStripMenuItem");
			// The first recent entry reopens the file that was just closed.
			recent.DropDownItems[0].PerformClick();
			Assert.Equal("IPScom S-7679 (" + sup + ")", main.Text);

			Menu(main, "closeToolStripMenuItem").PerformClick();
			File.Delete(sup);
			// With the file deleted, the recent entry reports it as missing and is removed from
			// the list.
			List<string> dialogs = Answer(() => recent.DropDownItems[0].PerformClick());
			Assert.Contains(dialogs, d => d.Contains("This file could not be found."));
			Assert.DoesNotContain(recent.DropDownItems.Cast<ToolStripItem>(), i => i.Text.EndsWith(sup));
			main.Dispose();
		}

		[Fact]
		public void CommandLineSup_OpensTheScreenOfItsFirmware()
		{
			string sup = NewSup("cmd7651.sup", "M-7651A");
			FormMain main = new FormMain(new[] { sup });
			main.Show();
			// The title changes only while messages are pumped, so the test waits for it to name
			// the file's model.
			PumpUntil(() => main.Text.Contains("S-7651A"));
			Assert.Equal("IPScom S-7651A (" + sup + ")", main.Text);
			Assert.Equal("M-7651A", CDataSet.DataSet.Device.DeviceName);
			// This model's menu has no IEC 61850 item at all, so Menu returns null.
			Assert.Null(Menu(main, "iEC61850ToolStripMenuItem"));
			Answer(() => main.Close());
			Assert.True(main.IsDisposed);
		}

		[Fact]
		public void InvalidSup_ReportsCorruptedFile_AndMainStaysUsable()
		{
			Directory.CreateDirectory(Dir);
			string bad = Path.Combine(Dir, "bad.sup");
			File.WriteAllText(bad, "not a control file");
			FormMain main = new FormMain(new string[0]);
			// The corrupt file is reported in a dialog; the window stays on the start menu and
			// IsFileNewOrOpen stays 0.
			List<string> dialogs = Answer(() => main.OpenFile(bad));
			Assert.Contains(dialogs, d => d.Contains(S7679_Module.Resources.Resources.StringFileCorrupted));
			Assert.Equal("menuStrip1", main.MainMenuStrip.Name);
			Assert.Equal(0, ContextStaticVaris.IsFileNewOrOpen);
			main.Dispose();
		}

		[Fact]
		public void CommandLineSpf_IsImported()
		{
			Directory.CreateDirectory(Dir);
			string spf = Path.Combine(Dir, "import.spf");
			if (CDataSet.DataSet == null)
				new FormMain(new string[0]).Dispose();
			// A local data flow and a device are installed so that a setpoints set can be built
			// and written out without any connection.
			CDataSet.DataSet.DataFlow = new CLocalDataFlow();
			CDataSet.DataSet.Device = new CDevice(150, "M-7679");
			Setpoint.CSetpointsSet set = FormContextBase.CreateSetpointsSet(CDataSet.DataSet.Device, "347031502");
			set["SYSTEM"]["CT RATIO"].InitValue(640);
			// The written file holds CT RATIO 640, and the window must show that value after the
			// import.
			CArchive.writeOutAllPoints(spf, set, set.Settings, false);

			FormMain main = new FormMain(new[] { spf });
			Assert.Equal("File Import", main.Text);
			Assert.Equal("640", Find(main, "CT RATIO").Text);
			// Once a file has been imported, the import menu item is disabled.
			Assert.False(MainWindowTests.Field<ToolStripMenuItem>(main, "importSpfFileToolStripMenuItem").Enabled);
			main.Dispose();
		}

		/// <summary>Opens the file, sets CT RATIO when a value is given, closes the main window with the answer.</summary>
		static List<string> EditAndClose(string sup, int? ctRatio, params object[] answers)
		{
			FormMain main = new FormMain(new string[0]);
			main.OpenFile(sup);
			if (ctRatio.HasValue)
				((EditBox)Find(main, "CT RATIO")).Text = ctRatio.ToString();
			main.Show();
			List<string> dialogs = Answer(() => main.Close(), answers);
			// The window must end up disposed unless the first answer was Cancel, and that
			// includes the case where no dialog was expected.
			Assert.Equal(answers.Length == 0 || answers[0] as string != "Cancel", main.IsDisposed);
			main.Dispose();
			return dialogs;
		}

		static int CtRatioIn(string sup)
		{
			// The setpoints are extracted from the control file as check.spf, and CT RATIO is read
			// from that extract.
			string spf = new CArchiveSuperFile().GetSetpointsFileFromSuperfile_ROMFS(sup, "M-7679", "check.spf");
			return int.Parse(CArchive.GetIndividualSetpoint(spf, "CT RATIO"));
		}

		[Fact]
		public void Closing_Unchanged_AsksNothing_CancelStays_YesSaves_NoDiscards()
		{
			string sup = NewSup("close.sup");
			Assert.Empty(EditAndClose(sup, null));
			// Cancel keeps the window open and the file unchanged, so CT RATIO stays at the new
			// file's 500.
			Assert.Contains("Save|The file has been changed. Do you want to save the changed settings? ", EditAndClose(sup, 600, "Cancel"));
			Assert.Equal(500, CtRatioIn(sup));
			EditAndClose(sup, 600, "Yes");
			Assert.Equal(600, CtRatioIn(sup));
			// No discards the 700 that was typed, so the 600 saved by Yes remains.
			EditAndClose(sup, 700, "No");
			Assert.Equal(600, CtRatioIn(sup));
		}

		[Fact]
		public void Romfs_RoundTrip_AndDamagedImagesAreRefused()
		{
			Directory.CreateDirectory(Dir);
			string image = Path.Combine(Dir, "image.sup");
			byte[] data = Enumerable.Range(0, 21).Select(i => (byte)i).ToArray();
			// Writes two entries, one of 21 bytes and one empty, so that both a padded entry and
			// an empty entry are covered.
			CArchiveSuperFile.WriteImage(image, "M-7679", new[] { new KeyValuePair<string, byte[]>("temp_working.spf", data), new KeyValuePair<string, byte[]>("empty", new byte[0]) });
			byte[] bytes = File.ReadAllBytes(image);
			// The image starts with the 8-byte ROMFS magic and is padded to a whole number of
			// 1024-byte blocks.
			Assert.Equal("-rom1fs-", Encoding.ASCII.GetString(bytes, 0, 8));
			Assert.Equal(0, bytes.Length % 1024);
			List<KeyValuePair<string, byte[]>> files = CArchiveSuperFile.ReadImage(image);
			// The entries come back in order with their contents intact, the empty one included.
			Assert.Equal(new[] { "temp_working.spf", "empty" }, files.Select(f => f.Key));
			Assert.Equal(data, files[0].Value);
			// An image without version.txt names no firmware, so it cannot be opened.
			Assert.Throws<InvalidDataException>(() => new CArchiveSuperFile().GetFirmwareTypeFromSuperfile_ROMFS(image));

			// Each copy flips bit 0x10 of one byte, and offset 0 lies in the magic checked above.
			// Every damaged copy must be refused with InvalidDataException.
			foreach (int damaged in new[] { 0, 40, 9 })
			{
				byte[] copy = (byte[])bytes.Clone();
				copy[damaged] ^= 0x10;
				File.WriteAllBytes(image, copy);
				Assert.Throws<InvalidDataException>(() => CArchiveSuperFile.ReadImage(image));
			}
			// An image cut down to its first 512 bytes is refused as well.
			File.WriteAllBytes(image, bytes.Take(512).ToArray());
			Assert.Throws<InvalidDataException>(() => CArchiveSuperFile.ReadImage(image));
		}

		[Fact]
		public void Setpoint_RoundsNegativeValues_AndAReferencedValueOutsideItsRangeTableSetsNoRange()
		{
			Setpoint.CSetpoint sp = new Setpoint.CSetpoint(-1000, 1000, 100, 1) { RealValue = -1.234 };
			// -1.234 must come out as -123 in Value32, not -124.
			Assert.Equal(-123, sp.Value32);

			Setpoint.CSetpointsSet set = new Setpoint.CSetpointsSet { m_Table = new Setpoint.CSetpointsSet() };
			// The range table lives in m_Table; T_RANGE has a single row, keyed "0", and it leads
			// to a Max of 10.
			set.m_Table.Add("T_RANGE", new Setpoint.CSetpoints("T_RANGE")).Add("0", new Setpoint.CSetpoint(0, 10, 1, 1));
			Setpoint.CSetpoint refSp = new Setpoint.CSetpoint("REF") { Parent = new Setpoint.CSetpoints("G") { Parent = set }, RefSps = new Setpoint.CSetpoints() };
			Setpoint.CSetpoint dependent = refSp.RefSps.Add("DEP", new Setpoint.CSetpoint("DEP") { Table = "T_RANGE", Max = 5 });
			// REF value 1 has no row in T_RANGE, so DEP keeps its own Max of 5; value 0 has a row,
			// which sets Max to 10.
			refSp.Value = 1;
			Assert.Equal(5, dependent.Max);
			refSp.Value = 0;
			Assert.Equal(10, dependent.Max);
		}

		[Fact]
		public void EditControls_MaxReadsBackAsSet_AndAnAcceptedPresetLeavesTheHostDialogOpen()
		{
			// With Scaled set to 10, Max must read back as the 50 that was set.
			EdBox box = new EdBox { Scaled = 10, Max = 50 };
			Assert.Equal(50, box.Max);

			using (Form host = new Form())
			{
				MechCounter counter = new MechCounter();
				host.Controls.Add(counter);
				host.Show();
				Button preset = (Button)Find(host, "buttonPreset");
				// Accepting the preset dialog with OK must leave the preset button's DialogResult
				// at None.
				Answer(() => preset.PerformClick(), "OK");
				Assert.Equal(DialogResult.None, preset.DialogResult);
			}
		}
	}
}

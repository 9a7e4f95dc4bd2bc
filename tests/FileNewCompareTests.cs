/*
 * Drives the main window's File ▸ New and File ▸ Compare menus and checks the smart file-name
 * builder. Menu, Find, Answer, NewSup and Dir come from DeviceScreenTests through using static.
 * New-file tests create a model file in a fresh folder and follow it through the window title and
 * the recent-files list. Compare tests edit and save one of two new setpoint files, then read the
 * difference list for both .sup files and for the .spf files extracted from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BasicControls;
using Main;
using S7679_Module;
using Utility;
using Xunit;
using static Tests.DeviceScreenTests;

namespace Tests
{
	/// <summary>File ▸ New (model and options) and File ▸ Compare (.sup / .spf).</summary>
	public class FileNewCompareTests
	{
		[Theory]
		[InlineData("m7679RecloserRelay", "M7679_6_5_5_H4_Sx_A_00_0_0_D-0347V03.15.02.sup", "IPScom S-7679 (")]
		[InlineData("m7651AFeederRelay", "M7651A_6_5_5_H4_Sx_0_00_0_0_D-0339V01.16.00.sup", "IPScom S-7651A (")]
		public void FileNew_CreatesTheNamedFile_OpensIt_CancelCreatesNothing(string menuItem, string name, string title)
		{
			// Emptying the folder first means the file checks see only this run's file.
			string dir = Path.Combine(Dir, menuItem);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
			FormMain main = new FormMain(new string[0]);
			Answer(() => Menu(main, menuItem).PerformClick(), "Cancel");
			Assert.Empty(Directory.GetFiles(dir));

			Answer(() => Menu(main, menuItem).PerformClick(), (Action<Form>)(f =>
			{
				((FormFileNewSmartString)f).textFolder.Text = dir;
				((FormFileNewSmartString)f).buttonOK.PerformClick();
			}));
			// The file name follows from the model and its default options; the title wraps the
			// full path as prefix + path + ")".
			string file = Path.Combine(dir, name);
			Assert.Equal(new[] { file }, Directory.GetFiles(dir));
			Assert.Equal(title + file + ")", main.Text);
			// After closing, the file is the newest recent-files entry.
			Menu(main, "closeToolStripMenuItem").PerformClick();
			Assert.EndsWith(file, Menu(main, "recentFilesToolStripMenuItem").DropDownItems[0].Text);
			main.OpenFile(file);
			Assert.Equal(title + file + ")", main.Text);
			main.Dispose();
		}

		[Fact]
		public void Compare_ListsExactlyTheChangedSetpoints_OfSupAndSpfFiles()
		{
			string first = NewSup("first.sup"), second = NewSup("second.sup");
			FormMain main = new FormMain(new string[0]);
			main.OpenFile(second);
			((EditBox)Find(main, "CT RATIO")).Text = "600";
			((CustomDropDown)Find(main, "NOMFREQ")).SelectedIndex = 0;
			main.Show();
			// Closing asks whether to save, and Yes writes the edits to second.
			Answer(() => main.Close(), "Yes");

			main = new FormMain(new string[0]);
			List<string[]> rows = null;
			string result = null;
			// compare fills both file boxes, runs the comparison, then copies every result row as
			// text and the result label before closing.
			Func<string, string, Action<Form>> compare = (a, b) => f =>
			{
				FormFileCompare form = (FormFileCompare)f;
				form.textFile1.Text = a;
				form.textFile2.Text = b;
				form.buttonCompare.PerformClick();
				rows = form.listViewDifferences.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
				result = form.labelResult.Text;
				f.Close();
			};
			// A row is the setting path, the first file's value and the second file's value;
			// SelectedIndex 0 reads as 50 Hz.
			string[][] expected = { new[] { "SYSTEM / NOMFREQ", "60 Hz", "50 Hz" }, new[] { "SYSTEM / CT RATIO", "500", "600" } };
			Answer(() => Menu(main, "controlFilesupToolStripMenuItem").PerformClick(), compare(first, second));
			Assert.Equal(expected, rows);
			Answer(() => Menu(main, "controlFilesupToolStripMenuItem").PerformClick(), compare(first, first));
			Assert.Empty(rows);
			Assert.Equal("The files have no difference.", result);

			CArchiveSuperFile superFile = new CArchiveSuperFile();
			string spf1 = Path.Combine(Dir, "first.spf"), spf2 = Path.Combine(Dir, "second.spf");
			// Both extractions are named temp.spf, so each is copied away at once.
			File.Copy(superFile.GetSetpointsFileFromSuperfile_ROMFS(first, "M-7679", "temp.spf"), spf1, true);
			File.Copy(superFile.GetSetpointsFileFromSuperfile_ROMFS(second, "M-7679", "temp.spf"), spf2, true);
			Answer(() => Menu(main, "legacyspfToolStripMenuItem").PerformClick(), compare(spf1, spf2));
			Assert.Equal(expected, rows);
			// Comparing a .sup against an .spf reports the file as corrupted.
			List<string> dialogs = Answer(() => new FormFileCompare(1, first, spf1).Compare());
			Assert.Contains(dialogs, d => d.Contains(S7679_Module.Resources.Resources.StringFileCorrupted));
			main.Dispose();
		}

		[Fact]
		public void SmartFileName_FollowsTheSelectorIndexes()
		{
			CSmartFileName name = new CSmartFileName();
			name.SetSmartFileName(1, 0, 2, 5, 6, 1, 0, 2, 1, "123", "V1");
			Assert.Equal("M7651A_5_S_S_VT_Ex_0_EE_1_123_V1", name.GetSmartFileName());
			name.UpdateReclose(true);
			name.UpdateFreq(1);
			name.UpdateEthernetHardware(1);
			// Each Update call changes one field in place; true leaves off the last two fields,
			// "123" and "V1".
			Assert.Equal("M7651A_6_S_S_VT_Ex_A_E0_1", name.GetSmartFileName(true));
			name.UpdateReclose(false);
			name.UpdateType(0);
			Assert.Equal("M7679_6_S_S_VT_Ex_A_E0_1", name.GetSmartFileName(true));
			name.UpdateBreaker(3);
			Assert.Equal("M7679_6_S_S_VT_Ex_W_E0_1", name.GetSmartFileName(true));
		}
	}
}

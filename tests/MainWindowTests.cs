/*
 * Builds FormMain in the test process with start-up flags and checks its menus, factory-mode
 * licensing, toolbar editing, banner settings and recent files. While an action runs, WithDialogs
 * closes every modal form on a 50 ms timer and records its type, caption and text, so tests can
 * assert on refusals. Field reads private controls by reflection. The static constructor marks the
 * one-time registry questions as answered before any window is built, and several tests build
 * FormMain again to check what persists across starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuthorizationUtility;
using DeviceDataSet;
using Main;
using Microsoft.Win32;
using Utility;
using Xunit;

namespace Tests
{
	/// <summary>The main window's own jobs, run in this process as Program.Main runs them.</summary>
	public class MainWindowTests
	{
		/// <summary>
		/// The static constructor runs once, before the class's first test builds a window.
		/// </summary>
		static MainWindowTests()
		{
			// The file-association questions are answered once per user; these values say they were.
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnce", "True");
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnceSUP", "True");
		}

		/// <summary>Runs the action, closing every modal dialog it opens; returns "type|caption|text" of each.</summary>
		internal static List<string> WithDialogs(Action action)
		{
			List<string> seen = new List<string>();
			using (Timer timer = new Timer { Interval = 50 })
			{
				// The Windows Forms timer ticks on the UI thread, so it runs inside a modal
				// dialog's message loop.
				timer.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						// Only message boxes have msgbox_text; other forms are described by the
						// texts of their controls joined with spaces.
						FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						seen.Add(f.GetType().Name + "|" + f.Text + "|" + (text != null ? text.GetValue(f) : string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))));
						f.Close();
					}
				};
				timer.Start();
				action();
			}
			return seen;
		}

		internal static T Field<T>(object form, string name)
		{
			// A missing field name makes GetValue throw on null.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static string SettingsFile
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IPSCOM", "settings_ini.xml"); }
		}

		[Fact]
		public void Start_OpensMenusWithFlags_AndCloses()
		{
			FormMain form = new FormMain(new[] { "-synchro", "-config", "-commdebug" });
			// Take(4) checks only the first four top-level menus.
			Assert.Equal(new[] { "File", "Communication", "Utility", "Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).Take(4).ToArray());
			Assert.True(ContextStaticVaris.UseConfigMode[0]);
			Assert.True(ContextStaticVaris.CommDllDebugMode);
			// Hidden synchro only comes with factory mode.
			Assert.False(ContextStaticVaris.UseHiddenSynchro && !FormPassword.FactoryModeEnabled);

			// Closing a form shown without a modal loop disposes it, and no dialog may appear on
			// the way.
			List<string> dialogs = WithDialogs(() => { form.Show(); form.Close(); });
			Assert.Empty(dialogs);
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void Factory_WithoutLicence_IsRefusedAndOffersAuthorization()
		{
			FormMain form = null;
			// The refusal appears during construction, so the constructor runs inside WithDialogs.
			List<string> dialogs = WithDialogs(() => form = new FormMain(new[] { "-factory" }));
			Assert.Contains(dialogs, d => d.Contains("not authorized for factory mode"));
			Assert.False(FormPassword.FactoryModeEnabled);
			Assert.True(Field<ToolStripMenuItem>(form, "factoryModeAuthorizationToolStripMenuItem").Available);

			using (FormLicense license = new FormLicense())
				Assert.Contains(license.Controls.Cast<Control>(), c => c.Text == "This computer is not authorized for factory mode.");
			form.Dispose();
		}

		[Fact]
		public void Licence_ForAnotherComputerOrExpired_IsRefused()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AuthorizationUtility", "M-76XX.lic");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			try
			{
				// Both licences are refused: one names another SystemID with 365 valid days; the
				// other names this computer but was issued two days ago with one valid day.
				foreach (string[] licence in new[] { new[] { "OTHER-PC", "365" }, new[] { CFactoryAuthorization.SystemID, "1" } })
				{
					CCollectionBase values = new CCollectionBase();
					values.Add("SystemID", licence[0]);
					values.Add("IssueDate", DateTime.Now.AddDays(-2).ToString("yyyy-MM-ddTHH:mm:ss"));
					values.Add("ValidDays", int.Parse(licence[1]));
					Assert.True(AuthorizationUtility.CArchive.SaveObjects(file, values, "LICENSE", "M-76XX"));
					Assert.False(new CFactoryAuthorization("M-76XX").ValidateLicense());
				}
			}
			finally
			{
				// finally removes the licence file even when an assertion fails.
				File.Delete(file);
			}
		}

		[Fact]
		public void Toolbar_EditAddsMenuItem_RefusesSubmenu_AndKeepsLayout()
		{
			FormMain form = new FormMain(new string[0]);
			ToolStrip toolbar = Field<ToolStrip>(form, "_ToolBar");
			MethodInfo drop = typeof(ToolStrip).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
			// OnDragDrop is protected, so it is invoked by reflection with a DataObject holding
			// the menu item.
			Action<string> dropMenuItem = name => drop.Invoke(toolbar, new object[] { new DragEventArgs(new DataObject(Field<ToolStripMenuItem>(form, name)), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });

			// The first context-menu item is clicked before the drops and the second after them.
			toolbar.ContextMenuStrip.Items[0].PerformClick();
			dropMenuItem("bannerSetupToolStripMenuItem");
			// newToolStripMenuItem opens a submenu, and the toolbar refuses it with a message.
			List<string> refused = WithDialogs(() => dropMenuItem("newToolStripMenuItem"));
			toolbar.ContextMenuStrip.Items[1].PerformClick();

			Assert.Contains(refused, d => d.Contains("Items that link to other menus cannot be placed in the Toolbar!"));
			Assert.DoesNotContain(toolbar.Items.Cast<ToolStripItem>(), i => i.Name == "newToolStripMenuItem");
			ToolStripItem button = toolbar.Items.Cast<ToolStripItem>().Single(i => i.Name == "bannerSetupToolStripMenuItem");
			// The added button opens the banner window.
			Assert.Contains(WithDialogs(() => button.PerformClick()), d => d.StartsWith("FormStatusScreen|"));
			form.Dispose();

			FormMain restarted = new FormMain(new string[0]);
			// A new window restores the layout, so the added button survives a restart.
			Assert.Contains(Field<ToolStrip>(restarted, "_ToolBar").Items.Cast<ToolStripItem>(), i => i.Name == "bannerSetupToolStripMenuItem");
			restarted.Dispose();
		}

		[Fact]
		public void BannerSetup_SavesOnlyOnceSettingsFileExists()
		{
			FormMain form = new FormMain(new string[0]);
			// Without the settings file the first save fails.
			File.Delete(SettingsFile);
			Func<string, List<string>> saveBanner = text => WithDialogs(() =>
			{
				using (FormStatusScreen banner = new FormStatusScreen())
				{
					banner.Show();
					Field<TextBox>(banner, "textBox1").Text = text;
					Field<CheckBox>(banner, "checkBox1").Checked = true;
					Field<Button>(banner, "button1").PerformClick();
				}
			});

			Assert.Contains(saveBanner("first"), d => d.Contains("Failed to find the default file (settings_ini.xml)."));
			// SaveToDefault creates the file; saving the banner afterwards raises no dialog.
			CDataSet.DataSet.SystemSettings.SaveToDefault();
			Assert.Empty(saveBanner("Authorized use only; all access is logged"));

			// After reloading, a new banner window shows the saved text.
			CDataSet.DataSet.SystemSettings.LoadFromDefault();
			using (FormStatusScreen reopened = new FormStatusScreen())
			{
				reopened.Show();
				Assert.Equal("Authorized use only; all access is logged", Field<TextBox>(reopened, "textBox1").Text);
			}
			form.Dispose();
		}

		[Fact]
		public void RecentFiles_PersistAcrossStarts_NewestFirst_AtMost16()
		{
			const string key = @"Software\Becoware\IPSCOM_S7600\MRU";
			// Clearing the key makes the list start empty, so only the None item shows.
			Registry.CurrentUser.DeleteSubKeyTree(key, false);
			List<string> clicked = new List<string>();
			ToolStripMenuItem owner = new ToolStripMenuItem("Recent Files"), none = new ToolStripMenuItem("None");
			RecentFiles recent = new RecentFilesInline(owner, none, (n, f) => clicked.Add(n + ":" + f), key, 16);
			Assert.Same(none, owner.DropDownItems[0]);
			// Seventeen adds with room for 16 drop f0. Adding f10 again moves it to the top
			// without a second entry, giving f10, f16, f15 … f1.
			for (int i = 0; i < 17; i++)
				recent.AddFile("/files/f" + i + ".sup");
			recent.AddFile("/files/f10.sup");
			// Index 1 counts from zero, so this removes f16 and leaves 15 entries.
			recent.RemoveFile(1);
			recent.SaveToRegistry();

			ToolStripMenuItem again = new ToolStripMenuItem("Recent Files");
			// The new list reads back the saved entries in the same order.
			new RecentFilesInline(again, new ToolStripMenuItem("None"), (n, f) => clicked.Add(n + ":" + f), key, 16);
			Assert.Equal(15, again.DropDownItems.Count);
			Assert.Equal("1 /files/f10.sup", again.DropDownItems[0].Text);
			Assert.Equal("2 /files/f15.sup", again.DropDownItems[1].Text);
			again.DropDownItems[1].PerformClick();
			// The click passes 1 while the item's text starts with 2.
			Assert.Equal(new[] { "1:/files/f15.sup" }, clicked);
		}
	}
}

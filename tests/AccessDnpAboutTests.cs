/*
 * Drives the main window's Access Permissions, Audit Log, SD card key, DNP editor and About menus
 * end to end. Each test clicks a menu item through Run, whose WinForms timer keeps ticking inside
 * the modal loops that click opens and hands each new modal form to the test's steps. Forms and
 * their private fields are reached by name through reflection. The fixture builds one FormMain per
 * test and, on dispose, removes the saved roles file and its temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeviceDataSet;
using Main;
using Microsoft.Win32;
using S7679_Module;
using Utility;
using Xunit;

namespace Tests
{
	/// <summary>Manage Access Permissions, View Audit Log, DNP Configuration Editor and About, opened from the main window's menus.</summary>
	public class AccessDnpAboutTests : IDisposable
	{
		readonly string m_Dir = Path.Combine(Path.GetTempPath(), "access-" + Guid.NewGuid().ToString("N"));
		readonly FormMain m_Main;

		public AccessDnpAboutTests()
		{
			Directory.CreateDirectory(m_Dir);
			// Both flags are written under the current user's key before FormMain is created.
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnce", "True");
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnceSUP", "True");
			m_Main = new FormMain(new string[0]);
		}

		public void Dispose()
		{
			// Saved roles would ask every later test's file for a role login.
			File.Delete(FormManageUsers.RolesFile);
			m_Main.Dispose();
			Directory.Delete(m_Dir, true);
		}

		static T Get<T>(object form, string name)
		{
			// A field name that does not exist makes GetField return null, so the test fails with
			// a null reference.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Click(Form f, Control button)
		{
			// Queued rather than clicked at once, so that a step returns before the dialog the
			// click opens starts its own modal loop.
			f.BeginInvoke((Action)(() => ((Button)button).PerformClick()));
		}

		static Control Find(Form f, string text)
		{
			// Searches the form's controls and their direct children only, and throws when none
			// has that text.
			return f.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).First(c => c.Text == text);
		}

		/// <summary>Clicks the menu item; each tick hands a newly topmost modal form to the next step (true = done with it),
		/// closes message boxes keeping their text, lets timed notices close themselves, and closes the rest.</summary>
		List<string> Run(string menuItem, params Func<Form, bool>[] steps)
		{
			List<string> messages = new List<string>();
			int next = 0;
			Form last = null;
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// The last modal visible form in OpenForms is the one most recently opened.
					Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Modal && o.Visible);
					// A message box is recognised by its private msgbox_text field.
					FieldInfo text = f == null ? null : f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (f == null || f is FormUtilityDelay) return;
					if (text != null)
					{
						messages.Add((string)text.GetValue(f));
						f.Close();
					}
					else if (next < steps.Length) { if (f != last && steps[next](f)) { next++; last = f; } }
					else f.Close();
				};
				timer.Start();
				// Returns only after every modal form the click opened has closed.
				Get<ToolStripMenuItem>(m_Main, menuItem).PerformClick();
			}
			// Fails when a step never ran or never returned true.
			Assert.Equal(steps.Length, next);
			return messages;
		}

		static Func<Form, bool> Answer(string path)
		{
			return f =>
			{
				// Any other form is left for a later tick, so the step waits for the file prompt.
				if (!(f.ActiveControl is ComboBox)) return false;
				f.ActiveControl.Text = path;
				((Button)f.AcceptButton).PerformClick();
				return true;
			};
		}

		static void Type(Form edit, string password)
		{
			Get<TextBox>(edit, "edit_Password").Text = password;
			// Both fields get the same text, so only the password rules decide whether Change is
			// enabled.
			Get<TextBox>(edit, "confirmPassword").Text = password;
		}

		[Fact]
		public void ManageUsers_PermissionAndPasswordPersist_AndAuditLogShowsThem()
		{
			// Starts from the default roles and an audit log holding only this test's entries.
			File.Delete(FormManageUsers.RolesFile);
			File.Delete(FormManageUsers.AuditLogFile);
			Run("manageAccountPermissionsToolStripMenuItem",
				f =>
				{
					ListView roles = Get<ListView>(f, "m_Roles");
					Assert.Equal(new[] { "Administrator", "User" }, roles.Items.Cast<ListViewItem>().Select(i => i.Text));
					roles.Items[1].Selected = true;
					// The audit log assertion below shows this change as PERM_VIEW_DATA going from
					// ReadOnly to Hide for User.
					Get<DataGridView>(f, "m_Permissions").Rows[0].Cells[2].Value = "Hide";
					Click(f, Get<Button>(f, "m_Password"));
					return true;
				},
				f =>
				{
					Type(f, "Abcdefg1_");
					Click(f, Get<Button>(f, "btnChangePassword"));
					return true;
				});

			// A new run reads the roles file again.
			ContextStaticVaris.RBSMS = new CRBSMS();
			new FormManageUsers(false, false, false, false, false, false).Dispose();
			CAccessRoles user = ContextStaticVaris.RBSMS["User"];
			Assert.Equal("Abcdefg1_", user.Password);
			// The newest entry of the password history is the new password.
			Assert.Equal("Abcdefg1_", user.AccessLastPasswords[0].Password);
			ContextStaticVaris.LoggedUser = user;
			Assert.Equal(ContextStaticVaris.Roles.Hide, ContextStaticVaris.GetFunctionPermission("PERM_VIEW_DATA"));
			// A function that was not touched keeps its ReadOnly permission.
			Assert.Equal(ContextStaticVaris.Roles.ReadOnly, ContextStaticVaris.GetFunctionPermission("PERM_VIEW_SP"));

			string[] shown = null;
			Run("viewAuditLogToolStripMenuItem", Answer(FormManageUsers.AuditLogFile), f =>
			{
				// Drops the first 20 characters of each nonblank line, leaving the part that
				// starts at the role name.
				shown = f.Controls.OfType<TextBox>().Single().Lines.Where(l => l != "").Select(l => l.Substring(20)).ToArray();
				return true;
			});
			// Sorting compares the entries without depending on the order in which they were
			// logged.
			Assert.Equal(new[] { "User\tFunction PERM_VIEW_DATA: ReadOnly -> Hide", "User\tPassword changed" }, shown.OrderBy(s => s));

			string txt = Path.Combine(m_Dir, "audit.txt");
			File.WriteAllText(txt, "");
			// An empty text file yields one error message and no viewer.
			Assert.Equal(new[] { "Not a valid Audit Log file." }, Run("viewAuditLogToolStripMenuItem", Answer(txt)));
		}

		/// <summary>FormEditRole's rules: a password breaking one keeps Change disabled; one of the last twelve is refused.</summary>
		[Fact]
		public void EditRole_RefusesRuleBreakingAndRepeatedPasswords()
		{
			ContextStaticVaris.RBSMS = new CRBSMS();
			CAccessRoles role = ContextStaticVaris.RBSMS.AddRoles("Op", new CAccessRoles { UserName = "Op", Password = "Old-pass1" });
			for (int i = 0; i < 12; i++)
				role.AccessLastPasswords.AddPassword(i.ToString(), new CLastPassword { Index = i.ToString(), Password = i == 3 ? "Used-pass1" : "" });
			List<string> messages = new List<string>();
			bool allDisabled = true;
			using (FormEditRole edit = new FormEditRole("Role", "Op", 0))
			using (Timer timer = new Timer { Interval = 100 })
			{
				edit.Shown += delegate
				{
					// Each one breaks a single rule: too short, no capital, no lower case, no
					// digit, no symbol, and too long at 21 characters.
					foreach (string bad in new[] { "Sh0rt_", "nocaps1_", "NOLOWER1_", "NoDigits_", "NoSymbol1", "Abcdefghij1234567890_" })
					{
						Type(edit, bad);
						allDisabled &= !Get<Button>(edit, "btnChangePassword").Enabled;
					}
					// This password meets every rule and is refused only because it is in the
					// history.
					Type(edit, "Used-pass1");
					Click(edit, Get<Button>(edit, "btnChangePassword"));
				};
				timer.Tick += delegate
				{
					// Once the refusal box is found, its text is kept, then it and the editor are
					// closed, which ends ShowDialog.
					Form box = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.GetType().Name == "MessageBoxForm");
					if (box == null) return;
					messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
					box.Close();
					edit.Close();
				};
				timer.Start();
				edit.ShowDialog();
			}
			Assert.True(allDisabled);
			Assert.Contains("previous 12 passwords", messages.Single());
			Assert.Equal("Old-pass1", role.Password);
		}

		/// <summary>File ▸ Open asks for a role once Manage Access Permissions has saved an enabled one.</summary>
		[Fact]
		public void RoleLogin_RefusesAWrongPasswordAndCancel_AndOpensTheFileForTheRightOne()
		{
			string sup = DeviceScreenTests.NewSup("login.sup");
			ContextStaticVaris.RBSMS = new CRBSMS();
			using (FormManageUsers users = new FormManageUsers(false, false, false, false, false, false))
			{
				// A saved role with a password makes File ▸ Open ask for a login.
				ContextStaticVaris.RBSMS["User"].Password = "Abcdefg1_";
				Assert.True(users.Save());
			}
			Func<string, Func<Form, bool>> login = password => f =>
			{
				Get<ComboBox>(f, "edit_UserName").SelectedItem = "User";
				Get<TextBox>(f, "edit_Password").Text = password;
				Click(f, Get<Button>(f, "buttonLogOn"));
				return true;
			};
			// A wrong password gives one message and leaves the file unopened.
			Assert.Equal(new[] { "Password entered do not match with selected Role." + Environment.NewLine + "File cannot be opened." },
				Run("openToolStripMenuItem", Answer(sup), login("wrong")));
			Run("openToolStripMenuItem", Answer(sup), f => { Click(f, Get<Button>(f, "btnCancel")); return true; });
			// After Cancel the main window keeps its first menu strip and still reports no open
			// file.
			Assert.Equal("menuStrip1", m_Main.MainMenuStrip.Name);
			Assert.Equal(0, ContextStaticVaris.IsFileNewOrOpen);

			Run("openToolStripMenuItem", Answer(sup), login("Abcdefg1_"));
			// With the right password the file opens and its path appears in the title.
			Assert.Equal("IPScom S-7679 (" + sup + ")", m_Main.Text);
			Assert.Equal("User", ContextStaticVaris.LoggedUser.UserName);
		}

		[Fact]
		public void SdCardKey_IsARandomKeyOfLettersAndDigits_AndGenerateMakesAnother()
		{
			string first = null, second = null;
			Run("sDCardPasswordToolStripMenuItem", f =>
			{
				TextBox key = Get<TextBox>(f, "m_Key");
				first = key.Text;
				((Button)Find(f, "Generate")).PerformClick();
				second = key.Text;
				// A writable key box would leave this step unfinished and fail Run's step count.
				return key.ReadOnly;
			});
			Assert.Matches("^[A-Za-z0-9]{16}$", first);
			Assert.Matches("^[A-Za-z0-9]{16}$", second);
			Assert.NotEqual(first, second);
		}

		[Fact]
		public void DnpEditor_SavesChangedValue_AndReadsItBack()
		{
			string file = Path.Combine(m_Dir, "dnp.spf");
			string id = null, changed = null;
			Run("m7679ToolStripMenuItem", f =>
			{
				DataGridView grid = Get<DataGridView>(f, "m_Grid");
				Assert.NotEqual(0, grid.Rows.Count);
				id = (string)grid.Rows[0].Cells[0].Value;
				DataGridViewCellCollection cells = grid.Rows[0].Cells;
				// Takes cell 3's value, or cell 2's when the current value already equals cell 3.
				changed = (string)(Equals(cells[1].Value, cells[3].Value) ? cells[2].Value : cells[3].Value);
				cells[1].Value = changed;
				Assert.Equal(changed, cells[1].Value);
				// Saves straight to a known path, so no save dialog opens.
				Assert.True(((FormPancakeDNP)f).Save(file));
				return true;
			});
			string read = null, text = Path.Combine(m_Dir, "notes.txt");
			File.WriteAllText(text, "not a setpoint file");
			// The text file's error is the only message expected; the setpoint file opened after
			// it is read without one.
			Assert.Equal(new[] { "Setpoint File is corrupt!" }, Run("m7679ToolStripMenuItem", f =>
			{
				// A wrong file is reported, and the editor still opens a setpoint file.
				f.BeginInvoke((Action)(() =>
				{
					((FormPancakeDNP)f).Open(text);
					((FormPancakeDNP)f).Open(file);
					// Reads the first row's value after the file has been reopened, for comparison
					// with the saved one.
					read = (string)Get<DataGridView>(f, "m_Grid").Rows[0].Cells[1].Value;
				}));
				return true;
			}));
			Assert.NotNull(id);
			Assert.Equal(changed, read);
		}

		[Fact]
		public void About_ShowsVersion_AndDetailsSaveTxt()
		{
			string file = Path.Combine(m_Dir, "about.txt");
			string label = null;
			Run("aboutToolStripMenuItem",
				f => { label = f.Controls.OfType<Label>().Single().Text; Click(f, Find(f, "Details...")); return true; },
				f => { Click(f, Find(f, "Save to .txt File")); return true; },
				Answer(file));
			// The About label carries the application's product version.
			Assert.Contains("Version " + Application.ProductVersion, label);
			// The saved file begins with the label's text, its line breaks turned into spaces.
			Assert.StartsWith(label.Replace(Environment.NewLine, " "), File.ReadAllText(file));
		}
	}
}

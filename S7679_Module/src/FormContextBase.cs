using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BasicControls;
using DeviceDataSet;
using Setpoint;

namespace S7679_Module
{
	/// <summary>
	/// The device screen shared by FormContext1 (M-7679) and FormContext7651 (M-7651A): the device's
	/// setpoints (CTRL "SP" of S7600_SYSTEM), one tab per group, each edited through the setpoint-bound
	/// control its type asks for (CustomDropDown for an ENUM setpoint, EditBox otherwise), and File ▸ Close
	/// back to the main window. CDeviceContext.SwitchContextFromMain moves these controls into the main
	/// window. With a local data flow the values come from the file: a control file (.sup) through its
	/// working files, or the imported import_file.spf; with a device they are read after its login.
	/// </summary>
	public class FormContextBase : Form
	{
		protected MenuStrip menuStripContext;
		protected ToolStripMenuItem fileToolStripMenuItem;
		protected ToolStripMenuItem closeToolStripMenuItem;
		protected TabControl tabControlSetpoints;
		protected Label labelStatus;
		private readonly string m_type;
		private readonly List<CSetpoints> m_shown = new List<CSetpoints>();
		private readonly List<Action> m_refresh = new List<Action>();

		public FormContextBase(Form owner, string firmware, string spfFile, string swVersion, string model, int deviceId)
		{
			m_type = model == "M-7651A" ? "339" : "347";
			ContextStaticVaris.Firmware_Version = firmware;
			try
			{
				ContextStaticVaris.FileSWVerInt = ContextStaticVaris.getVersionAsInt(swVersion);
			}
			catch
			{
			}
			CDataSet.DataSet.Device = new CDevice(deviceId, model);
			CSetpointsSet set = CDataSet.DataSet.SetpointsSet = CreateSetpointsSet(CDataSet.DataSet.Device, firmware);
			if (CDataSet.DataSet.DataFlow != null && CDataSet.DataSet.DataFlow.IsLocalMode)
			{
				string file = spfFile.EndsWith(".sup", StringComparison.OrdinalIgnoreCase) ? new CArchiveSuperFile().OpenWorkingFiles(spfFile, m_type)
					: spfFile != "" ? spfFile : Path.Combine(CArchiveSuperFile.WorkingFolder(m_type), "import_file.spf");
				CArchive.OpenSPFile(file, set);
			}
			BuildScreen(model, set);
		}

		/// <summary>The device's setpoints with their default values and texts (S7600_SYSTEM), for the given firmware.</summary>
		public static CSetpointsSet CreateSetpointsSet(CDevice device, string firmware)
		{
			string definition = Resources.Resources.S7600_SYSTEM;
			CSetpointsSet set = device.CreateSetpointsSetFromString(definition, new CSetpointsSet());
			set.Enums = device.createEnumsSetFromString(definition);
			set.Settings["SYSTEM"]["FIRMVER"] = firmware;
			if (firmware.Length >= 6)
				set.Settings["SYSTEM"]["FIRMWARE BOT VER"] = firmware.Substring(firmware.Length - 6);
			return set;
		}

		private void BuildScreen(string model, CSetpointsSet set)
		{
			SuspendLayout();
			Text = model;
			ClientSize = new Size(900, 540);
			tabControlSetpoints = new TabControl { Name = "tabControlSetpoints", Dock = DockStyle.Fill };
			foreach (CSetpoints sps in set)
			{
				TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, AutoSize = true };
				foreach (CSetpoint sp in sps)
				{
					if (sp.Ctrl != "SP" || sp.ID.EndsWith(".H"))
						continue;
					table.Controls.Add(new Label { Text = sp.ID, AutoSize = true, Anchor = AnchorStyles.Left });
					table.Controls.Add(CreateControl(sp, set));
					table.Controls.Add(new Label { Text = sp.Unit, AutoSize = true, Anchor = AnchorStyles.Left });
				}
				if (table.Controls.Count == 0)
					continue;
				m_shown.Add(sps);
				TabPage page = new TabPage(sps.ID) { Name = "tabPage" + sps.ID, AutoScroll = true };
				page.Controls.Add(table);
				tabControlSetpoints.TabPages.Add(page);
			}
			labelStatus = new Label { Name = "labelStatus", Dock = DockStyle.Bottom, Height = 20, Text = ContextStaticVaris.getFormattedFirmwareVersion("D-0", ContextStaticVaris.Firmware_Version) };
			closeToolStripMenuItem = new ToolStripMenuItem("&Close", null, closeToolStripMenuItem_Click) { Name = "closeToolStripMenuItem" };
			fileToolStripMenuItem = new ToolStripMenuItem("&File", null, closeToolStripMenuItem) { Name = "fileToolStripMenuItem" };
			menuStripContext = new MenuStrip { Name = "menuStripContext" };
			menuStripContext.Items.Add(fileToolStripMenuItem);
			// Controls dock from the last added: the menu on top, the status line at the bottom, the tabs fill the rest.
			Controls.Add(tabControlSetpoints);
			Controls.Add(labelStatus);
			Controls.Add(menuStripContext);
			MainMenuStrip = menuStripContext;
			ResumeLayout();
		}

		/// <summary>A drop-down of the setpoint's enum texts for an ENUM setpoint, else an edit box in its units.</summary>
		private Control CreateControl(CSetpoint sp, CSetpointsSet set)
		{
			string[] texts = sp.Ref == "ENUM" && set.Enums != null ? set.Enums[sp.Table] : null;
			if (texts != null)
			{
				CustomDropDown drop = new CustomDropDown { Name = sp.ID, Caption = "", Width = 200 };
				drop.AddRange(texts);
				drop.Bind(sp);
				drop.Validated += (sender, e) => SendToDevice(sp);
				m_refresh.Add(() => drop.Bind(sp));
				return drop;
			}
			EditBox box = new EditBox { Name = sp.ID, Width = 120 };
			box.BindingSetpoint(sp);
			// Each accepted keystroke reaches the setpoint, so a close straight after typing sees the change.
			box.ControlChanged += control =>
			{
				decimal typed;
				if (decimal.TryParse(box.Text, out typed) && (int)(typed * sp.Scale) >= sp.Min && (int)(typed * sp.Scale) <= sp.Max)
					sp.Value32 = (int)(typed * sp.Scale);
			};
			box.Validated += (sender, e) => SendToDevice(sp);
			m_refresh.Add(() => box.BindingSetpoint(sp));
			return box;
		}

		/// <summary>With a device connected, an edited setpoint is written to it when its control is left.</summary>
		private static void SendToDevice(CSetpoint sp)
		{
			CDataFlow flow = CDataSet.DataSet.DataFlow;
			if (flow != null && !flow.IsLocalMode && sp.IsChanged)
				flow.SaveData(sp);
		}

		/// <summary>A local file is opened after the role login (see RoleLogin); a device is initialised through its
		/// login (the factory login in a licensed factory session), then its setpoints are read.</summary>
		public int ContextAuthenticate(CDevice device, Utility.RecentFiles mru)
		{
			CDataFlow flow = CDataSet.DataSet.DataFlow;
			if (flow == null || flow.IsLocalMode)
				return RoleLogin();
			if (device != null)
				CDataSet.DataSet.Device = device;
			Dictionary<CAccessControl.ACCESS_LEVEL_TYPE, uint> access = new Dictionary<CAccessControl.ACCESS_LEVEL_TYPE, uint>();
			int type = ContextStaticVaris.type_of_authentification;
			// A licensed factory session logs in as factory; any other session with the user's login.
			bool factoryLogin = Utility.FormPassword.FactoryModeEnabled;
			int initialized = factoryLogin ? CDataSet.DataSet.Device.Initialize(CDataSet.DataSet.SetpointsSet, flow, ref access, ref type, ref factoryLogin)
				: CDataSet.DataSet.Device.Initialize(CDataSet.DataSet.SetpointsSet, flow, ref access, ref type);
			if (initialized != 1)
				return -1;
			foreach (CSetpoints sps in m_shown)
				flow.LoadData(sps);
			foreach (Action refresh in m_refresh)
				refresh();
			UpdateMenus();
			labelStatus.Text += "  " + flow.ConnectionName;
			return 0;
		}

		/// <summary>
		/// When the roles saved by Manage Access Permissions hold an enabled role (user management is off in factory
		/// mode), they are loaded into RBSMS and FormLogin logs one in. A wrong password or Cancel leaves the file
		/// closed: its working files are removed and the main window is back.
		/// </summary>
		private int RoleLogin()
		{
			if (Utility.FormPassword.FactoryModeEnabled || !File.Exists(FormManageUsers.RolesFile))
				return 0;
			ContextStaticVaris.RBSMS = FormManageUsers.ReadRoles(FormManageUsers.RolesFile);
			if (!ContextStaticVaris.RBSMS.Any(role => role.IsRoleEnabled))
				return 0;
			using (Utility.FormLogin login = new Utility.FormLogin())
				if (login.ShowDialog() == DialogResult.OK)
					return 0;
			new CArchiveSuperFile().ClearWorkingFiles(m_type);
			CDeviceContext.DeviceContext.SwitchContextToMain(false);
			return -1;
		}

		/// <summary>Starts or stops reading the device status register through the data flow's communication task.</summary>
		public void EnablePollTimer(bool enable)
		{
			CCommDataFlow flow = CDataSet.DataSet.DataFlow as CCommDataFlow;
			CSetpoint status = CDataSet.DataSet.SetpointsSet["INIT"]["SYSTEM STATUS"];
			if (flow == null)
				return;
			if (enable && !flow.CommTask.IsTaskExist("POLL"))
				flow.CommTask.AddReadTask("POLL", status.Register, 1, (id, buffer) => status.LoadFromDevice(buffer[0]), CDeviceContext.DeviceContext.MainForm);
			flow.CommTask.EnableTask("POLL", enable);
		}

		/// <summary>Enables the menu items that depend on the device's options.</summary>
		protected virtual void UpdateMenus()
		{
		}

		/// <summary>The way back to the main window: a changed file is offered for saving first (Cancel stays).</summary>
		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ContextStaticVaris.IsFileNewOrOpen != 0)
			{
				CSetpointsFile.SaveChangedSetpointsToFile(ContextStaticVaris.enableSEF);
				CArchiveSuperFile superFile = new CArchiveSuperFile();
				if (superFile.CompareFiles(CDeviceContext.DeviceContext.m_deviceType))
					return;
				superFile.ClearWorkingFiles(CDeviceContext.DeviceContext.m_deviceType);
				ContextStaticVaris.IsFileNewOrOpen = 0;
			}
			CDataFlow flow = CDataSet.DataSet.DataFlow;
			if (flow != null && !flow.IsLocalMode && flow.IsConnected)
				CDataSet.DataSet.Device.LogOut(CDataSet.DataSet.SetpointsSet, flow, true);
			if (flow != null)
				flow.Close();
			CDeviceContext.DeviceContext.SwitchContextToMain(false);
			CDataSet.DataSet.DataFlow = null;
		}

		/// <summary>Called when the context returns to the main window: stops polling.</summary>
		protected void ContextClosing()
		{
			if (CDataSet.DataSet.DataFlow is CCommDataFlow)
				EnablePollTimer(false);
		}
	}
}

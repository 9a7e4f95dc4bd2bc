using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DeviceDataSet;
using Setpoint;
using Utility;

namespace S7679_Module
{
	/// <summary>
	/// File ▸ New: the user picks the options of a control (frequency, current and voltage inputs, I/O,
	/// breaker, Ethernet hardware, IEC protocol, serial number, firmware version); CSmartFileName names the
	/// file from them. OK creates the control file (.sup) with the model's default setpoints in the chosen
	/// folder, adds it to the recent files and opens it in the device screen.
	/// </summary>
	public class FormFileNewSmartString : Form
	{
		private readonly string m_model;
		private readonly RecentFiles m_mru;
		private readonly CSmartFileName m_smartName = new CSmartFileName();
		private readonly TableLayoutPanel m_table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
		public ComboBox comboFrequency, comboPhase, comboGround, comboVoltage, comboIO, comboBreaker, comboEthernet, comboIEC, comboVersion;
		public TextBox textSerial, textFolder;
		public CheckBox checkReclose;
		public Label labelFileName;
		public Button buttonOK, buttonCancel;

		public FormFileNewSmartString(string model, RecentFiles mru)
		{
			m_model = model;
			m_mru = mru;
			Text = "New File - " + model;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(460, 420);
			comboFrequency = AddCombo("Frequency", 1, "50 Hz", "60 Hz");
			comboPhase = AddCombo("Phase Current Inputs", 1, "1 A", "5 A", "Sensor");
			comboGround = AddCombo("Ground Current Inputs", 1, "1 A", "5 A", "H", "M", "L", "Sensor");
			comboVoltage = AddCombo("Voltage Inputs", 0, "H4", "L4", "X4", "H6", "L6", "X6", "VT");
			comboIO = AddCombo("I/O", 0, "Standard", "Extended");
			comboBreaker = AddCombo("Breaker Type", 0, "A", "T", "V", "W", "S", "P");
			comboEthernet = AddCombo("Ethernet Hardware", 0, "None", "E0", "EE");
			comboIEC = AddCombo("IEC Protocol", 0, "None", "IEC 61850");
			comboVersion = AddCombo("Firmware Version", 0, KnownVersions(model).ToArray());
			// Only M-7651A lets the user change reclose; other models have it checked and locked.
			checkReclose = new CheckBox { Text = "Auto Reclose", Enabled = model == "M-7651A", Checked = model != "M-7651A", AutoSize = true };
			checkReclose.CheckedChanged += (s, e) => UpdateName();
			AddRow("", checkReclose);
			textSerial = new TextBox { Text = "0", Width = 200 };
			textSerial.TextChanged += (s, e) => UpdateName();
			AddRow("Serial Number", textSerial);
			textFolder = new TextBox { Text = FileLocations.SetDefaultPath(), Width = 200 };
			Button browse = new Button { Text = "...", Width = 30 };
			browse.Click += (s, e) =>
			{
				FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = textFolder.Text };
				if (dialog.ShowDialog(this) == DialogResult.OK)
					textFolder.Text = dialog.SelectedPath;
			};
			FlowLayoutPanel folder = new FlowLayoutPanel { AutoSize = true };
			folder.Controls.AddRange(new Control[] { textFolder, browse });
			AddRow("Folder", folder);
			labelFileName = new Label { AutoSize = true };
			AddRow("File Name", labelFileName);
			buttonOK = new Button { Text = "OK" };
			buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			buttonOK.Click += buttonOK_Click;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK });
			Controls.Add(m_table);
			Controls.Add(buttons);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			UpdateName();
		}

		/// <summary>The firmware versions S7600_SYSTEM knows for the model (DEVICES/&lt;model&gt;/*/@VERSION).</summary>
		public static List<string> KnownVersions(string model)
		{
			List<string> versions = new List<string>();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Resources.Resources.S7600_SYSTEM);
			foreach (XmlNode node in doc.DocumentElement.SelectNodes("DEVICES/" + model + "/*[@VERSION]"))
				versions.Add(node.Attributes["VERSION"].Value);
			return versions;
		}

		private ComboBox AddCombo(string caption, int selected, params string[] items)
		{
			ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
			combo.Items.AddRange(items);
			// A default index past the list leaves no selection instead of throwing.
			combo.SelectedIndex = items.Length > selected ? selected : -1;
			combo.SelectedIndexChanged += (s, e) => UpdateName();
			AddRow(caption, combo);
			return combo;
		}

		private void AddRow(string caption, Control control)
		{
			m_table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
			m_table.Controls.Add(control);
		}

		private void UpdateName()
		{
			// labelFileName is created late in the constructor. Updates before it exists are
			// skipped, and the constructor's final call fills the label.
			if (labelFileName == null)
				return;
			m_smartName.SetSmartFileName(m_model == "M-7651A" ? 1 : 0, comboFrequency.SelectedIndex, comboPhase.SelectedIndex, comboGround.SelectedIndex,
				comboVoltage.SelectedIndex, comboIO.SelectedIndex, comboBreaker.SelectedIndex, comboEthernet.SelectedIndex, comboIEC.SelectedIndex,
				textSerial.Text.Trim(), ContextStaticVaris.getFormattedFirmwareVersion("D-0", (string)comboVersion.SelectedItem));
			m_smartName.UpdateReclose(checkReclose.Checked);
			labelFileName.Text = m_smartName.GetSmartFileName() + ".sup";
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The name comes from the label, so the file gets exactly the name the user saw.
			string path = Path.Combine(textFolder.Text, labelFileName.Text);
			// With nothing selected, the cast at 508 gave null and the name holds no valid
			// version; this check stops before any file is written.
			if (comboVersion.SelectedItem == null || !Directory.Exists(textFolder.Text))
			{
				CMessages.ShowErrorMessage("Choose an existing folder and a firmware version.", "New File");
				return;
			}
			// An existing file is replaced only on Yes.
			if (File.Exists(path) && CMessages.ShowQuestionYesNo(path + " already exists. Do you want to replace it?", "New File") != DialogResult.Yes)
				return;
			string firmware = (string)comboVersion.SelectedItem;
			CreateFile(path, m_model, firmware);
			OpenFile(Owner, path, m_model, firmware, m_mru);
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>Writes a control file holding the model's default setpoints and the firmware version.</summary>
		public static void CreateFile(string path, string model, string firmware)
		{
			// Side effects: this replaces the global DataFlow, Device and Firmware_Version before
			// the setpoints are built.
			CDataSet.DataSet.DataFlow = new CLocalDataFlow();
			CDataSet.DataSet.Device = new CDevice(model == "M-7651A" ? 151 : 150, model);
			ContextStaticVaris.Firmware_Version = firmware;
			CSetpointsSet set = FormContextBase.CreateSetpointsSet(CDataSet.DataSet.Device, firmware);
			// The setpoints go through a temporary file that is read back as bytes and then
			// deleted.
			string spf = Path.GetTempFileName();
			CArchive.writeOutAllPoints(spf, set, set.Settings, false);
			List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
			files.Add(new KeyValuePair<string, byte[]>(ContextStaticVaris.c_twSPF, File.ReadAllBytes(spf)));
			// Uses the same formatter as the file name, so the stored version matches it.
			files.Add(new KeyValuePair<string, byte[]>(CArchiveSuperFile.VersionFileName, Encoding.ASCII.GetBytes(ContextStaticVaris.getFormattedFirmwareVersion("D-0", firmware))));
			File.Delete(spf);
			CArchiveSuperFile.WriteImage(path, model, files);
		}

		/// <summary>Opens the new file in the device screen the way File ▸ Open does, and lists it under the recent files.</summary>
		public static void OpenFile(Form owner, string path, string model, string firmware, RecentFiles mru)
		{
			CLocalDataFlow flow = new CLocalDataFlow();
			CDataSet.DataSet.DataFlow = flow;
			CDevice device = new CDevice(model == "M-7651A" ? 151 : 150, model);
			FormContextBase context = model == "M-7651A" ? (FormContextBase)new FormContext7651(owner, firmware, path, "") : new FormContext1(owner, firmware, path, ContextStaticVaris.Software_Version);
			CDeviceContext.DeviceContext.SwitchContextFromMain(context);
			// A negative result returns after the context switch, before the title, file name and
			// recent list are set.
			if (context.ContextAuthenticate(device, mru) < 0)
				return;
			CDeviceContext.DeviceContext.MainForm.Text = "IPScom " + (model == "M-7651A" ? "S-7651A " : "S-7679 ") + "(" + path + ")";
			CDeviceContext.DeviceContext.m_deviceType = model == "M-7651A" ? "339" : "347";
			ContextStaticVaris.IsFileNewOrOpen = 2;
			flow.LocalFileName = path;
			// mru may be null; the file is then not listed.
			if (mru != null)
				mru.AddFile(path);
		}
	}
}

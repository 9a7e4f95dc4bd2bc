using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceDataSet;
using Setpoint;
using Utility;

namespace S7679_Module
{
	/// <summary>
	/// Utility ▸ DNP Configuration Editor: shows and edits the DNP setpoints of
	/// CDataSet.DataSet.SetpointsSet (every setpoint of a group whose ID names DNP, and every setpoint
	/// whose ID names DNP), and saves the set to a setpoint file (.spf) or reads one back through
	/// CArchive.writeOutAllPoints / CArchive.OpenSPFile.
	/// </summary>
	public class FormPancakeDNP : Form
	{
		private readonly DataGridView m_Grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
		private readonly List<CSetpoint> m_Setpoints;

		/// <summary>The program opens it with mode 0, the local setpoint set it has just built.</summary>
		public FormPancakeDNP(int mode)
		{
			Text = "DNP Configuration Editor - " + ContextStaticVaris.Firmware_Subfolder;
			ClientSize = new Size(600, 420);
			StartPosition = FormStartPosition.CenterScreen;
			m_Setpoints = DnpSetpoints(CDataSet.DataSet.SetpointsSet);
			foreach (string column in new[] { "Setpoint", "Value", "Min", "Max", "Unit" })
				m_Grid.Columns.Add(column, column);
			foreach (DataGridViewColumn column in m_Grid.Columns)
				column.ReadOnly = column.Name != "Value";
			m_Grid.Columns["Setpoint"].FillWeight = 250;
			m_Grid.CellValueChanged += Value_Changed;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
			Button save = new Button { Text = "Save..." };
			Button open = new Button { Text = "Open..." };
			save.Click += (s, e) => SaveAs();
			open.Click += (s, e) => OpenFile();
			buttons.Controls.AddRange(new Control[] { close, save, open });
			Controls.Add(m_Grid);
			Controls.Add(buttons);
			CancelButton = close;
			if (m_Setpoints.Count == 0)
				Controls.Add(new Label { Dock = DockStyle.Top, Text = "The setpoint set holds no DNP setpoints." });
			ShowValues();
		}

		/// <summary>The high word of a 32-bit pair (ID + ".H") is shown through its low word.</summary>
		public static List<CSetpoint> DnpSetpoints(CSetpointsSet set)
		{
			List<CSetpoint> list = new List<CSetpoint>();
			foreach (CSetpoints sps in set)
				foreach (CSetpoint sp in sps)
					if ((sps.ID.IndexOf("DNP", StringComparison.OrdinalIgnoreCase) >= 0 || sp.ID.IndexOf("DNP", StringComparison.OrdinalIgnoreCase) >= 0)
						&& !(sp.Previous != null && sp.Previous.Is32Sp && sp.Previous.Next == sp))
						list.Add(sp);
			return list;
		}

		private static string Format(CSetpoint sp, int raw)
		{
			return ((double)raw / sp.Scale).ToString(CultureInfo.InvariantCulture);
		}

		private void ShowValues()
		{
			m_Grid.CellValueChanged -= Value_Changed;
			m_Grid.Rows.Clear();
			foreach (CSetpoint sp in m_Setpoints)
				m_Grid.Rows.Add(sp.ID, Format(sp, sp.Value32), Format(sp, sp.Min), Format(sp, sp.Max), sp.Unit);
			m_Grid.CellValueChanged += Value_Changed;
		}

		/// <summary>A typed value is taken at the setpoint's scale and kept within its range.</summary>
		private void Value_Changed(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || m_Grid.Columns[e.ColumnIndex].Name != "Value")
				return;
			CSetpoint sp = m_Setpoints[e.RowIndex];
			if (double.TryParse(Convert.ToString(m_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
			{
				sp.RealValue = value;
				sp.ValidateValue();
			}
			m_Grid.CellValueChanged -= Value_Changed;
			m_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Format(sp, sp.Value32);
			m_Grid.CellValueChanged += Value_Changed;
		}

		/// <summary>Stores the edited values and writes the whole set as a setpoint file.</summary>
		public bool Save(string fileName)
		{
			foreach (CSetpoint sp in m_Setpoints)
				sp.StoreValue();
			return CArchive.writeOutAllPoints(fileName, CDataSet.DataSet.SetpointsSet, CDataSet.DataSet.SetpointsSet.Settings, ContextStaticVaris.enableSEF);
		}

		/// <summary>Reads a setpoint file into the set and shows its DNP values; a file that is not one is reported.</summary>
		public void Open(string fileName)
		{
			try
			{
				CArchive.OpenSPFile(fileName, CDataSet.DataSet.SetpointsSet);
			}
			catch
			{
				CMessages.ShowErrorMessage("Setpoint File is corrupt!", "DNP Configuration Editor");
			}
			ShowValues();
		}

		private void SaveAs()
		{
			m_Grid.EndEdit();
			SaveFileDialog dlg = new SaveFileDialog { Filter = "Setpoint File (*.spf)|*.spf", InitialDirectory = FileLocations.SetDefaultPath() };
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			FileLocations.SavePreviousPath(Path.GetDirectoryName(dlg.FileName));
			if (!Save(dlg.FileName))
				CMessages.ShowErrorMessage("The DNP configuration could not be saved.", "DNP Configuration Editor");
		}

		private void OpenFile()
		{
			OpenFileDialog dlg = new OpenFileDialog { Filter = "Setpoint File (*.spf)|*.spf", InitialDirectory = FileLocations.SetDefaultPath() };
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			FileLocations.SavePreviousPath(Path.GetDirectoryName(dlg.FileName));
			Open(dlg.FileName);
		}
	}
}

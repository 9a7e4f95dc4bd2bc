/*
 * Edits the names in DigitalNameMap through a grid. OnLoad copies each channel id and name into a
 * row, the OK button's Save writes the name column back into the map by position, and Cancel
 * leaves the map as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
  /// <summary>
  /// Dialog that edits the display names of a device's digital channels. DigitalNameMap holds
  /// channel id to name; the names are written back only on OK.
  /// </summary>
  public class FormRenameDigitalChannel : Form
  {
    /// <summary>
    /// Must be set, with DeviceName, before the form loads.
    /// </summary>
    public CCollectionBase DigitalNameMap;
    public string DeviceName;

    DataGridView m_Grid = new DataGridView();

    public FormRenameDigitalChannel()
    {
      Size = new Size(420, 460);
      m_Grid.Dock = DockStyle.Fill;
      m_Grid.AllowUserToAddRows = false;
      m_Grid.AllowUserToDeleteRows = false;
      m_Grid.Columns.Add("Channel", "Channel");
      m_Grid.Columns.Add("Name", "Name");
      m_Grid.Columns[0].ReadOnly = true;
      m_Grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      // Save runs in the click handler, before the OK DialogResult closes the dialog.
      ok.Click += delegate { Save(); };
      Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(m_Grid);
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
    }

    protected override void OnLoad(EventArgs e)
    {
      Text = "Rename Digital Channels - " + DeviceName;
      for (int i = 0; i < DigitalNameMap.Count; i++)
      {
        m_Grid.Rows.Add(DigitalNameMap.GetKey(i), DigitalNameMap[i]);
      }
      base.OnLoad(e);
    }

    void Save()
    {
      // Commits a cell still being edited so its text reaches the loop.
      m_Grid.EndEdit();
      for (int i = 0; i < m_Grid.Rows.Count; i++)
      {
        // Row i is map entry i because rows were added in map order and adding or deleting rows is
        // off; a null cell value becomes an empty string.
        DigitalNameMap[i] = Convert.ToString(m_Grid.Rows[i].Cells[1].Value);
      }
    }
  }
}

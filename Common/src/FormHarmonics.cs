/*
 * Shows the RMS magnitude of every harmonic of one channel at the mark sample, as bars and as a
 * table. ShowForm creates or reuses the single window, binds the collection, stores the mark, sets
 * HarmonicWindowVisible and refills the channel list. Picking a channel stores its index in
 * PhaseSelection and redraws, SetMarkPostion moves the mark and redraws, and closing the window
 * clears the flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
  /// <summary>
  /// Modeless window showing the RMS magnitude of each harmonic of one channel at the mark
  /// position, as bars and as a table. One instance is kept and reused while it is open.
  /// </summary>
  public class FormHarmonics : Form
  {
    /// <summary>
    /// A closed modeless form is disposed, so ShowForm builds a new window when this is null or
    /// disposed.
    /// </summary>
    static public FormHarmonics Instance;

    CHarmonicsCollection m_Harmonics;
    ComboBox m_Channels = new ComboBox();
    ChartControl m_Chart = new ChartControl();
    ListView m_Table = new ListView();

    public FormHarmonics()
    {
      Text = "Harmonics";
      Size = new Size(560, 400);
      m_Channels.Dock = DockStyle.Top;
      m_Channels.DropDownStyle = ComboBoxStyle.DropDownList;
      // Setting SelectedIndex in ShowForm raises this too, which draws the first values.
      m_Channels.SelectedIndexChanged += delegate { m_Harmonics.PhaseSelection = m_Channels.SelectedIndex; ShowValues(); };
      m_Table.Dock = DockStyle.Right;
      m_Table.Width = 180;
      m_Table.View = View.Details;
      m_Table.Columns.Add("Harmonic", 70);
      m_Table.Columns.Add("RMS", 100);
      m_Chart.Dock = DockStyle.Fill;
      m_Chart.PlotTypeIsBar = true;
      m_Chart.PlotPenWidth = 6;
      m_Chart.XTitle = "Harmonic";
      // Docked controls are laid out from the last added, so the Top list and the Right table take
      // their edges first and the chart fills the rest.
      Controls.Add(m_Chart);
      Controls.Add(m_Table);
      Controls.Add(m_Channels);
    }

    /// <summary>
    /// markPosition is the sample index the sliding window ends at.
    /// </summary>
    static public void ShowForm(IntPtr parent, CHarmonicsCollection harmonics, double markPosition)
    {
      if (Instance == null || Instance.IsDisposed)
      {
        Instance = new FormHarmonics();
      }
      Instance.m_Harmonics = harmonics;
      harmonics.MarkPosition = (int)markPosition;
      harmonics.HarmonicWindowVisible = true;
      Instance.m_Channels.Items.Clear();
      for (int i = 0; i < harmonics.DataCollection.Count; i++)
      {
        Instance.m_Channels.Items.Add(harmonics.DataCollection.GetKey(i));
      }
      // A stored selection past the current channels falls back to the first one.
      Instance.m_Channels.SelectedIndex = harmonics.PhaseSelection < harmonics.DataCollection.Count ? harmonics.PhaseSelection : 0;
      if (!Instance.Visible)
      {
        Instance.Show(Control.FromHandle(parent));
      }
      Instance.Activate();
    }

    public void SetMarkPostion(double markPosition)
    {
      m_Harmonics.MarkPosition = (int)markPosition;
      ShowValues();
    }

    void ShowValues()
    {
      CHarmonicData data = m_Harmonics.DataCollection[m_Channels.SelectedIndex];
      // Clamps the mark into the data: with DataLength 4096, a mark of 5000 shows sample 4095 and
      // a negative mark shows sample 0.
      int position = Math.Max(0, Math.Min(m_Harmonics.MarkPosition, m_Harmonics.DataLength - 1));
      int count = data.Data.GetLength(0);
      PointF[] points = new PointF[count - 1];
      float max = 0;
      m_Table.Items.Clear();
      // Row 0 of Data is skipped, so with 51 rows the chart and table list harmonics 1 to 50.
      for (int h = 1; h < count; h++)
      {
        float magnitude = data.Data[h, position].GetMagnitude();
        points[h - 1] = new PointF(h, magnitude);
        max = Math.Max(max, magnitude);
        m_Table.Items.Add(new ListViewItem(new string[] { h.ToString(), magnitude.ToString("F3") }));
      }
      Text = "Harmonics - " + m_Channels.Text + " at sample " + position;
      m_Chart.PlotPoints = points;
      m_Chart.XLogicMax = count;
      // Ten percent headroom above the tallest bar; when every magnitude is 0 the axis runs to 1.
      m_Chart.YLogicMax = max > 0 ? max * 1.1f : 1;
      m_Chart.Refresh();
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      m_Harmonics.HarmonicWindowVisible = false;
      base.OnFormClosed(e);
    }
  }
}

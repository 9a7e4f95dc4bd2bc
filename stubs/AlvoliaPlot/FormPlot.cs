// Stand-in for AlvoliaPlot.exe, the external plot program that FormMain starts (Utility >
// AlvoliaPlot, and after an OSC conversion with the .cfg path as argument). The real program is a
// native viewer that is not in this tree; this one only does the host's part for the Common
// library: it opens a BINARY COMTRADE recording with CComTrade, draws each analog channel with
// ChartControl, and offers Common's harmonics, stitch and digital-channel rename jobs.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Common;

namespace AlvoliaPlot
{
  static class Program
  {
    [STAThread]
    static void Main(string[] args)
    {
      // Started as StartupPath + "\\AlvoliaPlot.exe", Mono takes the folder above as the base
      // directory, so the libraries beside this program are loaded from here.
      AppDomain.CurrentDomain.AssemblyResolve += delegate(object s, ResolveEventArgs e)
      {
        string path = Path.Combine(Application.StartupPath, new AssemblyName(e.Name).Name + ".dll");
        return File.Exists(path) ? Assembly.LoadFrom(path) : null;
      };
      Run(args);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static void Run(string[] args)
    {
      Application.EnableVisualStyles();
      // FormMain passes the path unquoted, so a path with spaces arrives split.
      Application.Run(new FormPlot(string.Join(" ", args)));
    }
  }

  public class FormPlot : Form
  {
    // COMTRADE dates are read day first (d/M/yyyy,H:m:s.fff).
    const bool DateDDMMYY = true;

    CComTrade m_File;
    float[][] m_Analog;
    int m_Records;
    int m_Mark;
    // Digital channel id -> display name, kept for the whole session.
    CCollectionBase m_DigitalNames = new CCollectionBase();
    Panel m_Charts = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
    ListBox m_Digital = new ListBox { Dock = DockStyle.Right, Width = 160 };

    public FormPlot(string fileName)
    {
      Text = "AlvoliaPlot";
      Size = new Size(900, 700);
      MenuStrip menu = new MenuStrip();
      ToolStripMenuItem file = new ToolStripMenuItem("File");
      file.DropDownItems.Add("Open...", null, delegate
      {
        OpenFileDialog dlg = new OpenFileDialog { Filter = "COMTRADE files (*.cfg)|*.cfg" };
        if (dlg.ShowDialog() == DialogResult.OK) Open(dlg.FileName);
      });
      file.DropDownItems.Add("Stitch...", null, delegate { new CStichFile(DateDDMMYY).Stich(m_File == null ? null : m_File.FileName); });
      file.DropDownItems.Add("Exit", null, delegate { Close(); });
      ToolStripMenuItem tools = new ToolStripMenuItem("Tools");
      tools.DropDownItems.Add("Harmonics", null, delegate { ShowHarmonics(); });
      tools.DropDownItems.Add("Rename Digital Channels...", null, delegate { RenameDigital(); });
      menu.Items.Add(file);
      menu.Items.Add(tools);
      Controls.Add(m_Charts);
      Controls.Add(m_Digital);
      Controls.Add(menu);
      MainMenuStrip = menu;
      if (fileName.Length > 0)
      {
        Load += delegate { Open(fileName); };
      }
    }

    public bool Open(string fileName)
    {
      CComTrade file = new CComTrade(DateDDMMYY);
      if (!file.OpenFile(fileName))
      {
        CUtility.ShowErrorMessage(file.ErrorMessage + fileName);
        return false;
      }
      byte[] data = file.ReadBinaryDataFile();
      if (data == null)
      {
        CUtility.ShowErrorMessage(file.ErrorMessage + fileName);
        return false;
      }
      // A record: 4-byte number, 4-byte time, one Int16 per analog channel, one word per 16
      // digital channels. Analog value = a * raw + b (fields 6 and 7 of the channel line).
      int recordSize = 8 + (file.AnalogChannelCount + (file.DigitalChannelCount + 15) / 16) * 2;
      m_Records = Math.Min(file.RecordCount, data.Length / recordSize);
      m_Analog = new float[file.AnalogChannelCount][];
      // Set before the charts are added: a shown window paints them at once, and the mark reads it.
      m_File = file;
      m_Charts.Controls.Clear();
      for (int k = file.AnalogChannelCount - 1; k >= 0; k--)
      {
        string[] fields = file.AnalogChannels[k].Split(',');
        float a = fields.Length > 6 ? float.Parse(fields[5], CultureInfo.InvariantCulture) : 1;
        float b = fields.Length > 6 ? float.Parse(fields[6], CultureInfo.InvariantCulture) : 0;
        float[] values = m_Analog[k] = new float[m_Records];
        PointF[] points = new PointF[m_Records];
        for (int r = 0; r < m_Records; r++)
        {
          values[r] = a * BitConverter.ToInt16(data, r * recordSize + 8 + 2 * k) + b;
          points[r] = new PointF(r * 1000f / file.SampleRate, values[r]);
        }
        m_Charts.Controls.Add(CreateChart(fields.Length > 4 ? fields[1] + " " + fields[4] : Id(file.AnalogChannels[k]), points));
      }
      m_Digital.Items.Clear();
      foreach (string line in file.DigitalChannels)
      {
        string id = Id(line);
        if (m_DigitalNames[id] == null) m_DigitalNames.Add(id, id);
        m_Digital.Items.Add(m_DigitalNames[id]);
      }
      Text = "AlvoliaPlot - " + fileName;
      return true;
    }

    // Channel id: the second field of a channel line.
    static string Id(string line)
    {
      string[] fields = line.Split(',');
      return fields.Length > 1 ? fields[1] : fields[0];
    }

    ChartControl CreateChart(string title, PointF[] points)
    {
      ChartControl chart = new ChartControl { Dock = DockStyle.Top, Height = 180, YTitle = title, XTitle = "ms" };
      float min = 0, max = 0;
      foreach (PointF p in points) { min = Math.Min(min, p.Y); max = Math.Max(max, p.Y); }
      chart.PlotPoints = points;
      chart.XLogicMax = points.Length > 1 ? points[points.Length - 1].X : 1;
      chart.YLogicMin = min < max ? min : -1;
      chart.YLogicMax = min < max ? max : 1;
      chart.OnPlot = delegate(object s, PaintEventArgs e)
      {
        int x = chart.LogicToX(m_Mark * 1000f / m_File.SampleRate);
        e.Graphics.DrawLine(Pens.Red, x, 0, x, chart.PlotRectangle.Height);
      };
      chart.MouseClick += delegate(object s, MouseEventArgs e) { SetMark((int)(chart.XToLogic(e.X) * m_File.SampleRate / 1000)); };
      return chart;
    }

    public void SetMark(int sample)
    {
      m_Mark = Math.Max(0, Math.Min(sample, m_Records - 1));
      foreach (Control c in m_Charts.Controls) c.Invalidate();
      CUtility.SetHarmonicsMark(m_Mark);
    }

    public void ShowHarmonics()
    {
      if (m_File == null) return;
      int samplesPerCycle = (int)Math.Round(m_File.SampleRate / m_File.Frequency);
      if (samplesPerCycle < 4 || (samplesPerCycle & (samplesPerCycle - 1)) != 0)
      {
        CUtility.ShowErrorMessage("Harmonics need a power of two samples per cycle; this recording has " + samplesPerCycle + ".");
        return;
      }
      CRecordDataCollection records = new CRecordDataCollection();
      GCHandle[] pins = new GCHandle[m_Analog.Length];
      for (int k = 0; k < m_Analog.Length; k++)
      {
        pins[k] = GCHandle.Alloc(m_Analog[k], GCHandleType.Pinned);
        records.Add(Id(m_File.AnalogChannels[k]), pins[k].AddrOfPinnedObject());
      }
      CHarmonicsCollection harmonics = new CHarmonicsCollection(m_Records, samplesPerCycle);
      harmonics.Calculate(records);
      foreach (GCHandle pin in pins) pin.Free();
      CUtility.ShowHarmonics(Handle, harmonics, m_Mark);
    }

    public void RenameDigital()
    {
      if (m_File != null && CUtility.RenameDigitalChannel(m_File.DeviceInformation, m_DigitalNames))
      {
        Open(m_File.FileName);
      }
    }
  }
}

/*
 * Reads a PQ file into one point per event and lists each record with its time, phase, magnitude,
 * duration and whether it lies between the two limit curves. The chart draws both curves and every
 * event. LoadFile fills List and m_Events together and then refreshes the chart, whose DrawChart
 * callback reads m_Events. Limit and Within are static helpers used by both the list and the
 * drawing.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace S7679_Module
{
	/// <summary>
	/// PQ Viewer: the events of a power-quality file against the CBEMA curve. A PQ file is a run
	/// of 16-byte little-endian records: UInt32 seconds since 1970-01-01, UInt16 milliseconds,
	/// UInt16 phase (0 = A, 1 = B, 2 = C), Single magnitude in % of nominal, Single duration in
	/// seconds. The chart's X axis is log10 of the duration.
	/// </summary>
	public class FormCBEMAEvents : Form
	{
		public const int RecordSize = 16;
		// The curve's tolerance limits: (duration in s, % of nominal), in order of duration.
		public static readonly PointF[] Upper = { new PointF(0.0001f, 500), new PointF(0.001f, 200), new PointF(0.003f, 140), new PointF(0.003f, 120), new PointF(0.5f, 120), new PointF(0.5f, 110), new PointF(100, 110) };
		public static readonly PointF[] Lower = { new PointF(0.0001f, 0), new PointF(0.02f, 0), new PointF(0.02f, 70), new PointF(0.5f, 70), new PointF(0.5f, 80), new PointF(10, 80), new PointF(10, 90), new PointF(100, 90) };
		public readonly ListView List = new ListView { Dock = DockStyle.Bottom, Height = 150, View = View.Details, FullRowSelect = true, GridLines = true };
		/// <summary>
		/// An X range of -4 to 2 in log10 covers 0.0001 s to 100 s, the span of both curves.
		/// </summary>
		public readonly ChartControl Chart = new ChartControl { Dock = DockStyle.Fill, XLogicMin = -4, XLogicMax = 2, YLogicMin = 0, YLogicMax = 300, XTitle = "Duration (log10 s)", YTitle = "% of nominal", TitleFontSize = 10 };
		PointF[] m_Events = new PointF[0];

		public FormCBEMAEvents()
		{
			Text = "PQ Viewer";
			Size = new Size(700, 600);
			StartPosition = FormStartPosition.CenterParent;
			foreach (string column in new[] { "No.", "Date/Time", "Phase", "Magnitude (%)", "Duration (s)", "CBEMA" })
				List.Columns.Add(column, column == "Date/Time" ? 170 : 90);
			Button open = new Button { Text = "Open...", Dock = DockStyle.Top };
			open.Click += delegate
			{
				string file = FormEventFileView.PickFile("PQ File (*.pq)|*.pq|All Files (*.*)|*.*");
				if (file != null) LoadFile(file);
			};
			Chart.OnDrawChart = DrawChart;
			Controls.Add(Chart);
			Controls.Add(List);
			Controls.Add(open);
		}

		public static void ShowForm(Form owner)
		{
			using (FormCBEMAEvents view = new FormCBEMAEvents())
				view.ShowDialog(owner);
		}

		/// <summary>The limit of a curve at a duration, straight between its points on the log scale.</summary>
		public static float Limit(PointF[] curve, float duration)
		{
			if (duration <= curve[0].X) return curve[0].Y;
			// The first segment whose end reaches the duration is used. For example, Upper at
			// 0.002 s uses (0.001, 200)-(0.003, 140): 200 - 60 × log10(2)/log10(3) ≈ 162.1. At
			// exactly 0.003 that segment gives 140, not the step's 120. Past the last point the
			// last Y is used (110 upper, 90 lower).
			for (int i = 1; i < curve.Length; i++)
				if (duration <= curve[i].X && curve[i].X > curve[i - 1].X)
					return curve[i - 1].Y + (curve[i].Y - curve[i - 1].Y) * (float)(Math.Log10(duration / curve[i - 1].X) / Math.Log10(curve[i].X / curve[i - 1].X));
			return curve[curve.Length - 1].Y;
		}

		public static bool Within(float magnitude, float duration)
		{
			// Both limits are inclusive. At 1 s the band is 80 to 110, so 115 % reads "Outside".
			return magnitude <= Limit(Upper, duration) && magnitude >= Limit(Lower, duration);
		}

		public bool LoadFile(string file)
		{
			List.Items.Clear();
			// The list and points are emptied before reading, so a failed load leaves nothing from
			// the previous file.
			m_Events = new PointF[0];
			try
			{
				byte[] data = File.ReadAllBytes(file);
				// An empty file, or one with a partial trailing record, is rejected.
				if (data.Length == 0 || data.Length % RecordSize != 0)
					throw new InvalidDataException(file + " is not a valid PQ file.");
				m_Events = new PointF[data.Length / RecordSize];
				for (int i = 0; i < m_Events.Length; i++)
				{
					int p = i * RecordSize;
					int phase = BitConverter.ToUInt16(data, p + 6);
					float magnitude = BitConverter.ToSingle(data, p + 8), duration = BitConverter.ToSingle(data, p + 12);
					// The negated comparisons also reject NaN. A phase above 2 would index past
					// "ABC" below, and milliseconds above 999 are not valid.
					if (phase > 2 || !(duration > 0) || !(magnitude >= 0) || BitConverter.ToUInt16(data, p + 4) > 999)
						throw new InvalidDataException(file + " is not a valid PQ file.");
					m_Events[i] = new PointF(duration, magnitude);
					ListViewItem item = List.Items.Add((i + 1).ToString());
					item.SubItems.Add(FormEventFileView.RecordTime(data, p).ToString("MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture));
					item.SubItems.Add("ABC"[phase].ToString());
					item.SubItems.Add(magnitude.ToString("0.#"));
					item.SubItems.Add(duration.ToString("0.####"));
					item.SubItems.Add(Within(magnitude, duration) ? "Within" : "Outside");
				}
				Text = "PQ Viewer - " + Path.GetFileName(file);
				return true;
			}
			catch (Exception ex)
			{
				// A file failing partway is cleared again, so the list and chart never show half a
				// file.
				List.Items.Clear();
				m_Events = new PointF[0];
				CMessages.ShowErrorMessage(ex.Message, "PQ");
				return false;
			}
			finally
			{
				// Runs on success and failure alike, so the chart shows either the new events or
				// an empty plot.
				Chart.Refresh();
			}
		}

		void DrawChart(object sender, PaintEventArgs e)
		{
			foreach (PointF[] curve in new[] { Upper, Lower })
				for (int i = 1; i < curve.Length; i++)
					Chart.DrawLine(Pens.Blue, new PointF((float)Math.Log10(curve[i - 1].X), curve[i - 1].Y), new PointF((float)Math.Log10(curve[i].X), curve[i].Y));
			foreach (PointF ev in m_Events)
			{
				// Only the plotted X is log10, while Within keeps the raw duration, as the curve
				// data is in seconds.
				float x = (float)Math.Log10(ev.X);
				// The dot is 6 pixels wide, centred by moving 3 pixels left and up from the
				// event's point.
				Chart.MemoryGraph.MemoryGraphics.FillEllipse(Within(ev.Y, ev.X) ? Brushes.Green : Brushes.Red, Chart.LogicToX(x) - 3, Chart.LogicToY(ev.Y) - 3, 6, 6);
			}
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// A notice that closes itself after DelayLimit seconds, optionally with a progress bar that
	/// fills over that time.
	/// </summary>
	public class FormUtilityDelay : Form
	{
		public Label label1;
		private readonly ProgressBar m_progressBar;
		private readonly Timer m_timer;
		private int m_elapsed;

		public int DelayLimit = 3;

		public FormUtilityDelay()
		{
			label1 = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
			m_progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 16 };
			Controls.Add(label1);
			Controls.Add(m_progressBar);
			ClientSize = new Size(360, 90);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			m_timer = new Timer { Interval = 1000 };
			m_timer.Tick += OnTick;
		}

		public bool ShowProgBar
		{
			get { return m_progressBar.Visible; }
			set { m_progressBar.Visible = value; }
		}

		public string FormText
		{
			get { return Text; }
			set { Text = value; }
		}

		public string LabelText
		{
			get { return label1.Text; }
			set { label1.Text = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_elapsed = 0;
			m_progressBar.Maximum = Math.Max(DelayLimit, 1);
			m_timer.Start();
		}

		private void OnTick(object sender, EventArgs e)
		{
			m_elapsed++;
			m_progressBar.Value = Math.Min(m_elapsed, m_progressBar.Maximum);
			if (m_elapsed >= DelayLimit)
			{
				m_timer.Stop();
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_timer.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>The same timed notice, with its limit named ProgressLimit.</summary>
	public class FormDecoy : FormUtilityDelay
	{
		public int ProgressLimit
		{
			get { return DelayLimit; }
			set { DelayLimit = value; }
		}
	}
}

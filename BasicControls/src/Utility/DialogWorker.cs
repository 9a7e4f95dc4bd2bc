/*
 * Runs a caller's job on a BackgroundWorker behind a modal progress dialog and closes with a
 * result for success, cancellation or failure. The worker starts when the form loads. The job
 * reports through Message, Percentage and the other properties, which marshal onto the UI thread.
 * It should poll IsCancelling, since Cancel only requests a stop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// A modal progress dialog that runs OnWorking on a background worker (the shape of
	/// DialogConnect). The result is OK when the work returns true, Cancel when the user cancelled,
	/// and Abort when it failed. Tag carries the work's buffer both ways.
	/// </summary>
	public class DialogWorker : Form
	{
		public delegate bool Delegate_Download(DialogWorker sender, object args);
		public event Delegate_Download OnWorking;

		private readonly BackgroundWorker m_Worker = new BackgroundWorker { WorkerSupportsCancellation = true };
		private readonly Label m_Label = new Label { Location = new Point(12, 12), Size = new Size(330, 36) };
		private readonly ProgressBar m_Progress = new ProgressBar { Location = new Point(12, 52), Size = new Size(330, 20) };
		private readonly Button m_Cancel = new Button { Text = "Cancel", Location = new Point(267, 82) };

		public DialogWorker()
		{
			Text = "Working";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ControlBox = false;
			ClientSize = new Size(354, 114);
			Controls.AddRange(new Control[] { m_Label, m_Progress, m_Cancel });
			m_Cancel.Click += (s, e) => m_Worker.CancelAsync();
			// With no handler attached the work counts as succeeded, giving OK.
			m_Worker.DoWork += (s, e) => e.Result = OnWorking == null || OnWorking(this, Tag);
			// A pending cancellation wins even when the job returned true. Result is read only
			// when Error is null, because reading it after an exception would rethrow. Setting
			// DialogResult closes the modal form.
			m_Worker.RunWorkerCompleted += (s, e) =>
				DialogResult = m_Worker.CancellationPending ? DialogResult.Cancel : (e.Error == null && (bool)e.Result) ? DialogResult.OK : DialogResult.Abort;
			Load += (s, e) => m_Worker.RunWorkerAsync();
		}

		private void OnUi(Action action)
		{
			if (InvokeRequired) Invoke(action);
			else action();
		}

		public ProgressBarStyle ProgressStyle
		{
			get { return m_Progress.Style; }
			set { OnUi(() => m_Progress.Style = value); }
		}

		public bool CancelButtonDisabled
		{
			get { return !m_Cancel.Enabled; }
			set { OnUi(() => m_Cancel.Enabled = !value); }
		}

		public string Message
		{
			get { return m_Label.Text; }
			set { OnUi(() => m_Label.Text = value); }
		}

		public int Percentage
		{
			get { return m_Progress.Value; }
			// Clamped to the bar's 0..100 range: 150 shows 100, and -5 shows 0.
			set { OnUi(() => m_Progress.Value = Math.Max(0, Math.Min(100, value))); }
		}

		public bool IsCancelling { get { return m_Worker.CancellationPending; } }

		public static void Sleep(int milliseconds) { Thread.Sleep(milliseconds); }
	}
}

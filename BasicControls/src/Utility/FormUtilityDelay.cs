using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// The FormInformation notice, which closes itself after DelayLimit seconds, under the names the
	/// toolbar editor uses, optionally with a progress bar.
	/// </summary>
	public class FormUtilityDelay : FormInformation
	{
		private readonly ProgressBar m_progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 16, Style = ProgressBarStyle.Marquee, Visible = false };
		private bool m_showProgBar;

		public FormUtilityDelay()
		{
			Controls.Add(m_progressBar);
		}

		public Label label1
		{
			get { return Information; }
		}

		public bool ShowProgBar
		{
			get { return m_showProgBar; }
			set { m_progressBar.Visible = m_showProgBar = value; }
		}

		public string FormText
		{
			get { return Text; }
			set { Text = value; }
		}

		public string LabelText
		{
			get { return Message; }
			set { Message = value; }
		}

		public int DelayLimit
		{
			get { return Timeout; }
			set { Timeout = value; }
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

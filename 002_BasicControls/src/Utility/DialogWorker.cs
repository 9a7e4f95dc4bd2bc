using System;
using System.Windows.Forms;

namespace Utility
{
	public class DialogWorker : Form
	{
		public delegate bool Delegate_Download(DialogWorker sender, object args);
		public event Delegate_Download OnWorking;
		public ProgressBarStyle ProgressStyle { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool CancelButtonDisabled { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Message { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Percentage { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool IsCancelling { get { throw new NotImplementedException(); } }
		public static void Sleep(int milliseconds) { throw new NotImplementedException(); }
	}
}

/*
 * Runs a caller-supplied OnUpdating callback on a BackgroundWorker as soon as the form loads,
 * showing a status label and a progress bar, and turns the callback's return value or exception
 * into DialogResult. Message, ProgressLimit and ProgressValue may be set from the callback's
 * worker thread because their setters marshal onto the UI thread through Invoke. Each progress
 * report from bgUpdater steps the bar by one. There is no cancel path, and the CS_NOCLOSE class
 * style disables the close button.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Utility
{
    public partial class DialogTripleSingleChange : Form
    {
        #region Not showing close button

        private const int CP_NOCLOSE_BUTTON = 0x200;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        #endregion
        /// <summary>
        /// The callback receives this dialog so it can update Message, ProgressLimit and
        /// ProgressValue while it works.
        /// </summary>
        public delegate int Delegate_BreakerUpdate(DialogTripleSingleChange sender, object arg);

        public Delegate_BreakerUpdate OnUpdating;
       
        string m_message = "Connecting...";

        public DialogTripleSingleChange()
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
        }

        public  String Message
        {
            get { return m_message; }
            set
            {
                m_message = value;
                SetText(m_message);
            }
        }
        public int  ProgressLimit
        {
            get { return progressBarStatus.Maximum; }
            set
            {
                SetProgressLimit(value);
            }
        }
        public int ProgressValue
        {
            get { return progressBarStatus.Value; }
            set
            {
                SetProgressValue(value);
            
            }

        }
        
        private delegate void SetTextCallback(String text);
        private void SetText(String text)
        {
            // Change this to reflect any UI updates.
            if (this.labelStatus.InvokeRequired == true)
            {
               var  d = new SetTextCallback(this.SetText);
                this.Invoke(d, new object[] { text });
                return;
            }

            this.labelStatus.Text = text;
        }
        private delegate void SetProgressCallback(int value);
        private void SetProgressLimit(int limit)
        {
             
            // The label and the bar belong to the same UI thread, so the label's InvokeRequired
            // also decides for the bar.
            if (this.labelStatus.InvokeRequired)
            {
                var   d = new SetProgressCallback(this.SetProgressLimit);
                this.Invoke(d, new object[] { limit });
                return;
            }

            this.progressBarStatus.Maximum = limit;
        }

        private void SetProgressValue(int value)
        {

            if (this.labelStatus.InvokeRequired)
            {
                var d = new SetProgressCallback(this.SetProgressValue);
                this.Invoke(d, new object[] { value });
                return;
            }
            // The guard tests the current value, not the new one: once the bar reaches Maximum,
            // later sets are ignored, e.g. with Maximum 5 and Value 5, setting 2 does nothing. A
            // new value above Maximum is not clamped here, and ProgressBar rejects it with
            // ArgumentOutOfRangeException.
            if(progressBarStatus.Value<progressBarStatus.Maximum)
                this.progressBarStatus.Value = value;
        }

        private void bgUpdater_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = null; // don't pass a result
            if (OnUpdating != null)
            {
                // Runs on the worker thread; 1 maps to OK, 99 to No, and every other value to
                // Abort. DialogResult stays None when OnUpdating is null.
                int res = OnUpdating(this, null);
                if (res == 1)
                    DialogResult = DialogResult.OK;
                else if (res == 99)
                    DialogResult = DialogResult.No;
                else
                {
                    DialogResult = DialogResult.Abort;
                }

            }
        }

        /// <summary>
        /// Ignores e.ProgressPercentage: each ReportProgress call advances the bar by one and stops
        /// at Maximum.
        /// </summary>
        private void bgUpdater_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (progressBarStatus.Value < progressBarStatus.Maximum)
                this.progressBarStatus.Value = this.progressBarStatus.Value + 1;
        }

        private void bgUpdater_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception from OnUpdating shows its message in the label and forces Abort.
            if (e.Error != null)
            {
                this.labelStatus.Text = e.Error.Message;
                DialogResult = DialogResult.Abort;
                return;
            }
            // Otherwise a result chosen in DoWork is kept, and None, as when there is no callback,
            // becomes OK.
            this.labelStatus.Text = "Done";
            if(DialogResult == DialogResult.None)
                DialogResult = DialogResult.OK;
        }

        private void DialogTripleSingleChange_Load(object sender, EventArgs e)
        {
            // Work starts as soon as the form loads, and nothing in this form cancels it.
            bgUpdater.RunWorkerAsync();
        }
    }
}

/*
 * Shows a small dialog while a caller-supplied OnConnecting callback runs on a BackgroundWorker,
 * then turns the callback's outcome into DialogResult. Load sets the label, starts a timer that
 * steps the progress bar, and starts the worker. The Cancel button only requests cancellation,
 * which the callback has to notice through IsCancelling. Message can be set from the worker thread
 * because SetText marshals the label update onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Utility
{
    public partial class DialogConnect : Form
    {
        /// <summary>
        /// Callbacks receive this dialog so they can update Message or poll IsCancelling; DoWork
        /// and btnCancel_Click read their int return.
        /// </summary>
        public delegate int Delegate_Connect(DialogConnect sender, object arg);

        public Delegate_Connect OnConnecting;
        public Delegate_Connect OnCancelConnecting;
        public string CancelCaption = "    Do you really want to cancel?     ";

        private string m_message = "Connecting...";

        #region Not showing close button

        /// <summary>
        /// Win32 CS_NOCLOSE class style; OR-ing it into ClassStyle disables the title-bar close
        /// button, so the dialog ends through its DialogResult.
        /// </summary>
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

        public DialogConnect()
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
        }

        public string Message
        {
            get { return m_message; }
            set
            {
                m_message = value;
                // The setter may be called from the worker thread; SetText handles that case.
                SetText(m_message);
            }
        }
        private delegate void SetTextCallback(String text);
        private void SetText(String text)
        {
            // Change this to reflect any UI updates.
            if (this.labelAttempt.InvokeRequired == true)
            {
                // Off the UI thread, re-enter SetText through Invoke, which blocks the caller
                // until the label has been updated on the UI thread.
                var   d = new SetTextCallback(this.SetText);
                this.Invoke(d, new object[] { text });
                return;
            }

            this.labelAttempt.Text = text;
        }
        public bool IsCancelling
        {
            get
            {
                // Becomes true once btnCancel_Click calls CancelAsync; it does not stop
                // OnConnecting by itself.
                return bgConnector.CancellationPending;
            }
        }
        private void bgConnector_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = null; // don't pass a result
            if (OnConnecting != null)
            {
                // Runs on the worker thread. A return of 1 gives OK and 99 gives No; anything else
                // gives Cancel if cancellation was requested, otherwise Abort, e.g. a callback
                // that sees IsCancelling and returns 0 yields Cancel.
                int res = OnConnecting(this, null);
                if (res == 1)
                    DialogResult = DialogResult.OK;
                else if(res==99) 
                    DialogResult = DialogResult.No;
                else
                {
                    if (this.IsCancelling)
                        DialogResult = DialogResult.Cancel;
                    else
                        DialogResult = DialogResult.Abort;
                }

            }


        }

        private void bgConnector_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void bgConnector_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception from OnConnecting arrives as e.Error and maps to Cancel or Abort like a
            // failing return. If DoWork set nothing, as when OnConnecting is null, the result
            // defaults to OK.
            if (e.Error != null)
                DialogResult = this.IsCancelling ? DialogResult.Cancel : DialogResult.Abort;
            else if (DialogResult == DialogResult.None)
                DialogResult = DialogResult.OK;
        }

        private void DialogConnect_Load(object sender, EventArgs e)
        {
            labelAttempt.Text = m_message;
            // The timer animates the bar for as long as the worker runs.
            timerConnect.Enabled = true;
            this.bgConnector.RunWorkerAsync();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
         
            if (OnCancelConnecting == null)
            {
                bgConnector.CancelAsync();
            }
            else
            {
                // With a handler supplied, only a return of -1 requests cancellation; any other
                // value keeps the worker going.
                if(OnCancelConnecting(this, null) == -1)
                    bgConnector.CancelAsync();
            }
          
        }

        private void timerConnect_Tick(object sender, EventArgs e)
        {
            // Cycles the value through 1..10 against Maximum 10: at 10 it resets to 0 and the
            // increment makes it 1, so it never exceeds the maximum.
            if (progressBarConnect.Value == 10)
            {
               progressBarConnect.Value = 0;

            }
            progressBarConnect.Value += 1; 
        }
    }
}

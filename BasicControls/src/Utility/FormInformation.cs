/*
 * Shows a modal message box that closes itself after a timeout. ShowMessage stores the text, title
 * and timeout and calls ShowDialog. Load starts the one-second timer and hides the OK button
 * unless ShowOKButton was set. Each tick counts toward m_Timeout until the form closes. Clicking
 * the form body, the OK button, Enter or Escape also closes it.
 */
using System;
using System.Windows.Forms;

namespace Utility
{
    public partial class FormInformation : Form
    {
        #region Public Constructors
        public FormInformation()
        {
            InitializeComponent();

            m_Count = 0;
            PerformAutoScale();
        }

        public FormInformation(Form parent)
        {
            InitializeComponent();
            Owner = parent;
            m_Count = 0;
            PerformAutoScale();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Blocks until the dialog closes, while the timer ticks inside the modal loop; with
        /// timeout 3 the form closes on the third tick, about three seconds after Load.
        /// </summary>
        public void ShowMessage(string message, string title, int timeout)
        {
            Text = title;
            Information.Text = message;
            m_Timeout = timeout;

            ShowDialog();
        }

        public void ShowMessage(Form parent, string message, string title, int timeout)
        {
            Text = title;
            Information.Text = message;
            m_Timeout = timeout;

            ShowDialog(parent);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Read only in Load, so it must be set before ShowMessage; the button is hidden there but
        /// never shown again.
        /// </summary>
        public bool ShowOKButton
        {
            get
            {
                return m_bShowOKButton;
            }
            set
            {
                m_bShowOKButton = value;
            }
        }

        public int Timeout
        {
            get
            {
                return m_Timeout;
            }
            set
            {
                m_Timeout = value;
            }
        }

        public string Message
        {
            get
            {
                return Information.Text;
            }
            set
            {
                Information.Text = value;
            }
        }
        #endregion

        #region Protected Fields
        protected int m_Timeout = 1;    // Default timeout to 1 seconds
        #endregion

        #region Private Fields
        private int m_Count;
        protected bool m_bShowOKButton;
        #endregion

        #region Private Event Handlers
        private void FormInformation_Load(object sender, EventArgs e)
        {
            timer.Enabled = true;
            if(!m_bShowOKButton)
            {
                button_OK.Visible = false;
            }
            PerformAutoScale();
        }

        private void FormInformation_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            m_Count ++;

            // A timeout of zero or below still waits for the first tick, so the form stays up for
            // at least one second.
            if(m_Count >= m_Timeout)
            {
                Close();
            }
        }
        #endregion
    }
}

/*
 * Builds a WinForms ListBox showing the message of each error passed in, reusing one ListBox for
 * every call on an instance.
 */
using System.Windows.Forms;

namespace ALLAVO.UI
{
    public class UIErrorsManagement  
    {
        /// <summary>
        /// Every ShowError call adds to this box and nothing clears it, so messages from earlier
        /// calls stay listed.
        /// </summary>
        ListBox listBox = new ListBox();

        public UIErrorsManagement()
        {
        }

        #region "Show Errors" 
        public ListBox ShowError(System.Collections.Generic.List<ErrorsManagement> listErrors)
        {
            //mostro còlisoono di errori
            if (listErrors != null)
            {
                foreach (var error in listErrors)
                {
                    listBox.Items.Add(error.ErrorMessage);
                }
            }
            // Fill docking and scrollbars are set only when there is at least one message;
            // otherwise the box is returned unchanged.
            if (listBox.Items.Count > 0)
            {
                listBox.Dock = DockStyle.Fill;
                listBox.ScrollAlwaysVisible = true;
                listBox.HorizontalScrollbar = true;
                listBox.Show();
            }

            return listBox;
        }

        #endregion
    }
}

/*
 * Gathers the ErrorMessage of each ErrorsManagement entry into one ListBox and returns it, filling
 * its parent with scrollbars once it holds any message.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ALLAVO.UI.ALNELIO
{
    public class UIErrorsManagement
    {
        /// <summary>
        /// Shared by all ShowError calls, so messages from earlier calls stay in the list.
        /// </summary>
        private ListBox listBox = new ListBox();

        public UIErrorsManagement() { }

        public ListBox ShowError(List<ErrorsManagement> listErrors)
        {
            if (listErrors != null)
            {
                foreach (ErrorsManagement d in listErrors)
                {
                    listBox.Items.Add(d.ErrorMessage);
                }
            }
            if (listBox.Items.Count > 0)
            {
                listBox.Dock = DockStyle.Fill;
                listBox.ScrollAlwaysVisible = true;
                listBox.HorizontalScrollbar = true;
                listBox.Show();
            }

            return listBox;
        }
    }
}

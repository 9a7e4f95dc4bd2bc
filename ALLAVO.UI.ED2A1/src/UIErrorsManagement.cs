/*
 * Collects each entry's ErrorMessage into one ListBox and returns that control for the caller to
 * place; fill, scrollbar and show settings are applied only when it holds items.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ALLAVO.UI.ED2A1
{
    public class UIErrorsManagement
    {
        /// <summary>
        /// One box lives as long as this object, so a repeated ShowError call adds to the items
        /// from earlier calls.
        /// </summary>
        private ListBox listBox = new ListBox(); 
        public UIErrorsManagement()
        {

        }
        public ListBox ShowError(List<ErrorsManagement> listErrors)
        {
            if (listErrors != null)
            {
                foreach (ErrorsManagement er in listErrors)
                {
                    listBox.Items.Add(er.ErrorMessage);
                }
            }
            if (listBox.Items.Count>0)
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

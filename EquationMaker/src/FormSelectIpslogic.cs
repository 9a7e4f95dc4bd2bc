/*
 * A fixed-size modal dialog with two drop-down lists, Profile1 to Profile9 and IPSLogic1 to
 * IPSLogic8, and OK and Cancel buttons whose DialogResult ends ShowDialog. After it closes, the
 * caller reads the chosen items through the three properties, and the last of them joins the two
 * into the edit file's name.
 */
using System.Linq;
using System.Windows.Forms;

namespace EquationMaker
{
    /// <summary>
    /// Picks the profile and logic to edit. The edit file is named Profile_Logic.gcg, as the
    /// modes that edit a circuit name it.
    /// </summary>
    public class FormSelectIpslogic : Form
    {
        /// <summary>
        /// DropDownList lets the user pick only the listed items, with no typed text of their own.
        /// </summary>
        private readonly ComboBox comboProfile = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 12, Width = 120 };
        private readonly ComboBox comboLogic = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 140, Top = 12, Width = 120 };

        public FormSelectIpslogic()
        {
            Text = "Select IPSLogic";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(272, 76);
            // Range(1, 9) gives Profile1 through Profile9; each item is cast to object for
            // AddRange.
            comboProfile.Items.AddRange(Enumerable.Range(1, 9).Select(i => (object)("Profile" + i)).ToArray());
            comboLogic.Items.AddRange(Enumerable.Range(1, 8).Select(i => (object)("IPSLogic" + i)).ToArray());
            // With the first items selected, the properties have a value even when OK is pressed
            // at once.
            comboProfile.SelectedIndex = 0;
            comboLogic.SelectedIndex = 0;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 104, Top = 44 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 185, Top = 44 };
            Controls.AddRange(new Control[] { comboProfile, comboLogic, ok, cancel });
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string IPSProfile => (string)comboProfile.SelectedItem;

        public string IPSLogicIdx => (string)comboLogic.SelectedItem;

        /// <summary>
        /// For example, Profile3 and IPSLogic5 give Profile3_IPSLogic5.gcg.
        /// </summary>
        public string IPSLogicFileName => IPSProfile + "_" + IPSLogicIdx + ".gcg";
    }
}

/*
 * A WPF dialog that asks which targets a file should be copied to and reports the choice as a
 * 16-bit mask through CopyList. The caller sets FileName before the window loads. Window_Loaded
 * then checks and locks the profile checkbox and the logic radio whose number appears in that
 * name. OK builds the mask from either the profile checkboxes (low byte) or the logic radios (high
 * byte), and Cancel sets it to zero; both then close the window. The two mode radios switch
 * groupBox1 and groupBox2 so that exactly one of them is enabled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace GatesWpf
{
    /// <summary>
    /// Interaction logic for CopyTo.xaml
    /// </summary>
    public partial class CopyTo : Window
    {
        /// <summary>
        /// Bits 0–7 stand for profiles 1–8 and bits 8–15 for logic 1–8; the value is 0 after
        /// Cancel.
        /// </summary>
        ushort m_uiCopyList;
        String m_filename;

        public ushort CopyList
        {
            set { m_uiCopyList = value; }
            get { return m_uiCopyList; }
        }

        /// <summary>
        /// Write-only and required: Window_Loaded calls Contains on it, so a null name throws when
        /// the window loads.
        /// </summary>
        public string FileName
        {
            set    { m_filename = value;}
        }

        public CopyTo()
        {
            InitializeComponent();
        }
        

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Each branch adds a distinct power of two, so the addition works like a bitwise OR;
            // with profiles 1 and 3 checked the result is 0x0001 + 0x0004 = 0x0005.
            ushort uiValue = 0;
            
            // Only one half of the mask is filled: profile mode never sets logic bits, and logic
            // mode never sets profile bits.
            if (radioCopyToProfiles.IsChecked == true)
            {
                if (checkBoxProfile1.IsChecked == true) /* Profile 1 */
                { uiValue += 0x0001; }
                if (checkBoxProfile2.IsChecked == true) /* Profile 2 */
                { uiValue += 0x0002; }
                if (checkBoxProfile3.IsChecked == true) /* Profile 3 */
                { uiValue += 0x0004; }
                if (checkBoxProfile4.IsChecked == true)  /* Profile 4 */
                { uiValue += 0x0008; }
                if (checkBoxProfile5.IsChecked == true) /* Profile 5 */
                { uiValue += 0x0010; }
                if (checkBoxProfile6.IsChecked == true) /* Profile 6 */
                { uiValue += 0x0020; }
                if (checkBoxProfile7.IsChecked == true)  /* Profile 7 */
                { uiValue += 0x0040; }
                if (checkBoxProfile8.IsChecked == true) /* Profile 8 */
                { uiValue += 0x0080; }
            }
            else
            {
                // A disabled radio is the one locked in Window_Loaded, so its bit is set even if
                // another logic radio is now checked. For a name containing "Logic2" with
                // radioLogic5 checked, the mask is 0x0200 + 0x1000 = 0x1200.
                if ((radioLogic1.IsChecked == true) || (radioLogic1.IsEnabled == false))
                { uiValue += 0x0100; }
                if ((radioLogic2.IsChecked == true) || (radioLogic2.IsEnabled == false))
                { uiValue += 0x0200; }
                if ((radioLogic3.IsChecked == true) || (radioLogic3.IsEnabled == false))
                { uiValue += 0x0400; }
                if ((radioLogic4.IsChecked == true) || (radioLogic4.IsEnabled == false))
                { uiValue += 0x0800; }
                if ((radioLogic5.IsChecked == true) || (radioLogic5.IsEnabled == false))
                { uiValue += 0x1000; }
                if ((radioLogic6.IsChecked == true) || (radioLogic6.IsEnabled == false))
                { uiValue += 0x2000; }
                if ((radioLogic7.IsChecked == true) || (radioLogic7.IsEnabled == false))
                { uiValue += 0x4000; }
                if ((radioLogic8.IsChecked == true) || (radioLogic8.IsEnabled == false))
                { uiValue += 0x8000; }
            }
            // The field is stored before Close, so the caller can read CopyList after the dialog
            // returns.
            m_uiCopyList = uiValue;
            this.Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Zero tells the caller that nothing is to be copied.
            m_uiCopyList = 0;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The else-if chain locks at most one profile, the first match in order, so a name
            // containing both "Profile1" and "Profile2" locks only profile 1. Contains here is
            // case-sensitive.
            if(m_filename.Contains("Profile1"))
            {
                checkBoxProfile1.IsChecked = true;
                checkBoxProfile1.IsEnabled = false;
            }
            else if (m_filename.Contains("Profile2"))
            {
                checkBoxProfile2.IsChecked = true;
                checkBoxProfile2.IsEnabled = false;
            }
            else if (m_filename.Contains("Profile3"))
            {
                checkBoxProfile3.IsChecked = true;
                checkBoxProfile3.IsEnabled = false;
            }
            else if (m_filename.Contains("Profile4"))
            {
                checkBoxProfile4.IsChecked = true;
                checkBoxProfile4.IsEnabled = false;
            }
            else if (m_filename.Contains("Profile5"))
            {
                checkBoxProfile5.IsChecked = true;
                checkBoxProfile5.IsEnabled = false;
            }
            else if (m_filename.Contains("Profile6"))
            {
                checkBoxProfile6.IsChecked = true;
                checkBoxProfile6.IsEnabled = false;
            }
            else if (m_filename.Contains("Profile7"))
            {
                checkBoxProfile7.IsChecked = true;
                checkBoxProfile7.IsEnabled = false;
            }
            else if (m_filename.Contains("Profile8"))
            {
                checkBoxProfile8.IsChecked = true;
                checkBoxProfile8.IsEnabled = false;
            }
            
            // This chain is independent of the profile chain, so one name can lock both a profile
            // and a logic entry.
            if (m_filename.Contains("Logic1"))
            {
                radioLogic1.IsChecked = true;
                radioLogic1.IsEnabled = false;
            }
            else if (m_filename.Contains("Logic2"))
            {
                radioLogic2.IsChecked = true;
                radioLogic2.IsEnabled = false;
            }
            else if (m_filename.Contains("Logic3"))
            {
                radioLogic3.IsChecked = true;
                radioLogic3.IsEnabled = false;
            }
            else if (m_filename.Contains("Logic4"))
            {
                radioLogic4.IsChecked = true;
                radioLogic4.IsEnabled = false;
            }
            else if (m_filename.Contains("Logic5"))
            {
                radioLogic5.IsChecked = true;
                radioLogic5.IsEnabled = false;
            }
            else if (m_filename.Contains("Logic6"))
            {
                radioLogic6.IsChecked = true;
                radioLogic6.IsEnabled = false;
            }
            else if (m_filename.Contains("Logic7"))
            {
                radioLogic7.IsChecked = true;
                radioLogic7.IsEnabled = false;
            }
            else if (m_filename.Contains("Logic8"))
            {
                radioLogic8.IsChecked = true;
                radioLogic8.IsEnabled = false;
            }

        }

        private void radioCopyToLogic_Click(object sender, RoutedEventArgs e)
        {
            // The two group boxes always receive opposite enabled states, driven by whether the
            // clicked radio is checked.
            groupBox1.IsEnabled = !((RadioButton)sender).IsChecked.Value;
            groupBox2.IsEnabled = ((RadioButton)sender).IsChecked.Value;
        }

        private void radioCopyToProfiles_Checked(object sender, RoutedEventArgs e)
        {
            // Mirrors radioCopyToLogic_Click with the group boxes swapped.
            groupBox2.IsEnabled = !((RadioButton)sender).IsChecked.Value;
            groupBox1.IsEnabled = ((RadioButton)sender).IsChecked.Value;
        }
        

    }
}

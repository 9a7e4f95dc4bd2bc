/*
 * Shows read-only text in a resizable dialog and saves it to a chosen .txt file. Callers set
 * StrDetails, and optionally StrFilename, before showing the form. Load copies the details into
 * the text box. The save button writes the box's current text to the file and hands the chosen
 * folder to FileLocations.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Utility;
namespace BasicControls
{
	/// <summary>
	/// Summary description for FormAbout.
	/// </summary>
	public partial class FormAboutDetails : Form
	{
        string m_strDetails;
        string m_strFilename;

        /// <summary>
        /// Write-only, and must be set before the form loads, because Load copies it into the text
        /// box.
        /// </summary>
        public string StrDetails { set { this.m_strDetails = value; } }

        public string StrFilename { set { this.m_strFilename = value; } }

        public FormAboutDetails()
		{
			InitializeComponent();
		}

        /// <summary>
        /// write m+strDetail to a file
        /// </summary>
        private void buttonSaveToFile_Click(object sender, System.EventArgs e)
        {
            this.m_strDetails = textBoxDetails.Text;

            // While the dialog is open, the working directory is switched to the user's Personal
            // folder. It is put back on both the cancel path and the save path.
            string dir = System.IO.Directory.GetCurrentDirectory();
            System.IO.Directory.SetCurrentDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

            SaveFileDialog xmlFile = new SaveFileDialog();
            xmlFile.InitialDirectory = FileLocations.SetDefaultPath();
            xmlFile.Filter = @"(*.txt)|*.txt";
            xmlFile.FileName = this.m_strFilename;

            if (xmlFile.ShowDialog() != DialogResult.OK)
            {
                System.IO.Directory.SetCurrentDirectory(dir);
                return;
            }

            FileLocations.SavePreviousPath (Path.GetDirectoryName(xmlFile.FileName));

            this.m_strFilename = xmlFile.FileName;
            System.IO.File.WriteAllText(this.m_strFilename, this.m_strDetails);
            System.IO.Directory.SetCurrentDirectory(dir);
        }

        private void FormAboutDetails_Load(object sender, System.EventArgs e)
        {
            textBoxDetails.Text = this.m_strDetails;
            // A zero-length selection at the end puts the caret after the last character with
            // nothing highlighted.
            textBoxDetails.Select(textBoxDetails.Text.Length, 0);
            this.buttonSaveToFile.Focus();
        }
    }
}

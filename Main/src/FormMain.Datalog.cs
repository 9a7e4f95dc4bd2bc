/*
 * Gives FormMain a datalog click handler that does nothing.
 */
namespace Main
{
	public partial class FormMain
	{
		private void datalogFilesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}
	}
}

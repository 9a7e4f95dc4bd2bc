using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>The front-panel buttons and LEDs view; only its constructor is named by the program.</summary>
	public class FormFrontPanel_Button_LED : Form
	{
		public FormFrontPanel_Button_LED(bool showButtons, bool showLEDs)
		{
		}
	}
}

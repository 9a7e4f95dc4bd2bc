using System.Windows.Forms;

namespace BasicControls
{
	/// <summary>The numeric up-down box of the connection and register dialogs.</summary>
	public class ExUpDown : NumericUpDown
	{
	}
}

/*
 * Defines an empty class holding no state, with a constructor that does nothing.
 */
using System.Windows.Forms;

namespace NORRANIX
{
	public class Preferences
	{
		public Preferences()
		{
		}
	}
}

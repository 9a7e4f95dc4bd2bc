/*
 * Declares Listener, which holds only an empty public constructor.
 */
namespace Utility
{
    public class Listener
    {
        public Listener()
        {
        }
    }
}

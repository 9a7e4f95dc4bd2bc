/*
 * Entry point whose Main is empty, so running it does nothing.
 */
using System.Windows.Forms;

namespace Common
{
  class Program
  {
    static void Main(string[] args)
    {
    }
  }
}

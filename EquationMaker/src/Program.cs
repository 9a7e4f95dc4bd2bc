using System;
using System.Windows.Forms;

namespace EquationMaker
{
    static class Program
    {
        /// <summary>
        /// The arguments are passed to the form unchanged; it runs one mode and closes itself.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormEquationMaker(args));
        }
    }
}

using System;
using System.Windows.Forms;

namespace obteNix
{
    static class Program
    {
        /// <summary>
        /// The designer's entry point. A project file given as the first argument is opened by
        /// frmMain itself once the window is placed.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain(args));
        }
    }
}

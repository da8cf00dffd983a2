using System;
using System.Windows.Forms;

namespace PC_CCDP
{
    internal static class Program
    {
        /// <summary>
        /// The program's start: the browser first, then the main window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CefSharp.Cef.Initialize();
            Application.Run(new MainFrame());
        }
    }
}

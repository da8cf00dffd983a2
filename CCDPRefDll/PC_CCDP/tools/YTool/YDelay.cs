using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YDelay
    {
        /// <summary>
        /// Waits ms milliseconds while the window keeps handling its messages, so a wait on the
        /// UI thread does not freeze the program.
        /// </summary>
        public static void DelayMilliseconds(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}

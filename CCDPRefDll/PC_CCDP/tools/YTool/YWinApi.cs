using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YWinApi
    {
        private static Form mMainFrame;

        /// <summary>
        /// The main window that SimulationClick points into.
        /// </summary>
        public static void setMainFrame(Form mainFrame)
        {
            mMainFrame = mainFrame;
        }

        /// <summary>
        /// Opens the address in the desktop's opener (web browser, file browser). Off Windows the
        /// opener is run by name: Mono's shell execute runs none.
        /// </summary>
        public static void OpenUrl(string url)
        {
            Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? new ProcessStartInfo(url) { UseShellExecute = true }
                : new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
        }

        /// <summary>
        /// The pages click at (x, y) of the main window after a browser page loads, so that the
        /// page takes the keyboard. Mono's Windows Forms cannot inject mouse input, so the
        /// innermost control under that point gets the focus instead.
        /// </summary>
        public static void SimulationClick(int x, int y)
        {
            if (mMainFrame == null || mMainFrame.IsDisposed)
            {
                return;
            }
            Size client = mMainFrame.ClientSize;
            Point screen = mMainFrame.PointToScreen(new Point(
                Math.Max(0, Math.Min(x, client.Width - 1)), Math.Max(0, Math.Min(y, client.Height - 1))));
            Control target = mMainFrame;
            Control child;
            while ((child = target.GetChildAtPoint(target.PointToClient(screen))) != null)
            {
                target = child;
            }
            target.Focus();
        }
    }
}

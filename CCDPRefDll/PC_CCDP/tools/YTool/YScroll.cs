using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YScroll
    {
        /// <summary>
        /// Scrolls an auto-scrolling panel by the mouse wheel: one notch (delta 120) moves
        /// step * 10 pixels, kept within the scroll range. Other controls are left alone.
        /// </summary>
        public static void Scroll(Control control, MouseEventArgs e, int step = 1)
        {
            ScrollableControl panel = control as ScrollableControl;
            if (panel == null || !panel.AutoScroll || e == null)
            {
                return;
            }
            int max = Math.Max(0, panel.DisplayRectangle.Height - panel.ClientSize.Height);
            int y = -panel.AutoScrollPosition.Y - e.Delta * step / 12;
            panel.AutoScrollPosition = new Point(-panel.AutoScrollPosition.X, Math.Max(0, Math.Min(y, max)));
        }
    }
}

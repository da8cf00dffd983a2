using System.Windows.Forms;

namespace PC_CCDP.layer
{
    /// <summary>
    /// The loading overlay of a page: a see-through layer over a control that takes its clicks
    /// while the page waits, with the loading picture and a text if asked for.
    /// </summary>
    public class OpaqueCommand
    {
        private OpaqueLayer mLayer;

        /// <summary>
        /// Covers the control (again, if the layer already covers it).
        /// </summary>
        /// <param name="alpha">0 (clear) to 255 (opaque).</param>
        public void ShowOpaqueLayer(Control control, int alpha = 125, bool showLoading = false, string text = "")
        {
            if (mLayer == null || mLayer.IsDisposed || mLayer.Parent != control)
            {
                RemoveLayer();
                mLayer = new OpaqueLayer();
                control.Controls.Add(mLayer);
            }
            mLayer.SetLook(alpha, showLoading, text);
            mLayer.Bounds = control.ClientRectangle;
            mLayer.Visible = true;
            mLayer.BringToFront();
        }

        /// <param name="delay">Milliseconds until the layer goes; 0 at once.</param>
        /// <param name="dispose">True removes the layer; false only hides it for the next show.</param>
        public void HideOpaqueLayer(int delay = 0, bool dispose = true)
        {
            if (delay > 0)
            {
                Timer timer = new Timer();
                timer.Interval = delay;
                timer.Tick += (sender, e) =>
                {
                    timer.Dispose();
                    HideOpaqueLayer(0, dispose);
                };
                timer.Start();
                return;
            }

            if (dispose)
            {
                RemoveLayer();
            }
            else if (mLayer != null)
            {
                mLayer.Visible = false;
            }
        }

        private void RemoveLayer()
        {
            if (mLayer != null)
            {
                // Dispose also takes the layer out of its control.
                mLayer.Dispose();
                mLayer = null;
            }
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace CCDPBaseControl
{
    /// <summary>
    /// Base of the library's item controls: it can show a turning working circle over itself until
    /// the job is done or the time is up.
    /// </summary>
    public class ItemControl : UserControl
    {
        private const int CircleRadius = 10;
        private readonly Timer mTurnTimer = new Timer { Interval = 100 };
        private readonly Timer mTimeoutTimer = new Timer();
        private Point mCircleCentre;
        private int mAngle;
        private bool mWorking;

        public ItemControl()
        {
            mTurnTimer.Tick += (s, e) => { mAngle = (mAngle + 30) % 360; Invalidate(); };
            mTimeoutTimer.Tick += (s, e) => StopWork();
        }

        /// <summary>
        /// Shows the circle centred at (x, y), or at the middle of the control where one of them is
        /// -1, for timeout milliseconds (0 or less: until StopWork).
        /// </summary>
        public void StartWork(int timeout, int x, int y)
        {
            mCircleCentre = new Point(x < 0 ? Width / 2 : x, y < 0 ? Height / 2 : y);
            mAngle = 0;
            mWorking = true;
            mTimeoutTimer.Stop();
            if (timeout > 0)
            {
                mTimeoutTimer.Interval = timeout;
                mTimeoutTimer.Start();
            }
            mTurnTimer.Start();
            Invalidate();
        }

        public void StopWork()
        {
            mWorking = false;
            mTurnTimer.Stop();
            mTimeoutTimer.Stop();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!mWorking)
                return;
            using (Pen pen = new Pen(Color.SteelBlue, 3))
            {
                e.Graphics.DrawArc(pen, mCircleCentre.X - CircleRadius, mCircleCentre.Y - CircleRadius,
                    CircleRadius * 2, CircleRadius * 2, mAngle, 270);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mTurnTimer.Dispose();
                mTimeoutTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

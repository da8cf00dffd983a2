using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    /// <summary>
    /// Label with two texts: the left one in ForeColor, wrapped to the parent's width, and the right
    /// one straight after it in its own colour.
    /// </summary>
    public class CColorLabel : Label
    {
        private const TextFormatFlags LeftFlags = TextFormatFlags.WordBreak | TextFormatFlags.NoPadding;
        private string mLeftText = "";
        private string mRightText = "";
        private Color mRightColor = Color.Black;

        public string LeftText
        {
            get { return mLeftText; }
            set { mLeftText = value ?? ""; Invalidate(); }
        }
        public string RightText
        {
            get { return mRightText; }
            set { mRightText = value ?? ""; Invalidate(); }
        }
        public Color rightColor
        {
            get { return mRightColor; }
            set { mRightColor = value; Invalidate(); }
        }
        /// <summary>
        /// Width the left text wraps at; 0 takes the label's own width.
        /// </summary>
        public int parentWidth { get; set; }

        private int TextWidth
        {
            get { return Math.Max(1, (parentWidth > 0 ? parentWidth : Width) - Padding.Horizontal); }
        }

        /// <summary>
        /// Number of lines the left text takes at the wrapping width (at least 1).
        /// </summary>
        public int GetLinesCount()
        {
            if (mLeftText.Length == 0)
                return 1;
            Size size = TextRenderer.MeasureText(mLeftText, Font, new Size(TextWidth, int.MaxValue), LeftFlags);
            // A line is as high as the fonts its characters are drawn in, so the unit is the same text
            // on one line.
            int line = TextRenderer.MeasureText(mLeftText, Font, Size.Empty, TextFormatFlags.SingleLine | TextFormatFlags.NoPadding).Height;
            return Math.Max(1, (size.Height + line - 1) / line);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle area = new Rectangle(Padding.Left, Padding.Top, TextWidth, Height - Padding.Vertical);
            TextFormatFlags vertical = GetLinesCount() > 1 ? TextFormatFlags.Top : TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, mLeftText, Font, area, ForeColor, BackColor, LeftFlags | vertical);
            if (mRightText.Length == 0)
                return;
            int leftWidth = mLeftText.Length == 0 ? 0 : TextRenderer.MeasureText(e.Graphics, mLeftText, Font, area.Size, LeftFlags).Width;
            Rectangle right = new Rectangle(area.X + leftWidth, area.Y, Math.Max(0, Width - area.X - leftWidth), area.Height);
            TextRenderer.DrawText(e.Graphics, mRightText, Font, right, mRightColor, BackColor, TextFormatFlags.NoPadding | vertical);
        }
    }
}

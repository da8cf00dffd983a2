/*
 * Draws the column header of the hex view: when ShowTitle is on, OnPaint fills the control white,
 * writes "  Addr +" in a 14-point font, then draws the sixteen hex digits 0–F as column labels
 * with a blue rule underneath. The constructor measures the large font once and keeps a row height
 * and an average character width. Every x position in DrawTitle and in the rule is a multiple of
 * that width, so the layout scales with the font. Setting ShowTitle repaints the control at once.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace PC_CCDP.function.hex
{
    /// <summary>
    /// Hex编辑器标题
    /// </summary>
    public class HexTitle : Control
    {
        /// <summary>
        /// 地址码+图标
        /// </summary>
        private readonly static string mCharHexs = "0123456789ABCDEF";

        /// <summary>
        /// 行高
        /// </summary>
        private int mItemHeight;

        /// <summary>
        /// 列宽
        /// </summary>
        private int mItemWidth;

        /// <summary>
        /// 文本数据
        /// </summary>
        private string mText;

        /// <summary>
        /// 显示地址
        /// </summary>
        private Font mFontAddr;

        /// <summary>
        /// 显示标识
        /// </summary>
        private bool mIsShow = false;

        /// <summary>
        /// 构造
        /// </summary>
        public HexTitle()
        {
            //初始化
            Font = new Font("Courier New", 9.0f);
            mFontAddr = new Font("Courier New", 14.0f);
            // Measuring ten digits and dividing by ten gives a per-character width; e.g. a 110×21
            // measurement yields mItemWidth 11 and mItemHeight 21, which DrawTitle and the
            // underline then use.
            Size size = TextRenderer.MeasureText("0123456789", mFontAddr);
            //设置行高
            mItemHeight = size.Height;
            //设置列宽
            mItemWidth = size.Width / 10;

            //设置显示数据
            mText = FormatTitleText();
        }

        /// <summary>
        /// 显示标题
        /// </summary>
        public bool ShowTitle
        {
            set
            {
                mIsShow = value;
                Invalidate();
            }
            get
            {
                return mIsShow;
            }
        }

        /// <summary>
        /// 格式化显示内容
        /// </summary>
        /// <returns>返回格式化显示字符串</returns>
        private string FormatTitleText()
        {
            StringBuilder sb = new StringBuilder(128);
            // Each digit is followed by two spaces, and one extra space goes after 7, so the
            // second group of eight starts one cell later: "0  1 … 7   8 … F  ".
            for (int i = 0; i < mCharHexs.Length; ++i)
            {
                sb.Append(mCharHexs[i]);
                sb.Append("  ");
                if (i == 7) sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 窗口回调函数
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {

            }

            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the address font is disposed here; the control itself created it in the
                // constructor.
                mFontAddr.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 重写绘制函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //重绘函数
            base.OnPaint(e);
            // While ShowTitle is false nothing is drawn, not even the white background.
            if (false == ShowTitle) return;

            //绘制Text
            e.Graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, Width, Height));
            // The y value centers one row of the large font within the control's height.
            TextRenderer.DrawText(e.Graphics, "  Addr +", mFontAddr, new Point(0, (Height - mItemHeight) / 2), Color.Black);
            DrawTitle(e.Graphics);

            // The rule starts at cell ten, one cell before the first label, runs to 20 pixels
            // short of the right edge, and sits two pixels below the first row.
            e.Graphics.DrawLine(Pens.Blue, new Point(mItemWidth * 10, mItemHeight + 2), new Point(Width - 20, mItemHeight + 2));
        }

        private void DrawTitle(Graphics graphics)
        {
            bool iswrap = false;
            for (int i = 0; i < mCharHexs.Length; ++i)
            {
                if (i >= 8) iswrap = true;
                // Columns are three cells apart, starting at cell 11. From index 8 on, half a row
                // height is added to separate the two groups of eight. With width 11 and height
                // 21, 0 sits at x=121, 7 at 352 and 8 at 395.
                int curX = mItemWidth * (10 + i * 3) + (iswrap ? (mItemHeight / 2) : 0) + mItemWidth;
                int curY = (Height - mItemHeight) / 2;
                // Labels use the 9-point Font, while their spacing comes from the 14-point
                // measurement.
                TextRenderer.DrawText(graphics, String.Format("{0}", mCharHexs[i]), Font, new Point(curX, curY), Color.Black);
            }
        }
    }
}

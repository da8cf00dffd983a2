using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    /// <summary>
    /// Text label that wraps its text to its width and takes the height the lines need, telling
    /// OnSizeAdjust the new height so the window around it can grow or shrink with it.
    /// </summary>
    public class CLabelAutoScrollEx : UserControl
    {
        public delegate void DelegateOnSizeChange(object item, int height);
        public event DelegateOnSizeChange OnSizeAdjust;

        private const TextFormatFlags MeasureFlags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
        private System.ComponentModel.IContainer components = null;
        private string mMainText = "";
        private Color mBackgroundColor = SystemColors.Control;
        private Color mSelectedBackground = SystemColors.Highlight;
        private Color mTextColor = SystemColors.ControlText;
        private Font mTextFont;
        private Color mLineColor = Color.Silver;
        private int mLineSpace;
        private int mLineWidth = 1;
        private int mPaddingTop;
        private int mPaddingBottom;
        private int mPaddingLeft;
        private int mPaddingRight;
        private bool mShowTopLine;
        private bool mShowBottomLine;
        private bool mShowLeftLine;
        private bool mShowRightLine;
        private bool mSelected;

        public CLabelAutoScrollEx()
        {
            // The text font is needed from the first resize on.
            mTextFont = Font;
            InitializeComponent();
        }

        public string MainText
        {
            get { return mMainText; }
            set { mMainText = value ?? ""; AdjustHeight(); }
        }
        public Color BackgroundColor
        {
            get { return mBackgroundColor; }
            set { mBackgroundColor = value; Invalidate(); }
        }
        /// <summary>
        /// Background while the mouse button is held down on the label.
        /// </summary>
        public Color SelectedBackground
        {
            get { return mSelectedBackground; }
            set { mSelectedBackground = value; Invalidate(); }
        }
        public Color TextColor
        {
            get { return mTextColor; }
            set { mTextColor = value; Invalidate(); }
        }
        public Font TextFont
        {
            get { return mTextFont; }
            set { mTextFont = value ?? Font; AdjustHeight(); }
        }
        public Color LineColor
        {
            get { return mLineColor; }
            set { mLineColor = value; Invalidate(); }
        }
        /// <summary>
        /// Gap between two text lines.
        /// </summary>
        public int LineSpace
        {
            get { return mLineSpace; }
            set { mLineSpace = value; AdjustHeight(); }
        }
        /// <summary>
        /// Thickness of the border lines.
        /// </summary>
        public int LineWidth
        {
            get { return mLineWidth; }
            set { mLineWidth = value; AdjustHeight(); }
        }
        public int PaddingTop
        {
            get { return mPaddingTop; }
            set { mPaddingTop = value; AdjustHeight(); }
        }
        public int PaddingBottom
        {
            get { return mPaddingBottom; }
            set { mPaddingBottom = value; AdjustHeight(); }
        }
        public int PaddingLeft
        {
            get { return mPaddingLeft; }
            set { mPaddingLeft = value; AdjustHeight(); }
        }
        public int PaddingRight
        {
            get { return mPaddingRight; }
            set { mPaddingRight = value; AdjustHeight(); }
        }
        public bool ShowTopLine
        {
            get { return mShowTopLine; }
            set { mShowTopLine = value; AdjustHeight(); }
        }
        public bool ShowBottomLine
        {
            get { return mShowBottomLine; }
            set { mShowBottomLine = value; AdjustHeight(); }
        }
        public bool ShowLeftLine
        {
            get { return mShowLeftLine; }
            set { mShowLeftLine = value; AdjustHeight(); }
        }
        public bool ShowRightLine
        {
            get { return mShowRightLine; }
            set { mShowRightLine = value; AdjustHeight(); }
        }

        private int TopSpace
        {
            get { return mPaddingTop + (mShowTopLine ? mLineWidth : 0); }
        }
        private int LeftSpace
        {
            get { return mPaddingLeft + (mShowLeftLine ? mLineWidth : 0); }
        }

        /// <summary>
        /// Breaks the text into lines that fit the width: at the last space where there is one
        /// (words), else between characters (Chinese). Line breaks in the text are kept.
        /// </summary>
        private List<string> WrapLines()
        {
            int width = Width - LeftSpace - mPaddingRight - (mShowRightLine ? mLineWidth : 0);
            var lines = new List<string>();
            foreach (string paragraph in mMainText.Replace("\r", "").Split('\n'))
            {
                string line = "";
                foreach (char c in paragraph)
                {
                    string longer = line + c;
                    if (line.Length > 0 && TextRenderer.MeasureText(longer, mTextFont, Size.Empty, MeasureFlags).Width > width)
                    {
                        int space = line.LastIndexOf(' ');
                        if (space > 0 && c != ' ')
                        {
                            lines.Add(line.Substring(0, space));
                            line = line.Substring(space + 1) + c;
                        }
                        else
                        {
                            lines.Add(line);
                            line = c == ' ' ? "" : c.ToString();
                        }
                    }
                    else
                    {
                        line = longer;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Sets the height the wrapped lines need and reports it when it changed.
        /// </summary>
        private void AdjustHeight()
        {
            int count = WrapLines().Count;
            int height = TopSpace + mPaddingBottom + (mShowBottomLine ? mLineWidth : 0)
                + count * mTextFont.Height + (count - 1) * mLineSpace;
            if (height != Height)
            {
                Height = height;
                OnSizeAdjust?.Invoke(this, height);
            }
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A new width wraps the text anew; the height set here comes back once and stops.
            AdjustHeight();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(mSelected ? mSelectedBackground : mBackgroundColor);
            int y = TopSpace;
            foreach (string line in WrapLines())
            {
                TextRenderer.DrawText(e.Graphics, line, mTextFont, new Point(LeftSpace, y), mTextColor, MeasureFlags);
                y += mTextFont.Height + mLineSpace;
            }
            using (Brush brush = new SolidBrush(mLineColor))
            {
                if (mShowTopLine)
                    e.Graphics.FillRectangle(brush, 0, 0, Width, mLineWidth);
                if (mShowBottomLine)
                    e.Graphics.FillRectangle(brush, 0, Height - mLineWidth, Width, mLineWidth);
                if (mShowLeftLine)
                    e.Graphics.FillRectangle(brush, 0, 0, mLineWidth, Height);
                if (mShowRightLine)
                    e.Graphics.FillRectangle(brush, Width - mLineWidth, 0, mLineWidth, Height);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mSelected = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mSelected = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CLabelAutoScrollEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "CLabelAutoScrollEx";
            this.Size = new System.Drawing.Size(390, 29);
            this.ResumeLayout(false);

        }
    }
}

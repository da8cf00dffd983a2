using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCDPBaseControl;

namespace ValtaNo
{
    /// <summary>
    /// Menu entry with an image and a text on the left, a text and added text items on the right,
    /// and a hover highlight. It draws itself, so the working circle shows over all of it.
    /// CImageTextBuilder makes it.
    /// </summary>
    public class CImageText : ItemControl
    {
        internal const int ItemMargin = 12;
        private readonly Dictionary<int, TextItem> mItems = new Dictionary<int, TextItem>();
        private int mLastItemId;
        private System.ComponentModel.IContainer components = null;

        internal Image LeftImage;
        internal int LeftImageSize;
        internal bool KeepImageRatio;
        internal string LeftText = "";
        internal int LeftTextX;
        internal string RightText = "";
        internal Color RightTextColor = Color.Gray;
        internal int RightMargin;
        internal bool ShowBottomLine;
        internal CImageTextBuilder.DelegateOnClick OnClickItem;

        public CImageText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a text item on the right and answers its id for ModifyItem.
        /// </summary>
        public int AddItem(TextItem item)
        {
            mItems.Add(++mLastItemId, item);
            Invalidate();
            return mLastItemId;
        }

        /// <summary>
        /// Hands the item with this id to modify and repaints; an unknown id does nothing.
        /// </summary>
        public void ModifyItem(int id, Action<object> modify)
        {
            TextItem item;
            if (!mItems.TryGetValue(id, out item))
                return;
            modify(item);
            Invalidate();
        }

        /// <summary>
        /// Square the left image is drawn in: its given size, or the image's own height, within the
        /// entry's height.
        /// </summary>
        private Rectangle ImageBounds
        {
            get
            {
                int size = Math.Min(LeftImageSize > 0 ? LeftImageSize : LeftImage.Height, Height);
                return new Rectangle(ItemMargin, (Height - size) / 2, size, size);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int textX = LeftTextX;
            if (LeftImage != null)
            {
                Rectangle box = ImageBounds;
                if (KeepImageRatio)
                {
                    // Fits the image in the square without stretching it.
                    float scale = Math.Min((float)box.Width / LeftImage.Width, (float)box.Height / LeftImage.Height);
                    int w = (int)(LeftImage.Width * scale), h = (int)(LeftImage.Height * scale);
                    e.Graphics.DrawImage(LeftImage, box.X + (box.Width - w) / 2, box.Y + (box.Height - h) / 2, w, h);
                }
                else
                {
                    e.Graphics.DrawImage(LeftImage, box);
                }
                if (textX <= 0)
                    textX = box.Right + ItemMargin;
            }
            if (textX <= 0)
                textX = ItemMargin * 2;
            const TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            TextRenderer.DrawText(e.Graphics, LeftText, Font, new Rectangle(textX, 0, Math.Max(0, Width - textX), Height), ForeColor, flags);
            Rectangle right = new Rectangle(0, 0, Math.Max(0, Width - RightMargin), Height);
            TextRenderer.DrawText(e.Graphics, RightText, Font, right, RightTextColor, flags | TextFormatFlags.Right);
            foreach (TextItem item in mItems.Values)
            {
                right = new Rectangle(0, 0, Math.Max(0, Width - item.RightMargin), Height);
                TextRenderer.DrawText(e.Graphics, item.Text, item.TextFont ?? Font, right, item.TextColor, flags | TextFormatFlags.Right);
            }
            if (ShowBottomLine)
            {
                using (Pen pen = new Pen(YColor.LineColor))
                {
                    e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
                }
            }
            // The working circle goes on top.
            base.OnPaint(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            BackColor = YColor.ItemColor.HoverColor;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            BackColor = YColor.ItemColor.BackgroundColor;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            OnClickItem?.Invoke(this, e.Button == MouseButtons.Left);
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
            // CImageText
            // 
            this.BackColor = YColor.ItemColor.BackgroundColor;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DoubleBuffered = true;
            this.Font = YFont.TextFont12;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "CImageText";
            this.Size = new System.Drawing.Size(480, 54);
            this.ResumeLayout(false);

        }
    }
}

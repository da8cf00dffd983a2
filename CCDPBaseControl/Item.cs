using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCDPBaseControl
{
    /// <summary>
    /// Clickable item of a bar (title bar, bottom bar): an image, or its text when it has no image,
    /// drawn in the middle. Being an ItemControl, it can show the working circle over itself.
    /// </summary>
    public class Item : ItemControl
    {
        private Image mImage;
        private int mImageSize;

        public Item()
        {
            DoubleBuffered = true;
            Cursor = Cursors.Hand;
        }

        internal Image Image
        {
            get { return mImage; }
            set { mImage = value; Invalidate(); }
        }

        /// <summary>
        /// Side of the square the image is drawn in; 0 takes the smaller side of the item.
        /// </summary>
        internal int ImageSize
        {
            get { return mImageSize; }
            set { mImageSize = value; Invalidate(); }
        }

        /// <summary>
        /// Called with the item and whether the left button was used; answers whether the click
        /// was handled.
        /// </summary>
        internal Func<Item, bool, bool> ClickHandler { get; set; }

        /// <summary>
        /// Whether the item itself is shown, whatever its parents (Visible reads false until the
        /// form is shown).
        /// </summary>
        internal bool Shown { get; private set; } = true;

        protected override void SetVisibleCore(bool value)
        {
            Shown = value;
            base.SetVisibleCore(value);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // The callback may dispose the item (a page closing itself), so nothing follows it.
            ClickHandler?.Invoke(this, e.Button == MouseButtons.Left);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (mImage != null)
            {
                int size = mImageSize > 0 ? mImageSize : Math.Min(Width, Height);
                e.Graphics.DrawImage(mImage, (Width - size) / 2, (Height - size) / 2, size, size);
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            // The working circle goes on top.
            base.OnPaint(e);
        }
    }
}

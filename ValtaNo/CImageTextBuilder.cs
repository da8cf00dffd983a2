using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    /// <summary>
    /// Makes CImageText entries. One builder can be reused: each Build takes the parts set since
    /// the last Build and starts the next entry empty.
    /// </summary>
    public class CImageTextBuilder
    {
        /// <summary>
        /// Click callback of an entry: the CImageText and whether the left button was used.
        /// </summary>
        public delegate void DelegateOnClick(object it, bool left);

        private Image mLeftImage;
        private int mLeftImageSize;
        private bool mKeepImageRatio;
        private string mLeftText = "";
        private int mLeftTextX;
        private string mRightText = "";
        private Color mRightTextColor = Color.Gray;
        private int mRightMargin;

        /// <summary>
        /// Image at the left in a square of size (0: the image's own height); keepRatio fits it
        /// without stretching, otherwise it fills the square.
        /// </summary>
        public CImageTextBuilder SetLeftImage(Image image, int size = 0, bool keepRatio = true)
        {
            mLeftImage = image;
            mLeftImageSize = size;
            mKeepImageRatio = keepRatio;
            return this;
        }

        /// <summary>
        /// Left text (a text key or a text) starting at x (0: after the image).
        /// </summary>
        public CImageTextBuilder SetLeftText(string text, int x = 0)
        {
            mLeftText = CCDPRefDll.PC_CCDP.CCDPCommon.YTextMap.Get(text ?? "");
            mLeftTextX = x;
            return this;
        }

        /// <summary>
        /// Right text ending margin pixels from the right edge.
        /// </summary>
        public CImageTextBuilder SetRightText(string text, int margin)
        {
            return SetRightText(text, Color.Gray, margin);
        }

        public CImageTextBuilder SetRightText(string text, Color color, int margin)
        {
            mRightText = text ?? "";
            mRightTextColor = color;
            mRightMargin = margin;
            return this;
        }

        /// <summary>
        /// The entry, width x height, docked as dock, carrying tag; bottomLine draws a line under
        /// it. onClick gets the entry.
        /// </summary>
        public CImageText Build(int id, int width, int height, DelegateOnClick onClick, DockStyle dock, object tag = null, bool bottomLine = false)
        {
            CImageText item = new CImageText
            {
                Name = "imageText" + id,
                Size = new Size(width, height),
                Dock = dock,
                Tag = tag,
                LeftImage = mLeftImage,
                LeftImageSize = mLeftImageSize,
                KeepImageRatio = mKeepImageRatio,
                LeftText = mLeftText,
                LeftTextX = mLeftTextX,
                RightText = mRightText,
                RightTextColor = mRightTextColor,
                RightMargin = mRightMargin,
                ShowBottomLine = bottomLine,
                OnClickItem = onClick
            };
            mLeftImage = null;
            mLeftImageSize = 0;
            mKeepImageRatio = true;
            mLeftText = "";
            mLeftTextX = 0;
            mRightText = "";
            mRightTextColor = Color.Gray;
            mRightMargin = 0;
            return item;
        }
    }
}

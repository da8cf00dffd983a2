using System.Drawing;

namespace ValtaNo
{
    /// <summary>
    /// Text item added to the right of a CImageText; CImageText.ModifyItem changes it later.
    /// </summary>
    public class TextItem
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        internal Font TextFont { get; set; }
        internal int RightMargin { get; set; }

        public class Builer
        {
            private readonly TextItem mItem = new TextItem { Text = "", TextColor = SystemColors.ControlText };

            /// <summary>
            /// Text on the right, ending margin pixels from the right edge.
            /// </summary>
            public Builer Right(string text, int margin)
            {
                mItem.Text = text;
                mItem.RightMargin = margin;
                return this;
            }

            public Builer SetTextFont(Font font)
            {
                mItem.TextFont = font;
                return this;
            }

            public Builer SetTextColor(Color color)
            {
                mItem.TextColor = color;
                return this;
            }

            public TextItem Build()
            {
                return mItem;
            }
        }
    }
}

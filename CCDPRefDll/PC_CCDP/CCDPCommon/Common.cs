using System.Drawing;

namespace CCDPRefDll.PC_CCDP.CCDPCommon
{
    /// <summary>
    /// The colours and fonts shared by the pages and controls.
    /// </summary>
    public static class Common
    {
        public static class YColor
        {
            public static class ItemColor
            {
                public static Color BackgroundColor { get; } = Color.White;
                public static Color HoverColor { get; } = Color.FromArgb(229, 241, 251);
                public static Color SelectedColor { get; } = Color.FromArgb(204, 228, 247);
            }

            public static Color LineColor { get; } = Color.FromArgb(221, 221, 221);
            public static Color MajorTextColor { get; } = Color.FromArgb(51, 51, 51);
        }

        /// <summary>
        /// One sans-serif family in the point sizes the pages use.
        /// </summary>
        public static class YFont
        {
            public static Font TextFont9 { get; } = new Font(FontFamily.GenericSansSerif, 9F);
            public static Font TextFont10 { get; } = new Font(FontFamily.GenericSansSerif, 10F);
            public static Font TextFont11 { get; } = new Font(FontFamily.GenericSansSerif, 11F);
            public static Font TextFont12 { get; } = new Font(FontFamily.GenericSansSerif, 12F);
            public static Font TextFont14 { get; } = new Font(FontFamily.GenericSansSerif, 14F);
        }
    }
}

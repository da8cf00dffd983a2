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
            }
        }
    }
}

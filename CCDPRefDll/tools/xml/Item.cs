using System.Drawing;

namespace CCDPRefDll.tools.xml
{
    /// <summary>
    /// One tile of the home page: its caption, picture, target and kind.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// The text of the tile's span.
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// The tile's picture, null when the tile has none or the file is missing.
        /// </summary>
        public Image ItemImage { get; set; }

        /// <summary>
        /// The module folder under the business folder, "ic" for the IC editor, or the full address
        /// of a web tile.
        /// </summary>
        public string XmlPath { get; set; }

        /// <summary>
        /// 0 module, 1 IC editor, 2 user guide, 3 web address (the values PageBox compares).
        /// </summary>
        public int Extra { get; set; }
    }
}

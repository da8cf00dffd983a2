namespace CCDPRefDll.CCDPFileReader.cfg.staticpage
{
    /// <summary>
    /// Attribute names of a menu item and the values of its "class" (how its children are shown).
    /// </summary>
    public static class ItemMarks
    {
        public const string AttrClass = "class";
        public const string AttrHelp = "help";
        public const string AttrImg = "img";
        public const string AttrPrivate = "private";

        public const string ClassValueData = "data";
        public const string ClassValueImage = "image";
        public const string ClassValueImageText = "imagetext";
        public const string ClassValueText = "text";
        public const string ClassValueTextImage = "textimage";
    }
}

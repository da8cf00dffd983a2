namespace PC_CCDP.ccdp
{
    /// <summary>
    /// One page of a help file: its caption and, by Type (PageHelp's TypePicture, TypeMedia or
    /// TypeText), a picture name, a video file name or the text itself.
    /// </summary>
    public class Res
    {
        public int Type { get; set; }

        public string Name { get; set; }

        public string Resource { get; set; }
    }
}

using System.IO;

namespace CCDPRefDll.popup
{
    public static class StreamEngine
    {
        /// <summary>
        /// Appends the whole content of from (rewound first when it can seek) to to.
        /// </summary>
        public static void Copy(Stream from, Stream to)
        {
            if (from.CanSeek)
            {
                from.Position = 0;
            }
            from.CopyTo(to);
        }
    }
}

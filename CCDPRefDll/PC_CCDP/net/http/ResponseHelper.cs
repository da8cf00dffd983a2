namespace CCDPRefDll.PC_CCDP.net.http
{
    public static class ResponseHelper
    {
        /// <summary>
        /// Compares the first parts numbers of two dotted versions ("1.2.10" > "1.2.9"); a missing
        /// or unreadable number counts as 0. Returns 1, 0 or -1 as a is newer, equal or older.
        /// </summary>
        public static int CompareVersion(string a, string b, int parts)
        {
            string[] x = (a ?? "").Trim().Split('.');
            string[] y = (b ?? "").Trim().Split('.');
            for (int i = 0; i < parts; i++)
            {
                int diff = VersionNumber(x, i).CompareTo(VersionNumber(y, i));
                if (diff != 0)
                {
                    return diff;
                }
            }
            return 0;
        }

        private static int VersionNumber(string[] items, int index)
        {
            int value;
            return index < items.Length && int.TryParse(items[index], out value) ? value : 0;
        }
    }
}

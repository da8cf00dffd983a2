using System;

namespace CCDPRefDll.CCDPFileReader.cfg.staticpage
{
    public static class Common
    {
        /// <summary>
        /// Equality of two menu values; null equals only null.
        /// </summary>
        public static bool Compare(string a, string b, bool ignoreCase)
        {
            return string.Equals(a, b, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }
    }
}

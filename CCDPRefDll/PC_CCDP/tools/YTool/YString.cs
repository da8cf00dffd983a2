using System;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    /// <summary>
    /// String helpers that accept null: a null string equals only null, contains nothing and
    /// splits into no parts.
    /// </summary>
    public static class YString
    {
        private static StringComparison Comparison(bool ignoreCase)
        {
            return ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        }

        public static bool Compare(string a, string b, bool ignoreCase = false)
        {
            return string.Equals(a, b, Comparison(ignoreCase));
        }

        public static bool Contain(string s, string value, bool ignoreCase = false)
        {
            return IndexOf(s, value, ignoreCase) >= 0;
        }

        public static bool EndWith(string s, string value, bool ignoreCase = false)
        {
            return s != null && value != null && s.EndsWith(value, Comparison(ignoreCase));
        }

        /// <summary>
        /// -1 when value is not found or either string is null.
        /// </summary>
        public static int IndexOf(string s, string value, bool ignoreCase = false)
        {
            if (s == null || value == null)
            {
                return -1;
            }
            return s.IndexOf(value, Comparison(ignoreCase));
        }

        public static string[] Split(string s, char[] separator)
        {
            return s == null ? new string[0] : s.Split(separator);
        }

        public static string[] Split(string s, string[] separator)
        {
            return s == null ? new string[0] : s.Split(separator, StringSplitOptions.None);
        }

        public static string[] Split(string s, string separator)
        {
            return Split(s, new[] { separator });
        }

        /// <summary>
        /// Clipped to the string: a negative length runs to the end, a start past the end gives
        /// "".
        /// </summary>
        public static string Substring(string s, int start, int length = -1)
        {
            if (s == null)
            {
                return "";
            }
            start = Math.Max(0, Math.Min(start, s.Length));
            int count = s.Length - start;
            if (length >= 0)
            {
                count = Math.Min(length, count);
            }
            return s.Substring(start, count);
        }
    }
}

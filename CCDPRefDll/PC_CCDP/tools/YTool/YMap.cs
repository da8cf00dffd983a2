using System;
using System.Collections.Generic;
using System.Globalization;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    /// <summary>
    /// Typed reads from maps such as the page parameters (string to object) and the menu
    /// attributes (string to string). A null map, a missing key or a value that does not read as
    /// the type gives the default.
    /// </summary>
    public static class YMap
    {
        public static bool Contain<TK, TV>(this IDictionary<TK, TV> map, TK key)
        {
            return map != null && key != null && map.ContainsKey(key);
        }

        public static TV GetValue<TK, TV>(this IDictionary<TK, TV> map, TK key, TV defaultValue = default(TV))
        {
            TV value;
            if (map == null || key == null || !map.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return value;
        }

        public static string GetString<TK, TV>(this IDictionary<TK, TV> map, TK key, string defaultValue = "")
        {
            object value = GetValue(map, key);
            return value == null ? defaultValue : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An int value, or a value whose text is a whole number ("12" and 12L both give 12).
        /// </summary>
        public static int GetInt<TK, TV>(this IDictionary<TK, TV> map, TK key, int defaultValue = 0)
        {
            object value = GetValue(map, key);
            if (value is int)
            {
                return (int)value;
            }
            return YParser.ParseToInt(value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture), defaultValue);
        }

        /// <summary>
        /// A bool value, or the text "true"/"false" in any case, or "1"/"0".
        /// </summary>
        public static bool GetBoolean<TK, TV>(this IDictionary<TK, TV> map, TK key, bool defaultValue = false)
        {
            object value = GetValue(map, key);
            if (value is bool)
            {
                return (bool)value;
            }
            string text = value == null ? "" : value.ToString().Trim();
            bool result;
            if (bool.TryParse(text, out result))
            {
                return result;
            }
            if (text == "1" || text == "0")
            {
                return text == "1";
            }
            return defaultValue;
        }
    }
}

using System.Globalization;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    /// <summary>
    /// Numbers from text and from device bytes (big-endian, as the frames send them).
    /// </summary>
    public static class YParser
    {
        /// <summary>
        /// Two bytes, high byte first: { 0x30, 0x39 } gives 12345.
        /// </summary>
        public static int ByteToInt16(byte[] bytes)
        {
            return BigEndian(bytes, 2);
        }

        /// <summary>
        /// Up to four bytes, high byte first; fewer bytes are read as a smaller number
        /// ({ 0x00, 0x10 } gives 16).
        /// </summary>
        public static int ByteToInt32(byte[] bytes)
        {
            return BigEndian(bytes, 4);
        }

        private static int BigEndian(byte[] bytes, int count)
        {
            int value = 0;
            for (int i = 0; bytes != null && i < bytes.Length && i < count; i++)
            {
                value = (value << 8) | bytes[i];
            }
            return value;
        }

        /// <summary>
        /// defaultValue when the text is no whole number.
        /// </summary>
        public static int ParseToInt(string s, int defaultValue = 0)
        {
            int value;
            return int.TryParse(s == null ? null : s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value : defaultValue;
        }

        /// <summary>
        /// 0 when the text is no number in the short range.
        /// </summary>
        public static short ParseToShort(string s)
        {
            short value;
            return short.TryParse(s == null ? null : s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value : (short)0;
        }

        public static string ParseToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}

using System;
using System.Text;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    /// <summary>
    /// Hex text as the device frames use it: two upper-case digits per byte, no separators,
    /// numbers big-endian.
    /// </summary>
    public static class YHex
    {
        /// <summary>
        /// length -1 runs to the end of the array.
        /// </summary>
        public static string BytesToHex(byte[] bytes, int start = 0, int length = -1)
        {
            if (bytes == null)
            {
                return "";
            }
            start = Math.Max(0, Math.Min(start, bytes.Length));
            int end = length < 0 ? bytes.Length : Math.Min(bytes.Length, start + length);
            StringBuilder sb = new StringBuilder((end - start) * 2);
            for (int i = start; i < end; i++)
            {
                sb.Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Spaces are skipped and an odd digit count is read with a leading 0 ("5" gives 05).
        /// Text that is not hex gives an empty array.
        /// </summary>
        public static byte[] HexToBytes(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return new byte[0];
            }
            hex = hex.Replace(" ", "");
            if (hex.Length % 2 == 1)
            {
                hex = "0" + hex;
            }
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                if (!Uri.IsHexDigit(hex[2 * i]) || !Uri.IsHexDigit(hex[2 * i + 1]))
                {
                    return new byte[0];
                }
                result[i] = (byte)((Uri.FromHex(hex[2 * i]) << 4) | Uri.FromHex(hex[2 * i + 1]));
            }
            return result;
        }

        public static string ByteToHex(byte b)
        {
            return b.ToString("X2");
        }

        /// <summary>
        /// Four bytes, big-endian: 3072 gives "00000C00".
        /// </summary>
        public static string IntToHex(int value)
        {
            return value.ToString("X8");
        }
    }
}

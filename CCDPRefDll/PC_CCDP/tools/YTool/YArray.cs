using System;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    /// <summary>
    /// Safe reads from arrays: an index outside the array gives the default instead of an
    /// exception, so a short device frame reads as zeros.
    /// </summary>
    public static class YArray
    {
        /// <summary>
        /// The byte at offset, or 0 outside the array.
        /// </summary>
        public static byte AtItem(byte[] data, int offset)
        {
            return AtItem(data, offset, (byte)0);
        }

        /// <summary>
        /// count bytes from offset; only the bytes inside the array are copied, so near the end
        /// the result is shorter and past the end it is empty.
        /// </summary>
        public static byte[] AtItem(byte[] data, int offset, int count)
        {
            if (data == null || offset < 0 || count <= 0 || offset >= data.Length)
            {
                return new byte[0];
            }
            byte[] result = new byte[Math.Min(count, data.Length - offset)];
            Array.Copy(data, offset, result, 0, result.Length);
            return result;
        }

        public static T AtItem<T>(this T[] array, int index, T defaultValue = default(T))
        {
            if (array == null || index < 0 || index >= array.Length)
            {
                return defaultValue;
            }
            return array[index];
        }
    }
}

using System.Collections.Generic;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// Reads the parts the box's popup frames share, as the CCDPRefDll.popup parsers do: a 4-byte
    /// text id (8 hex digits), and a list of text ids led by their count byte. A short frame
    /// reads as zeros.
    /// </summary>
    internal static class PopupFrame
    {
        internal static string ReadId(byte[] data, ref int offset)
        {
            string id = YHex.BytesToHex(YArray.AtItem(data, offset, 4));
            offset += 4;
            return id;
        }

        internal static List<string> ReadIds(byte[] data, ref int offset)
        {
            int count = YArray.AtItem(data, offset);
            offset++;
            List<string> ids = new List<string>();
            for (int i = 0; i < count; i++)
            {
                ids.Add(ReadId(data, ref offset));
            }
            return ids;
        }
    }
}

/*
 * Reads the sub-function code from the byte at offset 2 of a buffer.
 */
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    public class Popup_05
    {
        public static int GetSubFunction(byte[] buffer)
        {
            int offset = 2;
            return YArray.AtItem(buffer, offset);
        }
    }
}

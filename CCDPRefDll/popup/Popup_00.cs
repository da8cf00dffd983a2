using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// The end frame of a device function.
    /// </summary>
    public class Popup_00
    {
        /// <summary>
        /// The status byte at offset 2: 0x00 ended normally, 0xEE failed.
        /// </summary>
        public static int GetStatus(byte[] buffer)
        {
            return YArray.AtItem(buffer, 2);
        }
    }
}

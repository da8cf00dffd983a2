/*
 * Parses a progress frame. Type 0xFF only raises POP09Notify and leaves the title and progress
 * unchanged; other types read a title id and, for type 0x01, a progress byte, and types 0x00 and
 * 0x01 raise POP09Notify2.
 */
using System;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.PC_CCDP.tools;
using CCDPRefDll.PC_CCDP.device;
using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.common;

namespace CCDPRefDll.popup
{
    public class Popup_09
    {
        private String mTitle;
        private int mProgress;
        public void ReadHexContent(byte[] data,bool asIc)
        {
            int offset = 2;
            byte type = YArray.AtItem(data, offset);
            if (type == 0xFF)
            {
                NotifyCmd.Raise(NotifyCmd.POP09Notify);
                return;
            }
            offset++;
            byte[] tidb = YArray.AtItem(data, offset, 4);
            String tid = YHex.BytesToHex(tidb);
            mTitle = PopupHelper.GetTip_(tid, asIc);
            // Progress sits at byte 7 for type 0x01 only; other types reset it to 0. Types besides
            // 0x00, 0x01 and 0xFF update the fields without any event.
            int progress = 0;
            offset += 4;
            if (type == 0x01)
            {
                progress = YArray.AtItem(data, offset);
            }
            mProgress = progress;
            if (type == 0x00 || type == 0x01)
            {
                NotifyCmd.Raise(NotifyCmd.POP09Notify2);
            }
        }

        public String GetTitle()
         {
             return mTitle;
        }
         public int GetProgress()
         {
             return mProgress;
         }

        /// <summary>
        /// Reads the same type byte 2 without parsing the rest of the frame.
        /// </summary>
        public static int GetSubFunction(byte[] buffer)
        {
            const int offset = 2;
            return YArray.AtItem(buffer, offset);
        }
    }
}

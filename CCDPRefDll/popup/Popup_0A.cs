/*
 * Reads a 4-byte text id at bytes 2 to 5, resolves it through PopupHelper.GetTip_ with the
 * caller's asIc flag, and keeps the text for GetTitle.
 */
using System;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using System.Windows.Forms;

namespace CCDPRefDll.popup
{
    public class Popup_0A
    {
        private String mTitle;
        private String mReply;
        public void ReadHexContent(byte[] data,bool asIc)
        {
            int offset = 2;
            byte[] tidb = YArray.AtItem(data, offset, 4);
            String tid = YHex.BytesToHex(tidb);
            mReply = PopupHelper.GetTip_(tid, asIc);
            mTitle = mReply;
        }
        public String GetTitle()
        {
            return mTitle;
        }
    }
}

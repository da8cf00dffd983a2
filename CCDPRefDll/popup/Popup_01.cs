using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;
using System.Collections.Generic;

namespace CCDPRefDll.popup
{
    public class Popup_01
    {
        private string mTextContent;

        private List<string> mButtonTxtIds;

        private Dictionary<string, AntistealTxt> mButtonIds;

        public void ReadHexContent(byte[] data, bool asIc)
        {
            // Parsing starts at offset 2, so the first two bytes of the frame are never read here.
            int num = 2;
            List<string> list = new List<string>();
            // Each text id is 4 bytes rendered as hex; e.g. the message id occupies bytes 2 to 5
            // and the count byte is at 6.
            byte[] bytes = YArray.AtItem(data, num, 4);
            num += 4;
            string text = YHex.BytesToHex(bytes, 0, -1);
            list.Add(text);
            // The count byte limits a frame to at most 255 button ids, each 4 bytes after offset
            // 7.
            byte b = YArray.AtItem(data, num);
            num++;
            List<string> list2 = new List<string>();
            for (int i = 0; i < b; i++)
            {
                byte[] bytes2 = YArray.AtItem(data, num, 4);
                num += 4;
                string text2 = YHex.BytesToHex(bytes2, 0, -1);
                list2.Add(text2);
                list.Add(text2);
            }
            string tip_ = PopupHelper.GetTip_(text, asIc);
            mTextContent = tip_;
            mButtonTxtIds = list2;
            // The lookup covers the message id as well as the button ids, so the map can hold more
            // entries than getTextIds returns.
            Dictionary<string, AntistealTxt> tips = PopupHelper.GetTips(list, asIc);
            mButtonIds = tips;
        }

        public string getTextContent()
        {
            return mTextContent;
        }

        public List<string> getTextIds()
        {
            return mButtonTxtIds;
        }

        public Dictionary<string, AntistealTxt> getControls()
        {
            return mButtonIds;
        }
    }
}

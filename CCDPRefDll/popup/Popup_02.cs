using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;
using System.Collections.Generic;

namespace CCDPRefDll.popup
{
    public class Popup_02
    {
        private string mTextContent;

        private List<string> mButtonTxtIds;

        private Dictionary<string, AntistealTxt> mButtonIds;

        public void ReadHexContent(byte[] data)
        {
            int num = 2;
            List<string> list = new List<string>();
            byte[] bytes = YArray.AtItem(data, num, 4);
            num += 4;
            string text = YHex.BytesToHex(bytes, 0, -1);
            list.Add(text);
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
            // The message id is looked up in the same map as the buttons, always with asIc false.
            Dictionary<string, AntistealTxt> tips = PopupHelper.GetTips(list, asIc: false);
            AntistealTxt value = YMap.GetValue(tips, text, null);
            // A message id with no matching text yields an empty string rather than null.
            string text3 = (value != null) ? value.Name : "";
            mTextContent = text3;
            mButtonTxtIds = list2;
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

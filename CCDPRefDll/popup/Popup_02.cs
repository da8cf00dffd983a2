/*
 * Parses the same layout as Popup_01 but has no asIc choice: two skipped bytes, a four-byte text
 * id, a byte count and that many four-byte button ids. Unlike Popup_01, it resolves all ids in a
 * single PopupHelper.GetTips call with asIc false and takes the text from that map's entry.
 */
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
            int offset = 2;
            List<string> tipIds = new List<string>();
            byte[] textIdBytes = YArray.AtItem(data, offset, 4);
            offset += 4;
            string textId = YHex.BytesToHex(textIdBytes, 0, -1);
            tipIds.Add(textId);
            byte buttonCount = YArray.AtItem(data, offset);
            offset++;
            List<string> buttonTxtIds = new List<string>();
            for (int i = 0; i < buttonCount; i++)
            {
                byte[] buttonIdBytes = YArray.AtItem(data, offset, 4);
                offset += 4;
                string buttonId = YHex.BytesToHex(buttonIdBytes, 0, -1);
                buttonTxtIds.Add(buttonId);
                tipIds.Add(buttonId);
            }
            // tipIds holds the text id first, then the button ids in record order, so one map
            // covers both.
            Dictionary<string, AntistealTxt> tips = PopupHelper.GetTips(tipIds, asIc: false);
            AntistealTxt textTip = YMap.GetValue(tips, textId, null);
            // When the lookup yields null, the text becomes an empty string rather than null.
            mTextContent = (textTip != null) ? textTip.Name : "";
            mButtonTxtIds = buttonTxtIds;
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

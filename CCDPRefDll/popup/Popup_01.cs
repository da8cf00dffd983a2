/*
 * Parses a popup record from a byte buffer: two leading bytes are skipped, then a four-byte text
 * id, a one-byte button count and that many four-byte button ids are read as hex strings. The text
 * id becomes display text, and all ids are resolved through PopupHelper; the getters return what
 * the last ReadHexContent call stored, and null before any call.
 */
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
            int offset = 2;
            List<string> tipIds = new List<string>();
            byte[] textIdBytes = YArray.AtItem(data, offset, 4);
            offset += 4;
            string textId = YHex.BytesToHex(textIdBytes, 0, -1);
            tipIds.Add(textId);
            byte buttonCount = YArray.AtItem(data, offset);
            offset++;
            List<string> buttonTxtIds = new List<string>();
            // A count of 2 puts the button ids at offsets 7 and 11, so the record spans 15 bytes.
            for (int i = 0; i < buttonCount; i++)
            {
                byte[] buttonIdBytes = YArray.AtItem(data, offset, 4);
                offset += 4;
                string buttonId = YHex.BytesToHex(buttonIdBytes, 0, -1);
                buttonTxtIds.Add(buttonId);
                tipIds.Add(buttonId);
            }
            mTextContent = PopupHelper.GetTip_(textId, asIc);
            mButtonTxtIds = buttonTxtIds;
            mButtonIds = PopupHelper.GetTips(tipIds, asIc);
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

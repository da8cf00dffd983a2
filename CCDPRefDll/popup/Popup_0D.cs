using System;
using System.Collections.Generic;
using System.Text;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// Parses an input pop-up: title id, button ids, content type, then the rows (a 1-byte row id
    /// and a 4-byte text id each) and, to the end of the frame, the rows' NUL-separated ASCII
    /// values by position. Content type 0x01 means the rows are inputs whose values go back with
    /// the answer.
    /// </summary>
    public class Popup_0D
    {
        public class GroupItem
        {
            public string GroupId { get; set; }
            public string GroupText { get; set; }
            public string GroupValue { get; set; }
        }

        private string mTitle;
        private int mContentType;
        private List<GroupItem> mItems;
        private List<string> mButtonTxtIds;
        private Dictionary<string, AntistealTxt> mButtonIds;

        public void ReadHexContent(byte[] data)
        {
            int offset = 2;
            string titleId = PopupHelper.ReadId(data, ref offset);
            mTitle = PopupHelper.GetTip_(titleId, false);
            List<string> buttons = PopupHelper.ReadIds(data, ref offset);
            List<string> tipids = new List<string> { titleId };
            tipids.AddRange(buttons);

            mContentType = YArray.AtItem(data, offset);
            offset++;

            List<GroupItem> items = new List<GroupItem>();
            byte rows = YArray.AtItem(data, offset);
            offset++;
            for (int i = 0; i < rows; i++)
            {
                string rowId = YHex.ByteToHex(YArray.AtItem(data, offset));
                offset++;
                string textId = PopupHelper.ReadId(data, ref offset);
                tipids.Add(textId);
                items.Add(new GroupItem { GroupId = rowId, GroupText = PopupHelper.GetTip_(textId, false), GroupValue = "" });
            }
            string[] values = Encoding.ASCII.GetString(YArray.AtItem(data, offset, Math.Max(0, data.Length - offset))).Split('\0');
            for (int i = 0; i < items.Count; i++)
            {
                items[i].GroupValue = YArray.AtItem(values, i, "");
            }

            mItems = items;
            mButtonTxtIds = buttons;
            mButtonIds = PopupHelper.GetTips(tipids, false);
        }

        public string GetTitle()
        {
            return mTitle;
        }

        public int GetContentType()
        {
            return mContentType;
        }

        public List<GroupItem> GetListItems()
        {
            return mItems;
        }

        public List<string> GetButtonIds()
        {
            return mButtonTxtIds;
        }

        public Dictionary<string, AntistealTxt> GetButtonMap()
        {
            return mButtonIds;
        }
    }
}

/*
 * Parses a frame listing button text ids and, when its control byte is 0x01, groups with ids and
 * NUL-separated values, then resolves every id through PopupHelper.GetTips. The raw button ids and
 * the resolved map are stored before POP06Notify is raised, and the group list with its texts is
 * stored before POP06Notify2. Handlers of the first event therefore still see the previous group
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.PC_CCDP.device;
using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.common;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.net.http;

namespace CCDPRefDll.popup
{
    public class Popup_06
    {
        public class GroupItem
        {
            public string GroupId { get; set; }
            public string GroupText { get; set; }
            public string GroupValue { get; set; }
        }

        private List<GroupItem> mTextLists;
        private List<string> mButtonTxtIds;
        private Dictionary<string, AntistealTxt> mButtonIds;
        public void ReadHexContent(byte[] data)
        {
            int offset = 2;
            List<string> tipids = new List<string>();
            List<string> buttonTxtIds = new List<string>();
            byte groupNum = YArray.AtItem(data, offset);
            offset++;
            // Byte 2 holds the button count. Each button is a 4-byte id read as hex and also
            // collected in tipids, so one lookup covers buttons and groups.
            for (int i = 0; i < groupNum; i++)
            {
                byte[] tipid = YArray.AtItem(data, offset, 4);
                offset += 4;
                String tipidtxt = YHex.BytesToHex(tipid);
                buttonTxtIds.Add(tipidtxt);
                tipids.Add(tipidtxt);
            }
            byte groupCtl = YArray.AtItem(data, offset);
            offset++;

            // Any other control byte stores nothing, leaving earlier results in place.
            if (groupCtl == 0x01) //将group添加到界面上
            {
                List<GroupItem> grouptips = new List<GroupItem>();
                byte groupCount = YArray.AtItem(data, offset);
                offset++;
                for (int i = 0; i < groupCount; i++)
                {
                    byte[] tipid = YArray.AtItem(data, offset, 4);
                    offset += 4;
                    String tipidtxt = YHex.BytesToHex(tipid);
                    tipids.Add(tipidtxt);
                    grouptips.Add(new GroupItem()
                    {
                        GroupId = tipidtxt,
                        GroupText = "",
                        GroupValue = ""
                    });
                }
                // All bytes after the group ids are NUL-separated ASCII values, assigned to groups
                // by position. Example: 31 32 00 61 62 gives 12 to the first group and ab to the
                // second.
                byte[] stringdata = YArray.AtItem(data, offset, data.Length - (offset));
                String[] stringitems = System.Text.Encoding.ASCII.GetString(stringdata).Split('\0');
                foreach (GroupItem item in grouptips)
                {
                    item.GroupValue = YArray.AtItem(stringitems, grouptips.IndexOf(item),"");
                }

                Dictionary<String, AntistealTxt> buttons = PopupHelper.GetTips(tipids, false);

                mButtonIds = buttons;
                mButtonTxtIds = buttonTxtIds;

                if (buttons != null)
                {
                    NotifyCmd.Raise(NotifyCmd.POP06Notify);

                    foreach (GroupItem item in grouptips)
                    {
                        // The dictionary indexer throws if GetTips returned no entry for a group
                        // id.
                        item.GroupText = buttons[item.GroupId].Name;
                        
                    }
                    mTextLists = grouptips;
                    NotifyCmd.Raise(NotifyCmd.POP06Notify2);
                }
            }
        }

        public List<GroupItem> getTextLists()
        {
            return mTextLists;
        }
        public List<String> getTextIds()
        {
            return mButtonTxtIds;
        }
        public Dictionary<string, AntistealTxt> getControls()
        {
            return mButtonIds;
        }
    }
}

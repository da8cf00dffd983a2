/*
 * Parses a frame describing a list or table: a title id, button text ids, then either rows with
 * NUL-separated strings (control byte 0x01) or rows, columns and strings (0x04). Title, row and
 * column ids are turned into text one by one through PopupHelper.GetTip_. All ids together are
 * also resolved in one GetTips call, whose map is kept for the buttons. Results are only stored in
 * fields for the getters; no event is raised here.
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
    public class Popup_07
    {
        public class RowItem
        {
            public string RowId { get; set; }
            public string RowText { get; set; }
            public byte RowClick { get; set; }
        }

        public class ColumnItem
        {
            public string ColumnId { get; set; }
            public string ColumnText { get; set; }
        }

        public class GroupItem
        {
            public string GroupId { get; set; }
            public string GroupText { get; set; }
            public string GroupValue { get; set; }
        }


        private String mTitle;
        private List<RowItem> mRowItems;
        private List<ColumnItem> mColItems;
        private List<String> mStringItems;
        /// <summary>
        /// Hex ids of the buttons alone, in frame order, although the title, row and column ids
        /// also went into the lookup.
        /// </summary>
        private List<string> mButtonTxtIds;
        private Dictionary<string, AntistealTxt> mButtonIds;

        public void ReadHexContent(byte[] data)
        {
            int offset = 2;
            List<string> tipids = new List<string>();

            // The title id sits at bytes 2 to 5, and the button count follows at byte 6.
            byte[] titleidbytes = YArray.AtItem(data, offset, 4);
            offset += 4;
            String titleId = YHex.BytesToHex(titleidbytes);
            tipids.Add(titleId);
            mTitle = PopupHelper.GetTip_(titleId, false);

            List<String> buttonTxtIds = new List<string>();
            byte buttonCount = YArray.AtItem(data, offset);
            offset++;
            for (int i = 0; i < buttonCount; i++)
            {
                byte[] tipid = YArray.AtItem(data, offset, 4);
                offset += 4;
                String tipidtxt = YHex.BytesToHex(tipid);
                buttonTxtIds.Add(tipidtxt);
                tipids.Add(tipidtxt);
            }

            byte Controller = YArray.AtItem(data, offset);
            offset++;

            if (Controller == 0x01) //将节点数据按行添加到界面上
            {
                List<RowItem> rows = new List<RowItem>();
                byte rowsno = YArray.AtItem(data, offset);
                offset++;

                // Each row takes five bytes: a 4-byte text id and a byte stored as RowClick.
                // Example with one button: the row count is at byte 12, and two rows fill bytes 13
                // to 22.
                for (int i = 0; i < rowsno; i++)
                {
                    byte[] tipid = YArray.AtItem(data, offset, 4);
                    offset += 4;
                    byte rowClick = YArray.AtItem(data, offset);
                    offset++;
                    String tipidtxt = YHex.BytesToHex(tipid);
                    tipids.Add(tipidtxt);
                    rows.Add(new RowItem()
                    {
                        RowId = YHex.BytesToHex(tipid),
                        RowText = PopupHelper.GetTip_(tipidtxt, false),
                        RowClick = rowClick
                    });

                }
                // In this layout the last two bytes of the frame are left out of the strings; in
                // the 0x04 layout the strings run to the end.
                byte[] stringdata = YArray.AtItem(data, offset, data.Length - (offset) - 2);
                String[] stringitems = System.Text.Encoding.ASCII.GetString(stringdata).Split('\0');
                List<String> slist = new List<String>();
                slist.AddRange(stringitems);

                mRowItems = rows;
                // A row-only list clears the columns, so GetColItems returns null for it.
                mColItems = null;
                mStringItems = slist;

            }
            else if (Controller == 0x04)
            {
                // Both counts are read before any row, so all rows come before all columns.
                byte rowsno = YArray.AtItem(data, offset);
                offset++;
                byte columno = YArray.AtItem(data, offset);
                offset++;

                List<RowItem> rows = new List<RowItem>();

                for (int i = 0; i < rowsno; i++)
                {
                    byte[] tipid = YArray.AtItem(data, offset, 4);
                    offset += 4;
                    byte rowClick = YArray.AtItem(data, offset);
                    offset++;
                    String tipidtxt = YHex.BytesToHex(tipid);
                    tipids.Add(tipidtxt);
                    rows.Add(new RowItem()
                    {
                        RowId = YHex.BytesToHex(tipid),
                        RowText = PopupHelper.GetTip_(tipidtxt, false),
                        RowClick = rowClick
                    });

                }

                List<ColumnItem> columns = new List<ColumnItem>();
                // Each column is a bare 4-byte text id with no click byte.
                for (int i = 0; i < columno; i++)
                {
                    byte[] tipid = YArray.AtItem(data, offset, 4);
                    offset += 4;
                    String tipidtxt = YHex.BytesToHex(tipid);
                    tipids.Add(tipidtxt);
                    columns.Add(new ColumnItem()
                    {
                        ColumnId = YHex.BytesToHex(tipid),
                        ColumnText = PopupHelper.GetTip_(tipidtxt, false)
                    });
                }
                byte[] stringdata = YArray.AtItem(data, offset, data.Length - (offset));
                String[] stringitems = System.Text.Encoding.ASCII.GetString(stringdata).Split('\0');

                List<String> slist = new List<String>();
                slist.AddRange(stringitems);

                mRowItems = rows;
                mColItems = columns;
                mStringItems = slist;
            }


            // For any other control byte, rows, columns and strings keep their earlier values,
            // while the title and buttons are still replaced.
            Dictionary<String, AntistealTxt> buttons = PopupHelper.GetTips(tipids, false);
            mButtonTxtIds = buttonTxtIds;
            mButtonIds = buttons;

        }

        public String GetTitle()
        {
            return mTitle;
        }
        public List<RowItem> GetRowItems()
        {
            return mRowItems;
        }
        public List<ColumnItem> GetColItems()
        {
            return mColItems;
        }
        public List<String> GetStringItems()
        {
            return mStringItems;
        }
        public List<String> GetButtonTxts()
        {
            return mButtonTxtIds;
        }
        public Dictionary<string, AntistealTxt> GetButtonIds()
        {
            return mButtonIds;
        }
    }
}

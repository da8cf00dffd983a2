using System.Collections.Generic;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// Parses a coloured table pop-up: title id, button ids, then the rows. A row is a colour byte
    /// (0 black, 1 red, 2 green, 3 grey) and a cell count; a cell is its width in percent, its
    /// alignment (0 left, 1 centre, 2 right) and a 4-byte text id.
    /// </summary>
    public class Popup_0E
    {
        public class Row
        {
            public byte Color { get; set; }
            public List<RowItem> Items { get; set; }
        }

        public class RowItem
        {
            public int Width { get; set; }
            public int Alignment { get; set; }
            public string Name { get; set; }
        }

        private string mTitle;
        private List<Row> mRows;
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

            List<Row> rows = new List<Row>();
            byte rowCount = YArray.AtItem(data, offset);
            offset++;
            for (int i = 0; i < rowCount; i++)
            {
                Row row = new Row { Color = YArray.AtItem(data, offset), Items = new List<RowItem>() };
                byte cells = YArray.AtItem(data, offset + 1);
                offset += 2;
                for (int j = 0; j < cells; j++)
                {
                    string textId = YHex.BytesToHex(YArray.AtItem(data, offset + 2, 4));
                    row.Items.Add(new RowItem
                    {
                        Width = YArray.AtItem(data, offset),
                        Alignment = YArray.AtItem(data, offset + 1),
                        Name = PopupHelper.GetTip_(textId, false)
                    });
                    offset += 6;
                }
                rows.Add(row);
            }

            mRows = rows;
            mButtonTxtIds = buttons;
            mButtonIds = PopupHelper.GetTips(tipids, false);
        }

        public string GetTitle()
        {
            return mTitle;
        }

        public List<Row> GetListItems()
        {
            return mRows;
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

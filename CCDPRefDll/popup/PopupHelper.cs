using System.Collections.Generic;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// Reads the box's 4-byte text ids (8 hex digits) from the popup frames and resolves them
    /// through the text tables of the module in use (DiagnosisResource), and the OBD link of a
    /// function.
    /// </summary>
    public static class PopupHelper
    {
        /// <summary>
        /// The command that asks the box to connect to the car at a node address; the box answers
        /// with a 71 09 01 frame.
        /// </summary>
        private const string CommandConnectObd = "01";

        /// <summary>
        /// The text id at offset, which moves past it. A short frame reads as zeros.
        /// </summary>
        public static string ReadId(byte[] data, ref int offset)
        {
            string id = YHex.BytesToHex(YArray.AtItem(data, offset, 4));
            offset += 4;
            return id;
        }

        /// <summary>
        /// A list of text ids led by their count byte, at offset, which moves past it.
        /// </summary>
        public static List<string> ReadIds(byte[] data, ref int offset)
        {
            int count = YArray.AtItem(data, offset);
            offset++;
            List<string> ids = new List<string>();
            for (int i = 0; i < count; i++)
            {
                ids.Add(ReadId(data, ref offset));
            }
            return ids;
        }

        /// <summary>
        /// The text of the id, "" when no table holds it.
        /// </summary>
        public static string GetTip_(string id, bool asIc)
        {
            return DiagnosisResource.MResource.QueryText(id, asIc) ?? "";
        }

        /// <summary>
        /// The texts of the ids found in the tables, by id; ids without a text are left out.
        /// </summary>
        public static Dictionary<string, AntistealTxt> GetTips(List<string> ids, bool asIc)
        {
            Dictionary<string, AntistealTxt> tips = new Dictionary<string, AntistealTxt>();
            foreach (string id in ids)
            {
                string text = DiagnosisResource.MResource.QueryText(id, asIc);
                if (text != null)
                {
                    tips[id] = new AntistealTxt { Name = text };
                }
            }
            return tips;
        }

        /// <summary>
        /// Sends the connect command with the node address, its dot-separated hex groups joined
        /// (e.g. "01.00.07E0.07E8" gives "010007E007E8").
        /// </summary>
        public static void ConnectToOBD(string address)
        {
            DeviceManager.Manager.Device.business_antisteel_command(CommandConnectObd + address.Replace(".", ""));
        }

        /// <summary>
        /// True when the connect answer's status byte (offset 2) is 0x00.
        /// </summary>
        public static bool GetOBDConnectStatus(byte[] buffer)
        {
            return buffer != null && buffer.Length > 2 && YArray.AtItem(buffer, 2) == 0x00;
        }
    }
}

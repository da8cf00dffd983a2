using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.log;

namespace CCDPRefDll.PC_CCDP.common
{
    public static class Tools
    {
        public static SizeF MeasureSize(Graphics graphics, Font font, string text)
        {
            return graphics.MeasureString(text, font);
        }

        // Breaks text into lines no wider than width, character by character (Chinese has no spaces)
        public static List<string> SplitLinesWithWidth(Graphics graphics, Font font, string text, int width)
        {
            List<string> lines = new List<string>();
            string line = "";
            foreach (char c in text)
            {
                if (line.Length > 0 && MeasureSize(graphics, font, line + c).Width > width)
                {
                    lines.Add(line);
                    line = "";
                }
                line += c;
            }
            if (line.Length > 0)
            {
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Asks the licence server of the diagnosis server about the box's sub-devices. The JSON
        /// answer sets code (0 ok, 3 with msg 0: the sub-device licence has expired), msg, list and
        /// total; a refusal brings its own code. When no answer comes the values stay as they are.
        /// </summary>
        public static void GetDevAuxiInfoList(bool isMain, string deviceName, string deviceId, ref string list, ref int code, ref int msg, ref string total)
        {
            try
            {
                YServer server = YCache.Cache.DiagnosisServer;
                string url = "http://" + server.Host + ":" + server.Port + "/ccdp/financial.do?fn=getDevAuxiInfoList"
                    + "&deviceId=" + Uri.EscapeDataString(deviceId) + "&deviceName=" + Uri.EscapeDataString(deviceName)
                    + "&main=" + (isMain ? 1 : 0);
                string content;
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    content = client.DownloadString(url);
                }
                JsonObject json = new JsonObject(content);
                code = json.GetInt("code", code);
                msg = json.GetInt("msg", msg);
                list = json.Get("list");
                total = json.Get("total");
            }
            catch (Exception e)
            {
                PCLogger.warn("getDevAuxiInfoList failed", e);
            }
        }
    }
}

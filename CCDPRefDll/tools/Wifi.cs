using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CCDPRefDll.PC_CCDP.json;

namespace CCDPRefDll.tools
{
    /// <summary>
    /// A Wi-Fi network the PC sees; Strength is the signal in percent.
    /// </summary>
    public class WifiInfo
    {
        public string Name { get; set; }

        public int Strength { get; set; }
    }

    /// <summary>
    /// The bound box's status (Bind, BindBios): its id, raw Wi-Fi strength (dBm + 255), supply
    /// voltage in mV as high and low byte, and whether it runs its loader ("1") or a program ("0").
    /// </summary>
    public class WifiStrengthID
    {
        public string id;
        public string strength;
        public string voltageH;
        public string voltageL;
        public string isBios;
    }

    /// <summary>
    /// The status the box reports during a device function (DataBin, DataWds).
    /// </summary>
    public class WifiStrength
    {
        public string isBios;
        public string voltageH;
        public string voltageL;
    }

    /// <summary>
    /// Reads the box's status messages and the PC's Wi-Fi list as the OS's WLAN tool (nmcli) prints
    /// it: terse lines "IN-USE:SSID:SIGNAL", "*" marking the network in use, ":" inside a field
    /// written "\:".
    /// </summary>
    public static class Wifi
    {
        private static readonly Regex FieldSeparator = new Regex(@"(?<!\\):");

        /// <summary>
        /// Missing numbers read as "0", so a message that is no status (BS_STATUS's comma list, a
        /// malformed one) reads as no strength and no voltage.
        /// </summary>
        public static WifiStrengthID GetWifiStrengthID(string msg)
        {
            var json = new JsonObject(msg);
            return new WifiStrengthID
            {
                id = Device.Value(json, "id", ""),
                strength = Device.Value(json, "strength", "0"),
                voltageH = Device.Value(json, "voltageH", "0"),
                voltageL = Device.Value(json, "voltageL", "0"),
                isBios = Device.Value(json, "isBios", "")
            };
        }

        public static WifiStrength GetWifiStrength(string msg)
        {
            WifiStrengthID status = GetWifiStrengthID(msg);
            return new WifiStrength { isBios = status.isBios, voltageH = status.voltageH, voltageL = status.voltageL };
        }

        /// <summary>
        /// "error" when the tool failed, "nothing" when it sees no network, else "ok".
        /// </summary>
        public static string GetWifiStatus(string list)
        {
            if (list.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
            {
                return "error";
            }
            return GetWifiInfoList(list).Count == 0 ? "nothing" : "ok";
        }

        /// <summary>
        /// The network the PC is connected to, "" when none.
        /// </summary>
        public static string GetWifiConnectedInfo(string list)
        {
            foreach (string[] fields in Networks(list))
            {
                if (fields[0] == "*")
                {
                    return fields[1];
                }
            }
            return "";
        }

        public static List<WifiInfo> GetWifiInfoList(string list)
        {
            var result = new List<WifiInfo>();
            foreach (string[] fields in Networks(list))
            {
                int strength;
                int.TryParse(fields[2], out strength);
                result.Add(new WifiInfo { Name = fields[1], Strength = strength });
            }
            return result;
        }

        // The named networks of the list as their three fields, unescaped
        private static IEnumerable<string[]> Networks(string list)
        {
            foreach (string line in list.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = FieldSeparator.Split(line);
                if (fields.Length != 3)
                {
                    continue;
                }
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i] = fields[i].Replace(@"\:", ":").Replace(@"\\", @"\").Trim();
                }
                if (fields[1].Length > 0)
                {
                    yield return fields;
                }
            }
        }
    }
}

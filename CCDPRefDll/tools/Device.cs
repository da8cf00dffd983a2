using System;
using System.Collections.Generic;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.tools
{
    /// <summary>
    /// A box as it announces itself (Detect, Step1).
    /// </summary>
    public class DeviceInfo
    {
        public string deviceNameAscii = "";
        public string deviceId = "";
        public string ip = "";
        public string port = "";
        public string fpga = "";
    }

    /// <summary>
    /// A Bluetooth device the serial module found (a "+LIST:mac,name" line).
    /// </summary>
    public class BluetoothDevice
    {
        public string mac;
        public string name;
    }

    /// <summary>
    /// The box's answer to the Wi-Fi settings sent over Bluetooth: status 0 accepted, 1 answer not
    /// complete yet, 2 refused; retstring is the received text from the answer on.
    /// </summary>
    public class BluetoothConfiguredInfo
    {
        public bool isFound;
        public string retstring = "";
        public int status;
    }

    /// <summary>
    /// Reads the messages of the device link and of the Bluetooth module, and binds boxes.
    /// </summary>
    public static class Device
    {
        // Answers of the Bluetooth module to AT+LIST, AT+JOIN and AT+SEND
        private const string ListReply = "+LIST:";
        private const string ListEnd = "+LIST:END";
        private const string JoinConnected = "+JOIN:CONNECTED";
        private const string SendReply = "+SEND:";
        private const string SendAccepted = "+SEND:WIFI_CONFIG_OK";
        // "+SEND:WIFI_CONFIG_OK\r\n" and "+SEND:WIFI_CONFIG_ER\r\n"
        private const int SendReplyLength = 22;

        /// <summary>
        /// A frame of the box: mark1 mark2 flag win data... (hex); buffer holds the bytes from flag
        /// on, length the bytes of the whole frame (0 for no or unreadable frame).
        /// </summary>
        public class DeviceFrameInfo
        {
            public int length;
            public int mark1;
            public int mark2;
            public int flag;
            public int win;
            public byte[] buffer;
        }

        public static DeviceFrameInfo GetDeviceFrameInfo(string hex)
        {
            byte[] data = YHex.HexToBytes(hex);
            return new DeviceFrameInfo
            {
                length = data.Length,
                mark1 = YArray.AtItem(data, 0),
                mark2 = YArray.AtItem(data, 1),
                flag = YArray.AtItem(data, 2),
                win = YArray.AtItem(data, 3),
                buffer = YArray.AtItem(data, 2, data.Length - 2)
            };
        }

        /// <summary>
        /// The JSON announcement of a box; a malformed message gives empty fields.
        /// </summary>
        public static DeviceInfo GetDeviceInfo(string msg)
        {
            var json = new JsonObject(msg);
            return new DeviceInfo
            {
                deviceNameAscii = Value(json, "deviceNameAscii", ""),
                deviceId = Value(json, "deviceId", ""),
                ip = Value(json, "ip", ""),
                port = Value(json, "port", ""),
                fpga = Value(json, "fpga", "")
            };
        }

        public static void broadcast_bind(string deviceId, string ip, int port)
        {
            DeviceManager.Manager.Device.broadcast_bind(deviceId, ip, port);
        }

        /// <summary>
        /// Binds a box; with keep set, broadcast_bind_once binds to it again later.
        /// </summary>
        public static void broadcast_bind(string deviceId, string ip, int port, string deviceName, bool keep, string keepId)
        {
            PCLogger.info("bind " + deviceName + " (" + deviceId + ") at " + ip + ":" + port);
            if (keep)
            {
                DeviceManager.Manager.KeepBind(keepId, ip, port);
            }
            broadcast_bind(deviceId, ip, port);
        }

        /// <summary>
        /// Binds once more to the box kept by the last bind, or else to the box in the settings.
        /// </summary>
        public static void broadcast_bind_once()
        {
            DeviceManager manager = DeviceManager.Manager;
            if (manager.KeptDeviceId != null)
            {
                broadcast_bind(manager.KeptDeviceId, manager.KeptIp, manager.KeptPort);
            }
            else
            {
                broadcast_bind(YCacheFunction.Device.GetDeviceId(), YCacheFunction.Device.GetIp(), YCache.DefaultBroadcastPort);
            }
        }

        // ---- answers of the Bluetooth module

        /// <summary>
        /// True once the scan answer holds a whole line (a device or the end of the scan).
        /// </summary>
        public static bool QueryBluetoothDeviceExist(string buffer)
        {
            foreach (string line in Lines(buffer))
            {
                if (line.StartsWith(ListReply))
                {
                    return true;
                }
            }
            return false;
        }

        public static List<BluetoothDevice> QueryBluetoothDeviceList(string buffer)
        {
            var list = new List<BluetoothDevice>();
            foreach (string line in Lines(buffer))
            {
                if (!line.StartsWith(ListReply) || line == ListEnd)
                {
                    continue;
                }
                string[] parts = line.Substring(ListReply.Length).Split(new[] { ',' }, 2);
                list.Add(new BluetoothDevice { mac = parts[0].Trim(), name = YArray.AtItem(parts, 1, "").Trim() });
            }
            return list;
        }

        /// <summary>
        /// True when the scan has ended (inquiry end).
        /// </summary>
        public static bool QueryBluetoothDeviceInQE(string buffer)
        {
            return Lines(buffer).Contains(ListEnd);
        }

        public static bool QueryBluetoothDeviceConnected(string buffer)
        {
            return Lines(buffer).Contains(JoinConnected);
        }

        public static BluetoothConfiguredInfo QueryBluetoothDeviceConfiguredInfo(string buffer)
        {
            var info = new BluetoothConfiguredInfo();
            int start = (buffer ?? "").IndexOf(SendReply, StringComparison.Ordinal);
            if (start < 0)
            {
                return info;
            }
            info.isFound = true;
            info.retstring = buffer.Substring(start);
            if (info.retstring.Length < SendReplyLength)
            {
                info.status = 1;
            }
            else
            {
                info.status = info.retstring.StartsWith(SendAccepted) ? 0 : 2;
            }
            return info;
        }

        // The whole lines of a received text (a line still coming in is left out)
        private static List<string> Lines(string buffer)
        {
            var lines = new List<string>((buffer ?? "").Split(new[] { "\r\n" }, StringSplitOptions.None));
            lines.RemoveAt(lines.Count - 1);
            return lines;
        }

        internal static string Value(JsonObject json, string key, string fallback)
        {
            string value = json.Get(key);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}

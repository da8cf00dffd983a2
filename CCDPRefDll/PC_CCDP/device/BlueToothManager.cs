using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.PC_CCDP.device
{
    /// <summary>
    /// The AT command last sent to the Bluetooth module: what the received text answers.
    /// </summary>
    public enum ESerialState
    {
        CMD_AT_LIST,
        CMD_AT_JOIN,
        CMD_AT_SEND
    }

    public delegate void DelegateReceiver(ESerialState state, string buffer);

    /// <summary>
    /// The Bluetooth module on a serial port, through which a box gets its Wi-Fi settings
    /// (AT+LIST scans, AT+JOIN=mac connects, AT+SEND=... hands data to the box; the answers are
    /// read by CCDPRefDll.tools.Device), and the PC's Wi-Fi list and hotspot through the OS's WLAN
    /// tool (nmcli, or the tool named by the setting Wlan.Tool).
    /// </summary>
    public class BlueToothManager
    {
        private const string PortSeparator = "-!=!-";
        private const string HotspotConnection = "Hotspot";

        private SerialPort mPort;
        private DelegateReceiver mReceiver;
        private ESerialState mState;
        private bool mHotspotStarted;

        /// <summary>
        /// "port-!=!-name" lines; a port the system does not list (e.g. a pseudo-terminal) can be
        /// added by the setting Bluetooth.Port.
        /// </summary>
        public string EnumSerialPort()
        {
            var ports = new List<string>(SerialPort.GetPortNames());
            string extra = YCache.Cache.GetSetting("Bluetooth.Port", "");
            if (extra.Length > 0 && !ports.Contains(extra))
            {
                ports.Add(extra);
            }
            var sb = new StringBuilder();
            foreach (string port in ports)
            {
                sb.Append(port).Append(PortSeparator).Append(port).Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the module's port at 115200 baud; false when it is taken
        /// or missing. What the module answers goes to receiver, from a reading thread.
        /// </summary>
        public bool StartSerialPort(string port, DelegateReceiver receiver)
        {
            StopSerialPort();
            var serial = new SerialPort(port, 115200)
            {
                ReadTimeout = 200,
                Encoding = Encoding.ASCII
            };
            try
            {
                serial.Open();
            }
            catch (Exception e)
            {
                PCLogger.warn("serial port " + port + ": " + e.Message);
                return false;
            }
            mReceiver = receiver;
            mPort = serial;
            new Thread(Read) { IsBackground = true }.Start(serial);
            return true;
        }

        public void StopSerialPort()
        {
            SerialPort port = mPort;
            mPort = null;
            if (port != null)
            {
                port.Close();
            }
        }

        public void ScanBluetooth()
        {
            Send(ESerialState.CMD_AT_LIST, "AT+LIST");
        }

        public void ConnectBluetooth(string mac)
        {
            Send(ESerialState.CMD_AT_JOIN, "AT+JOIN=" + mac);
        }

        /// <summary>
        /// Sends the Wi-Fi settings to the connected box: name and password as UTF-8 hex,
        /// encryptType 0 open, 1 WEP, 2 WPA/WPA2.
        /// </summary>
        public void ConfigueBluetooth(string wifiName, string wifiPassword, int encryptType)
        {
            Send(ESerialState.CMD_AT_SEND, "AT+SEND=WIFI," + YHex.BytesToHex(Encoding.UTF8.GetBytes(wifiName)) + ","
                 + YHex.BytesToHex(Encoding.UTF8.GetBytes(wifiPassword)) + "," + encryptType);
        }

        /// <summary>
        /// The Wi-Fi networks the PC sees, as the WLAN tool lists them (read by CCDPRefDll.tools.Wifi);
        /// "" when the tool cannot be run.
        /// </summary>
        public string QueryWifiName()
        {
            return Wlan("-t -f IN-USE,SSID,SIGNAL dev wifi list");
        }

        public void StartHotspot(string name, string password)
        {
            Wlan("dev wifi hotspot con-name " + HotspotConnection + " ssid " + Quote(name) + " password " + Quote(password));
            GetHotspotState();
        }

        public void StopHotspot()
        {
            Wlan("con down " + HotspotConnection);
            GetHotspotState();
        }

        /// <summary>
        /// Reads from the WLAN tool whether the hotspot runs (isHotspotStart tells it).
        /// </summary>
        public void GetHotspotState()
        {
            string active = Wlan("-t -f NAME con show --active");
            mHotspotStarted = Array.IndexOf(active.Split('\r', '\n'), HotspotConnection) >= 0;
        }

        public bool isHotspotStart()
        {
            return mHotspotStarted;
        }

        public string GetHotspotName()
        {
            return HotspotSetting("802-11-wireless.ssid");
        }

        public string GetHotspotPassword()
        {
            return HotspotSetting("802-11-wireless-security.psk");
        }

        // ----

        private void Send(ESerialState state, string command)
        {
            mState = state;
            SerialPort port = mPort;
            if (port != null)
            {
                port.Write(command + "\r\n");
            }
        }

        // Mono's SerialPort raises no DataReceived, so a thread reads until the port is closed
        private void Read(object state)
        {
            var port = (SerialPort) state;
            var buffer = new byte[1024];
            while (port == mPort)
            {
                try
                {
                    int count = port.Read(buffer, 0, buffer.Length);
                    mReceiver(mState, Encoding.ASCII.GetString(buffer, 0, count));
                }
                catch (TimeoutException)
                {
                    // nothing arrived: look again
                }
                catch (Exception)
                {
                    // the port was closed
                    return;
                }
            }
        }

        // A value of the hotspot's connection, "" when there is none
        private string HotspotSetting(string field)
        {
            string value = Wlan("-s -g " + field + " con show " + HotspotConnection).Trim();
            return value.StartsWith("Error", StringComparison.OrdinalIgnoreCase) ? "" : value;
        }

        // Runs the WLAN tool; its output (errors included), "" when it cannot be run
        private static string Wlan(string arguments)
        {
            var info = new ProcessStartInfo(YCache.Cache.GetSetting("Wlan.Tool", "nmcli"), arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            try
            {
                using (Process process = Process.Start(info))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return output + error.Result;
                }
            }
            catch (Win32Exception e)
            {
                PCLogger.warn("WLAN tool: " + e.Message);
                return "";
            }
        }

        private static string Quote(string value)
        {
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.tech.database;

namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// The program's settings and run-time caches.
    /// </summary>
    public static partial class YCache
    {
        // The box listens for bind broadcasts and for device sessions on these ports
        public static int DefaultBroadcastPort { get; } = 6001;

        public static int DefaultTcpPort { get; } = 6002;

        /// <summary>
        /// The settings live in settings.txt in the program's folder: key=value lines, lines
        /// starting with # are comments. Initialize loads them, YCacheFunction.Configure.Flush
        /// writes them back (comments and unknown keys are kept). An empty value counts as unset.
        /// </summary>
        public static partial class Cache
        {
            internal const string KeyDeviceId = "Device.Id";
            private const string KeySilence = "silence";

            private static readonly Dictionary<string, string> mSettings = new Dictionary<string, string>();
            private static bool mSilence;

            internal static string SettingsFile
            {
                get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt"); }
            }

            public static string AppVersion { get; set; }

            // The box just configured over Bluetooth, bound when it answers
            public static string AutoConnectDevId { get; set; }

            public static string AutoConnectDevName { get; set; }

            public static string AutoConnectDevIp { get; set; }

            public static int AutoConnectDevPort { get; set; }

            // The bound box (saved as Device.*); DeviceValid once it has answered the bind
            public static YDevice CurrentDevice { get; set; }

            internal static bool DeviceValid { get; set; }

            // The server shipped in the settings (DefaultServer.*), shown when no server list is at hand
            public static List<YServer> DefaultServers { get; } = new List<YServer>();

            // The server in use (Server.*; unset means the default one)
            public static YServer DiagnosisServer { get; set; }

            public static string Language { get; set; }

            public static bool Online { get; set; }

            public static bool RefreshFriend { get; set; }

            public static bool RefreshIndex { get; set; }

            public static bool RefreshMine { get; set; }

            public static YSelf Self { get; set; }

            // Network line: false line 1, true line 2
            public static bool bOSS { get; set; }

            // Mute of chat messages, kept in the technician database
            public static bool Silence
            {
                get { return mSilence; }
                set
                {
                    mSilence = value;
                    SqLiteDatabase.TechnicianDatabase.SetKeyVal(KeySilence, value ? "1" : "0");
                }
            }

            public static void Initialize()
            {
                mSettings.Clear();
                if (File.Exists(SettingsFile))
                {
                    foreach (string line in File.ReadAllLines(SettingsFile, Encoding.UTF8))
                    {
                        string key = KeyOf(line);
                        if (key != null)
                        {
                            mSettings[key] = line.Substring(line.IndexOf('=') + 1).Trim();
                        }
                    }
                }

                AppVersion = (Assembly.GetEntryAssembly() ?? typeof(YCache).Assembly).GetName().Version.ToString(3);
                Language = GetSetting("Language", Lang.LanguageChn);
                bOSS = GetSetting("Net.OSS", "false") == "true";
                DefaultServers.Clear();
                DefaultServers.Add(ReadServer("DefaultServer.", new YServer()));
                DiagnosisServer = ReadServer("Server.", DefaultServers[0]);
                CurrentDevice = LoadDevice();
                DeviceValid = false;
            }

            internal static string GetSetting(string key, string fallback)
            {
                string value;
                return mSettings.TryGetValue(key, out value) && value.Length > 0 ? value : fallback;
            }

            // Changes a setting in memory; Flush writes it to the file
            internal static void SetSetting(string key, string value)
            {
                mSettings[key] = value ?? "";
            }

            // The bound box as the settings hold it, null when none is saved
            internal static YDevice LoadDevice()
            {
                if (GetSetting(KeyDeviceId, null) == null)
                {
                    return null;
                }
                return new YDevice
                {
                    DeviceId = GetSetting(KeyDeviceId, null),
                    DeviceName = GetSetting("Device.Name", null),
                    Ip = GetSetting("Device.Ip", null),
                    Port = GetInt("Device.Port", 0),
                    Fpga = GetSetting("Device.Fpga", null)
                };
            }

            internal static void LoadSilence()
            {
                mSilence = SqLiteDatabase.TechnicianDatabase.GetKeyVal(KeySilence) == "1";
            }

            // Puts the values the program changes into the settings and writes the file
            internal static void Save()
            {
                SetSetting("Language", Language);
                SetSetting("Net.OSS", bOSS ? "true" : "false");
                if (DiagnosisServer != null)
                {
                    SetSetting("Server.Name", DiagnosisServer.Name);
                    SetSetting("Server.Host", DiagnosisServer.Host);
                    SetSetting("Server.Port", DiagnosisServer.Port.ToString());
                }
                YDevice device = CurrentDevice;
                SetSetting(KeyDeviceId, device?.DeviceId);
                SetSetting("Device.Name", device?.DeviceName);
                SetSetting("Device.Ip", device?.Ip);
                SetSetting("Device.Port", device?.Port.ToString());
                SetSetting("Device.Fpga", device?.Fpga);

                List<string> lines = new List<string>();
                HashSet<string> written = new HashSet<string>();
                if (File.Exists(SettingsFile))
                {
                    foreach (string line in File.ReadAllLines(SettingsFile, Encoding.UTF8))
                    {
                        string key = KeyOf(line);
                        if (key != null && mSettings.ContainsKey(key))
                        {
                            lines.Add(key + "=" + mSettings[key]);
                            written.Add(key);
                        }
                        else
                        {
                            lines.Add(line);
                        }
                    }
                }
                foreach (var pair in mSettings)
                {
                    if (!written.Contains(pair.Key))
                    {
                        lines.Add(pair.Key + "=" + pair.Value);
                    }
                }
                File.WriteAllLines(SettingsFile, lines, new UTF8Encoding(false));
            }

            // The key of a key=value line, null for comments and other lines
            private static string KeyOf(string line)
            {
                string text = line.Trim();
                int eq = text.IndexOf('=');
                return text.StartsWith("#") || eq <= 0 ? null : text.Substring(0, eq).Trim();
            }

            private static int GetInt(string key, int fallback)
            {
                int value;
                return int.TryParse(GetSetting(key, null), out value) ? value : fallback;
            }

            // A server from the settings under prefix; unset keys take the fallback's values
            private static YServer ReadServer(string prefix, YServer fallback)
            {
                return new YServer
                {
                    Name = GetSetting(prefix + "Name", fallback.Name),
                    Host = GetSetting(prefix + "Host", fallback.Host),
                    Port = GetInt(prefix + "Port", fallback.Port)
                };
            }
        }
    }
}

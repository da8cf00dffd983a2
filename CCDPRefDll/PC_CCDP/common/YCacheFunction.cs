using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.json;

namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// Operations on the cached settings, the bound box and the logged-in technician.
    /// </summary>
    public static class YCacheFunction
    {
        public static class Configure
        {
            // Writes language, server, network line and bound box back to settings.txt
            public static void Flush()
            {
                YCache.Cache.Save();
            }
        }

        /// <summary>
        /// The bound box: SetDevice records it, SetValidDevice(true) marks that it answered the
        /// bind, Disconnect forgets it until the next Flush or bind.
        /// </summary>
        public static class Device
        {
            // Known by name and id only (the auto-connect box): its address is the auto-connect one
            public static void SetDevice(string deviceName, string deviceId)
            {
                SetDevice(deviceName, deviceId, YCache.Cache.AutoConnectDevIp, (short)YCache.Cache.AutoConnectDevPort, null);
            }

            public static void SetDevice(string deviceName, string deviceId, string ip, short port, string fpga)
            {
                YCache.Cache.CurrentDevice = new YDevice
                {
                    DeviceName = deviceName,
                    DeviceId = deviceId,
                    Ip = ip,
                    Port = port,
                    Fpga = fpga
                };
            }

            // A box dropped by an unbind comes back from the settings when it is valid again
            public static void SetValidDevice(bool valid)
            {
                if (valid && YCache.Cache.CurrentDevice == null)
                {
                    YCache.Cache.CurrentDevice = YCache.Cache.LoadDevice();
                }
                YCache.Cache.DeviceValid = valid && YCache.Cache.CurrentDevice != null;
            }

            public static string GetDeviceId()
            {
                return YCache.Cache.CurrentDevice?.DeviceId;
            }

            public static string GetDeviceName()
            {
                return YCache.Cache.CurrentDevice?.DeviceName;
            }

            public static string GetFpga()
            {
                return YCache.Cache.CurrentDevice?.Fpga;
            }

            public static string GetIp()
            {
                return YCache.Cache.CurrentDevice?.Ip;
            }

            public static int GetPort()
            {
                return YCache.Cache.CurrentDevice?.Port ?? 0;
            }

            // The id of the box saved in the settings
            public static string GetLoadedDeviceId()
            {
                return YCache.Cache.GetSetting(YCache.Cache.KeyDeviceId, null);
            }

            public static bool IsConnected()
            {
                return YCache.Cache.CurrentDevice != null && YCache.Cache.DeviceValid;
            }

            public static void Disconnect()
            {
                YCache.Cache.CurrentDevice = null;
                YCache.Cache.DeviceValid = false;
            }
        }

        public static class Database
        {
            // Fills the cache from the technician JSON of the login answer
            public static void RefreshSelf(JsonObject self)
            {
                YCache.Cache.Self = new YSelf
                {
                    Id = self.GetInt("id"),
                    NickName = self.Get("nickName"),
                    Icon = self.Get("icon"),
                    Role = self.GetInt("role"),
                    RoleIds = self.GetArray("roleIds") ?? new JsonArray()
                };
            }

            public static void LoadSlience()
            {
                YCache.Cache.LoadSilence();
            }
        }

        public static class Technician
        {
            public static bool IsAppManager()
            {
                return YCache.Cache.Self != null && YCache.Cache.Self.Role == YConstan.Role.RoleAdmin;
            }

            public static string SelfNickname()
            {
                return YCache.Cache.Self == null ? "" : YCache.Cache.Self.NickName;
            }
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.tools;
using Xunit;

namespace PC_CCDP.Tests
{
    // The device link through DeviceManager and the box's stand-in, which reads its Box.* keys
    // from settings.txt in the test folder.
    public class DeviceTests : IDisposable
    {
        private static readonly string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt");
        private readonly string[] mOldSettings = File.Exists(SettingsFile) ? File.ReadAllLines(SettingsFile) : null;
        private readonly Recorder mRecorder = new Recorder();
        private readonly string mTemp = Path.Combine(Path.GetTempPath(), "device-tests-" + Guid.NewGuid().ToString("N"));

        private class Recorder : IListener
        {
            public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();

            public override void process_important(EBusinessLevel level, EBusinessStep step, string msg)
            {
                Messages.Add(step + "|" + msg);
            }

            public override void process_dev(string hex)
            {
                Messages.Add("dev|" + hex);
            }

            // The message of the next matching kind ("Bind", "dev"...), null after 5 s
            public string Next(params string[] kinds)
            {
                return Within(5000, kinds);
            }

            public string Within(int ms, params string[] kinds)
            {
                string message;
                DateTime end = DateTime.Now.AddMilliseconds(ms);
                while (Messages.TryTake(out message, Math.Max(0, (int) (end - DateTime.Now).TotalMilliseconds)))
                {
                    if (kinds.Contains(message.Substring(0, message.IndexOf('|'))))
                    {
                        return message.Substring(message.IndexOf('|') + 1);
                    }
                }
                return null;
            }
        }

        public DeviceTests()
        {
            Directory.CreateDirectory(mTemp);
            ListenerManager.manager().StartListen();
            DeviceManager.Manager.AddListener(mRecorder);
        }

        public void Dispose()
        {
            DeviceManager.Manager.RemoveListener(mRecorder);
            if (mOldSettings != null)
            {
                File.WriteAllLines(SettingsFile, mOldSettings);
            }
            else
            {
                File.Delete(SettingsFile);
            }
            Directory.Delete(mTemp, true);
        }

        private void Box(params string[] lines)
        {
            var kept = (mOldSettings ?? new string[0]).Where(l => !l.StartsWith("Box."));
            File.WriteAllLines(SettingsFile, kept.Concat(new[] { "Box.Name=CCDP-Test", "Box.Id=T0001", "Box.Ip=127.0.0.1",
                "Box.Port=6002", "Box.Fpga=2.5", "Box.Wifi=190", "Box.Voltage=12600" }).Concat(lines));
        }

        [Fact]
        public void BindIsAnsweredWithTheBoxStatusAndSetsTheBindState()
        {
            Box();
            Device.broadcast_bind("T0001", "127.0.0.1", YCache.DefaultBroadcastPort);
            WifiStrengthID status = Wifi.GetWifiStrengthID(mRecorder.Next("Bind", "BindBios", "BindFailTwice"));
            Assert.Equal(new[] { "T0001", "190", "49", "56" }, new[] { status.id, status.strength, status.voltageH, status.voltageL });
            Assert.False(DeviceManager.Manager.IsBindStatusNone);
            Assert.False(DeviceManager.Manager.IsBindStatusBios);

            Box("Box.Bios=1");
            Device.broadcast_bind("T0001", "127.0.0.1", YCache.DefaultBroadcastPort);
            Assert.NotNull(mRecorder.Next("BindBios"));
            Assert.True(DeviceManager.Manager.IsBindStatusBios);

            // A bind to another box's id fails; after it, and after an unbind, no box is bound
            Device.broadcast_bind("OTHER", "127.0.0.1", YCache.DefaultBroadcastPort);
            Assert.Equal("OTHER", mRecorder.Next("Bind", "BindBios", "BindFailTwice"));
            Assert.True(DeviceManager.Manager.IsBindStatusNone);
            DeviceManager.Manager.Device.broadcast_unbind();
            Assert.Equal("T0001", mRecorder.Next("Unbind"));

            // A listener taken off again hears nothing more
            Recorder removed = new Recorder();
            DeviceManager.Manager.AddListener(removed);
            DeviceManager.Manager.RemoveListener(removed);
            Device.broadcast_bind("T0001", "127.0.0.1", YCache.DefaultBroadcastPort);
            Assert.NotNull(mRecorder.Next("Bind", "BindBios"));
            Assert.Null(removed.Within(500, "Bind", "BindBios"));
        }

        [Fact]
        public void StatusAndWifiListParsers()
        {
            WifiStrength status = Wifi.GetWifiStrength("{\"id\":\"X\",\"strength\":\"200\",\"voltageH\":\"48\",\"voltageL\":\"57\",\"isBios\":\"1\"}");
            Assert.Equal(new[] { "1", "48", "57" }, new[] { status.isBios, status.voltageH, status.voltageL });
            // A message that is no status (BS_STATUS's comma list, garbage) reads as no strength and no voltage
            foreach (string msg in new[] { "HomeNet,1,1,127.0.0.1,200,41", "", "{\"id\":" })
            {
                WifiStrengthID none = Wifi.GetWifiStrengthID(msg);
                Assert.Equal(new[] { "", "0", "0", "0", "" }, new[] { none.id, none.strength, none.voltageH, none.voltageL, none.isBios });
            }

            string list = "*:HomeNet:72\n:Cafe\\: Guest:40\n::20\n";
            Assert.Equal("ok", Wifi.GetWifiStatus(list));
            Assert.Equal("HomeNet", Wifi.GetWifiConnectedInfo(list));
            Assert.Equal(new[] { "HomeNet:72", "Cafe: Guest:40" }, Wifi.GetWifiInfoList(list).Select(w => w.Name + ":" + w.Strength));
            Assert.Equal("", Wifi.GetWifiConnectedInfo(":Cafe:40\n"));
            Assert.Equal("nothing", Wifi.GetWifiStatus("::20\n"));
            Assert.Equal("error", Wifi.GetWifiStatus("Error: NetworkManager is not running.\n"));
        }

        [Fact]
        public void MalformedMessagesAndFramesReadAsEmpty()
        {
            DeviceInfo info = Device.GetDeviceInfo("not json");
            Assert.Equal(new[] { "", "", "", "", "" }, new[] { info.deviceNameAscii, info.deviceId, info.ip, info.port, info.fpga });
            Assert.Equal(0, Device.GetDeviceFrameInfo("zz").length);
            Assert.Equal(new byte[0], Device.GetDeviceFrameInfo("5104").buffer);
        }

        [Fact]
        public void BluetoothModuleAnswers()
        {
            string scan = "+LIST:001122334455,CCDP-Box\r\n+LIST:AABBCCDDEEFF,Phone\r\n+LIST:EN";
            Assert.True(Device.QueryBluetoothDeviceExist(scan));
            Assert.False(Device.QueryBluetoothDeviceInQE(scan));
            Assert.Equal(new[] { "001122334455=CCDP-Box", "AABBCCDDEEFF=Phone" }, Device.QueryBluetoothDeviceList(scan).Select(d => d.mac + "=" + d.name));
            Assert.True(Device.QueryBluetoothDeviceInQE(scan + "D\r\n"));
            Assert.False(Device.QueryBluetoothDeviceExist("+LIST:0011"));

            Assert.False(Device.QueryBluetoothDeviceConnected("+JOIN:FAIL\r\n"));
            Assert.True(Device.QueryBluetoothDeviceConnected("\r\n+JOIN:CONNECTED\r\n"));

            Assert.False(Device.QueryBluetoothDeviceConfiguredInfo("OK\r\n").isFound);
            BluetoothConfiguredInfo part = Device.QueryBluetoothDeviceConfiguredInfo("x+SEND:WIFI_CON");
            Assert.Equal(new object[] { true, 1, "+SEND:WIFI_CON" }, new object[] { part.isFound, part.status, part.retstring });
            Assert.Equal(0, Device.QueryBluetoothDeviceConfiguredInfo("+SEND:WIFI_CONFIG_OK\r\n").status);
            Assert.Equal(2, Device.QueryBluetoothDeviceConfiguredInfo("+SEND:WIFI_CONFIG_ER\r\n").status);
        }

        [Fact]
        public void HotspotThroughTheWlanTool()
        {
            string tool = Path.Combine(RepoRoot(), "stubs", "wlan", "nmcli");
            YCache.Cache.SetSetting("Wlan.Tool", tool);
            Environment.SetEnvironmentVariable("NMCLI_STATE", Path.Combine(mTemp, "hotspot"));
            BlueToothManager bluetooth = DeviceManager.Manager.BlueTooth;
            try
            {
                Assert.Equal("HomeNet", Wifi.GetWifiConnectedInfo(bluetooth.QueryWifiName()));
                bluetooth.StartHotspot("Shop \"A\"", "short");
                Assert.False(bluetooth.isHotspotStart());
                bluetooth.StartHotspot("Shop \"A\"", "12345678");
                Assert.True(bluetooth.isHotspotStart());
                Assert.Equal(new[] { "Shop \"A\"", "12345678" }, new[] { bluetooth.GetHotspotName(), bluetooth.GetHotspotPassword() });
                bluetooth.StopHotspot();
                Assert.False(bluetooth.isHotspotStart());
            }
            finally
            {
                YCache.Cache.SetSetting("Wlan.Tool", "");
            }
        }

        // The repository of this source file (tests/PC_CCDP.Tests/DeviceTests.cs)
        internal static string RepoRoot([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
        }
    }
}

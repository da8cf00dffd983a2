using System;
using System.IO;
using CCDPRefDll.PC_CCDP.common;
using Xunit;

namespace PC_CCDP.Tests
{
    public class CommonTests
    {
        // Runs body on a settings.txt of the given text; the program's own file comes back after
        private static void WithSettings(string text, Action body)
        {
            string file = YCache.Cache.SettingsFile;
            string backup = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                File.WriteAllText(file, text);
                YCache.Cache.Initialize();
                body();
            }
            finally
            {
                if (backup == null)
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllText(file, backup);
                }
                YCache.Cache.Initialize();
            }
        }

        [Fact]
        public void SettingsChangedAndFlushedAreThereAfterReload()
        {
            WithSettings("# kept comment\nLanguage=zh-cn\nDefaultServer.Name=Local\nDefaultServer.Host=127.0.0.1\nDefaultServer.Port=8090\nServer.Host=\nOther.Key=x\n", () =>
            {
                // An unset server is the default one
                Assert.Equal("127.0.0.1", YCache.Cache.DiagnosisServer.Host);
                Assert.Equal(8090, YCache.Cache.DiagnosisServer.Port);
                Assert.False(YCache.Cache.bOSS);

                YCache.Cache.Language = "en";
                YCache.Cache.bOSS = true;
                YCache.Cache.DiagnosisServer = new YServer { Name = "Two", Host = "localhost", Port = 9001 };
                YCacheFunction.Device.SetDevice("BOX", "D42", "127.0.0.1", 6002, "F1");
                YCacheFunction.Configure.Flush();
                YCache.Cache.Language = "zh-cn";
                YCache.Cache.Initialize();

                Assert.Equal("en", YCache.Cache.Language);
                Assert.True(YCache.Cache.bOSS);
                Assert.Equal("localhost", YCache.Cache.DiagnosisServer.Host);
                Assert.Equal(9001, YCache.Cache.DiagnosisServer.Port);
                Assert.Equal("127.0.0.1", YCache.Cache.DefaultServers[0].Host);
                Assert.Equal("D42", YCacheFunction.Device.GetDeviceId());
                Assert.Equal(6002, YCacheFunction.Device.GetPort());
                Assert.Equal("x", YCache.Cache.GetSetting("Other.Key", null));
                Assert.Contains("# kept comment", File.ReadAllText(YCache.Cache.SettingsFile));
            });
        }

        [Fact]
        public void BoundDeviceIsReportedUntilDisconnectAndComesBackFromTheSettings()
        {
            WithSettings("Device.Id=B1\nDevice.Name=Saved\n", () =>
            {
                // The saved box is known at start but not connected before it answers the bind
                Assert.Equal("B1", YCacheFunction.Device.GetDeviceId());
                Assert.False(YCacheFunction.Device.IsConnected());

                YCacheFunction.Device.SetDevice("BOX", "D7", "10.0.0.7", 6002, "F2");
                Assert.False(YCacheFunction.Device.IsConnected());
                YCacheFunction.Device.SetValidDevice(true);
                Assert.Equal("D7", YCacheFunction.Device.GetDeviceId());
                Assert.Equal("BOX", YCacheFunction.Device.GetDeviceName());
                Assert.Equal("10.0.0.7", YCacheFunction.Device.GetIp());
                Assert.True(YCacheFunction.Device.IsConnected());

                YCacheFunction.Device.Disconnect();
                Assert.Null(YCacheFunction.Device.GetDeviceId());
                Assert.False(YCacheFunction.Device.IsConnected());

                // Not flushed: the saved box stays and comes back when valid again
                Assert.Equal("B1", YCacheFunction.Device.GetLoadedDeviceId());
                YCacheFunction.Device.SetValidDevice(true);
                Assert.Equal("Saved", YCacheFunction.Device.GetDeviceName());
                Assert.True(YCacheFunction.Device.IsConnected());
            });
        }

    }
}

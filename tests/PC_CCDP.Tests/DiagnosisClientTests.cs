using System;
using System.IO;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using StandInServer;
using Xunit;

namespace PC_CCDP.Tests
{
    // The diagnosis clients against the stand-in server, started here on a free port with a
    // temp resource folder; the program's data root is moved to a temp folder too.
    public class DiagnosisClientTests : IDisposable
    {
        private readonly string mTemp = Path.Combine(Path.GetTempPath(), "diag-" + Guid.NewGuid().ToString("N"));
        private readonly Server mServer;
        private readonly YServer mOldServer = YCache.Cache.DiagnosisServer;
        private readonly string mOldLanguage = YCache.Cache.Language;

        public DiagnosisClientTests()
        {
            string web = Path.Combine(mTemp, "server", "CCDP_Web", "zh-cn");
            Directory.CreateDirectory(Path.Combine(web, "Business", "M"));
            File.WriteAllText(Path.Combine(web, "Business", "M", "menual.xml"), "<menu/>");
            Directory.CreateDirectory(Path.Combine(web, "Version", "PC"));
            File.WriteAllText(Path.Combine(web, "Version", "PC", "PC.txt"), "MainVersion=2.1.0\nAddress1En=http://example.invalid/\n");

            int port = TechnicianTests.FreePort();
            mServer = new Server(Path.Combine(mTemp, "server"), Path.Combine(mTemp, "data"));
            mServer.Start(port);

            YCache.Cache.DiagnosisServer = new YServer { Name = "test", Host = "127.0.0.1", Port = port };
            YCache.Cache.Language = "zh-cn";
            YCache.Cache.SetSetting("Resource.Root", Path.Combine(mTemp, "app"));
        }

        public void Dispose()
        {
            mServer.Stop();
            YCache.Cache.SetSetting("Resource.Root", "");
            YCache.Cache.DiagnosisServer = mOldServer;
            YCache.Cache.Language = mOldLanguage;
            Directory.Delete(mTemp, true);
        }

        [Fact]
        public void DownloadResourceFetchesToItsLocalPathOrFails()
        {
            string menu = Path.Combine(Resource.GetWebBusiness(), "M", "menual.xml");
            Assert.True(ResourceDownloader.DownloadResource(menu));
            Assert.Equal("<menu/>", File.ReadAllText(menu));

            // a missing server file fails and leaves what was there
            string missing = Path.Combine(Resource.GetWebBusiness(), "N", "menual.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(missing));
            File.WriteAllText(missing, "old");
            Assert.False(ResourceDownloader.DownloadResource(missing));
            Assert.Equal("old", File.ReadAllText(missing));

            // a path outside the web resources is no server file
            Assert.False(ResourceDownloader.DownloadResource(Path.Combine(Resource.GetTempPath(), "menual.xml")));
        }

        [Fact]
        public void VersionFileGivesTheNewVersion()
        {
            // MainFrame.ThreadCheckAppVersion: download, then GetVersion reads the MainVersion line
            string verFile = Path.Combine(Resource.GetTempPath(), "PC.txt");
            Assert.True(DiagnosisClient.DownloadVerFile("CCDP_Web/zh-cn/Version/PC/PC.txt", verFile));
            var getVersion = typeof(MainFrame).GetMethod("GetVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            string version = (string)getVersion.Invoke(null, new object[] { verFile });
            Assert.Equal("2.1.0", version);
            Assert.True(ResponseHelper.CompareVersion(version, "2.0.9", 3) > 0);
            Assert.False(DiagnosisClient.DownloadVerFile("CCDP_Web/en/Version/PC/PC.txt", verFile + ".en"));
        }

    }
}

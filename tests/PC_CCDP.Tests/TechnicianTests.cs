using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.ftp;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tech.database;
using CCDPRefDll.PC_CCDP.tools.YTool;
using Xunit;

namespace PC_CCDP.Tests
{
    // The technician server, RongCloud, the technician database, cloud storage and the phone app,
    // each against its stand-in on this machine.
    public class TechnicianTests : IDisposable
    {
        private readonly string mTemp = Path.Combine(Path.GetTempPath(), "tech-" + Guid.NewGuid().ToString("N"));
        private StandInServer.Server mServer;

        public TechnicianTests()
        {
            Directory.CreateDirectory(Path.Combine(mTemp, "data"));
            SqLiteDatabase.TechnicianDatabase.Open(Path.Combine(mTemp, "technician.db"));
            SqLiteDatabase.TechnicianDatabase.CreateMyTable();
        }

        public void Dispose()
        {
            mServer?.Stop();
            YCache.Cache.Initialize();
            YCache.Cache.Self = null;
            Directory.Delete(mTemp, true);
        }

        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The stand-in server on a free port, with the given data files; the client points at it
        private string StartServer(params string[] nameAndText)
        {
            for (int i = 0; i + 1 < nameAndText.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(mTemp, "data", nameAndText[i]), nameAndText[i + 1]);
            }
            int port = FreePort();
            mServer = new StandInServer.Server(mTemp, Path.Combine(mTemp, "data"));
            mServer.Start(port);
            YCache.Cache.SetSetting("Technician.Host", "127.0.0.1");
            YCache.Cache.SetSetting("Technician.Port", port.ToString());
            return "http://127.0.0.1:" + port;
        }

        private static T Wait<T>(Action<Action<T>> call)
        {
            TaskCompletionSource<T> done = new TaskCompletionSource<T>();
            call(r => done.TrySetResult(r));
            Assert.True(done.Task.Wait(15000), "no answer");
            return done.Task.Result;
        }

        private static string Login(string server, string account, string password)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                string answer = client.UploadString(server + "/technician/user/login", "account=" + account + "&password=" + password);
                return new JsonObject(answer).GetObject("content").Get("token");
            }
        }

        [Fact]
        public void TokenLoginKeepsTheTokenAndOpensTheFriendListAndSupportStaff()
        {
            YCache.Cache.Initialize();
            string server = StartServer("users.txt", "ann,pw,Ann,1,bob\nbob,pw,Bob\ncarl,pw,Carl,3 4\n", "rongcloud-apps.txt", ChatCommand.AppKey() + "=" + ChatCommand.AppSecret());
            string token = Login(server, "ann", "pw");

            JsonObject self = new JsonObject(Wait<string>(cb => TechnicianClient.Ajax.LoginToken(token, cb)));
            Assert.Equal("ok", self.Get("status"));
            Assert.Equal("Ann", self.GetObject("content").Get("nickName"));
            Assert.Equal(1, self.GetObject("content").GetArray("roleIds").GetInt(0));
            Assert.Equal(token, SqLiteDatabase.TechnicianDatabase.QueryLoginToken());
            YCacheFunction.Database.RefreshSelf(self.GetObject("content"));
            Assert.Equal("Ann", YCache.Cache.Self.NickName);

            // Pages and calls go as the technician whose token is kept
            string friends = new WebClient().DownloadString(TechnicianClient.Web.GetFriendListUrl());
            Assert.Contains("Bob", friends);
            Assert.DoesNotContain("Carl", friends);
            JsonObject sales = new JsonObject(Wait<string>(TechnicianClient.Ajax.QuerySales));
            Assert.Equal("3", sales.GetArray("content").GetObject(0).Get("userId"));
            // The sales group of the staff found is made through RongCloud, with the program's signed call
            tech.chat.RongCloud.RongCloudUri = server;
            Assert.True(tech.chat.RongCloud.RongC.MGroup.Create(new[] { "3", "1" }, "100000001", "Ann Sales"));

            // A token the server does not know logs nobody in, and nothing is kept
            SqLiteDatabase.TechnicianDatabase.ClearMy();
            Assert.Equal("error", new JsonObject(Wait<string>(cb => TechnicianClient.Ajax.LoginToken("stale", cb))).Get("status"));
            Assert.Null(SqLiteDatabase.TechnicianDatabase.QueryLoginToken());
            WebException refused = Assert.Throws<WebException>(() => new WebClient().DownloadString(TechnicianClient.Web.GetFriendListUrl()));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
        }

        // The upload of the box's files (MainFrame.HandleNeedUpToOSS, which uses nothing of the window):
        // the files the server asks for go up, and once they are reported it asks for none until one changes
        [Fact]
        public void BoxFilesAreUploadedOnceUntilTheyChange()
        {
            string server = StartServer("users.txt", "ann,pw,Ann\n", "oss-dirs.txt", "ATmatch\n");
            string token = Login(server, "ann", "pw");
            Wait<string>(cb => TechnicianClient.Ajax.LoginToken(token, cb));
            YCache.Cache.SetSetting("Resource.Root", mTemp);
            YCache.Cache.SetSetting("Oss.Endpoint", Path.Combine(mTemp, "oss"));
            YCacheFunction.Device.SetDevice("BOX", "D1", "127.0.0.1", 6002, null);
            string file = Path.Combine(Resource.GetDevFromDevPath(), "ATmatch", "VAG", "a.bin");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(Path.Combine(Resource.GetDevFromDevPath(), "other.bin"), "not asked for");
            MainFrame frame = (MainFrame)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MainFrame));
            GC.SuppressFinalize(frame);
            string stored = Path.Combine(mTemp, "oss", "acdp", "D1", "pc", "ATmatch", "VAG", "a.bin");
            Func<bool> nothingAsked = () => new JsonObject(new WebClient().DownloadString(server + "/technician/oss/findUploadFile?deviceId=D1&token=" + token)).GetArray("content").Length() == 0;
            foreach (string text in new[] { "one", "two" })
            {
                File.WriteAllText(file, text);
                frame.HandleNeedUpToOSS();
                for (int i = 0; i < 100 && !(File.Exists(stored) && File.ReadAllText(stored) == text && nothingAsked()); i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Equal(text, File.ReadAllText(stored));
                Assert.True(nothingAsked());
            }
            Assert.Single(Directory.GetFiles(Path.Combine(mTemp, "oss"), "*", SearchOption.AllDirectories));
        }

        // PageRemote opens the phone's files only when their list is downloaded: a file the phone
        // app lacks is not, and nothing of it is left
        [Fact]
        public void AFileThePhoneLacksIsNotDownloadedAndLeavesNothing()
        {
            Directory.CreateDirectory(Path.Combine(mTemp, "phone"));
            int ftp = FreePort();
            string script = Path.Combine(DeviceTests.RepoRoot(), "stubs", "phone", "phone.py");
            Process phone = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" \"" + Path.Combine(mTemp, "phone") + "\" --udp " + FreePort() + " --ftp " + ftp)
                { UseShellExecute = false, RedirectStandardOutput = true });
            phone.StandardOutput.ReadLine(); // serving
            try
            {
                string local = Path.Combine(mTemp, "files.json");
                Assert.False(new FtpClient("127.0.0.1:" + ftp, "", "").Download("/missing.json", local));
                Assert.False(File.Exists(local));
            }
            finally
            {
                phone.Kill();
            }
        }

        [Fact]
        public void APhoneUnheardForOverTenSecondsExpires()
        {
            // PageRemote drops a phone that has not answered its search for 10 s, also after a minute
            Type phone = typeof(ccdp.PageRemote).GetNestedType("Phone", System.Reflection.BindingFlags.NonPublic);
            object item = Activator.CreateInstance(phone, true);
            System.Reflection.PropertyInfo time = phone.GetProperty("Time");
            time.SetValue(item, DateTime.Now.AddSeconds(-5));
            Assert.False((bool)phone.GetMethod("Expire").Invoke(item, null));
            time.SetValue(item, DateTime.Now.AddSeconds(-65));
            Assert.True((bool)phone.GetMethod("Expire").Invoke(item, null));
        }
    }
}

using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.common;
using PC_CCDP.ccdp.html;
using PC_CCDP.tech.mine.html;
using StandInServer;
using Xunit;

namespace PC_CCDP.Tests
{
    public class StartTests : IDisposable
    {
        private readonly string mTemp = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
        private readonly string mSettings = File.ReadAllText(YCache.Cache.SettingsFile);
        private readonly Server mServer;

        public StartTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string repo = RepoRoot();
            mServer = new Server(Path.Combine(repo, "stubs", "server", "resources"), Path.Combine(mTemp, "data"));
            mServer.Start(port);
            File.WriteAllText(YCache.Cache.SettingsFile, "Language=zh-cn\nDefaultServer.Host=127.0.0.1\nDefaultServer.Port=" + port +
                "\nDevice.Id=CCDP000001\nDevice.Name=CCDP-Box\nResource.Root=" + Path.Combine(mTemp, "app") + Path.DirectorySeparatorChar + "\n");
            YCache.Cache.Initialize();
        }

        public void Dispose()
        {
            mServer.Stop();
            File.WriteAllText(YCache.Cache.SettingsFile, mSettings);
            YCache.Cache.Initialize();
        }

        private static string RepoRoot([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void StartSyncsTheHomeTilesBindsTheSavedBoxAndTheBottomBarSwitchesPages()
        {
            CefSharp.Cef.Initialize();
            // a file the box wrote earlier
            string name = Guid.NewGuid().ToString("N") + ".log";
            Directory.CreateDirectory(Path.Combine(Resource.GetDevFromDevPath(), "ATmatch"));
            File.WriteAllText(Path.Combine(Resource.GetDevFromDevPath(), "ATmatch", name), "box");
            using (MainFrame frame = new MainFrame())
            {
                frame.Show();
                for (int i = 0; i < 100 && !YCacheFunction.Device.IsConnected(); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }

                // resources from the diagnosis server, the tiles of its index.html, the saved box bound, the box's file in UserData
                Assert.True(File.Exists(Resource.Get0TxtFile()));
                Assert.Equal(4, Field<IList>(Field<object>(frame, "_mPageBox"), "_mItems").Count);
                Assert.True(YCacheFunction.Device.IsConnected());
                Assert.Equal("CCDP000001", YCacheFunction.Device.GetDeviceId());
                string moved = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "UserData", name); // joined as MainFrame joins it
                Assert.True(File.Exists(moved));
                Directory.Delete(Path.GetDirectoryName(moved), true);

                // Mine opens without a login; Tech asks for one first
                Panel main = Field<Panel>(frame, "panelMain");
                frame.ShowPanel(MainFrame.PageMine);
                Assert.IsType<PageMineHtml_2>(main.Controls.Cast<Control>().Single());
                frame.ShowPanel(MainFrame.PageTech);
                Assert.IsType<PageLoginHtml>(main.Controls.Cast<Control>().Single());
                frame.ShowPanel(MainFrame.PageBox);
                Assert.True(Field<Control>(frame, "bottomBar").Visible);
            }
        }
            [Fact]
        public void ShowPanelOpensEveryPageId()
        {
            CefSharp.Cef.Initialize();
            using (MainFrame frame = new MainFrame())
            {
                frame.Show();
                // Pages that ask or tell something (the licence server refuses) get their box closed
                var closer = new System.Windows.Forms.Timer { Interval = 300 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        box.Close();
                    }
                };
                closer.Start();
                var failed = new System.Collections.Generic.List<string>();
                var pages = new System.Collections.Generic.List<Form>();
                Panel main = Field<Panel>(frame, "panelMain");
                // The device function page (41) starts the function, which waits for the licence;
                // the phone's file page gets the vehicle list its caller always hands it.
                foreach (FieldInfo page in typeof(MainFrame).GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.Name.StartsWith("Page") && f.Name != "PageBusinessAntisteel"))
                {
                    try
                    {
                        frame.ShowPanel((int)page.GetValue(null), page.Name != "PageFtpFile" ? null :
                            new System.Collections.Generic.Dictionary<string, object> { { "atmatch", new System.Collections.Generic.List<string>() } });
                        Application.DoEvents();
                        pages.AddRange(main.Controls.OfType<Form>());
                    }
                    catch (Exception e)
                    {
                        failed.Add(page.Name + ": " + e.GetType().Name + " " + e.Message + "\n" + e.StackTrace);
                    }
                }
                closer.Dispose();
                // Left as the user leaves them, so that their device listeners go too
                foreach (Form page in pages.Distinct())
                {
                    page.Close();
                    page.Dispose();
                }
                Assert.Empty(failed);
            }
        }
    }
}

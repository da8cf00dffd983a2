using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using PC_CCDP.ccdp;
using PC_CCDP.ccdp.html;
using PC_CCDP.tech.mine.html;
using StandInServer;
using ValtaNo;
using Xunit;

namespace PC_CCDP.Tests
{
    // The program through MainFrame: its start, and its pages as the user reaches them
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
                "\nDevice.Id=CCDP000001\nDevice.Name=CCDP-Box\nResource.Root=" + Path.Combine(mTemp, "app") + Path.DirectorySeparatorChar + "\nWlan.Tool=" + Path.Combine(repo, "stubs", "wlan", "nmcli") + "\n");
            YCache.Cache.Initialize();
        }

        public void Dispose()
        {
            mServer.Stop();
            File.WriteAllText(YCache.Cache.SettingsFile, mSettings);
            YCache.Cache.Initialize();
            YCache.Cache.Self = null;
            Environment.SetEnvironmentVariable("NMCLI_NETWORKS", null);
        }

        private static string RepoRoot([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // The program as it starts, shown, with the saved box bound
        private static MainFrame Start()
        {
            CefSharp.Cef.Initialize();
            MainFrame frame = new MainFrame();
            frame.Show();
            PagesTests.PumpUntil(YCacheFunction.Device.IsConnected);
            return frame;
        }

        // The page MainFrame shows
        private static Control Shown(MainFrame frame)
        {
            return Field<Panel>(frame, "panelMain").Controls.Cast<Control>().Single();
        }

        private static T Find<T>(Control parent, Func<T, bool> which = null) where T : Control
        {
            return PagesTests.Descendants(parent).OfType<T>().Single(c => which == null || which(c));
        }

        // A left click as the mouse gives it: Click, then MouseClick
        private static void Click(Control control)
        {
            foreach (string raise in new[] { "OnClick", "OnMouseClick" })
            {
                typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            }
        }

        private static void Back(Control page)
        {
            Click(Field<Panel>(Find<CTitle>(page), "panelLeft").Controls.OfType<CCDPBaseControl.Item>().Single());
        }

        private static CImageText Row(Control page, string text)
        {
            return Find<CImageText>(page, r => r.LeftText == YTextMap.Get(text));
        }

        // Runs act while the message boxes that come up are closed; how many came up
        private static int Closing(Action act)
        {
            int closed = 0;
            using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        box.Close();
                        closed++;
                    }
                };
                closer.Start();
                act();
            }
            return closed;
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
                        // The back arrow lies within the title's left side, where a click reaches it
                        foreach (Panel left in main.Controls.OfType<Form>().SelectMany(f => f.Controls.OfType<ValtaNo.CTitle>())
                            .Select(t => Field<Panel>(t, "panelLeft")).Where(l => l.Controls.Cast<Control>().Any(c => c.Right > l.Width)))
                            failed.Add(page.Name + ": back arrow outside the title's left side");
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

        [Fact]
        public void AHomeTileShowsItsCaptionWhichOpensItsModule()
        {
            using (MainFrame frame = Start())
            {
                TextBox caption = Find<TextBox>(Shown(frame), t => t.Text == "防盗匹配");
                Click(caption);
                Assert.IsType<PageStaticPages>(Shown(frame));
                // Back home the caption still shows over its picture
                frame.ShowPanel(MainFrame.PageBox);
                PagesTests.PumpUntil(() => ScreenColour(caption, new Point(1, 1)) == caption.BackColor.ToArgb());
            }
        }

        [Fact]
        public void SettingsLeadToTheHotspot()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageSetup);
                Click(Row(Shown(frame), YStrings.Setup.Hotspot));
                Assert.IsType<PageHotspot>(Shown(frame));
            }
        }

        [Fact]
        public void TheMePageLeadsToTheVinLookUpAndMutes()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageMine);
                Control mine = Shown(frame);
                // The mute row's status (ON: muted) shows the state, also after a click
                CImageText mute = Row(mine, YStrings.Me.ItemSlience);
                TextItem status = Field<Dictionary<int, TextItem>>(mute, "mItems").Values.Single();
                bool silence = YCache.Cache.Silence;
                Assert.Equal(silence ? "ON" : "OFF", status.Text);
                Click(mute);
                Assert.Equal(silence ? "OFF" : "ON", status.Text);
                Assert.NotEqual(silence, YCache.Cache.Silence);
                Click(Row(mine, YStrings.Me.ItemVin));
                Assert.IsType<PageVIN>(Shown(frame));
            }
        }

        [Fact]
        public void ThePhoneFilesRowOpensThePhonePagesWhoseBackReturnsToMe()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageMine);
                Control mine = Shown(frame);
                Click(Row(mine, YStrings.Me.ItemFtp));
                Back(Assert.IsType<PageRemote>(Shown(frame)));
                Assert.Same(mine, Shown(frame));
            }
        }

        [Fact]
        public void TheTechTabsScriptReachesThePagesOfTheFriendList()
        {
            YCache.Cache.Self = new YSelf { Id = 1, NickName = "Ann" };
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageTech);
                Find<CefSharp.WinForms.ChromiumWebBrowser>(Shown(frame)).CallBound("Fn", "FromJs", "executeFunc", "add");
                PagesTests.PumpUntil(() => Shown(frame) is PC_CCDP.tech.technician.html.PageTechnicianSearchHtml);
            }
        }

        [Fact]
        public void BackInTheFunctionMenuShowsTheLevelAboveWhenATitleRepeats()
        {
            string menu = Path.Combine(Resource.GetWebDiagnosisPath(), "T", "EGS", "menu.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(menu));
            File.WriteAllText(menu, "<MENU><M name=\"Immobiliser\"><M name=\"EGS\"><M name=\"Immobiliser\"><N name=\"Read\" value=\"01\"/></M></M></M></MENU>");
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageBusiness, new Dictionary<string, object> { { "module", "ATmatch" }, { "carType", "T/EGS" } });
                Control menuPage = Shown(frame);
                foreach (string title in new[] { "Immobiliser", "EGS", "Immobiliser" })
                {
                    Click(Find<CLabelTextText>(menuPage, e => e.LeftText == title).labelLeftText);
                }
                Back(menuPage);
                Assert.Equal("EGS", Field<Label>(Find<CTitle>(menuPage), "labelTitle").Text);
            }
        }

        // The colour the screen shows at a point of the control
        private static int ScreenColour(Control control, Point at)
        {
            using (Bitmap shot = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(shot))
            {
                graphics.CopyFromScreen(control.PointToScreen(at), Point.Empty, shot.Size);
                return shot.GetPixel(0, 0).ToArgb();
            }
        }

        [Fact]
        public void KeptPagesAreFilledOnceAndKeepTheirAvatarWhateverTheVisits()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageMine);
                PageMineHtml_2 mine = (PageMineHtml_2)Shown(frame);
                int rows = PagesTests.Descendants(mine).OfType<CImageText>().Count();
                Bitmap red = new Bitmap(150, 150);
                using (Graphics graphics = Graphics.FromImage(red))
                {
                    graphics.Clear(Color.Red);
                }
                mine.SetIcon(red);
                foreach (int page in new[] { MainFrame.PageLogin, MainFrame.PageMine, MainFrame.PageLogin })
                {
                    frame.ShowPanel(page);
                }
                Find<CefSharp.WinForms.ChromiumWebBrowser>(Shown(frame));
                frame.ShowPanel(MainFrame.PageMine);
                Assert.Equal(rows, PagesTests.Descendants(mine).OfType<CImageText>().Count());
                PictureBox icon = Field<PictureBox>(mine, "pictureBoxIcon");
                PagesTests.PumpUntil(() => ScreenColour(icon, new Point(75, 75)) == Color.Red.ToArgb());
            }
        }

        [Fact]
        public void ANewAvatarShowsOnMeAtOnce()
        {
            YCache.Cache.Self = new YSelf { Id = 1, NickName = "Ann" };
            using (MainFrame frame = Start())
            {
                using (Bitmap picture = new Bitmap(3, 2))
                {
                    picture.Save(Path.Combine(Resource.TechnicianPath, "new.png"), System.Drawing.Imaging.ImageFormat.Png);
                }
                frame.ShowPanel(MainFrame.PageMineInformation);
                // The upload's answer, as the page posts it to itself: the picture's name and file
                ((BoxedForm)Shown(frame)).HandleMessage(3, "new.png", "new.png");
                Application.DoEvents();
                frame.ShowPanel(MainFrame.PageMine);
                PictureBox icon = Field<PictureBox>(Shown(frame), "pictureBoxIcon");
                PagesTests.PumpUntil(() => icon.Image.Width == 3);
            }
        }

        [Fact]
        public void AnOpenNetworkNeedsNoPassword()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageChooseBlueTooth);
                Form page = (Form)Shown(frame);
                // As after Open on the module's port (a pseudo-terminal opens only with ptymodem.so
                // preloaded) and a click on the box in the scan's list
                typeof(PageChooseBlueTooth).GetField("_mHasOpenedSerialPort", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, true);
                page.Controls.Find("buttonConfigure", true)[0].Enabled = true;
                page.Controls.Find("textBoxBlueToothName", true)[0].Text = "CCDP-Box";
                page.Controls.Find("textBoxWifiName", true)[0].Text = "Workshop";
                page.Controls.Find("comboBoxEncrypt", true)[0].Text = "OPEN";
                Assert.Equal(0, Closing(((Button)page.Controls.Find("buttonConfigure", true)[0]).PerformClick));
                Assert.Equal(YTextMap.Get(YStrings.Bluetooth.Configuring), page.Controls.Find("labelStatus", true)[0].Text);
                page.Close();
            }
        }

        [Fact]
        public void BackFromTheWifiListReturnsToTheBluetoothPageWithTheChosenNetwork()
        {
            string networks = Path.Combine(mTemp, "networks.txt");
            File.WriteAllText(networks, ":HomeNet:72\n:Workshop:65\n");
            Environment.SetEnvironmentVariable("NMCLI_NETWORKS", networks);
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageChooseBlueTooth);
                Form page = (Form)Shown(frame);
                ((Button)page.Controls.Find("buttonWifi", true)[0]).PerformClick();
                Control list = Assert.IsType<PageWifi>(Shown(frame));
                Click(Find<CLabelTextText>(list, e => e.LeftText == "Workshop").labelLeftText);
                Back(list);
                Assert.Same(page, Shown(frame));
                Assert.Equal("Workshop", page.Controls.Find("textBoxWifiName", true)[0].Text);
                page.Close();
            }
        }

        [Fact]
        public void ABindAfterTheBluetoothPageKeepsTheSavedBox()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageChooseBlueTooth);
                Back(Shown(frame));
                CCDPRefDll.PC_CCDP.device.DeviceManager.Manager.Device.broadcast_unbind();
                PagesTests.PumpUntil(() => YCache.Cache.CurrentDevice == null);
                CCDPRefDll.tools.Device.broadcast_bind("CCDP000001", "127.0.0.1", YCache.DefaultBroadcastPort);
                PagesTests.PumpUntil(YCacheFunction.Device.IsConnected);
                Assert.Equal("CCDP000001", YCacheFunction.Device.GetDeviceId());
            }
        }

        [Fact]
        public void ThePhonesVehicleFoldersGetATileWithItsPictureLeadingToTheirFiles()
        {
            string files = Path.Combine(mTemp, "files.json");
            File.WriteAllText(files, "{\"ATMatch\":[\"/ATmatch/volkswagen/VW_EGS/0003/\"],\"ic\":[],\"isn\":[]}");
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageFtp, new Dictionary<string, object> { { "path", files }, { "host", "127.0.0.1" }, { "port", 2121 }, { "from", MainFrame.PageMine } });
                Control tiles = Shown(frame);
                Assert.NotNull(Find<PictureBox>(tiles, p => p.Tag != null).Image);
                Click(Find<Label>(tiles, l => l.Text == "防盗匹配"));
                Find<Control>(Assert.IsType<PageFtpFile>(Shown(frame)), c => c.Text == "大众");
                // Back through the phone's pages leads to where they were opened from
                foreach (Type page in new[] { typeof(PageFtp), typeof(PageRemote), typeof(PageMineHtml_2) })
                {
                    Back(Shown(frame));
                    Assert.IsType(page, Shown(frame));
                }
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using PC_CCDP.ccdp;
using PC_CCDP.ccdp.html;
using PC_CCDP.function.antisteel;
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
        private readonly string mPath = Environment.GetEnvironmentVariable("PATH");

        public StartTests()
        {
            int port = TechnicianTests.FreePort();
            string repo = DeviceTests.RepoRoot();
            mServer = new Server(Path.Combine(repo, "stubs", "server", "resources"), Path.Combine(mTemp, "data"));
            mServer.Start(port);
            File.WriteAllText(YCache.Cache.SettingsFile, "Language=zh-cn\nDefaultServer.Host=127.0.0.1\nDefaultServer.Port=" + port + "\nLicenseServer=127.0.0.1:" + port +
                "\nPhone.Broadcast=127.0.0.1\nDevice.Id=CCDP000001\nDevice.Name=CCDP-Box\nResource.Root=" + Path.Combine(mTemp, "app") + Path.DirectorySeparatorChar + "\nWlan.Tool=" + Path.Combine(repo, "stubs", "wlan", "nmcli") + "\n");
            YCache.Cache.Initialize();
        }

        public void Dispose()
        {
            mServer.Stop();
            File.WriteAllText(YCache.Cache.SettingsFile, mSettings);
            YCache.Cache.Initialize();
            YCache.Cache.Self = null;
            Environment.SetEnvironmentVariable("NMCLI_NETWORKS", null);
            Environment.SetEnvironmentVariable("PATH", mPath);
        }

        // Puts a desktop opener first on the PATH that writes the address it is given to the file returned
        private string Opener()
        {
            string opened = Path.Combine(mTemp, "opened.txt"), opener = Path.Combine(mTemp, "desktop", "xdg-open");
            Directory.CreateDirectory(Path.GetDirectoryName(opener));
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > $0.url && mv $0.url " + opened + "\n");
            Process.Start("chmod", "+x " + opener).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(opener) + ":" + mPath);
            return opened;
        }

        private static string Opened(string opened)
        {
            PagesTests.PumpUntil(() => File.Exists(opened));
            return File.ReadAllText(opened).Trim();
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
            return ControlsTests.Field<Panel>(frame, "panelMain").Controls.Cast<Control>().Single();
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

        // The item on the given side (panelLeft: back, panelRight) of the page's title
        private static CCDPBaseControl.Item TitleItem(Control page, string side)
        {
            return ControlsTests.Field<Panel>(Find<CTitle>(page), side).Controls.OfType<CCDPBaseControl.Item>().Single();
        }

        private static void Back(Control page)
        {
            Click(TitleItem(page, "panelLeft"));
        }

        private static CImageText Row(Control page, string text)
        {
            return Find<CImageText>(page, r => r.LeftText == YTextMap.Get(text));
        }

        // Runs act, then waits for the given number of boxes, while each box that comes up is answered
        // with its buttons of those names (space-separated, clicked in turn), or closed where it has
        // none; the texts the boxes showed
        internal static List<string> Answering(string button, Action act, int boxes = 0)
        {
            var shown = new List<string>();
            using (var answerer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown.Add(box.Controls.Find("labelText", true).FirstOrDefault()?.Text);
                        List<Button> answers = button.Split(' ').SelectMany(b => box.Controls.Find(b, true).OfType<Button>()).ToList();
                        answers.ForEach(b => b.PerformClick());
                        if (answers.Count == 0)
                            box.Close();
                    }
                };
                answerer.Start();
                act();
                PagesTests.PumpUntil(() => shown.Count >= boxes);
            }
            return shown;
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
                Assert.Equal(4, ControlsTests.Field<IList>(ControlsTests.Field<object>(frame, "_mPageBox"), "_mItems").Count);
                Assert.True(YCacheFunction.Device.IsConnected());
                Assert.Equal("CCDP000001", YCacheFunction.Device.GetDeviceId());
                Assert.True(File.Exists(Path.Combine(Resource.Root + "UserData", name))); // joined as MainFrame joins it

                // Mine opens without a login; Tech asks for one first
                Panel main = ControlsTests.Field<Panel>(frame, "panelMain");
                frame.ShowPanel(MainFrame.PageMine);
                Assert.IsType<PageMineHtml_2>(main.Controls.Cast<Control>().Single());
                frame.ShowPanel(MainFrame.PageTech);
                Assert.IsType<PageLoginHtml>(main.Controls.Cast<Control>().Single());
                frame.ShowPanel(MainFrame.PageBox);
                Assert.True(ControlsTests.Field<Control>(frame, "bottomBar").Visible);
            }
        }
        [Fact]
        public void ShowPanelOpensEveryPageId()
        {
            CefSharp.Cef.Initialize();
            using (MainFrame frame = new MainFrame())
            {
                frame.Show();
                var failed = new List<string>();
                var pages = new List<Form>();
                Panel main = ControlsTests.Field<Panel>(frame, "panelMain");
                // Pages that ask or tell something (the licence server refuses) get their box answered.
                // The device function page (41) starts the function, which waits for the licence;
                // the phone's file page gets the vehicle list its caller always hands it.
                Answering("OK", () =>
                {
                    foreach (FieldInfo page in typeof(MainFrame).GetFields(BindingFlags.Public | BindingFlags.Static)
                        .Where(f => f.Name.StartsWith("Page") && f.Name != "PageBusinessAntisteel"))
                    {
                        try
                        {
                            frame.ShowPanel((int)page.GetValue(null), page.Name != "PageFtpFile" ? null :
                                new Dictionary<string, object> { { "atmatch", new List<string>() } });
                            Application.DoEvents();
                            pages.AddRange(main.Controls.OfType<Form>());
                            // The back arrow lies within the title's left side, where a click reaches it
                            foreach (Panel left in main.Controls.OfType<Form>().SelectMany(f => f.Controls.OfType<CTitle>())
                                .Select(t => ControlsTests.Field<Panel>(t, "panelLeft")).Where(l => l.Controls.Cast<Control>().Any(c => c.Right > l.Width)))
                                failed.Add(page.Name + ": back arrow outside the title's left side");
                        }
                        catch (Exception e)
                        {
                            failed.Add(page.Name + ": " + e.GetType().Name + " " + e.Message + "\n" + e.StackTrace);
                        }
                    }
                });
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
                // The box's status in the title is only shown
                Click(TitleItem(Shown(frame), "panelRight"));
                Application.DoEvents();
                Assert.Empty(Application.OpenForms.OfType<PC_CCDP.function.popup.Popup_0B_Progress>());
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
        public void TheMePageMutesAndLooksAVinUp()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageMine);
                Control mine = Shown(frame);
                // The mute row's status (ON in green: muted) shows the state, also after a click
                CImageText mute = Row(mine, YStrings.Me.ItemSlience);
                TextItem status = ControlsTests.Field<Dictionary<int, TextItem>>(mute, "mItems").Values.Single();
                bool silence = YCache.Cache.Silence;
                Assert.Equal(silence ? "ON" : "OFF", status.Text);
                Assert.Equal(silence ? Color.Green : Color.Silver, status.TextColor);
                Click(mute);
                Assert.Equal(silence ? "OFF" : "ON", status.Text);
                Assert.NotEqual(silence, YCache.Cache.Silence);
                // A VIN's characters 4-7 look its car up; an unknown one leaves the last car shown,
                // and each look-up answers at once
                Directory.CreateDirectory(Path.Combine(mTemp, "data", "vin"));
                File.WriteAllText(Path.Combine(mTemp, "data", "vin", "WVWZZZ1KZ8W000001.json"), "{\"Name\":\"Golf\"}");
                File.WriteAllText(Path.Combine(mTemp, "data", "vin", "WVWZZZ3CZ8W000002.json"), "{\"Name\":\"Passat\"}");
                Click(Row(mine, YStrings.Me.ItemVin));
                Control vin = Assert.IsType<PageVIN>(Shown(frame));
                foreach (string[] lookUp in new[] { new[] { "ZZZ1", "Golf" }, new[] { "XXXX", "Golf" }, new[] { "ZZZ3", "Passat" } })
                {
                    vin.Controls.Find("textBox1", true)[0].Text = lookUp[0];
                    ((Button)vin.Controls.Find("button1", true)[0]).PerformClick();
                    Find<Label>(vin, l => l.Text == "Name: " + lookUp[1]);
                }
                // Without the server the look-up warns
                mServer.Stop();
                Assert.Equal(new[] { YTextMap.Get(YStrings.Tips.Incorrect.NetLinkFail) },
                    Answering("OK", ((Button)vin.Controls.Find("button1", true)[0]).PerformClick, 1));
                // A repaint of a corner of Me's picture draws the nickname where a whole one does
                PictureBox back = ControlsTests.Field<PictureBox>(mine, "pictureBoxBk");
                using (Bitmap shot = new Bitmap(back.Width, back.Height))
                using (Graphics graphics = Graphics.FromImage(shot))
                {
                    typeof(PageMineHtml_2).GetMethod("pictureBoxBk_Paint", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(mine, new object[] { back, new PaintEventArgs(graphics, new Rectangle(0, 0, 40, 40)) });
                    var drawn = Enumerable.Range(0, shot.Height).Where(y => Enumerable.Range(0, shot.Width).Any(x => shot.GetPixel(x, y).A > 0)).ToList();
                    Assert.InRange(drawn.Min(), back.Height - 30, back.Height);
                }
            }
        }

        [Fact]
        public void TheTechTabsScriptReachesThePagesOfTheFriendList()
        {
            YCache.Cache.Self = new YSelf { Id = 1, NickName = "Ann" };
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageTech);
                // A friend's details load in one browser
                var detail = Script<PC_CCDP.tech.technician.html.PageTechnicianDetailHtml>(frame, "showFriend", "2");
                Find<CefSharp.WinForms.ChromiumWebBrowser>(detail);
                Back(detail);
                Script<PC_CCDP.tech.technician.html.PageTechnicianSearchHtml>(frame, "executeFunc", "add");
            }
        }

        // A command of the shown page's script, as Fn.FromJs; then the page it leads to
        private static T Script<T>(MainFrame frame, string mark, string content) where T : Control
        {
            Find<CefSharp.WinForms.ChromiumWebBrowser>(Shown(frame)).CallBound("Fn", "FromJs", mark, content);
            PagesTests.PumpUntil(() => Shown(frame) is T);
            return (T)Shown(frame);
        }

        [Fact]
        public void AGroupsChatLeadsToItsDetailsMembersAndAddingAMemberWithBackStepByStep()
        {
            YCache.Cache.Self = new YSelf { Id = 1, NickName = "Ann", Role = YConstan.Role.RoleAdmin };
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageTechnicianGroup);
                var chat = Script<PC_CCDP.tech.chat.html.PageChatHtml>(frame, "sendGroup", "12\nOps");
                Script<PC_CCDP.tech.group.html.PageGroupViewHtml>(frame, "showGroup", "12\nOps");
                var members = Script<PC_CCDP.tech.group.html.PageGroupMemberHtml>(frame, "showMembers", "");
                Click(TitleItem(members, "panelRight"));
                foreach (Type page in new[] { typeof(PC_CCDP.tech.group.html.PageAddGroupMemberHtml), typeof(PC_CCDP.tech.group.html.PageGroupMemberHtml),
                    typeof(PC_CCDP.tech.group.html.PageGroupViewHtml) })
                {
                    Assert.IsType(page, Shown(frame));
                    Back(Shown(frame));
                }
                Assert.Same(chat, Shown(frame));
            }
        }

        [Fact]
        public void BackInTheFunctionMenuShowsTheLevelAboveWhenATitleRepeats()
        {
            string menu = Path.Combine(Resource.GetWebDiagnosisPath(), "T", "EGS", "menu.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(menu));
            File.WriteAllText(menu, "<MENU><M name=\"Immobiliser\"><M name=\"EGS\"><M name=\"Immobiliser\"><N name=\"Read\" value=\"01\"/></M></M><M name=\"Empty\"/></M></MENU>");
            using (MainFrame frame = Start())
            {
                // The module's name, as the module page sets it before opening the menu
                DeviceManager.Manager.BusinessModuleName = "ATmatch";
                frame.ShowPanel(MainFrame.PageBusiness, new Dictionary<string, object> { { "module", "ATmatch" }, { "carType", "T/EGS" } });
                Control menuPage = Shown(frame);
                foreach (string title in new[] { "Immobiliser", "EGS", "Immobiliser" })
                {
                    Click(Find<CLabelTextText>(menuPage, e => e.LeftText == title).labelLeftText);
                }
                Back(menuPage);
                Assert.Equal("EGS", ControlsTests.Field<Label>(Find<CTitle>(menuPage), "labelTitle").Text);
                // Back from a level without items shows the top
                Back(menuPage);
                Click(Find<CLabelTextText>(menuPage, e => e.LeftText == "Empty").labelLeftText);
                Back(menuPage);
                Assert.Equal("ATmatch", ControlsTests.Field<Label>(Find<CTitle>(menuPage), "labelTitle").Text);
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
                PictureBox icon = ControlsTests.Field<PictureBox>(mine, "pictureBoxIcon");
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
                PictureBox icon = ControlsTests.Field<PictureBox>(Shown(frame), "pictureBoxIcon");
                PagesTests.PumpUntil(() => icon.Image.Width == 3);
            }
        }

        [Fact]
        public void TheForgottenPasswordPageAsksWithTheSavedZone()
        {
            using (MainFrame frame = Start())
            {
                CCDPRefDll.PC_CCDP.tech.database.SqLiteDatabase.TechnicianDatabase.SetKeyVal(CCDPRefDll.PC_CCDP.tech.database.SqliteField.KeyZone, "+86");
                frame.ShowPanel(MainFrame.PageForgetPassword);
                Assert.Contains("zone=+86", Uri.UnescapeDataString(Find<CefSharp.WinForms.ChromiumWebBrowser>(Shown(frame)).Address));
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
                Assert.Empty(Answering("OK", ((Button)page.Controls.Find("buttonConfigure", true)[0]).PerformClick));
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
                DeviceManager.Manager.Device.broadcast_unbind();
                PagesTests.PumpUntil(() => YCache.Cache.CurrentDevice == null);
                CCDPRefDll.tools.Device.broadcast_bind("CCDP000001", "127.0.0.1", YCache.DefaultBroadcastPort);
                PagesTests.PumpUntil(YCacheFunction.Device.IsConnected);
                Assert.Equal("CCDP000001", YCacheFunction.Device.GetDeviceId());
            }
        }

        [Fact]
        public void ThePhonesVehicleFoldersGetATileWithItsPictureLeadingToTheirFiles()
        {
            // The phone app with one vehicle's folder and an ISN folder, found from Me's phone files row
            string folder = Path.Combine(mTemp, "phone");
            Directory.CreateDirectory(Path.Combine(folder, "ATmatch", "volkswagen", "VW_EGS", "0003"));
            Directory.CreateDirectory(Path.Combine(folder, "isn"));
            Directory.CreateDirectory(Path.Combine(folder, "Misc", "0003"));
            int[] ports = { TechnicianTests.FreePort(), TechnicianTests.FreePort() };
            File.AppendAllText(YCache.Cache.SettingsFile, "Phone.Port=" + ports[0] + "\n");
            YCache.Cache.Initialize();
            string opened = Opener();
            Process phone = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(DeviceTests.RepoRoot(), "stubs", "phone", "phone.py") + "\" \"" + folder +
                "\" --name Pixel --udp " + ports[0] + " --ftp " + ports[1]) { UseShellExecute = false, RedirectStandardOutput = true });
            phone.StandardOutput.ReadLine(); // serving
            try
            {
                using (MainFrame frame = Start())
                {
                    frame.ShowPanel(MainFrame.PageMine);
                    Click(Row(Shown(frame), YStrings.Me.ItemFtp));
                    Control remote = Assert.IsType<PageRemote>(Shown(frame));
                    PagesTests.PumpUntil(() => PagesTests.Descendants(remote).OfType<Label>().Any(l => l.Text == "Pixel"));
                    Click(Find<Label>(remote, l => l.Text == "Pixel"));
                    PagesTests.PumpUntil(() => Shown(frame) is PageFtp);
                    Control tiles = Shown(frame);
                    Label atmatch = Find<Label>(tiles, l => l.Text == "防盗匹配");
                    Assert.NotNull(Find<PictureBox>(tiles, p => p.Tag == atmatch.Tag).Image);
                    // The ISN tile opens the phone's folder in the desktop's opener
                    Click(Find<Label>(tiles, l => l.Text == "ISN"));
                    Assert.Equal("ftp://127.0.0.1:" + ports[1] + "/isn", Opened(opened));
                    Click(atmatch);
                    Find<Control>(Assert.IsType<PageFtpFile>(Shown(frame)), c => c.Text == "大众");
                    // Back through the phone's pages leads to where they were opened from
                    foreach (Type page in new[] { typeof(PageFtp), typeof(PageRemote), typeof(PageMineHtml_2) })
                    {
                        Back(Shown(frame));
                        Assert.IsType(page, Shown(frame));
                    }
                }
            }
            finally
            {
                phone.Kill();
            }
        }

        [Fact]
        public void TheHexEditorsOpenAndSaveStartWhereTheStartMovedTheBoxsChipFiles()
        {
            Directory.CreateDirectory(Resource.GetDevIcPath());
            File.WriteAllText(Path.Combine(Resource.GetDevIcPath(), "24C02.YH"), "chip");
            using (MainFrame frame = Start())
            using (var editor = new PC_CCDP.function.hex.FormHexEditor(frame))
            {
                editor.Show();
                foreach (string button in new[] { "buttonOpen", "buttonSave" })
                {
                    var listed = new List<string>();
                    using (var answerer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        // The file dialog shows the files of its first folder, then is cancelled
                        answerer.Tick += (s, e) =>
                        {
                            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                            {
                                listed.AddRange(PagesTests.Descendants(dialog).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Select(i => i.Text));
                                dialog.Close();
                            }
                        };
                        answerer.Start();
                        // The tools are shown by the title's left button
                        Click(TitleItem(editor, "panelLeft"));
                        ((Button)editor.Controls.Find(button, true)[0]).PerformClick();
                    }
                    Assert.Contains("24C02.YH", listed);
                }
            }
        }

        [Fact]
        public void ClosingAsksFirstAndNoKeepsTheProgram()
        {
            using (MainFrame frame = Start())
            {
                Assert.Equal(new[] { YTextMap.Get(YStrings.Tips.Question.ShouldQuitApp) }, Answering("No", frame.Close));
                Assert.True(frame.Visible);
            }
        }

        [Fact]
        public void TheHelpPagesStepFromTextToAPictureThatOpensInTheViewer()
        {
            string help = Path.Combine(mTemp, "help.txt");
            File.WriteAllText(help, "1\t\t\t\tConnect\t\t\t\t\t\t\t\tPlug the box in.\n2\t\t\t\tWiring\t\t\t\t\t\t\t\twiring.png\n");
            new Bitmap(2, 2).Save(Path.Combine(mTemp, "wiring.png"));
            // A user guide in another folder, with a picture of the same name
            string guide = Path.Combine(mTemp, "guide");
            Directory.CreateDirectory(guide);
            File.WriteAllText(Path.Combine(guide, "help.txt"), "1\t\t\t\tWiring\t\t\t\t\t\t\t\twiring.png\n");
            new Bitmap(3, 3).Save(Path.Combine(guide, "wiring.png"));
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageHelp, new Dictionary<string, object> { { "help", help }, { "imagePath", mTemp }, { "form", MainFrame.PageBox } });
                Control page = Shown(frame);
                Label title = ControlsTests.Field<Label>(Find<CTitle>(page), "labelTitle");
                Assert.EndsWith("(1/2)", title.Text);
                ((Button)page.Controls.Find("nextBtn", true)[0]).PerformClick();
                Assert.EndsWith("(2/2)", title.Text);
                Assert.Single(Answering("OK", () => Click(TitleItem(page, "panelRight")), 1));
                Back(page);
                frame.ShowPanel(MainFrame.PageHelp, new Dictionary<string, object> { { "help", Path.Combine(guide, "help.txt") }, { "imagePath", guide }, { "form", MainFrame.PageBox },
                    { "isUserGuide", true } });
                Assert.Equal(YTextMap.Get(YStrings.Business.Detail) + " (1/1)", title.Text);
                Assert.Equal(3, ControlsTests.Field<Image>(page, "_mCurrentImage").Width);
            }
        }

        [Fact]
        public void AnAntiTheftSessionPastTheLicenceConnectsShowsTheBoxsPopupAndEnds()
        {
            // The box starts diagnosis at node 00.40.00.12, connects the OBD link, asks with pop-up 01,
            // whose link (Help) opens in the desktop's opener, and ends on its answer
            string scenario = Path.Combine(mTemp, "scenario.txt"), dev = Path.Combine(mTemp, "f.dev");
            File.WriteAllLines(scenario, new[] { "business_start => 51 04 00 40 00 12", "0100400012 => 71 09 01 00 00",
                "business_start_antisteel => 71 09 60 01 40000001 02 FFFFFFFF 00000001", "00000001 => 71 09 60 00 00", "business_disconnect_obd => 12 01" });
            string link = "http://127.0.0.1:" + YCache.Cache.GetSetting("DefaultServer.Port", "") + "/CCDPWebServer/CCDP_Web/zh-cn/index.html", opened = Opener();
            Directory.CreateDirectory(Path.Combine(Resource.GetWebDiagnosisPath(), "T"));
            File.WriteAllText(Path.Combine(Resource.GetWebDiagnosisPath(), "T", "pub.txt"), "FFFFFFFF\t" + link + "\n");
            File.AppendAllText(YCache.Cache.SettingsFile, "Box.Scenario=" + scenario + "\n");
            File.WriteAllText(dev, "program");
            using (MainFrame frame = Start())
            {
                // The session begins behind the licence step: in emulation mode the page only asks
                // for the licence, and the device is started as the page does once it has one
                DeviceManager.Manager.BusinessLicense = "0001";
                string licence = Path.Combine(mTemp, "f.lic");
                File.WriteAllText(licence, "licence");
                int before = DeviceManager.Manager.Device.Commands.Count;
                Answering("FFFFFFFF 00000001", () =>
                {
                    frame.ShowPanel(MainFrame.PageBusinessAntisteel, new Dictionary<string, object> { { "module", "ATmatch" }, { "carType", "T" }, { "pub", "pub.txt" },
                        { "lic", licence }, { "dev", dev }, { "emu", "1" } });
                    ((FormAntiSteel)Shown(frame)).InitializeDevice();
                    PagesTests.PumpUntil(() => Shown(frame) is PageBusiness);
                }, 1);
                Assert.Equal(new[] { "business_start", "0100400012", "business_start_antisteel", "00000001", "business_disconnect_obd" },
                    DeviceManager.Manager.Device.Commands.Skip(before).Where(c => !c.StartsWith("broadcast")));
                Assert.Equal(link, Opened(opened));
                // Left and started again without its licence file, the box stops at loading, as the page says
                Back(Shown(frame));
                File.Delete(licence);
                frame.ShowPanel(MainFrame.PageBusinessAntisteel, new Dictionary<string, object> { { "module", "ATmatch" }, { "carType", "T" }, { "pub", "pub.txt" },
                    { "lic", licence }, { "dev", dev }, { "emu", "1" } });
                // The device starts once the page's licence thread has shown its own last status, which would
                // otherwise overwrite the box's
                ToolStripItem status = Find<StatusStrip>(Shown(frame)).Items["statusWhat"];
                PagesTests.PumpUntil(() => status.Text == "emu test mode...");
                ((FormAntiSteel)Shown(frame)).InitializeDevice();
                PagesTests.PumpUntil(() => status.Text == YTextMap.Get(YStrings.Diagniosis.LoadProgram) + "打开授权文件失败");
            }
        }

        [Fact]
        public void TheDeviceListUntiesTheBoxAndBindsADetectedOne()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageConnectToDev);
                Control page = Shown(frame);
                Click(TitleItem(page, "panelRight"));
                Assert.False(YCacheFunction.Device.IsConnected());
                Assert.DoesNotContain("Device.Id=CCDP000001", File.ReadAllText(YCache.Cache.SettingsFile));
                PagesTests.PumpUntil(() => PagesTests.Descendants(page).OfType<CImageText>().Any());
                Assert.True(DeviceManager.Manager.IsBindStatusNone);
                Click(Find<CImageText>(page, r => r.LeftText == "CCDP-Box"));
                PagesTests.PumpUntil(() => !DeviceManager.Manager.IsBindStatusNone);
                Assert.Equal("CCDP-Box", page.Controls.Find("labelDevice", true)[0].Text);
                Assert.Contains("Device.Id=CCDP000001", File.ReadAllText(YCache.Cache.SettingsFile));
            }
        }

        [Fact]
        public void SwitchingTheServerAsksToRestartAndNoKeepsTheServer()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageSwitchSrv);
                PagesTests.PumpUntil(() => PagesTests.Descendants(Shown(frame)).OfType<CImageText>().Count() == 2);
                CImageText other = Find<CImageText>(Shown(frame), r => r.LeftText == "本机 (localhost)");
                Assert.Equal(new[] { YTextMap.Get(YStrings.Tips.Question.RestartAppForServer) }, Answering("No", () => Click(other)));
                Assert.Equal("127.0.0.1", YCache.Cache.DiagnosisServer.Host);
            }
        }

        [Fact]
        public void SwitchingTheLanguageAsksToRestartAndNoKeepsTheLanguage()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageLang);
                CLabelTextText english = Find<CLabelTextText>(Shown(frame), e => e.LeftText == YTextMap.Get(YStrings.Lang.LangEng));
                Assert.Equal(new[] { YTextMap.Get(YStrings.Lang.LangSwicth) }, Answering("No", () => Click(english.labelLeftText)));
                Assert.Equal("zh-cn", YCache.Cache.Language);
            }
        }

        [Fact]
        public void TheSecondNetworkLineIsTickedAndKept()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageNet);
                CLabelTextText line2 = Find<CLabelTextText>(Shown(frame), e => e.LeftText == YTextMap.Get(YStrings.Net.Line2));
                Click(line2.labelLeftText);
                Assert.Equal("√", line2.RightText);
                Assert.Contains("Net.OSS=true", File.ReadAllText(YCache.Cache.SettingsFile));
            }
        }

        [Fact]
        public void ALicenceCardIsRedeemedOnlyAfterItsNumberAndTheRefusalShows()
        {
            using (MainFrame frame = Start())
            {
                frame.ShowPanel(MainFrame.PageAddLicense);
                Button commit = Find<Button>(Shown(frame));
                Assert.False(commit.Enabled);
                Find<TextBox>(Shown(frame)).Text = "C-1";
                Assert.Contains("selfHelfAuthorization refused: no licence is held for device CCDP000001", Answering("OK", commit.PerformClick, 1).Single());
            }
        }

        [Fact]
        public void TheAuthorisationListShowsTheKeptListAndTheServersRefusal()
        {
            using (MainFrame frame = Start())
            {
                File.WriteAllText(Path.Combine(Resource.GetLicensePath(), "CCDP000001.list"),
                    "{\"modules\":[{\"functionId\":\"0012\",\"className\":\"防盗\",\"authorized\":1}]}");
                Assert.Contains("queryAuthorizedInformation refused: no licence is held for device CCDP000001",
                    Answering("OK", () => frame.ShowPanel(MainFrame.PageMineAuthor), 1).Single());
                CLabelTextAuthor row = Find<CLabelTextAuthor>(Shown(frame));
                Assert.Equal(YTextMap.Get(YStrings.Authorize.AuthModuleName) + "防盗", row.LeftText);
                // A resize rebuilds the rows from the kept list, and the old ones go
                Resize(frame);
                Assert.True(row.IsDisposed);
                // Without a kept list the refusals leave the page free, and resizes keep it
                File.Delete(Path.Combine(Resource.GetLicensePath(), "CCDP000001.list"));
                Answering("OK", () => frame.ShowPanel(MainFrame.PageMineAuthor), 2);
                Assert.DoesNotContain(PagesTests.Descendants(Shown(frame)).OfType<PC_CCDP.layer.OpaqueLayer>(), l => l.Visible);
                Resize(frame);
            }
        }

        // Widens, narrows and widens the window; the page's resize handling throws nothing
        private static void Resize(Form frame)
        {
            var errors = new List<Exception>();
            ThreadExceptionEventHandler record = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += record;
            foreach (int width in new[] { frame.Width + 20, frame.Width, frame.Width + 20 })
            {
                frame.Width = width;
                Application.DoEvents();
            }
            Application.ThreadException -= record;
            Assert.Empty(errors);
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.tech.database;
using CefSharp.WinForms;
using PC_CCDP.ccdp;
using PC_CCDP.function.popup.helper;
using PC_CCDP.layer;
using PC_CCDP.learn;
using PC_CCDP.tech.chat.html;
using PC_CCDP.thread;
using Xunit;

namespace PC_CCDP.Tests
{
    // The program's pages and jobs that stand alone: background resource fetches, the licence
    // copy against the refusing licence server, the chat and article pages' script traffic.
    public class PagesTests : IDisposable
    {
        private readonly string mTemp = Path.Combine(Path.GetTempPath(), "pages-" + Guid.NewGuid().ToString("N"));
        private StandInServer.Server mServer;

        public PagesTests()
        {
            Directory.CreateDirectory(mTemp);
            YCache.Cache.SetSetting("Resource.Root", Path.Combine(mTemp, "app"));
            SqLiteDatabase.TechnicianDatabase.Open(Path.Combine(mTemp, "technician.db"));
            SqLiteDatabase.TechnicianDatabase.CreateMyTable();
        }

        public void Dispose()
        {
            mServer?.Stop();
            YCache.Cache.Initialize();
            Directory.Delete(mTemp, true);
        }

        // The stand-in server on a free port, serving the resource folder server/ of the temp folder
        private void StartServer()
        {
            int port = TechnicianTests.FreePort();
            mServer = new StandInServer.Server(Path.Combine(mTemp, "server"), Path.Combine(mTemp, "data"));
            mServer.Start(port);
            YCache.Cache.DiagnosisServer = new YServer { Name = "test", Host = "127.0.0.1", Port = port };
            YCache.Cache.SetSetting("LicenseServer", "127.0.0.1:" + port);
        }

        // Runs the UI's messages until done holds
        internal static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        private static T Find<T>(Control parent, string name = null) where T : Control
        {
            return Descendants(parent).OfType<T>().First(c => name == null || c.Name == name);
        }

        internal static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void QueuedResourcesAreFetchedInTheBackgroundPastAFailedOne()
        {
            string image = Path.Combine("CCDP_Web", "zh-cn", "Image", "help.png");
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(mTemp, "server", image)));
            File.WriteAllText(Path.Combine(mTemp, "server", image), "picture");
            StartServer();

            string missing = Path.Combine(Resource.WebResourcePath, "CCDP_Web", "zh-cn", "Image", "none.png");
            string local = Path.Combine(Resource.WebResourcePath, image);
            DownloadTasks.Queue.AddJob(missing);
            DownloadTasks.Queue.AddJob(local);
            DownloadTasks.Queue.AddJob(local);

            PumpUntil(() => File.Exists(local));
            Assert.Equal("picture", File.ReadAllText(local));
            Assert.False(File.Exists(missing));
        }

        [Fact]
        public void ACopyRefusedByTheLicenceServerShowsTheRefusalAndTheFormStaysForAnotherTry()
        {
            StartServer();
            YCacheFunction.Device.SetDevice("Box", "B0001", "127.0.0.1", 6002, null);

            // To a new box the bound box is the source, from an old box the old box is
            Assert.Contains("authoCodeCheckAuthoCopy refused: no licence is held for device B0001", Copy(new FromCopyLicense2(null)));
            Assert.Contains("for device OLD-7", Copy(new FromCopyLicense3(null)));
        }

        // Fills in code and SN, commits, and answers the text the form shows
        private static string Copy(FromCopyLicense2 form)
        {
            var shown = new System.Collections.Generic.List<string>();
            using (form)
            using (AnswerBoxes(shown))
            {
                form.Show();
                Button commit = Find<Button>(form, "buttonCommit");
                Find<TextBox>(form, "textBoxCode").Text = "C-123";
                Assert.False(commit.Enabled);
                Find<TextBox>(form, "textBoxOther").Text = "OLD-7";
                Assert.True(commit.Enabled);

                commit.PerformClick();
                Assert.False(commit.Enabled);
                PumpUntil(() => shown.Count > 0 && commit.Enabled);
                Assert.Empty(Application.OpenForms.OfType<MessageForm>());
                return shown[0];
            }
        }

        // Answers each box that shows an answer with OK (the waiting notice has no buttons), keeping its text
        private static Timer AnswerBoxes(System.Collections.Generic.List<string> shown)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                MessageForm box = Application.OpenForms.OfType<MessageForm>().FirstOrDefault(f => f.Controls.Find("OK", true).Length > 0);
                if (box != null)
                {
                    shown.Add(box.Controls.Find("labelText", true)[0].Text);
                    ((Button) box.Controls.Find("OK", true)[0]).PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void LicenceTransfersOneAfterAnotherEachGetTheServersAnswer()
        {
            StartServer();
            var shown = new System.Collections.Generic.List<string>();
            using (FromMoveLicense form = new FromMoveLicense(null))
            using (AnswerBoxes(shown))
            {
                form.Show();
                // The bound box's status enables the transfer
                form.ResponseImportant(CCDPDeviceRefDll.EBusinessLevel.Normal, CCDPDeviceRefDll.EBusinessStep.BS_STATUS, "CCDP-Box,1,1,127.0.0.1,200,");
                Find<TextBox>(form, "textBox3").Text = "T-1";
                for (int i = 0; i < 3; i++)
                {
                    Find<Button>(form, "button1").PerformClick();
                }
            }
            Assert.Equal(3, shown.Count(s => s.StartsWith("authoCodeCheckAuthoTrans refused")));
        }

        [Fact]
        public void AnExportedIsnIsSavedInUserDataIsn()
        {
            Resource.CreatePath();
            using (Timer timer = new Timer { Interval = 200 })
            {
                // The save dialog is answered with its Save button
                timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).SelectMany(Descendants)
                    .OfType<Button>().FirstOrDefault(b => b.Text == "Save")?.PerformClick();
                timer.Start();
                IsnStore.StoreIsn("VIN1", "ISN-1");
            }
            Assert.Equal("ISN-1", File.ReadAllText(Path.Combine(Resource.Root, "UserData", "ISN", "VIN1")).Trim());
        }

        [Fact]
        public void TheChatCountsAsLoggedInOnceItsScriptSaysSoAndGetsCommandsAsTextArguments()
        {
            YCache.Cache.DiagnosisServer = new YServer { Name = "test", Host = "127.0.0.1", Port = 1 };
            using (PageChatHtml chat = new PageChatHtml(null))
            {
                chat.Show();
                ChromiumWebBrowser browser = Find<ChromiumWebBrowser>(chat);
                Assert.Contains("/technician/page/chat?", browser.Address);
                // A conversation asked for before the page has loaded opens once it has
                chat.OnEnter(new System.Collections.Generic.Dictionary<string, object> { { "userId", 7 } });
                PumpUntil(() => browser.ExecutedScripts.Count > 0);
                Assert.Equal("FnFromApp('openChat', '{\\u0022userId\\u0022:7}');", browser.ExecutedScripts[0]);

                Assert.False(chat.HasLogined);
                browser.CallBound("Fn", "FromJs", "logined", "");
                PumpUntil(() => chat.HasLogined);

                chat.SendToJs("shareFile", "it's");
                chat.SendQutiToH5();
                Assert.False(chat.HasLogined);
                Assert.Equal(new[] { "FnFromApp('shareFile', 'it\\u0027s');", "FnFromApp('quit', '');" }, browser.ExecutedScripts.Skip(1));
            }
        }

        [Fact]
        public void AnArticleLinkOpensInTheArticlePage()
        {
            using (PageArticleHtml article = new PageArticleHtml(null, "http://127.0.0.1/a1"))
            {
                article.Show();
                ChromiumWebBrowser browser = Find<ChromiumWebBrowser>(article);
                Assert.Equal("http://127.0.0.1/a1", browser.Address);
                browser.CallBound("Fn", "FromJs", "showArticle", "http://127.0.0.1/a2");
                PumpUntil(() => browser.Address == "http://127.0.0.1/a2");
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CCDPRefDll.CCDPFileReader.cfg.staticpage;
using CCDPRefDll.CCDPFileReader.ECU;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.parser;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.popup;
using CCDPRefDll.tools.xml;
using Xunit;

namespace PC_CCDP.Tests
{
    public class ReadersTests
    {
        private const string CarType = "ATmatch/vw/EGS";

        // Runs body with the program's data under a fresh temp folder, offline, in Chinese
        private static void WithRoot(Action<string> body)
        {
            string root = Path.Combine(Path.GetTempPath(), "readers_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            bool online = YCache.Cache.Online;
            string language = YCache.Cache.Language;
            YCache.Cache.SetSetting("Resource.Root", root);
            YCache.Cache.Online = false;
            YCache.Cache.Language = "zh-cn";
            try
            {
                body(root);
            }
            finally
            {
                YCache.Cache.SetSetting("Resource.Root", "");
                YCache.Cache.Online = online;
                YCache.Cache.Language = language;
                Directory.Delete(root, true);
            }
        }

        private static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, Encoding.UTF8);
        }

        // The module and ECU text tables of CarType
        private static void LoadTexts()
        {
            string folder = Path.Combine(Resource.GetWebDiagnosisPath(), CarType);
            Write(Path.Combine(folder, "pub.txt"), "00000001\tOK\n00000002\tCancel\n");
            Write(Path.Combine(folder, "40000000.txt"), "40000001\tRead the key\\nnow\n");
            DiagnosisResource.MResource.SetResource(CarType, "pub.txt", "40000000.txt");
        }

        [Fact]
        public void IndexHtmlGivesModuleIcGuideAndWebTiles()
        {
            WithRoot(root =>
            {
                Write(Resource.GetWebIndexHtmlFile(),
                    "<html><body>\n<a href=\"Business/ATmatch/1.html\"><img src=\"./images/index/at.png\"/><span> Anti-theft </span></a>\n" +
                    "<a href='null.html'><span>IC</span></a><a href=\"Business/userguide/1.html\"><span>Guide</span></a>\n" +
                    "<a href=\"http://127.0.0.1:8090/store/?lang\"><span>Store</span></a></body></html>");
                Directory.CreateDirectory(Resource.GetWebImage());
                File.WriteAllBytes(Path.Combine(Resource.GetWebImage(), "at.png"), Convert.FromBase64String(
                    "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));

                var items = new List<Item>();
                XmlUtils.ParseIndexHtml(ref items);

                Assert.Equal(new[] { "Anti-theft", "IC", "Guide", "Store" }, items.ConvertAll(i => i.ItemName));
                Assert.Equal(new[] { "ATmatch", "ic", "userguide", "http://127.0.0.1:8090/store/?lang" }, items.ConvertAll(i => i.XmlPath));
                Assert.Equal(new[] { 0, 1, 2, 3 }, items.ConvertAll(i => i.Extra));
                Assert.NotNull(items[0].ItemImage);
                Assert.Null(items[1].ItemImage);
            });
        }

        [Fact]
        public void MenuTreeKeepsPrivateChildAndFunctionFilesAndNamesTheModuleOfALicence()
        {
            WithRoot(root =>
            {
                string folder = Path.Combine(Resource.GetWebBusiness(), "ATmatch");
                Write(Path.Combine(folder, "menual.xml"),
                    "<menu><item name=\"Anti-theft\" class=\"imagetext\"><item name=\"VW\">" +
                    "<item name=\"Read key\" class=\"data\" help=\"h.txt\"><nodes><ecu>" + CarType + "</ecu><fun>0101</fun><lic>0A01</lic><dev>EGS</dev></nodes></item>" +
                    "<item name=\"Factory\" class=\"data\" private=\"true\"><nodes><ecu>" + CarType + "</ecu><fun>0199</fun></nodes></item>" +
                    "</item></item></menu>");

                List<FileItems> top = Loader.LoadFromMenuXml(folder);

                FileItems vw = Assert.Single(Assert.Single(top).Children);
                Assert.Equal("", vw.Attributes[ItemMarks.AttrClass]);
                Assert.Same(top[0], vw.Parent);
                FileItems read = vw.Children[0];
                Assert.Equal("h.txt", read.Attr(ItemMarks.AttrHelp));
                Assert.Equal(CarType, read.Nodes.Ecu.Text);
                Assert.Equal("0A01", read.Nodes.License.Text);
                Assert.Equal("EGS", read.Nodes.DevFile.Text);
                Assert.Contains("<fun>0101</fun>", read.NodesXml);
                Assert.Equal(Path.Combine(folder, "menual.xml"), read.FilePath);
                FileItems factory = vw.Children[1];
                Assert.True(factory.Attributes.GetBoolean(ItemMarks.AttrPrivate));
                Assert.Null(factory.Nodes.License);
                Assert.Null(Loader.LoadFromFile(Path.Combine(root, "none")));

                // A function without <lic> needs its function id
                Assert.Equal("Anti-theft", LicenseFiles.LicenseModuleName("0A01"));
                Assert.Equal("Anti-theft", LicenseFiles.LicenseModuleName("0199"));
                Assert.Equal("", LicenseFiles.LicenseModuleName("0101"));
            });
        }

        [Fact]
        public void CarTypeTreeIsWalkedByTitlesDownToARunnableFunction()
        {
            WithRoot(root =>
            {
                Write(Path.Combine(Resource.GetWebDiagnosisPath(), CarType, "menu.xml"),
                    "<MENU><M name=\"Immobiliser\" attr=\"vw.png\"><N name=\"Read key\" attr=\"help.txt\" value=\"01\" datas=\"{}\" address=\"01.00.07E0\" ecu=\"40000000.txt\" pub=\"pub.txt\"/></M></MENU>");

                DiagnosisResource.MResource.SetCarTypeResource(CarType);

                var root1 = DiagnosisResource.MResource.QueryCarType(new List<string> { "MENU" });
                var level = DiagnosisResource.MResource.QueryCarType(new List<string> { "MENU", "Immobiliser" });
                Assert.Same(root1, level.Parent);
                Assert.False(level.N);
                Assert.Equal("", level.GetXmlNodeInfo().address);
                var fun = Assert.Single(level.Child);
                Assert.True(fun.N);
                Assert.Equal("help.txt", fun.Attr);
                var info = fun.GetXmlNodeInfo();
                Assert.Equal(new[] { "01", "{}", "01.00.07E0", "40000000.txt", "pub.txt" }, new[] { info.value, info.datas, info.address, info.ecu, info.pub });
                Assert.Null(DiagnosisResource.MResource.QueryCarType(new List<string> { "MENU", "Engine" }));

                // Offline, a car type without its menu has no tree
                DiagnosisResource.MResource.SetCarTypeResource("ATmatch/none");
                Assert.Null(DiagnosisResource.MResource.QueryCarType(new List<string> { "MENU" }));
            });
        }

        [Fact]
        public void HelpFileGivesColumnsOfEveryNonBlankLine()
        {
            WithRoot(root =>
            {
                string file = Path.Combine(root, "help.txt");
                Write(file, "1\t\t\t\tConnect\t\t\t\t\t\t\t\tPlug the box in.\n\n2\t\t\t\tWiring\t\t\t\t\t\t\t\twiring.png\n");
                var lines = new List<int>();
                var rows = new List<string[]>();

                ECUReader.ReadTxt(file, (number, columns) => { lines.Add(number); rows.Add(columns); });

                Assert.Equal(new[] { 1, 3 }, lines);
                Assert.Equal("Connect", rows[0].AtItem(4));
                Assert.Equal("Plug the box in.", rows[0].AtItem(12));
                Assert.Equal("wiring.png", rows[1].AtItem(12));
            });
        }

        [Fact]
        public void ServerListSkipsEntriesWithoutPortAndIsEmptyWithoutFile()
        {
            WithRoot(root =>
            {
                Assert.Empty(ServerXmlParser.Parse());
                Write(Resource.GetServerSettingFile(),
                    "<servers><server name=\"Local\" host=\"127.0.0.1\" port=\"8090\"/><server name=\"Bad\" host=\"x\"/><server name=\"Two\" host=\"localhost\" port=\"9001\"/></servers>");

                List<YServer> servers = ServerXmlParser.Parse();

                Assert.Equal(new[] { "Local", "Two" }, servers.ConvertAll(s => s.Name));
                Assert.Equal("localhost", servers[1].Host);
                Assert.Equal(9001, servers[1].Port);
            });
        }

        [Fact]
        public void TextIdsResolveThroughTheEcuThenTheSharedTable()
        {
            WithRoot(root =>
            {
                LoadTexts();

                Assert.Equal("Read the key\nnow", PopupHelper.GetTip_("40000001", false));
                Assert.Equal("OK", PopupHelper.GetTip_("00000001", false));
                Assert.Equal("", PopupHelper.GetTip_("4000FFFF", false));
                // IC programs have no car ECU table
                Assert.Equal("", PopupHelper.GetTip_("40000001", true));
                var tips = PopupHelper.GetTips(new List<string> { "00000002", "4000FFFF" }, false);
                Assert.Equal("Cancel", Assert.Single(tips).Value.Name);
            });
        }

        [Fact]
        public void Popup01ReadsMessageAndTwoButtons()
        {
            WithRoot(root =>
            {
                LoadTexts();
                var pop = new CCDPRefDll.popup.Popup_01();

                pop.ReadHexContent(YHex.HexToBytes("6001" + "40000001" + "02" + "00000001" + "00000002"), false);

                Assert.Equal("Read the key\nnow", pop.getTextContent());
                Assert.Equal(new[] { "00000001", "00000002" }, pop.getTextIds());
                Assert.Equal("Cancel", pop.getControls()["00000002"].Name);
                Assert.Equal(3, pop.getControls().Count);
            });
        }

        // The head of a file transfer: frame length (58 + path), path, name, size, MD5, encrypt, type, count, index
        private static byte[] Head(byte type, string path, string name, int size, string md5)
        {
            byte[] pathBytes = Encoding.ASCII.GetBytes(path);
            byte[] nameBytes = new byte[32];
            Encoding.ASCII.GetBytes(name).CopyTo(nameBytes, 0);
            return YHex.HexToBytes("6005" + YHex.ByteToHex(type) + YHex.ByteToHex((byte)(58 + pathBytes.Length)) + YHex.BytesToHex(pathBytes) +
                YHex.BytesToHex(nameBytes) + YHex.IntToHex(size) + md5 + "0000" + "0003" + "02" + "01");
        }

        [Fact]
        public void DownloadHeadWithPathSendsTheLocalFileAndRefusesPathsOutsideTheDeviceFolder()
        {
            WithRoot(root =>
            {
                string file = Path.Combine(Resource.GetDevFromDevPath(), "vw", "EGS", "3", "A.bin");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, Encoding.ASCII.GetBytes("hello"));
                var pop = new Popup_05Download("Downloading", CarType);

                pop.ReadHexContent(Head(0x03, "vw/EGS", "A.bin", 99, new string('0', 32)), null);

                byte[] name = new byte[32];
                Encoding.ASCII.GetBytes("A.bin").CopyTo(name, 0);
                Assert.Equal("02" + YHex.BytesToHex(name) + YHex.IntToHex(5) + YEncryptor.FileMd5(file) + "0000" + "0003", pop.GetReply());
                Assert.Equal(5, pop.GetProgressInfo().max);
                Assert.Equal(2, pop.GetProgressInfo().fileCount);

                pop.ReadHexContent(Head(0x03, "../..", "A.bin", 5, new string('0', 32)), null);
                Assert.Equal("FF", pop.GetReply());
                // So is a file the user is to pick (type 02), with no folder made outside
                pop.ReadHexContent(Head(0x02, "../../out", "A.bin", 5, new string('0', 32)), null);
                Assert.Equal("FF", pop.GetReply());
                Assert.False(Directory.Exists(Path.Combine(Resource.GetDevFromDevPath(), "..", "..", "out")));
            });
        }

        [Fact]
        public void UploadKeepsAFileWhoseMd5MatchesAndDropsOneThatDoesNot()
        {
            WithRoot(root =>
            {
                byte[] content = Encoding.ASCII.GetBytes("box data");
                string md5 = YHex.BytesToHex(System.Security.Cryptography.MD5.Create().ComputeHash(content));
                string data = "6005" + "01" + YHex.IntToHex(content.Length) + YHex.IntToHex(0) + YHex.IntToHex(content.Length) + YHex.BytesToHex(content);
                string file = Path.Combine(Resource.GetDevFromDevPath(), CarType, "3", "log.txt");
                var pop = new Popup_05Upload("Uploading", CarType);

                pop.ReadHexContent(Head(0x05, "", "log.txt", content.Length, md5), null);
                Assert.Equal("02", pop.GetReply());
                pop.ReadHexContent(YHex.HexToBytes(data), null);
                Assert.Equal("01" + YHex.IntToHex(content.Length), pop.GetReply());
                pop.ReadHexContent(YHex.HexToBytes("60050C"), null);
                Assert.Equal("00", pop.GetReply());
                Assert.Equal("box data", File.ReadAllText(file));

                pop.ReadHexContent(Head(0x05, "", "log.txt", content.Length, new string('0', 32)), null);
                pop.ReadHexContent(YHex.HexToBytes(data), null);
                pop.ReadHexContent(YHex.HexToBytes("60050C"), null);
                Assert.Equal("FF", pop.GetReply());
                Assert.False(File.Exists(file));
            });
        }
    }
}

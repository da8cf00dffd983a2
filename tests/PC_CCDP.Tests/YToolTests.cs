using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools.YTool;
using Xunit;

namespace PC_CCDP.Tests
{
    // The device-link part holds a global JsonArray of its own.
    using JsonArray = CCDPRefDll.PC_CCDP.json.JsonArray;

    public class YToolTests
    {
        [Fact]
        public void JsonBuiltTextReadsBackWithTypedReadsAndDefaults()
        {
            // Built the way ChatMessageParser builds a message: data nested as a string
            JsonObject data = new JsonObject();
            data.Put("groupId", "12");
            data.Put("creatorId", 7);
            JsonObject json = new JsonObject();
            json.Put("name", "create");
            json.Put("data", data.ToString());
            json.Put("flag", true);
            json.Put("none", null);

            JsonObject back = new JsonObject(json.ToString());
            Assert.Equal("create", back.Get("name"));
            Assert.Equal("true", back.Get("flag"));
            Assert.Equal("", back.Get("none"));
            JsonObject inner = new JsonObject(back.Get("data"));
            Assert.Equal(12, inner.GetInt("groupId"));
            Assert.Equal("7", inner.Get("creatorId"));

            // A server answer: nested objects and arrays, text kept as written
            JsonObject answer = new JsonObject("{\"code\":0,\"deviceId\":\"D1\",\"time\":\"2020-01-02T03:04:05\",\"price\":1.50," +
                "\"modules\":[{\"functionId\":\"0012\",\"authorized\":1},{\"functionId\":\"0013\"}],\"roleIds\":[3,\"4\",\"x\"]," +
                "\"content\":{\"Name\":\"Car\"}}");
            Assert.Equal(0, answer.GetInt("code", -1));
            Assert.Equal("2020-01-02T03:04:05", answer.Get("time"));
            Assert.Equal("1.50", answer.Get("price"));
            JsonArray modules = answer.GetArray("modules");
            Assert.Equal(2, modules.Length());
            Assert.Equal("0013", modules.GetObject(1).Get("functionId"));
            Assert.Equal(0, modules.GetObject(1).GetInt("authorized", 0));
            Assert.Equal("", modules.GetObject(5).Get("functionId"));
            JsonArray roles = answer.GetArray("roleIds");
            Assert.Equal(new[] { 3, 4, -1, -1 }, new[] { roles.GetInt(0, -1), roles.GetInt(1, -1), roles.GetInt(2, -1), roles.GetInt(3, -1) });

            // Wrong or missing keys read as empty, never throw (PageVIN asks for both forms)
            Assert.Empty(answer.GetArray("content"));
            Assert.Equal("Car", answer.GetObject("content").Get("Name"));
            Assert.Equal("", answer.GetObject("missing").Get("x"));
            Assert.Equal("", answer.Get("missing"));
            Assert.Equal(5, answer.GetInt("deviceId", 5));

            // Text that is no JSON object gives an empty object
            foreach (string bad in new[] { null, "", "<html>error</html>", "[1,2]", "{\"a\":" })
            {
                Assert.Equal("{}", new JsonObject(bad).ToString());
            }
        }

        [Fact]
        public void DeviceFramesReadAsHexBigEndianAndShortFramesReadAsZero()
        {
            byte[] frame = YHex.HexToBytes("00 3c0501020304");
            Assert.Equal(new byte[] { 0x00, 0x3C, 0x05, 0x01, 0x02, 0x03, 0x04 }, frame);
            Assert.Equal("01020304", YHex.BytesToHex(YArray.AtItem(frame, 3, 4)));
            Assert.Equal("3C05", YHex.BytesToHex(frame, 1, 2));
            Assert.Equal(new byte[] { 0x05 }, YHex.HexToBytes("5"));
            Assert.Empty(YHex.HexToBytes("0G"));
            Assert.Equal("00000C00", YHex.IntToHex(3072));

            // Past the end: a byte reads 0, a run is clipped or empty
            Assert.Equal(0, YArray.AtItem(frame, 7));
            Assert.Equal(new byte[] { 0x03, 0x04 }, YArray.AtItem(frame, 5, 4));
            Assert.Empty(YArray.AtItem(frame, 9, 4));
            Assert.Empty(YArray.AtItem(frame, 2, -3));
            string[] columns = "a=b".Split('=');
            Assert.Equal("b", columns.AtItem(1));
            Assert.Null(columns.AtItem(4));
            Assert.Equal("", YArray.AtItem(columns, -1, ""));

            Assert.Equal(12345, YParser.ByteToInt16(new byte[] { 0x30, 0x39 }));
            Assert.Equal(3072, YParser.ByteToInt32(YHex.HexToBytes("00000C00")));
            Assert.Equal(16, YParser.ByteToInt32(YHex.HexToBytes("0010")));
            Assert.Equal(0, YParser.ByteToInt32(null));
            Assert.Equal(42, YParser.ParseToInt(" 42 "));
            Assert.Equal(-1, YParser.ParseToInt("4x", -1));
            Assert.Equal((short)6001, YParser.ParseToShort("6001"));
            Assert.Equal((short)0, YParser.ParseToShort("70000"));
        }

        [Fact]
        public void StringsMapsAndListsReadSafely()
        {
            Assert.True(YString.Compare("OK", "ok", true));
            Assert.False(YString.Compare("OK", "ok"));
            Assert.False(YString.Compare(null, ""));
            Assert.True(YString.Contain("/api/ME.get?x", "/me.get", true));
            Assert.False(YString.Contain(null, "a"));
            Assert.True(YString.EndWith("Item √", "√", true));
            Assert.Equal(-1, YString.IndexOf(null, "a"));
            Assert.Equal("b</a>", YString.Substring("<a>b</a>", 3, -1));
            Assert.Equal("", YString.Substring("short", 22));
            Assert.Equal(new[] { "\\photo", "a.jpg" }, YString.Split("\\photo0003a.jpg", new[] { "0003", "0002" }));
            Assert.Empty(YString.Split(null, "/"));

            Dictionary<string, object> param = new Dictionary<string, object> { { "from", 7 }, { "port", "21" }, { "guide", true }, { "name", 5 } };
            Assert.Equal(7, YMap.GetInt(param, "from"));
            Assert.Equal(21, YMap.GetInt(param, "port"));
            Assert.Equal(-2, YMap.GetInt(param, "guide", -2));
            Assert.True(YMap.GetBoolean(param, "guide"));
            Assert.Equal("5", YMap.GetString(param, "name"));
            Assert.Equal("", YMap.GetString(param, "missing"));
            Assert.Equal(0, YMap.GetInt((Dictionary<string, object>)null, "from"));
            Dictionary<string, string> attributes = new Dictionary<string, string> { { "private", "1" }, { "help", "no" } };
            Assert.True(attributes.Contain("private") && attributes.GetBoolean("private", false));
            Assert.True(attributes.GetBoolean("help", true));
            Assert.False(attributes.Contain("img"));

            List<string> values = new List<string> { "VIN1" };
            Assert.Equal("VIN1", YList.GetString(values, 0));
            Assert.Equal("", YList.GetString(values, 1));
            Assert.Equal("x", values.GetValue(3, "x"));
        }

        [Fact]
        public void FilesPicturesAndLogLines()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ytool_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string text = Path.Combine(dir, "a.txt");
                File.WriteAllText(text, "abc");
                Assert.Equal("900150983CD24FB0D6963F7D28E17F72", YEncryptor.FileMd5(text));
                Assert.Equal(new[] { "512 B", "1.5 KB", "5 MB" }, new[] { YFile.FileSize(512), YFile.FileSize(1536), YFile.FileSize(5242880) });

                // A picture is told by its content, a name by its extension
                string png = Path.Combine(dir, "p.dat");
                using (Bitmap bitmap = new Bitmap(3, 2))
                {
                    bitmap.Save(png, ImageFormat.Png);
                }
                Assert.True(YImage.IsImageFile(png));
                Assert.False(YImage.IsImageFile(text));
                Assert.True(YImage.IsImage("help.PNG"));
                Assert.False(YImage.IsImage("help.txt"));
                Image image = YImage.FromFile(png);
                Assert.Equal(new Size(3, 2), image.Size);
                YFile.Delete(png);
                Assert.False(File.Exists(png));
                Assert.Null(YImage.FromFile(text));
                Assert.Null(YImage.FromFile(png));

                YCache.Cache.SetSetting("Resource.Root", dir);
                PCLogger.warn("first", new InvalidOperationException("boom"));
                PCLogger.info("second");
                string[] lines = File.ReadAllLines(Path.Combine(Resource.LogPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
                Assert.EndsWith(" WARN first", lines[0]);
                Assert.Contains("boom", lines[1]);
                Assert.EndsWith(" INFO second", lines[lines.Length - 1]);
            }
            finally
            {
                YCache.Cache.SetSetting("Resource.Root", "");
                Directory.Delete(dir, true);
            }
        }
    }
}

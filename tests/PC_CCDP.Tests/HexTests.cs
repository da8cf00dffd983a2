using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.function.hex;
using PC_CCDP.function.popup;
using Xunit;

namespace PC_CCDP.Tests
{
    public class HexTests
    {
        // Types a character into the editor the way a key press does.
        private static void Type(HexEditor editor, string text)
        {
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char c in text)
            {
                onKeyPress.Invoke(editor, new object[] { new KeyPressEventArgs(c) });
            }
        }

        [Fact]
        public void LoadFromFileShowsTheFileAndFitsItToALoadedChip()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5 });
            try
            {
                using (var editor = new HexEditor())
                {
                    int changed = 0;
                    editor.DataChanged += (s, e) => changed++;
                    editor.LoadFromFile(file, true);
                    Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, editor.Data);
                    Assert.Equal(1, changed);

                    // The chip's memory keeps its size: a longer file is cut, a shorter one padded
                    editor.FixedSize = true;
                    editor.SetData(new byte[3]);
                    editor.LoadFromFile(file, true);
                    Assert.Equal(new byte[] { 1, 2, 3 }, editor.Data);
                    editor.SetData(new byte[7]);
                    editor.LoadFromFile(file, true);
                    Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 0xFF, 0xFF }, editor.Data);
                    // Without a chip program the file is shown as it is
                    editor.LoadFromFile(file, false);
                    Assert.Equal(5, editor.Length);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OverwriteReplacesAndGrowsInsertMovesTheRest()
        {
            using (var editor = new HexEditor())
            {
                editor.SetData(new byte[] { 0x10, 0x20, 0x30 });
                Assert.True(editor.Write(1, new byte[] { 0x99 }));
                Assert.True(editor.Write(3, new byte[] { 0x77 }));
                Assert.Equal(new byte[] { 0x10, 0x99, 0x30, 0x77 }, editor.Data);
                Assert.False(editor.Write(5, new byte[] { 1 }));

                // Two hex digits make one byte at the caret
                editor.Select(0, 0);
                Type(editor, "AB");
                Assert.Equal(new byte[] { 0xAB, 0x99, 0x30, 0x77 }, editor.Data);
                Assert.Equal(1, editor.SelectionStart);

                editor.InsertMode = true;
                Type(editor, "C");
                Assert.Equal(new byte[] { 0xAB, 0xC0, 0x99, 0x30, 0x77 }, editor.Data);
                Type(editor, "D");
                Assert.Equal(new byte[] { 0xAB, 0xCD, 0x99, 0x30, 0x77 }, editor.Data);
                Assert.True(editor.Write(0, new byte[] { 1, 2 }));
                Assert.Equal(new byte[] { 1, 2, 0xAB, 0xCD, 0x99, 0x30, 0x77 }, editor.Data);
            }
        }

        [Fact]
        public void ReadOnlyRefusesEveryChangeAndFixedSizeKeepsTheLength()
        {
            using (var editor = new HexEditor())
            {
                editor.SetData(new byte[] { 1, 2, 3 });
                editor.ReadOnly = true;
                Assert.False(editor.Write(0, new byte[] { 9 }));
                Type(editor, "FF");
                Assert.Equal(new byte[] { 1, 2, 3 }, editor.Data);

                editor.ReadOnly = false;
                editor.FixedSize = true;
                Assert.True(editor.Write(1, new byte[] { 8, 9 }));
                Assert.False(editor.Write(2, new byte[] { 7, 7 }));
                editor.InsertMode = true;
                Assert.False(editor.Write(0, new byte[] { 6 }));
                Type(editor, "5");
                Assert.Equal(new byte[] { 1, 8, 9 }, editor.Data);
            }
        }

        [Fact]
        public void TheBlockAndFillDialogsKeepTheRangeInTheChipAndRefuseWhatDoesNotFit()
        {
            // A 16-byte chip ends at 00000F
            using (var choose = new DataChoose(0, 0, 16))
            {
                choose.Show();
                choose.Controls.Find("textBoxEnd", true)[0].Text = "000010";
                Assert.Equal(new[] { YTextMap.Get(YStrings.Hex.TipOverflowMax) }, StartTests.Answering("OK", ((Button)choose.Controls.Find("buttonOK", true)[0]).PerformClick, 1));
                Assert.Equal(0, choose.What);
            }
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[4]);
            using (var import = new ImportData(0, 3, 16))
            {
                import.Show();
                Control end = import.Controls.Find("textBoxEnd", true)[0];
                Button ok = (Button)import.Controls.Find("buttonOK", true)[0];
                // Pasted text passes the key filter
                end.Text = "00000G";
                Assert.Equal(new[] { YTextMap.Get(YStrings.Hex.TipNotCorrectAddress) }, StartTests.Answering("OK", ok.PerformClick, 1));
                // A file imported for 4 bytes no longer fits a range made 8 bytes long
                typeof(ImportData).GetField("_mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, file);
                end.Text = "000007";
                Assert.Equal(new[] { YTextMap.Get(YStrings.Hex.TipDataLengthNotMatch) }, StartTests.Answering("OK", ok.PerformClick, 1));
                Assert.Null(import.GetFillData());
            }
            File.Delete(file);
        }

        [Fact]
        public void ChipDataFramesFillTheEditorAndWriteRequestsAreAnsweredFromIt()
        {
            int before = DeviceManager.Manager.Device.Commands.Count;
            using (var form = new FormHexEditor(null))
            {
                try
                {
                    // Start (title id, size 4), then the read data
                    form.On_710960_0B(YHex.HexToBytes("600B00" + "00000000" + "00000004"));
                    form.On_710960_0B(YHex.HexToBytes("600B01" + "00000000" + "00000004" + "DEADBEEF"));
                    HexEditor editor = (HexEditor)form.Controls.Find("hexEditor", true)[0];
                    Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, editor.Data);

                    editor.Write(0, new byte[] { 0x12 });
                    form.On_710960_0B(YHex.HexToBytes("600B00" + "00000000" + "00000004"));
                    form.On_710960_0B(YHex.HexToBytes("600B02" + "00000002" + "00000004"));
                    Assert.Equal(new[] { "00", "0100000004", "00", "02" + "00000002" + "00000002" + "BEEF" },
                        DeviceManager.Manager.Device.Commands.Skip(before).ToArray());
                }
                finally
                {
                    form.Shutdown();
                }
            }
        }

        [Fact]
        public void ChipConfirmationReadsTheNodeFilesOfTheEcuFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "hex-" + Guid.NewGuid().ToString("N"));
            YCache.Cache.SetSetting("Resource.Root", root);
            try
            {
                string folder = Path.Combine(Resource.GetWebIcProg(), "EEPROM");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "24C02.txt"), "address\t01.00.00.50\necu\t24C02_txt.txt\npub\tpub.txt\npin\t24C02.xml\nvoltage\tICP\n");

                using (var sure = new DeviceMakesure(Path.Combine("EEPROM", "24C02.txt")))
                {
                    Assert.Equal("01.00.00.50", sure.NodeAddress);
                    Assert.Equal("24C02_txt.txt", sure.NodeEcuFile);
                    Assert.Equal("pub.txt", sure.NodePubFile);
                    Assert.Equal(Path.Combine(folder, "24C02.xml"), sure.NodePinFile);
                    Assert.Equal(Path.Combine(Resource.GetWebDiagnosisPath(), sure.BaseDirectory), Path.GetDirectoryName(sure.NodePinFile));

                    // The file's voltage is the one confirmed unless the user picks another
                    sure.Shown += (s, e) => ((Button)sure.Controls.Find("buttonOK", true)[0]).PerformClick();
                    sure.ShowDialog();
                    Assert.Equal(1, sure.CloseSure);
                    Assert.Equal(DeviceMakesure.Voltage12V0, sure.Voltage);
                }
            }
            finally
            {
                YCache.Cache.SetSetting("Resource.Root", "");
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void MatchFeedbackAnswersWithThePressedButton()
        {
            // 60 0C, text id, two buttons
            byte[] frame = { 0x60, 0x0C, 0x11, 0x22, 0x33, 0x44, 0x02, 0xA0, 0x00, 0x00, 0x01, 0xA0, 0x00, 0x00, 0x02 };
            using (var popup = new Popup_0C(false))
            {
                Assert.Null(popup.DoneThis());
                popup.Shown += (s, e) => ((Button)popup.Controls.Find("A0000002", true)[0]).PerformClick();
                popup.ShowThisBinary(frame, null);
                Assert.Equal("A0000002", popup.DoneThis());
            }
        }
    }
}

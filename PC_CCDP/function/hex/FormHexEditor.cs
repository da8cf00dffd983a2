using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CCDPRefDll.CCDPFileReader.cfg.staticpage;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using Common = CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.function.popup;
using PC_CCDP.layer;

namespace PC_CCDP.function.hex
{
    /// <summary>
    /// Hex/IC编辑器: edits a chip image or a file in a HexEditor, and runs the box's program of a
    /// chip (IC programming) as a device function: the chip is chosen in DeviceChoose (menu
    /// menual.xml in Resource.GetWebIcProg()), its program is started with the chip's node
    /// address, and the box then drives the work through its popups. Data frames (71 09 60 0B)
    /// go through Popup_0B: a finished read replaces the editor's bytes, write requests are
    /// answered from them, pin checks show the Pin window. The seven tools (chip, open, pin check,
    /// save, fill, block, insert/overwrite) sit in a panel that slides out from the title's left
    /// image.
    /// </summary>
    public class FormHexEditor : DeviceAntiSteel
    {
        /// <summary>
        /// Asks the box for a pin check of the chip in the socket (answered with a 0B 03 frame).
        /// </summary>
        private const string CommandPinDetect = "PIN:DETECT";

        private const int FrameStart = 0x00;
        private const int FrameRead = 0x01;
        private const int FrameWrite = 0x02;

        // Six hex digits of address, as DataChoose and ImportData take them.
        private const int MaxAddress = 0xFFFFFF;

        private const string FileFilter = @"YH(*.YH)|*.YH|BIN(*.BIN)|*.BIN|HEX(*.HEX)|*.HEX";

        private ValtaNo.CTitle titleBar;
        private Panel panelPopup;
        private Button buttonChip;
        private Button buttonOpen;
        private Button buttonPin;
        private Button buttonSave;
        private Button buttonFill;
        private Button buttonBlock;
        private Button buttonMode;
        private HexTitle hexTitle;
        private HexEditor hexEditor;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusWhat;
        private ToolStripStatusLabel statusPosition;

        private Popup_0B mPopup0B;
        private bool mStarted;
        private string mDeviceName = "";
        private string mNodeAddress = "";
        private string mEcu = "";
        private string mPub = "";
        private string mBaseDirectory = "";
        private string mDevFile = "";
        private string mLicensePath = "";
        private string mDevPath = "";

        public FormHexEditor(MainFrame mainFrame) : base(mainFrame)
        {
            InitializeComponent();

            Text = Tr("Hex编辑器", "Hex editor");
            titleBar.Xbuilder
                .SetTitle(Text, 128, 128)
                .SetLeftImage(Properties.Resources.setting, 20, (it, lf) =>
                {
                    ShowPopupButtons(!panelPopup.Visible);
                    return true;
                }).Build();
            buttonChip.Text = YTextMap.Get(YStrings.Hex.TipDevChoose3);
            buttonOpen.Text = Tr("打开文件", "Open file");
            buttonPin.Text = YTextMap.Get(YStrings.Hex.TipPin6);
            buttonSave.Text = Tr("保存文件", "Save file");
            buttonFill.Text = YTextMap.Get(YStrings.Hex.HexDataImportTitle);
            buttonBlock.Text = YTextMap.Get(YStrings.Hex.HexDataChooseTitle);
            buttonMode.Text = Tr("插入/改写", "Insert/Overwrite");
            statusWhat.Text = "";

            hexEditor.SelectionChanged += (sender, e) => ShowPosition();
            hexEditor.DataChanged += (sender, e) => ShowPosition();
            ShowPosition();
        }

        /// <summary>
        /// Enables the tools: chip, open, pin check, save, fill, block, insert/overwrite.
        /// </summary>
        public void SetPopupButtonState(bool chip, bool open, bool pin, bool save, bool fill, bool block, bool mode)
        {
            buttonChip.Enabled = chip;
            buttonOpen.Enabled = open;
            buttonPin.Enabled = pin;
            buttonSave.Enabled = save;
            buttonFill.Enabled = fill;
            buttonBlock.Enabled = block;
            buttonMode.Enabled = mode;
        }

        private static string Tr(string chn, string eng)
        {
            return YTextMap.IsEng ? eng : chn;
        }

        private void ShowPosition()
        {
            statusPosition.Text = string.Format("{0:X6} [{1}] / {2}  {3}", hexEditor.SelectionStart, hexEditor.SelectionLength,
                hexEditor.Length, hexEditor.InsertMode ? Tr("插入", "Insert") : Tr("改写", "Overwrite"));
        }

        /// <summary>
        /// Slides the tool panel in or out; AnimateWindow is a Windows call, elsewhere the panel
        /// just appears.
        /// </summary>
        private void ShowPopupButtons(bool show)
        {
            if (panelPopup.Visible == show)
            {
                return;
            }
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Animate.AnimateWindow(panelPopup.Handle, 200, Animate.AW_SLIDE | (show ? Animate.AW_HOR_POSITIVE : Animate.AW_HIDE | Animate.AW_HOR_NEGATIVE));
            }
            panelPopup.Visible = show;
        }

        // The folder the box's chip files are kept in for the user, where the start moves them.
        private static string UserIcPath()
        {
            return Path.Combine(Resource.Root, "UserData", "IC");
        }

        private void buttonChip_Click(object sender, EventArgs e)
        {
            ShowPopupButtons(false);
            if (DeviceManager.Manager.IsBindStatusNone)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Business.TipBusiness3), this);
                return;
            }
            string menu = Path.Combine(Resource.GetWebIcProg(), Loader.MenuFile);
            if (!File.Exists(menu) && YCache.Cache.Online)
            {
                ResourceDownloader.DownloadResource(menu);
            }
            List<FileItems> items = Loader.LoadFromFile(menu);
            if (items == null || items.Count == 0)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipErrorMenuFile), this);
                return;
            }

            DeviceChoose choose = new DeviceChoose(items);
            choose.ShowDialog(this);
            if (choose.CloseSure != 1 || !PrepareFiles(choose.License, choose.DevFile))
            {
                return;
            }
            // The box's pin checks are shown against the chip's pin description.
            if (PinManager.Pin.ReadPinInformation(choose.NodePinFile) == null)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.ReadResourceFileFail), this);
                return;
            }
            mDeviceName = choose.DeviceName;
            mNodeAddress = choose.NodeAddress;
            mEcu = choose.NodeEcuFile;
            mPub = choose.NodePubFile;
            mBaseDirectory = choose.BaseDirectory;
            mDevFile = choose.DevFile;
            titleBar.Xbuilder.ModifyRightText(mDeviceName);

            // DeviceChoose marks 12 V (in circuit) with bit 0x40 of address segment 3.
            byte[] segment = YHex.HexToBytes(mNodeAddress.Split('.').AtItem(3));
            PinManager.Pin.VoltageState = segment.Length > 0 && (segment[0] & 0x40) != 0 ? PinManager.VoltageIcp : PinManager.VoltageObp;
            PinManager.Pin.PinStatus = PinManager.PinStatusStartup;

            // The editor holds the chip's memory, blank until read.
            hexEditor.FixedSize = true;
            hexEditor.SetData(Enumerable.Repeat((byte)0xFF, choose.DeviceBufferSize).ToArray());

            // One chip program per editor window.
            mStarted = true;
            buttonChip.Enabled = false;
            buttonPin.Enabled = true;
            InitializeDevice();
        }

        /// <summary>
        /// The chip program's files: the device file (fetched when missing and online) and the
        /// licence, which the box checks: the device's own, or for "00" licences the shared one.
        /// </summary>
        private bool PrepareFiles(string license, string devFile)
        {
            mDevPath = Path.Combine(Resource.GetWebDevPath(), devFile + ".dev");
            if (!File.Exists(mDevPath) && !(YCache.Cache.Online && ResourceDownloader.DownloadResource(mDevPath)))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NoDev), this);
                return false;
            }
            mLicensePath = Path.Combine(Resource.GetLicensePath(), YCacheFunction.Device.GetDeviceId(), license + ".lic");
            if (!File.Exists(mLicensePath) && license.StartsWith("00"))
            {
                mLicensePath = Path.Combine(Resource.GetLicensePath(), license + ".lic");
            }
            return true;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            ShowPopupButtons(false);
            OpenFileDialog dialog = new OpenFileDialog { Filter = FileFilter, InitialDirectory = UserIcPath() };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                hexEditor.LoadFromFile(dialog.FileName, DeviceManager.Manager.HasLoadDev);
            }
        }

        private void buttonPin_Click(object sender, EventArgs e)
        {
            ShowPopupButtons(false);
            PinManager.Pin.PinStatus = PinManager.PinStatusDetect;
            DeviceManager.Manager.Device.business_antisteel_command(CommandPinDetect);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            ShowPopupButtons(false);
            SaveFileDialog dialog = new SaveFileDialog { Filter = FileFilter, InitialDirectory = UserIcPath(), FileName = mDeviceName };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllBytes(dialog.FileName, hexEditor.Data);
            }
        }

        // Fills the selected range (or the byte at the caret); the editor's mode decides whether
        // the block replaces the range or is inserted at its start.
        private void buttonFill_Click(object sender, EventArgs e)
        {
            ShowPopupButtons(false);
            int end = hexEditor.SelectionStart + Math.Max(1, hexEditor.SelectionLength) - 1;
            ImportData dialog = new ImportData(hexEditor.SelectionStart, end, hexEditor.FixedSize ? hexEditor.Length : MaxAddress + 1);
            dialog.ShowDialog(this);
            byte[] data = dialog.GetFillData();
            if (data != null && !hexEditor.Write(dialog.GetStartAddress(), data))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipOverflowMax), this);
            }
        }

        private void buttonBlock_Click(object sender, EventArgs e)
        {
            ShowPopupButtons(false);
            int end = hexEditor.SelectionLength > 0 ? hexEditor.SelectionStart + hexEditor.SelectionLength - 1 : 0;
            DataChoose dialog = new DataChoose(hexEditor.SelectionStart, end, hexEditor.Length);
            dialog.ShowDialog(this);
            if (dialog.What == 1)
            {
                hexEditor.Select(dialog.GetStartAddress(), dialog.GetEndAddress() - dialog.GetStartAddress() + 1);
            }
        }

        private void buttonMode_Click(object sender, EventArgs e)
        {
            ShowPopupButtons(false);
            hexEditor.InsertMode = !hexEditor.InsertMode;
            ShowPosition();
        }

        private void FormHexEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The box drops the chip's link; the program stays loaded for the next start.
            if (mStarted)
            {
                PlanToClose();
            }
            Shutdown();
        }

        public override string ModuleName()
        {
            return mDeviceName;
        }

        /// <summary>
        /// The chip program is known by its device file.
        /// </summary>
        public override string FunctionId()
        {
            return mDevFile;
        }

        public override string CarType()
        {
            return mBaseDirectory;
        }

        public override string Address()
        {
            return mNodeAddress;
        }

        public override string Pub()
        {
            return mPub;
        }

        public override string Ecu()
        {
            return mEcu;
        }

        public override string License()
        {
            return mLicensePath;
        }

        public override string DevFile()
        {
            return mDevPath;
        }

        /// <summary>
        /// The chip is reached at the address chosen with its voltage, not the box's default node.
        /// </summary>
        public override void On_5104_StartDiagnose(byte[] buffer)
        {
            DeviceManager.Manager.NodeAddress = mNodeAddress;
            base.On_5104_StartDiagnose(buffer);
        }

        /// <summary>
        /// The chip program has ended: the data stay for saving; another chip needs a new editor.
        /// </summary>
        public override void On_1201_StopDiagnose(byte[] buffer = null)
        {
            ClosePopup(CloseAll);
            mStarted = false;
            buttonPin.Enabled = false;
            statusWhat.Text = YTextMap.Get(YStrings.Diagniosis.StopDiagniosisDone);
        }

        /// <summary>
        /// 数据读写: a start frame begins a transfer with a new Popup_0B, whose write requests are
        /// answered from the editor's bytes as they are then.
        /// </summary>
        public override void On_710960_0B(byte[] buffer)
        {
            MCurrentCommand = 11;
            ClosePopup(CloseAll);
            int type = YArray.AtItem(buffer, 2);
            if (type == FrameStart || mPopup0B == null)
            {
                mPopup0B = new Popup_0B();
                mPopup0B.SetStream(new MemoryStream(hexEditor.Data));
            }
            else if (type == FrameRead)
            {
                PinManager.Pin.PinStatus = PinManager.PinStatusRead;
            }
            else if (type == FrameWrite)
            {
                PinManager.Pin.PinStatus = PinManager.PinStatusWrite;
            }
            mPopup0B.ShowThisBinary(buffer, this);
            string text = mPopup0B.DoneThis();
            // The read stream is filled once the read has reached its size.
            if (type == FrameRead && mPopup0B.ReadStream.Length > 0)
            {
                hexEditor.SetData(mPopup0B.ReadStream.ToArray());
                mPopup0B.ReadStream.SetLength(0);
            }
            if (!string.IsNullOrEmpty(text))
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
            DeviceManager.Manager.Device.reset_timeout();
        }

        public override void ShowCommandTips(string tips)
        {
            statusWhat.Text = tips ?? "";
        }

        public override void On_Important(CCDPDeviceRefDll.EBusinessStep step, string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                statusWhat.Text = msg;
            }
        }

        public override void On_Error(CCDPDeviceRefDll.EBusinessError error, CCDPDeviceRefDll.EBusinessStep step, string msg)
        {
            statusWhat.Text = msg;
            YMessageBox.ShowWarn(msg, this);
        }

        private void InitializeComponent()
        {
            titleBar = new ValtaNo.CTitle();
            panelPopup = new Panel();
            buttonChip = new Button();
            buttonOpen = new Button();
            buttonPin = new Button();
            buttonSave = new Button();
            buttonFill = new Button();
            buttonBlock = new Button();
            buttonMode = new Button();
            hexTitle = new HexTitle();
            hexEditor = new HexEditor();
            statusStrip = new StatusStrip();
            statusWhat = new ToolStripStatusLabel();
            statusPosition = new ToolStripStatusLabel();
            panelPopup.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // titleBar
            // 
            titleBar.Dock = DockStyle.Top;
            titleBar.Font = Common.YFont.TextFont9;
            titleBar.Location = new Point(0, 0);
            titleBar.Name = "titleBar";
            titleBar.Size = new Size(1060, 56);
            titleBar.TabIndex = 0;
            // 
            // panelPopup: the tools, top to bottom
            // 
            Button[] tools = { buttonMode, buttonBlock, buttonFill, buttonSave, buttonPin, buttonOpen, buttonChip };
            EventHandler[] clicks = { buttonMode_Click, buttonBlock_Click, buttonFill_Click, buttonSave_Click, buttonPin_Click, buttonOpen_Click, buttonChip_Click };
            for (int i = 0; i < tools.Length; i++)
            {
                tools[i].Dock = DockStyle.Top;
                tools[i].Font = new Font("Consolas", 11F);
                tools[i].Size = new Size(160, 44);
                tools[i].TabIndex = 10 + tools.Length - i;
                tools[i].UseVisualStyleBackColor = true;
                tools[i].Click += clicks[i];
                panelPopup.Controls.Add(tools[i]);
            }
            buttonChip.Name = "buttonChip";
            buttonOpen.Name = "buttonOpen";
            buttonPin.Name = "buttonPin";
            buttonPin.Enabled = false;
            buttonSave.Name = "buttonSave";
            buttonFill.Name = "buttonFill";
            buttonBlock.Name = "buttonBlock";
            buttonMode.Name = "buttonMode";
            panelPopup.Dock = DockStyle.Left;
            panelPopup.Location = new Point(0, 56);
            panelPopup.Name = "panelPopup";
            panelPopup.Size = new Size(160, 560);
            panelPopup.TabIndex = 1;
            panelPopup.Visible = false;
            // 
            // hexTitle
            // 
            hexTitle.Dock = DockStyle.Top;
            hexTitle.Location = new Point(0, 56);
            hexTitle.Name = "hexTitle";
            hexTitle.ShowTitle = true;
            hexTitle.Size = new Size(1060, 30);
            hexTitle.TabIndex = 2;
            // 
            // hexEditor
            // 
            hexEditor.Dock = DockStyle.Fill;
            hexEditor.Location = new Point(0, 86);
            hexEditor.Name = "hexEditor";
            hexEditor.Size = new Size(1060, 530);
            hexEditor.TabIndex = 3;
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new ToolStripItem[] { statusWhat, statusPosition });
            statusStrip.Location = new Point(0, 616);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new Size(1060, 24);
            statusStrip.TabIndex = 4;
            statusWhat.Font = Common.YFont.TextFont12;
            statusWhat.Name = "statusWhat";
            statusWhat.Spring = true;
            statusWhat.TextAlign = ContentAlignment.MiddleLeft;
            statusPosition.Font = Common.YFont.TextFont12;
            statusPosition.Name = "statusPosition";
            // 
            // FormHexEditor
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1060, 640);
            Controls.Add(hexEditor);
            Controls.Add(hexTitle);
            Controls.Add(panelPopup);
            Controls.Add(titleBar);
            Controls.Add(statusStrip);
            Font = new Font("Consolas", 9F);
            Icon = Properties.Resources.pc;
            Name = "FormHexEditor";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Hex编辑器";
            FormClosing += FormHexEditor_FormClosing;
            panelPopup.ResumeLayout(false);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

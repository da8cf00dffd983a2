/*
 * Builds a byte block for a six-digit hex start and end address pair that must lie below a maximum
 * length. The block comes either from repeating a one- or two-byte pattern or from reading a file
 * whose size equals the inclusive range. Before Import and OK act, CheckAddress re-parses the text
 * boxes and resets the start, end and length fields that both modes depend on. The Fill and Import
 * buttons switch a shared mode flag, and OK builds _mFillData for that mode, then closes and
 * disposes the form. The caller reads the block and range afterwards through the getters.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using PC_CCDP.layer;
using System.Drawing;
using System.ComponentModel;

namespace PC_CCDP.function.hex
{
    /// <summary>
    /// Dialog that builds a byte block for the inclusive address range [start, end], either by
    /// repeating a one- or two-byte hex pattern or by reading a file whose size equals the range
    /// length. The caller reads the result through GetFillData and the address getters.
    /// </summary>
    public class ImportData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created in the constructor, but only configured and added to panelHex in
        /// ImportData_Load. It stays hidden until a file passes the size check.
        /// </summary>
        private readonly HexEditor _mHexEditor;

        private int _mStartAddress; // 起始地址
        private int _mEndAddress;   // 结束地址
        /// <summary>
        /// Exclusive upper bound for the end address, because CheckAddress rejects an end equal to
        /// or above it. With 0x10000 the largest accepted end is 0xFFFF.
        /// </summary>
        private readonly int _mMaxLength;  // 代码空间的长度
        private int _mDataLength;   // 文件和循环取出的长度
        /// <summary>
        /// Only the last of Import or Fill to be pressed decides which branch buttonOK_Click takes.
        /// </summary>
        private bool _mIsDataFromFill; // 编辑数据是来自文件还是来自循环取数
        private string _mFileName;    // 文件路径
        /// <summary>
        /// Stays null until buttonOK_Click builds it.
        /// </summary>
        private byte[] _mFillData;    // 编辑数据

        /// <summary>
        /// start and end are the range first shown in the text boxes, and maxLength bounds every
        /// end address checked later.
        /// </summary>
        public ImportData(int start, int end, int maxLength)
        {
            _mStartAddress = start;
            _mEndAddress = end;
            // The constructor values are only defaults. CheckAddress replaces start, end and
            // length from the text boxes before any data is built.
            _mDataLength = Math.Abs(_mEndAddress - _mStartAddress + 1);
            _mMaxLength = maxLength;
            _mHexEditor = new HexEditor();

            _mIsDataFromFill = false;
            _mFileName = string.Empty;
            _mFillData = null;

            // Must run before the captions below, because it creates the labels and buttons they
            // write to.
            this.InitializeComponent();

            // Runtime captions from YTextMap replace the designer's fixed texts.
            Text = YTextMap.Get(YStrings.Hex.HexDataImportTitle);
            label1.Text = YTextMap.Get(YStrings.Hex.HexDataImportStart);
            label2.Text = YTextMap.Get(YStrings.Hex.HexDataImportEnd);
            buttonImport.Text = YTextMap.Get(YStrings.Hex.HexDataImportFile);
            labelFileName.Text = YTextMap.Get(YStrings.Hex.HexDataImportFileName);
            buttonFill.Text = YTextMap.Get(YStrings.Hex.HexDataImportCyclic);
            labelTip.Text = YTextMap.Get(YStrings.Hex.HexDataImportChars);
            buttonOK.Text = YTextMap.Get(YStrings.Hex.HexDataImportOk);
            buttonQuit.Text = YTextMap.Get(YStrings.Hex.HexDataImportCancel);
            this.Icon = Properties.Resources.pc;
        }

        /// <summary>
        /// Sealed, so the assignment in the constructor cannot reach an override in a subclass.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Null if the dialog was quit, if OK ran with neither mode chosen, or if the imported file
        /// was gone when OK was pressed.
        /// </summary>
        public byte[] GetFillData()
        {
            return _mFillData;
        }

        /// <summary>
        /// Holds the constructor value until CheckAddress succeeds, then the parsed text-box value.
        /// </summary>
        public int GetStartAddress()
        {
            return _mStartAddress;
        }

        public int GetEndAddress()
        {
            return _mEndAddress;
        }

        /// <summary>
        /// Runs once, after the constructor, so the text boxes show the constructor's range until
        /// the user edits them.
        /// </summary>
        private void ImportData_Load(object sender, EventArgs e)
        {
            _mHexEditor.SelectionChanged += hexEditor_SelectionChanged;
            _mHexEditor.DataChanged += hexEditor_DataChanged;

            _mHexEditor.Dock = DockStyle.Fill;
            _mHexEditor.Encoding = System.Text.Encoding.UTF8;
            _mHexEditor.InsertMode = false;
            // The preview is read-only and fixed-size, so it always shows the file's bytes as they
            // are on disk.
            _mHexEditor.ReadOnly = true;
            _mHexEditor.FixedSize = true;
            _mHexEditor.Focus();
            panelHex.Controls.Add(_mHexEditor);

            // X6 pads to six digits, for example 0x1234 becomes "001234", which matches the length
            // rule in CheckAddress.
            textBoxStart.Text = _mStartAddress.ToString("X6");
            textBoxEnd.Text = _mEndAddress.ToString("X6");

            // No mode is chosen at start, so the preview and the pattern input both stay hidden
            // until Import or Fill is pressed.
            panelHex.Visible = false;
            labelFileName.Visible = false;
            textBoxFill.Visible = false;
            labelTip.Visible = false;
            // Compact layout with no preview. Importing enlarges the form to fit panelHex.
            Size = new System.Drawing.Size(660, 260);
        }

        private void hexEditor_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void hexEditor_DataChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// CheckAddress runs first so that _mDataLength matches the current text boxes before the
        /// chosen file's size is compared.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (!CheckAddress())
            {
                return;
            }

            openFileDialog.InitialDirectory = CCDPRefDll.PC_CCDP.common.Resource.GetDevIcPath();
            // Points the dialog at the user data folder by swapping a path segment. If the segment
            // is absent, the path is left unchanged.
            openFileDialog.InitialDirectory = openFileDialog.InitialDirectory.Replace(@"\WebResource\aliyun\devfile\ic", @"\UserData\IC");
            // The wildcard pre-fills the name box, and the designer's Filter also lists BIN and
            // HEX.
            openFileDialog.FileName = @"*.YH";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileInfo info = new FileInfo(openFileDialog.FileName);
                // The range length was just recomputed by CheckAddress above, so the file must
                // match the addresses currently in the text boxes.
                if (info.Length != _mDataLength)
                {
                    // Returning here leaves the previous mode and file name unchanged.
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipDataLengthNotMatch), this);
                    return;
                }

                // Kept so buttonOK_Click can read the file again.
                _mFileName = openFileDialog.FileName;
                panelHex.Visible = true;
                labelFileName.Visible = true;
                textBoxFill.Visible = false;
                labelTip.Visible = false;
                labelFileName.Text = openFileDialog.FileName;
                // Enlarges the form so that panelHex, placed below the buttons, comes into view.
                Size = new System.Drawing.Size(980, 650);
                // Switches back to file mode, undoing an earlier Fill press.
                _mIsDataFromFill = false;
                _mHexEditor.Focus();
                // The editor only previews the file. OK reads the bytes from disk again by path.
                _mHexEditor.LoadFromFile(openFileDialog.FileName, DeviceManager.Manager.HasLoadDev);
            }
        }

        /// <summary>
        /// Each failing check shows a warning and returns with the dialog still open, so the user
        /// can correct the input and press OK again.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!CheckAddress())
            {
                return;
            }
            // Import clears this flag and buttonFill sets it. If the user chose neither,
            // _mFillData stays null and the dialog still closes.
            if (_mIsDataFromFill)
            {
                string str = textBoxFill.Text;
                // textBoxFill holds at most 4 characters, so a 1- or 3-digit entry is what this
                // rejects.
                if (string.IsNullOrEmpty(str) || (str.Length != 2 && str.Length != 4) || !int.TryParse(str, NumberStyles.HexNumber, null, out _))
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectFillData), this);
                    return;
                }

                if (str.Length == 2)
                {
                    _mFillData = new byte[_mDataLength];
                    // For example, "FF" with a length of 4 gives FF FF FF FF.
                    ArrayList.Repeat(Convert.ToByte(str, 16), _mDataLength).CopyTo(_mFillData);
                }
                else if (str.Length == 4)
                {
                    // The loop writes pairs at i and i+1, so an odd length is rejected here. For
                    // example, "AA55" over 6 bytes gives AA 55 AA 55 AA 55.
                    if (_mDataLength % 2 != 0)
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipLengthNotMultiple), this);
                        return;
                    }

                    _mFillData = new byte[_mDataLength];
                    byte firstData = Convert.ToByte(str.Substring(0, 2), 16);
                    byte secondData = Convert.ToByte(str.Substring(2, 2), 16);
                    // Because the length is even here, i + 1 always stays inside the array.
                    for (int i = 0; i < _mDataLength; i += 2)
                    {
                        _mFillData[i] = firstData;
                        _mFillData[i + 1] = secondData;
                    }
                }
            }
            else if (File.Exists(_mFileName))
            {
                // Reached only in file mode. If no file was imported or the file no longer exists,
                // this branch is skipped and the form closes with _mFillData still null.
                FileInfo info = new FileInfo(_mFileName);
                int datalength = (int)info.Length;
                // The addresses may have changed since the import, so the size is checked again.
                if (datalength != _mDataLength)
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipDataLengthNotMatch), this);
                    return;
                }

                _mFillData = new byte[datalength];
                using (FileStream filestream = new FileStream(_mFileName, FileMode.Open, FileAccess.Read))
                {
                    filestream.Read(_mFillData, 0, datalength);
                    filestream.Close();
                }
            }
            // Only reached when no check above returned early.
            this.Close();
            // The getters read plain fields, which stay readable after the form is disposed.
            Dispose(true);
        }

        /// <summary>
        /// 检测地址是否正确
        /// </summary>
        /// <returns></returns>
        private bool CheckAddress()
        {
            // Checks run in this order: empty, length, hex parse, zero length, order, upper bound.
            // The first failure shows its own message and returns false.
            string start = textBoxStart.Text;
            string end = textBoxEnd.Text;

            if (string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectAddress), this);
                return false;
            }
            // Exactly six hex digits are required. The KeyPress handlers only let hex digits and
            // backspace through when typed, and MaxLength is 6.
            if (start.Length != 6 || end.Length != 6)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectLength), this);
                return false;
            }
            // Text pasted past the key filter may hold other characters than hex digits.
            int tempStart, tempEnd;
            if (!int.TryParse(start, NumberStyles.HexNumber, null, out tempStart) || !int.TryParse(end, NumberStyles.HexNumber, null, out tempEnd))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectAddress), this);
                return false;
            }
            // Start and end are only committed to the fields once every check below passes.
            if (Math.Abs(tempEnd - tempStart + 1) == 0)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectAddress), this);
                return false;
            }
            // For example, start 000200 with end 0001FF is rejected here.
            if (tempStart > tempEnd)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipStartAddressMustLess), this);
                return false;
            }
            // The end is treated as an index. With maxLength 0x8000, 007FFF passes and 008000
            // fails.
            if (tempEnd >= _mMaxLength)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipOverflowMax), this);
                return false;
            }

            _mStartAddress = tempStart;
            _mEndAddress = tempEnd;
            // The end address is inclusive, so 0x000100..0x0001FF gives 256 bytes. The file-size
            // check and the fill loops rely on this value.
            _mDataLength = _mEndAddress - _mStartAddress + 1;
            return true;
        }

        /// <summary>
        /// Setting Handled drops the keystroke, so only hex digits and backspace reach the box.
        /// CharacterCasing.Upper then shows lowercase letters as uppercase.
        /// </summary>
        private void textBoxEnd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // (char)8 is backspace, kept so that digits can be erased.
            if ("0123456789ABCDEFabcdef".IndexOf(e.KeyChar) < 0 && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as textBoxEnd_KeyPress.
        /// </summary>
        private void textBoxStart_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ("0123456789ABCDEFabcdef".IndexOf(e.KeyChar) < 0 && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter, applied to the one- or two-byte pattern.
        /// </summary>
        private void textBoxFill_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ("0123456789ABCDEFabcdef".IndexOf(e.KeyChar) < 0 && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Switches to pattern mode and restores the compact size, which hides any earlier preview.
        /// A stored file name stays set but is ignored while this flag is true.
        /// </summary>
        private void buttonFill_Click(object sender, EventArgs e)
        {
            textBoxFill.Visible = true;
            labelTip.Visible = true;
            panelHex.Visible = false;
            labelFileName.Visible = false;
            Size = new System.Drawing.Size(660, 260);
            _mIsDataFromFill = true;
        }

        /// <summary>
        /// Closes without building data, so _mFillData is still null.
        /// </summary>
        private void buttonQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // buttonOK_Click also calls this directly after Close. components is not assigned in
            // InitializeComponent, so only the base disposal does work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (ImportData));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxStart = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxEnd = new System.Windows.Forms.TextBox();
            this.buttonImport = new System.Windows.Forms.Button();
            this.textBoxFill = new System.Windows.Forms.TextBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelHex = new System.Windows.Forms.Panel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.buttonFill = new System.Windows.Forms.Button();
            this.labelTip = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Consolas", 12F);
            this.label1.Location = new System.Drawing.Point(22, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(162, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "起始地址（HEX）：";
            // 
            // textBoxStart
            // 
            this.textBoxStart.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxStart.Font = new System.Drawing.Font("Consolas", 14F);
            this.textBoxStart.Location = new System.Drawing.Point(198, 13);
            this.textBoxStart.MaxLength = 6;
            this.textBoxStart.Name = "textBoxStart";
            this.textBoxStart.Size = new System.Drawing.Size(116, 29);
            this.textBoxStart.TabIndex = 1;
            this.textBoxStart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxStart_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Consolas", 12F);
            this.label2.Location = new System.Drawing.Point(325, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(162, 19);
            this.label2.TabIndex = 2;
            this.label2.Text = "结束地址（HEX）：";
            // 
            // textBoxEnd
            // 
            this.textBoxEnd.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxEnd.Font = new System.Drawing.Font("Consolas", 14F);
            this.textBoxEnd.Location = new System.Drawing.Point(499, 13);
            this.textBoxEnd.MaxLength = 6;
            this.textBoxEnd.Name = "textBoxEnd";
            this.textBoxEnd.Size = new System.Drawing.Size(116, 29);
            this.textBoxEnd.TabIndex = 3;
            this.textBoxEnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEnd_KeyPress);
            // 
            // buttonImport
            // 
            this.buttonImport.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonImport.Location = new System.Drawing.Point(22, 146);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(149, 42);
            this.buttonImport.TabIndex = 4;
            this.buttonImport.Text = "导入文件";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // textBoxFill
            // 
            this.textBoxFill.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxFill.Font = new System.Drawing.Font("Consolas", 14F);
            this.textBoxFill.Location = new System.Drawing.Point(198, 77);
            this.textBoxFill.MaxLength = 4;
            this.textBoxFill.Name = "textBoxFill";
            this.textBoxFill.Size = new System.Drawing.Size(116, 29);
            this.textBoxFill.TabIndex = 6;
            this.textBoxFill.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFill_KeyPress);
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(20, 595);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(91, 14);
            this.labelFileName.TabIndex = 8;
            this.labelFileName.Text = "导入的文件名";
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonOK.Location = new System.Drawing.Point(329, 145);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(128, 43);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelHex
            // 
            this.panelHex.Location = new System.Drawing.Point(17, 209);
            this.panelHex.Name = "panelHex";
            this.panelHex.Size = new System.Drawing.Size(934, 381);
            this.panelHex.TabIndex = 10;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.Filter = @"YH(*.YH)|*.YH|BIN(*.BIN)|*.BIN|HEX(*.HEX)|*.HEX";
            // 
            // buttonQuit
            // 
            this.buttonQuit.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonQuit.Location = new System.Drawing.Point(488, 145);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(128, 43);
            this.buttonQuit.TabIndex = 9;
            this.buttonQuit.Text = "退出";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // buttonFill
            // 
            this.buttonFill.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonFill.Location = new System.Drawing.Point(22, 69);
            this.buttonFill.Name = "buttonFill";
            this.buttonFill.Size = new System.Drawing.Size(149, 42);
            this.buttonFill.TabIndex = 11;
            this.buttonFill.Text = "循环填充数据";
            this.buttonFill.UseVisualStyleBackColor = true;
            this.buttonFill.Click += new System.EventHandler(this.buttonFill_Click);
            // 
            // labelTip
            // 
            this.labelTip.AutoSize = true;
            this.labelTip.Font = new System.Drawing.Font("Consolas", 8F);
            this.labelTip.Location = new System.Drawing.Point(317, 85);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(127, 13);
            this.labelTip.TabIndex = 12;
            this.labelTip.Text = "(2或4个十六进制字符)";
            // 
            // ImportData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 612);
            this.Controls.Add(this.labelTip);
            this.Controls.Add(this.buttonFill);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.panelHex);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.textBoxFill);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.textBoxEnd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxStart);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Consolas", 9F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据填充";
            this.Load += new System.EventHandler(this.ImportData_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private Label label1;
        private TextBox textBoxStart;
        private Label label2;
        private TextBox textBoxEnd;
        private Button buttonImport;
        /// <summary>
        /// MaxLength 4 limits the pattern to at most two bytes.
        /// </summary>
        private TextBox textBoxFill;
        private Label labelFileName;
        private Button buttonOK;
        /// <summary>
        /// Hosts _mHexEditor, which fills the panel through DockStyle.Fill.
        /// </summary>
        private Panel panelHex;
        /// <summary>
        /// buttonImport_Click sets its start folder and default name before each showing.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private Button buttonQuit;
        private Button buttonFill;
        private Label labelTip;

        #endregion
    }
}

/*
 * A modal dialog that lets the user choose an inclusive block of addresses, from start to end, as
 * six-digit hex text. The constructor seeds the two text boxes, and OK runs CheckAddress, which
 * stores the parsed range only if every check passes. OK sets What to 1 and Cancel sets it to 0.
 * Callers then read What, the two getters and MDataLength. Both buttons close and dispose the
 * form, so the caller reads those values from the disposed object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using PC_CCDP.layer;

namespace PC_CCDP.function.hex
{
    public class DataChoose : Form
    {
        /// <summary>
        /// Upper bound on the address space. The end address must be strictly below it.
        /// </summary>
        private readonly int _mMaxLength;
        private int _mStartAddress;
        private int _mEndAddress;

        /// <summary>
        /// Inclusive byte count of the selected block. It is refreshed only when CheckAddress
        /// succeeds.
        /// </summary>
        public int MDataLength;

        private IContainer components;
        private Label labelStart;
        private Label labelEnd;
        private TextBox textBoxStart;
        private TextBox textBoxEnd;
        private Button buttonOK;
        private Button buttonCancel;

        public int What { get; set; }

        public DataChoose(int start, int end, int maxLength)
        {
            // An end of 0 means the whole range. For example, with maxLength 0x100 the end becomes
            // 0xFF.
            if (end == 0)
                end = maxLength - 1;

            _mStartAddress = start;
            _mEndAddress = end;
            // Inclusive count. Start 0x10 and end 0xFF give 0xFF - 0x10 + 1 = 240.
            MDataLength = Math.Abs(_mEndAddress - _mStartAddress + 1);
            _mMaxLength = maxLength;

            // This must run before the lines below, which replace the designer captions with text
            // from YTextMap.
            InitializeComponent();

            labelStart.Text = YTextMap.Get(YStrings.Hex.HexDataChooseStart);
            labelEnd.Text = YTextMap.Get(YStrings.Hex.HexDataChooseEnd);
            buttonOK.Text = YTextMap.Get(YStrings.Hex.HexDataChooseOk);
            buttonCancel.Text = YTextMap.Get(YStrings.Hex.HexDataChooseCancel);
            Text = YTextMap.Get(YStrings.Hex.HexDataChooseTitle);

            // X6 pads to six uppercase digits, so 0x1A shows as 00001A and meets the six-character
            // check.
            textBoxStart.Text = _mStartAddress.ToString("X6");
            textBoxEnd.Text = _mEndAddress.ToString("X6");
        }

        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public int GetStartAddress()
        {
            return _mStartAddress;
        }

        public int GetEndAddress()
        {
            return _mEndAddress;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!CheckAddress())
                return;

            // 1 marks a confirmed selection. Cancel leaves 0.
            What = 1;
            Close();
            Dispose(true);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            What = 0;
            Close();
            Dispose(true);
        }

        private bool CheckAddress()
        {
            string start = textBoxStart.Text;
            string end = textBoxEnd.Text;
            if (string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectAddress), this);
                return false;
            }
            // Exactly six digits are required. A short entry such as 1A fails here even though it
            // would parse.
            if (start.Length != 6 || end.Length != 6)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectLength), this);
                return false;
            }
            // Six hex digits parse to at most 0xFFFFFF, which fits in an int. Text pasted past the
            // key filter may hold other characters.
            int s, e;
            if (!int.TryParse(start, NumberStyles.HexNumber, null, out s) || !int.TryParse(end, NumberStyles.HexNumber, null, out e))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectAddress), this);
                return false;
            }
            var length = Math.Abs(e - s + 1);
            if (length == 0)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipNotCorrectAddress), this);
                return false;
            }
            if (s > e)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipStartAddressMustLess), this);
                return false;
            }
            // With _mMaxLength 0x1000, the largest accepted end is 0xFFF.
            if (e >= _mMaxLength)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipOverflowMax), this);
                return false;
            }

            // The fields change only after all checks pass, so a rejected entry keeps the earlier
            // range.
            _mStartAddress = s;
            _mEndAddress = e;
            // Start 000010 and end 00001F give 0x1F - 0x10 + 1 = 16.
            MDataLength = _mEndAddress - _mStartAddress + 1;

            return true;
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows hex digits in either case and character 8, which is backspace. All other keys
            // are swallowed. CharacterCasing.Upper then shows the letters in upper case.
            if ("0123456789ABCDEFabcdef".IndexOf(e.KeyChar) < 0 && (e.KeyChar != 8))
            {
                e.Handled = true;
            }
        }

        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ("0123456789ABCDEFabcdef".IndexOf(e.KeyChar) < 0 && (e.KeyChar != 8))
            {
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataChoose));
            labelStart = new Label();
            labelEnd = new Label();
            textBoxStart = new TextBox();
            textBoxEnd = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            labelStart.Font = new Font("Consolas", 12F);
            labelStart.Location = new Point(20, 25);
            labelStart.Name = "labelStart";
            labelStart.Size = new Size(187, 22);
            labelStart.TabIndex = 0;
            labelStart.Text = "起始地址（HEX）：";
            labelStart.TextAlign = ContentAlignment.MiddleRight;

            labelEnd.Font = new Font("Consolas", 12F);
            labelEnd.Location = new Point(24, 74);
            labelEnd.Name = "labelEnd";
            labelEnd.Size = new Size(183, 22);
            labelEnd.TabIndex = 1;
            labelEnd.Text = "结束地址（HEX）：";
            labelEnd.TextAlign = ContentAlignment.MiddleRight;

            textBoxStart.CharacterCasing = CharacterCasing.Upper;
            textBoxStart.Font = new Font("Consolas", 14F);
            textBoxStart.Location = new Point(216, 21);
            textBoxStart.MaxLength = 6;
            textBoxStart.Name = "textBoxStart";
            textBoxStart.Size = new Size(172, 29);
            textBoxStart.TabIndex = 2;
            textBoxStart.KeyPress += textBox1_KeyPress;

            textBoxEnd.CharacterCasing = CharacterCasing.Upper;
            textBoxEnd.Font = new Font("Consolas", 14F);
            textBoxEnd.Location = new Point(216, 71);
            textBoxEnd.MaxLength = 6;
            textBoxEnd.Name = "textBoxEnd";
            textBoxEnd.Size = new Size(172, 29);
            textBoxEnd.TabIndex = 3;
            textBoxEnd.KeyPress += textBox2_KeyPress;

            buttonOK.Font = new Font("Consolas", 12F);
            buttonOK.Location = new Point(66, 119);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(133, 40);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "确定";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;

            buttonCancel.Font = new Font("Consolas", 12F);
            buttonCancel.Location = new Point(232, 119);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(133, 40);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "取消";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;

            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(428, 187);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(textBoxEnd);
            Controls.Add(textBoxStart);
            Controls.Add(labelEnd);
            Controls.Add(labelStart);
            Font = new Font("Consolas", 9F);
            Icon = (Icon) resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DataChoose";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "块选择";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

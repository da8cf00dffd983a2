using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// Choice: the user picks one item of a list and answers with a button. Frame from byte 2:
    /// the title id (4), the button count and ids (4 each), the item count and item text ids
    /// (4 each). The answer is the button's tag followed by the chosen item's index as one hex
    /// byte, FF when none is chosen.
    /// </summary>
    public class Popup_10_1 : Form
    {
        private readonly bool _mAsIc;

        private string _mReply;

        private Label labelTitle;
        private ListBox listBox;
        private Panel panelButtons;
        private Label labelLine;

        public Popup_10_1(bool asIc)
        {
            _mAsIc = asIc;
            InitializeComponent();
            ControlBox = false;
        }

        /// <summary>
        /// Modal: returns once a reply button has closed the window.
        /// </summary>
        public void ShowThisBinary(byte[] data, Control parent)
        {
            int offset = 2;
            string titleId = CCDPRefDll.popup.PopupHelper.ReadId(data, ref offset);
            List<string> buttons = CCDPRefDll.popup.PopupHelper.ReadIds(data, ref offset);
            List<string> items = CCDPRefDll.popup.PopupHelper.ReadIds(data, ref offset);
            labelTitle.Text = CCDPRefDll.popup.PopupHelper.GetTip_(titleId, _mAsIc);
            listBox.Items.Clear();
            foreach (string id in items)
            {
                listBox.Items.Add(CCDPRefDll.popup.PopupHelper.GetTip_(id, _mAsIc));
            }
            PopupHelper.ShowButtons(panelButtons, buttons, CCDPRefDll.popup.PopupHelper.GetTips(buttons, _mAsIc), PopupHelper.OnClick(Reply));
            ShowDialog(parent);
        }

        public string DoneThis()
        {
            return _mReply;
        }

        public void CloseThis()
        {
            Close();
            Dispose();
        }

        private void Reply(Button button)
        {
            // No choice is index -1, which as a byte is FF.
            _mReply = button.Tag + YHex.ByteToHex((byte)listBox.SelectedIndex);
            Close();
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            listBox = new ListBox();
            panelButtons = new Panel();
            labelLine = new Label();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Font = new Font("Consolas", 12F);
            labelTitle.Location = new Point(0, 0);
            labelTitle.Name = "labelTitle";
            labelTitle.Padding = new Padding(8, 0, 8, 0);
            labelTitle.Size = new Size(414, 48);
            labelTitle.TabIndex = 0;
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // listBox
            // 
            listBox.Dock = DockStyle.Fill;
            listBox.Font = new Font("Consolas", 12F);
            listBox.IntegralHeight = false;
            listBox.Location = new Point(0, 48);
            listBox.Name = "listBox";
            listBox.Size = new Size(414, 180);
            listBox.TabIndex = 1;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(labelLine);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(0, 228);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(414, 64);
            panelButtons.TabIndex = 2;
            // 
            // labelLine
            // 
            labelLine.BackColor = Color.Silver;
            labelLine.Dock = DockStyle.Top;
            labelLine.Location = new Point(0, 0);
            labelLine.Name = "labelLine";
            labelLine.Size = new Size(414, 1);
            labelLine.TabIndex = 0;
            // 
            // Popup_10_1
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(414, 292);
            Controls.Add(listBox);
            Controls.Add(labelTitle);
            Controls.Add(panelButtons);
            Font = new Font("Consolas", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Properties.Resources.pc;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Popup_10_1";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Mini ACDP";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

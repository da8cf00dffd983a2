using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// 匹配反馈: the box's result of a matching step, with its answer buttons. Frame from byte 2:
    /// the text id (4), the button count (1), the button ids (4 each), like a type-01 frame.
    /// </summary>
    public class Popup_0C : Form
    {
        private readonly bool _mAsIc;

        /// <summary>
        /// The pressed button's tag; null until a reply button is pressed.
        /// </summary>
        private string _mReply;

        private Label labelText;
        private Panel panelButtons;
        private Label labelLine;

        public Popup_0C(bool asIc)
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
            string textId = CCDPRefDll.popup.PopupHelper.ReadId(data, ref offset);
            List<string> buttons = CCDPRefDll.popup.PopupHelper.ReadIds(data, ref offset);
            labelText.Text = CCDPRefDll.popup.PopupHelper.GetTip_(textId, _mAsIc);
            PopupHelper.ShowButtons(panelButtons, buttons, CCDPRefDll.popup.PopupHelper.GetTips(buttons, _mAsIc), PopupHelper.OnClick(Reply));

            // The window grows with the text, up to 420 pixels of it.
            int height = TextRenderer.MeasureText(labelText.Text, labelText.Font, new Size(labelText.Width, 0), TextFormatFlags.WordBreak).Height + 24;
            Height += Math.Max(0, Math.Min(height, 420) - labelText.Height);
            ShowDialog(parent);
        }

        public string DoneThis()
        {
            return _mReply;
        }

        private void Reply(Button button)
        {
            _mReply = button.Tag.ToString();
            Close();
        }

        private void InitializeComponent()
        {
            labelText = new Label();
            panelButtons = new Panel();
            labelLine = new Label();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // labelText
            // 
            labelText.Dock = DockStyle.Fill;
            labelText.Font = new Font("Consolas", 12F);
            labelText.Location = new Point(0, 0);
            labelText.Name = "labelText";
            labelText.Padding = new Padding(8);
            labelText.Size = new Size(414, 95);
            labelText.TabIndex = 0;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(labelLine);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(0, 95);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(414, 64);
            panelButtons.TabIndex = 1;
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
            // Popup_0C
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(414, 159);
            Controls.Add(labelText);
            Controls.Add(panelButtons);
            Font = new Font("Consolas", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Properties.Resources.pc;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Popup_0C";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Mini ACDP";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

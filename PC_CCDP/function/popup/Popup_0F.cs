using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// Live values: the box sends the frame again and again, and the open window is refreshed
    /// with each. Frame from byte 2: the title id (4), the button count and ids (4 each), the
    /// row count and row text ids (4 each), then one ASCII value per row, NUL-separated. A
    /// pressed button's tag waits until the box's next frame collects it through DoneThis.
    /// </summary>
    public class Popup_0F : Form
    {
        private readonly bool _mAsIc;

        private string _mReply;

        private Label labelTitle;
        private ListView listView;
        private Panel panelButtons;
        private Label labelLine;

        public Popup_0F(bool asIc)
        {
            _mAsIc = asIc;
            InitializeComponent();
            ControlBox = false;
        }

        /// <summary>
        /// Shown modelessly once; later calls refresh and re-centre the same window.
        /// </summary>
        public void ShowThisBinary(byte[] data, Control parent)
        {
            Refresh(data);
            if (!Visible)
            {
                Show(parent);
            }
            Location = new Point(parent.Location.X + (parent.Width - Width) / 2, parent.Location.Y + (parent.Height - Height) / 2);
        }

        /// <summary>
        /// Shows the frame's title, values and buttons.
        /// </summary>
        public void Refresh(byte[] data)
        {
            int offset = 2;
            string titleId = CCDPRefDll.popup.PopupHelper.ReadId(data, ref offset);
            List<string> buttons = CCDPRefDll.popup.PopupHelper.ReadIds(data, ref offset);
            List<string> rows = CCDPRefDll.popup.PopupHelper.ReadIds(data, ref offset);
            string[] values = Encoding.ASCII.GetString(YArray.AtItem(data, offset, data.Length - offset)).Split('\0');

            labelTitle.Text = CCDPRefDll.popup.PopupHelper.GetTip_(titleId, _mAsIc);
            listView.BeginUpdate();
            listView.Items.Clear();
            for (int i = 0; i < rows.Count; i++)
            {
                ListViewItem item = new ListViewItem(CCDPRefDll.popup.PopupHelper.GetTip_(rows[i], _mAsIc));
                item.SubItems.Add(values.AtItem(i, ""));
                listView.Items.Add(item);
            }
            listView.EndUpdate();
            PopupHelper.ShowButtons(panelButtons, buttons, CCDPRefDll.popup.PopupHelper.GetTips(buttons, _mAsIc), PopupHelper.OnClick(b => _mReply = b.Tag.ToString()));
        }

        /// <summary>
        /// The tag of the button pressed since the last call, once; null when there is none.
        /// </summary>
        public string DoneThis()
        {
            string reply = _mReply;
            _mReply = null;
            return reply;
        }

        private void InitializeComponent()
        {
            ColumnHeader columnName = new ColumnHeader();
            ColumnHeader columnValue = new ColumnHeader();
            labelTitle = new Label();
            listView = new ListView();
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
            labelTitle.Size = new Size(464, 48);
            labelTitle.TabIndex = 0;
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // listView
            // 
            columnName.Width = 240;
            columnValue.Width = 200;
            listView.Columns.AddRange(new[] { columnName, columnValue });
            listView.Dock = DockStyle.Fill;
            listView.Font = new Font("Consolas", 10F);
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.HeaderStyle = ColumnHeaderStyle.None;
            listView.Location = new Point(0, 48);
            listView.Name = "listView";
            listView.Size = new Size(464, 240);
            listView.TabIndex = 1;
            listView.View = View.Details;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(labelLine);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(0, 288);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(464, 64);
            panelButtons.TabIndex = 2;
            // 
            // labelLine
            // 
            labelLine.BackColor = Color.Silver;
            labelLine.Dock = DockStyle.Top;
            labelLine.Location = new Point(0, 0);
            labelLine.Name = "labelLine";
            labelLine.Size = new Size(464, 1);
            labelLine.TabIndex = 0;
            // 
            // Popup_0F
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(464, 352);
            Controls.Add(listView);
            Controls.Add(labelTitle);
            Controls.Add(panelButtons);
            Font = new Font("Consolas", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Properties.Resources.pc;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Popup_0F";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Mini ACDP";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.tools.YTool;
using RowItem = CCDPRefDll.popup.Popup_07.RowItem;
using ColumnItem = CCDPRefDll.popup.Popup_07.ColumnItem;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// List or table popup over CCDPRefDll.popup.Popup_07: the title, the rows (with their values,
    /// or under the table's column titles) and the answer buttons. Rows the box marks clickable
    /// answer with their id when activated (double click or Enter); buttons answer with their tag.
    /// </summary>
    public class Popup_07 : Form
    {
        private string _mReply;

        private Label labelTitle;
        private ListView listView;
        private Panel panelButtons;
        private Label labelLine;

        public Popup_07()
        {
            InitializeComponent();
            ControlBox = false;
        }

        /// <summary>
        /// Modal: returns once a row or a reply button has closed the window.
        /// </summary>
        public void ShowThisBinary(byte[] data, Control parent)
        {
            CCDPRefDll.popup.Popup_07 pop = new CCDPRefDll.popup.Popup_07();
            pop.ReadHexContent(data);
            labelTitle.Text = pop.GetTitle();
            ShowRows(pop.GetRowItems() ?? new List<RowItem>(), pop.GetColItems(), pop.GetStringItems());
            PopupHelper.ShowButtons(panelButtons, pop.GetButtonTxts(), pop.GetButtonIds(), PopupHelper.OnClick(Reply));
            ShowDialog(parent);
        }

        public string DoneThis()
        {
            return _mReply;
        }

        /// <summary>
        /// A list (no columns) shows one value per row; a table shows its values row by row under
        /// the column titles. Rows that are not clickable are grey.
        /// </summary>
        private void ShowRows(List<RowItem> rows, List<ColumnItem> columns, List<string> values)
        {
            listView.Columns.Clear();
            listView.Items.Clear();
            listView.Columns.Add("", 200);
            if (columns == null)
            {
                listView.Columns.Add("", 220);
            }
            else
            {
                foreach (ColumnItem column in columns)
                {
                    listView.Columns.Add(column.ColumnText, 120);
                }
            }
            listView.HeaderStyle = columns == null ? ColumnHeaderStyle.None : ColumnHeaderStyle.Nonclickable;

            int count = columns == null ? 1 : columns.Count;
            for (int r = 0; r < rows.Count; r++)
            {
                ListViewItem item = new ListViewItem(rows[r].RowText) { Tag = rows[r] };
                for (int c = 0; c < count; c++)
                {
                    item.SubItems.Add(YList.GetString(values, r * count + c));
                }
                if (rows[r].RowClick == 0)
                {
                    item.ForeColor = Color.Gray;
                }
                listView.Items.Add(item);
            }
        }

        private void listView_ItemActivate(object sender, EventArgs e)
        {
            RowItem row = (RowItem)listView.SelectedItems[0].Tag;
            if (row.RowClick != 0)
            {
                _mReply = row.RowId;
                Close();
            }
        }

        private void Reply(Button button)
        {
            _mReply = button.Tag.ToString();
            Close();
        }

        private void InitializeComponent()
        {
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
            listView.Dock = DockStyle.Fill;
            listView.Font = new Font("Consolas", 10F);
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.Location = new Point(0, 48);
            listView.MultiSelect = false;
            listView.Name = "listView";
            listView.Size = new Size(464, 240);
            listView.TabIndex = 1;
            listView.View = View.Details;
            listView.ItemActivate += listView_ItemActivate;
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
            // Popup_07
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
            Name = "Popup_07";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Mini ACDP";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCDPBaseControl;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace ValtaNo.ex
{
    /// <summary>
    /// Bottom bar of the main window with five items: Box, Tech, Message, Mine and Learn. A click
    /// focuses the item and reports its id; the Message item carries the unread count.
    /// </summary>
    public class CBottom : UserControl
    {
        public delegate void DelegateOnItemClick(int itemId);
        public event DelegateOnItemClick OnItemClick;

        private const int IdBox = 0;
        private const int IdTech = 1;
        private const int IdMessage = 2;
        private const int IdMine = 3;
        private const int IdLearn = 4;
        // MainFrame waits at most 10 s for the chat login before it stops the circle itself.
        private const int LoadMessageTimeout = 10000;
        // The bar's own names of Box, Message, Mine and Learn, Chinese then English.
        private static readonly string[] ChnNames = { "盒子", "消息", "我的", "学习" };
        private static readonly string[] EngNames = { "Box", "Message", "Mine", "Learn" };
        private static readonly Color FocusedColor = Color.DodgerBlue;
        private static readonly Color NormalColor = Color.Gray;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableItems;
        private System.Windows.Forms.Label labelLine;
        private System.Windows.Forms.Label labelTip;
        private Item itemBox;
        private Item itemTech;
        private Item itemMessage;
        private Item itemMine;
        private Item itemLearn;
        private int mCurrentItem = -1;

        public CBottom()
        {
            InitializeComponent();
            foreach (Item item in new[] { itemBox, itemTech, itemMessage, itemMine, itemLearn })
            {
                item.ClickHandler = OnItemClicked;
            }
            SetFocused(-1);
        }

        public int BoxItemId { get { return IdBox; } }
        public int TechItemId { get { return IdTech; } }
        public int MessageItemId { get { return IdMessage; } }
        public int MineItemId { get { return IdMine; } }
        public int LearnItemId { get { return IdLearn; } }

        /// <summary>
        /// Id of the focused item, -1 before any.
        /// </summary>
        public int CurrentItem
        {
            get { return mCurrentItem; }
        }

        private bool OnItemClicked(Item item, bool left)
        {
            int id = (int)item.Tag;
            // Focus moves first, so the handler (and any wait it starts) sees the clicked item.
            SetFocused(id);
            OnItemClick?.Invoke(id);
            return true;
        }

        /// <summary>
        /// Highlights the item with this id; an unknown id leaves none highlighted.
        /// </summary>
        public void SetFocused(int itemId)
        {
            mCurrentItem = itemId;
            foreach (Control control in tableItems.Controls)
            {
                control.ForeColor = (int)control.Tag == itemId ? FocusedColor : NormalColor;
            }
        }

        /// <summary>
        /// Text of the Tech item, which follows the logged-in role.
        /// </summary>
        public void SetTechText(string text)
        {
            itemTech.Text = text;
        }

        /// <summary>
        /// Puts up the item names in the current language; the Tech item gets the plain role name.
        /// </summary>
        public void SwitchLanguage()
        {
            string[] names = YTextMap.IsChn ? ChnNames : EngNames;
            itemBox.Text = names[0];
            itemMessage.Text = names[1];
            itemMine.Text = names[2];
            itemLearn.Text = names[3];
            itemTech.Text = YTextMap.Get(YStrings.Bottom.MainFrameTech1);
        }

        /// <summary>
        /// Shows the unread count on the Message item (99+ above 99); 0 hides it. Any thread.
        /// </summary>
        public void TipMessage(int count)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(TipMessage), count);
                return;
            }
            labelTip.Text = count > 99 ? "99+" : count.ToString();
            labelTip.Visible = count > 0;
        }

        /// <summary>
        /// Turns the working circle on the Message item while the chat is still logging in.
        /// </summary>
        public void StartLoadMessage()
        {
            itemMessage.StartWork(LoadMessageTimeout, -1, -1);
        }

        /// <summary>
        /// Stops the circle; may be called from any thread.
        /// </summary>
        public void StopLoadMessage()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(StopLoadMessage));
                return;
            }
            itemMessage.StopWork();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableItems = new System.Windows.Forms.TableLayoutPanel();
            this.itemBox = new Item();
            this.itemTech = new Item();
            this.itemMessage = new Item();
            this.itemMine = new Item();
            this.itemLearn = new Item();
            this.labelTip = new System.Windows.Forms.Label();
            this.labelLine = new System.Windows.Forms.Label();
            this.tableItems.SuspendLayout();
            this.itemMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableItems
            // 
            this.tableItems.ColumnCount = 5;
            for (int i = 0; i < 5; i++)
            {
                this.tableItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            }
            this.tableItems.RowCount = 1;
            this.tableItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableItems.Controls.Add(this.itemBox, 0, 0);
            this.tableItems.Controls.Add(this.itemTech, 1, 0);
            this.tableItems.Controls.Add(this.itemMessage, 2, 0);
            this.tableItems.Controls.Add(this.itemMine, 3, 0);
            this.tableItems.Controls.Add(this.itemLearn, 4, 0);
            this.tableItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableItems.Location = new System.Drawing.Point(0, 1);
            this.tableItems.Name = "tableItems";
            this.tableItems.Size = new System.Drawing.Size(484, 71);
            this.tableItems.TabIndex = 0;
            // 
            // itemBox
            // 
            this.itemBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemBox.Margin = new System.Windows.Forms.Padding(0);
            this.itemBox.Name = "itemBox";
            this.itemBox.Tag = IdBox;
            this.itemBox.Text = "Box";
            // 
            // itemTech
            // 
            this.itemTech.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemTech.Margin = new System.Windows.Forms.Padding(0);
            this.itemTech.Name = "itemTech";
            this.itemTech.Tag = IdTech;
            this.itemTech.Text = "Tech";
            // 
            // itemMessage
            // 
            this.itemMessage.Controls.Add(this.labelTip);
            this.itemMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemMessage.Margin = new System.Windows.Forms.Padding(0);
            this.itemMessage.Name = "itemMessage";
            this.itemMessage.Size = new System.Drawing.Size(96, 71);
            this.itemMessage.Tag = IdMessage;
            this.itemMessage.Text = "Message";
            // 
            // itemMine
            // 
            this.itemMine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemMine.Margin = new System.Windows.Forms.Padding(0);
            this.itemMine.Name = "itemMine";
            this.itemMine.Tag = IdMine;
            this.itemMine.Text = "Mine";
            // 
            // itemLearn
            // 
            this.itemLearn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemLearn.Margin = new System.Windows.Forms.Padding(0);
            this.itemLearn.Name = "itemLearn";
            this.itemLearn.Tag = IdLearn;
            this.itemLearn.Text = "Learn";
            // 
            // labelTip
            // 
            this.labelTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTip.BackColor = System.Drawing.Color.Red;
            this.labelTip.ForeColor = System.Drawing.Color.White;
            this.labelTip.Location = new System.Drawing.Point(62, 6);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(28, 16);
            this.labelTip.TabIndex = 0;
            this.labelTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTip.Visible = false;
            // 
            // labelLine
            // 
            this.labelLine.BackColor = System.Drawing.Color.Silver;
            this.labelLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLine.Location = new System.Drawing.Point(0, 0);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(484, 1);
            this.labelLine.TabIndex = 1;
            // 
            // CBottom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableItems);
            this.Controls.Add(this.labelLine);
            this.Name = "CBottom";
            this.Size = new System.Drawing.Size(484, 72);
            this.tableItems.ResumeLayout(false);
            this.itemMessage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CCDPBaseControl;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace ValtaNo
{
    /// <summary>
    /// Title bar of a page: the title in the middle, clickable items (images or texts) on the left
    /// and right, and a line under it. Pages set it up through Xbuilder.
    /// </summary>
    public class CTitle : UserControl
    {
        /// <summary>
        /// Click callback of a title item: the item and whether the left button was used. Answers
        /// whether the click was handled.
        /// </summary>
        public delegate bool DelegateOnClick(Item it, bool left);

        private const int ItemPadding = 12;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelLine;
        private Dictionary<string, object> mKeyValues = new Dictionary<string, object>();
        private int mLeftWidth;
        private int mRightWidth;
        private Item mRightTextItem;

        public CTitle()
        {
            InitializeComponent();
            Xbuilder = new TitleBuilder(this);
        }

        public TitleBuilder Xbuilder { get; private set; }

        /// <summary>
        /// When set, the Modify* calls repaint the bar at once instead of at the next paint.
        /// </summary>
        public bool AutoInvalidate { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Values the form's designer keeps for the bar in its resources; never null.
        /// </summary>
        public Dictionary<string, object> KeyValues
        {
            get { return mKeyValues; }
            set { mKeyValues = value ?? new Dictionary<string, object>(); }
        }

        /// <summary>
        /// Removes every item; the title stays.
        /// </summary>
        public void RemoveAll()
        {
            RemoveItems(panelLeft.Controls);
            RemoveItems(panelRight.Controls);
            RemoveItems(Controls);
            mRightTextItem = null;
            LayoutSides();
        }

        private static void RemoveItems(Control.ControlCollection controls)
        {
            foreach (Item item in controls.OfType<Item>().ToList())
            {
                controls.Remove(item);
                item.Dispose();
            }
        }

        /// <summary>
        /// The sides take the widths given with the title, or, where none was given, the wider
        /// side's items, so the title stays in the middle. Items always fit.
        /// </summary>
        private void LayoutSides()
        {
            int left = panelLeft.Controls.OfType<Item>().Where(it => it.Shown).Sum(it => it.Width);
            int right = panelRight.Controls.OfType<Item>().Where(it => it.Shown).Sum(it => it.Width);
            int side = Math.Max(left, right);
            panelLeft.Width = Math.Max(mLeftWidth > 0 ? mLeftWidth : side, left);
            panelRight.Width = Math.Max(mRightWidth > 0 ? mRightWidth : side, right);
        }

        private Item CreateTextItem(string text, int width, DelegateOnClick onClick)
        {
            var item = new Item { Font = YFont.TextFont10, Text = text };
            item.Width = Math.Max(width, TextRenderer.MeasureText(text ?? "", item.Font).Width + ItemPadding * 2);
            if (onClick != null)
                item.ClickHandler = (it, left) => onClick(it, left);
            return item;
        }

        private static Item CreateImageItem(Image image, int size, DelegateOnClick onClick)
        {
            var item = new Item { Image = image, ImageSize = size, Width = size + ItemPadding * 2 };
            if (onClick != null)
                item.ClickHandler = (it, left) => onClick(it, left);
            return item;
        }

        private void Repaint()
        {
            if (AutoInvalidate)
                Refresh();
        }

        /// <summary>
        /// Collects the parts of the bar; Build puts the collected items up in place of the old
        /// ones. The title itself shows as soon as it is set.
        /// </summary>
        public class TitleBuilder
        {
            private readonly CTitle mTitle;
            private readonly List<Item> mLeftItems = new List<Item>();
            private readonly List<Item> mRightItems = new List<Item>();
            private readonly List<Item> mFreeItems = new List<Item>();
            private readonly List<Point> mFreePlaces = new List<Point>();
            private Item mRightTextItem;

            internal TitleBuilder(CTitle title)
            {
                mTitle = title;
            }

            /// <summary>
            /// Title text (a text key or a text) with the widths kept for the left and right items
            /// (0: as wide as the wider side's items).
            /// </summary>
            public TitleBuilder SetTitle(string title, int leftWidth = 0, int rightWidth = 0)
            {
                mTitle.labelTitle.Text = YTextMap.Get(title ?? "");
                mTitle.mLeftWidth = leftWidth;
                mTitle.mRightWidth = rightWidth;
                mTitle.LayoutSides();
                return this;
            }

            public TitleBuilder SetMiddle(string title, int leftWidth = 0, int rightWidth = 0)
            {
                return SetTitle(title, leftWidth, rightWidth);
            }

            /// <summary>
            /// Image of size x size on the left; no item when image is null.
            /// </summary>
            public TitleBuilder SetLeftImage(Image image, int size, DelegateOnClick onClick)
            {
                if (image != null)
                    mLeftItems.Add(CreateImageItem(image, size, onClick));
                return this;
            }

            public TitleBuilder SetRightImage(Image image, int size, DelegateOnClick onClick)
            {
                if (image != null)
                    mRightItems.Add(CreateImageItem(image, size, onClick));
                return this;
            }

            /// <summary>
            /// Text on the left after the left image, at least width wide.
            /// </summary>
            public TitleBuilder SetLeftText2(string text, int width, DelegateOnClick onClick)
            {
                mLeftItems.Add(mTitle.CreateTextItem(text, width, onClick));
                return this;
            }

            /// <summary>
            /// Text on the right, at least width wide; ModifyRightText changes it later.
            /// </summary>
            public TitleBuilder SetRightText(string text, int width, DelegateOnClick onClick)
            {
                mRightTextItem = mTitle.CreateTextItem(text, width, onClick);
                mRightItems.Add(mRightTextItem);
                return this;
            }

            /// <summary>
            /// Image of size x size placed at (x, y) over the bar; -1 centres it on that axis.
            /// </summary>
            public TitleBuilder SetImage(Image image, int size, int x, int y, DelegateOnClick onClick)
            {
                if (image != null)
                {
                    mFreeItems.Add(CreateImageItem(image, size, onClick));
                    mFreePlaces.Add(new Point(x, y));
                }
                return this;
            }

            public void Build()
            {
                mTitle.SuspendLayout();
                mTitle.RemoveAll();
                // Docked items stack from the edge in the order they were set, so they are added
                // in reverse (the last added is docked first).
                for (int i = mLeftItems.Count - 1; i >= 0; i--)
                {
                    mLeftItems[i].Dock = DockStyle.Left;
                    mTitle.panelLeft.Controls.Add(mLeftItems[i]);
                }
                for (int i = mRightItems.Count - 1; i >= 0; i--)
                {
                    mRightItems[i].Dock = DockStyle.Right;
                    mTitle.panelRight.Controls.Add(mRightItems[i]);
                }
                for (int i = 0; i < mFreeItems.Count; i++)
                {
                    Item item = mFreeItems[i];
                    item.Height = item.ImageSize;
                    item.Width = item.ImageSize;
                    item.Location = new Point(mFreePlaces[i].X < 0 ? (mTitle.Width - item.Width) / 2 : mFreePlaces[i].X,
                        mFreePlaces[i].Y < 0 ? (mTitle.Height - item.Height) / 2 : mFreePlaces[i].Y);
                    mTitle.Controls.Add(item);
                    item.BringToFront();
                }
                mTitle.mRightTextItem = mRightTextItem;
                mTitle.LayoutSides();
                mTitle.ResumeLayout();
                mLeftItems.Clear();
                mRightItems.Clear();
                mFreeItems.Clear();
                mFreePlaces.Clear();
                mRightTextItem = null;
            }

            public void ModifyMiddleText(string text)
            {
                mTitle.labelTitle.Text = text;
                mTitle.Repaint();
            }

            /// <summary>
            /// Changes the right text, adding a right text without callback where the bar has
            /// none. An empty text hides it.
            /// </summary>
            public void ModifyRightText(string text)
            {
                Item item = mTitle.mRightTextItem;
                if (item == null)
                {
                    item = mTitle.CreateTextItem(text, 0, null);
                    item.Cursor = Cursors.Default;
                    item.Dock = DockStyle.Right;
                    mTitle.panelRight.Controls.Add(item);
                    mTitle.mRightTextItem = item;
                }
                item.Text = text;
                item.Width = Math.Max(item.Width, TextRenderer.MeasureText(text ?? "", item.Font).Width + ItemPadding * 2);
                item.Visible = !string.IsNullOrEmpty(text);
                mTitle.LayoutSides();
                mTitle.Repaint();
            }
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.labelLine = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoEllipsis = true;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitle.Font = YFont.TextFont14;
            this.labelTitle.Location = new System.Drawing.Point(0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(480, 47);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelLeft
            // 
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(0, 47);
            this.panelLeft.TabIndex = 1;
            // 
            // panelRight
            // 
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(480, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(0, 47);
            this.panelRight.TabIndex = 2;
            // 
            // labelLine
            // 
            this.labelLine.BackColor = YColor.LineColor;
            this.labelLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelLine.Location = new System.Drawing.Point(0, 47);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(480, 1);
            this.labelLine.TabIndex = 3;
            // 
            // CTitle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.labelLine);
            this.Name = "CTitle";
            this.Size = new System.Drawing.Size(480, 48);
            this.ResumeLayout(false);

        }
    }
}

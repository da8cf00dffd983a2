using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    /// <summary>
    /// List entry with a left and a right text, optional top, bottom and separating lines, and a
    /// hover colour. A click on it is reported with whether it fell outside the right text (false:
    /// the right text was clicked).
    /// </summary>
    public class CLabelTextText : UserControl
    {
        public delegate void DelegateOnItemClick(object item, bool left);
        public event DelegateOnItemClick OnItemClick;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelContainer;
        public System.Windows.Forms.Label labelLeftText;
        private System.Windows.Forms.Label labelSperate;
        private System.Windows.Forms.Label labelRightText;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelBottom;
        private float mLeftWidthPercent = 0.5f;
        private Color mItemBackgroundColor = YColor.ItemColor.BackgroundColor;
        private Color mItemHoverColor = YColor.ItemColor.HoverColor;
        private bool mHovered;

        public CLabelTextText()
        {
            InitializeComponent();
            this.ShowTopLine = false;
            this.ShowBottomLine = true;
            this.ShowSperateLine = false;
            RefreshItemColor();
        }

        public object ExtraData { get; set; }

        public string LeftText
        {
            get { return labelLeftText.Text; }
            set { labelLeftText.Text = value; }
        }
        public string RightText
        {
            get { return labelRightText.Text; }
            set { labelRightText.Text = value; LayoutTexts(); }
        }
        public Color LeftTextColor
        {
            get { return labelLeftText.ForeColor; }
            set { labelLeftText.ForeColor = value; }
        }
        public Color RightTextColor
        {
            get { return labelRightText.ForeColor; }
            set { labelRightText.ForeColor = value; }
        }
        public Font LeftTextFont
        {
            get { return labelLeftText.Font; }
            set { labelLeftText.Font = value; }
        }
        public Font RightTextFont
        {
            get { return labelRightText.Font; }
            set { labelRightText.Font = value; LayoutTexts(); }
        }
        public Int32 LeftTextPadding
        {
            get { return labelLeftText.Padding.Left; }
            set { labelLeftText.Padding = new Padding(value, 0, 0, 0); }
        }
        public Int32 RightTextPadding
        {
            get { return labelRightText.Padding.Right; }
            set { labelRightText.Padding = new Padding(0, 0, value, 0); LayoutTexts(); }
        }
        /// <summary>
        /// Share of the width the left text may take; the right text always keeps the room it
        /// needs, so 1 or more gives the left text all the rest.
        /// </summary>
        public float LeftWidthPercent
        {
            get { return mLeftWidthPercent; }
            set { mLeftWidthPercent = value; LayoutTexts(); }
        }
        public Color ItemBackgroundColor
        {
            get { return mItemBackgroundColor; }
            set { mItemBackgroundColor = value; RefreshItemColor(); }
        }
        public Color ItemHoverColor
        {
            get { return mItemHoverColor; }
            set { mItemHoverColor = value; RefreshItemColor(); }
        }
        public Cursor ItemCursor
        {
            get { return labelLeftText.Cursor; }
            set { panelContainer.Cursor = labelLeftText.Cursor = labelRightText.Cursor = value; }
        }
        public bool ShowTopLine
        {
            get { return labelTop.Visible; }
            set { labelTop.Visible = value; }
        }
        public bool ShowBottomLine
        {
            get { return labelBottom.Visible; }
            set { labelBottom.Visible = value; }
        }
        public bool ShowSperateLine
        {
            get { return labelSperate.Visible; }
            set { labelSperate.Visible = value; }
        }
        public Color TopLineColor
        {
            get { return labelTop.BackColor; }
            set { labelTop.BackColor = value; }
        }
        public Color BottomLineColor
        {
            get { return labelBottom.BackColor; }
            set { labelBottom.BackColor = value; }
        }
        /// <summary>
        /// The lines are docked top and bottom, so their thickness is the label's Height.
        /// </summary>
        public Int32 TopLineWidth
        {
            get { return labelTop.Height; }
            set { labelTop.Height = value; }
        }
        public Int32 BottomLineWidth
        {
            get { return labelBottom.Height; }
            set { labelBottom.Height = value; }
        }

        /// <summary>
        /// Paints the entry in its hover colour while the mouse is over it, else in its background
        /// colour.
        /// </summary>
        public void RefreshItemColor()
        {
            panelContainer.BackColor = mHovered ? mItemHoverColor : mItemBackgroundColor;
        }

        /// <summary>
        /// Left text width from LeftWidthPercent, leaving the right text its own width. Done on
        /// resize and when the right text or the share changes, so a width a page gives
        /// labelLeftText itself (PageNet) stays until then.
        /// </summary>
        private void LayoutTexts()
        {
            int right = string.IsNullOrEmpty(labelRightText.Text) ? 0
                : TextRenderer.MeasureText(labelRightText.Text, labelRightText.Font).Width + labelRightText.Padding.Horizontal;
            int width = ClientSize.Width;
            labelLeftText.Width = Math.Max(0, Math.Min((int)(width * mLeftWidthPercent), width - right));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutTexts();
        }

        private void OnTextMouseEnter(object sender, EventArgs e)
        {
            mHovered = true;
            RefreshItemColor();
            this.OnMouseEnter(e);
        }

        private void OnTextMouseLeave(object sender, EventArgs e)
        {
            // Moving between the texts fires leave then enter, so the entry stays highlighted.
            mHovered = false;
            RefreshItemColor();
            this.OnMouseLeave(e);
        }

        private void OnTextMouseClick(object sender, MouseEventArgs e)
        {
            OnItemClick?.Invoke(this, sender != labelRightText || labelRightText.Text.Length == 0);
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
            this.panelContainer = new System.Windows.Forms.Panel();
            this.labelRightText = new System.Windows.Forms.Label();
            this.labelSperate = new System.Windows.Forms.Label();
            this.labelLeftText = new System.Windows.Forms.Label();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.labelRightText);
            this.panelContainer.Controls.Add(this.labelSperate);
            this.panelContainer.Controls.Add(this.labelLeftText);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 1);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(480, 62);
            this.panelContainer.TabIndex = 0;
            this.panelContainer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTextMouseClick);
            this.panelContainer.MouseEnter += new System.EventHandler(this.OnTextMouseEnter);
            this.panelContainer.MouseLeave += new System.EventHandler(this.OnTextMouseLeave);
            // 
            // labelRightText
            // 
            this.labelRightText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRightText.Font = YFont.TextFont12;
            this.labelRightText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRightText.Location = new System.Drawing.Point(241, 0);
            this.labelRightText.Name = "labelRightText";
            this.labelRightText.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.labelRightText.Size = new System.Drawing.Size(239, 62);
            this.labelRightText.TabIndex = 2;
            this.labelRightText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelRightText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTextMouseClick);
            this.labelRightText.MouseEnter += new System.EventHandler(this.OnTextMouseEnter);
            this.labelRightText.MouseLeave += new System.EventHandler(this.OnTextMouseLeave);
            // 
            // labelSperate
            // 
            this.labelSperate.BackColor = System.Drawing.Color.Silver;
            this.labelSperate.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelSperate.Location = new System.Drawing.Point(240, 0);
            this.labelSperate.Name = "labelSperate";
            this.labelSperate.Size = new System.Drawing.Size(1, 62);
            this.labelSperate.TabIndex = 1;
            // 
            // labelLeftText
            // 
            this.labelLeftText.AutoEllipsis = true;
            this.labelLeftText.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLeftText.Font = YFont.TextFont12;
            this.labelLeftText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelLeftText.Location = new System.Drawing.Point(0, 0);
            this.labelLeftText.Name = "labelLeftText";
            this.labelLeftText.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelLeftText.Size = new System.Drawing.Size(240, 62);
            this.labelLeftText.TabIndex = 0;
            this.labelLeftText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLeftText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTextMouseClick);
            this.labelLeftText.MouseEnter += new System.EventHandler(this.OnTextMouseEnter);
            this.labelLeftText.MouseLeave += new System.EventHandler(this.OnTextMouseLeave);
            // 
            // labelBottom
            // 
            this.labelBottom.BackColor = System.Drawing.Color.Silver;
            this.labelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelBottom.Location = new System.Drawing.Point(0, 63);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(480, 1);
            this.labelBottom.TabIndex = 2;
            // 
            // labelTop
            // 
            this.labelTop.BackColor = System.Drawing.Color.Silver;
            this.labelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTop.Location = new System.Drawing.Point(0, 0);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(480, 1);
            this.labelTop.TabIndex = 1;
            // 
            // CLabelTextText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.labelBottom);
            this.Controls.Add(this.labelTop);
            this.Name = "CLabelTextText";
            this.Size = new System.Drawing.Size(480, 64);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

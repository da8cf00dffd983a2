/*
 * A list entry shows up to five lines of text plus optional thin divider lines above and below.
 * The public properties pass colours, fonts, padding, cursor, visibility and width on to the inner
 * labels. Reads mostly report only the first line. InitializeComponent hooks MouseEnter and
 * MouseLeave on all five text lines to shared handlers. Those handlers repaint every line through
 * ItemBkColor with the hover or background colour from YColor.ItemColor, so the entry highlights
 * as one unit.
 */
using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    /// <summary>
    /// List entry with five text lines, optional top and bottom divider lines, and a hover
    /// highlight shared by all lines.
    /// </summary>
    public class CLabelTextAuthor : UserControl
    {
        /// <summary>
        /// Backing value for parentWidth. Because it is public, writing it directly does not pass
        /// the width on to the four CColorLabel lines.
        /// </summary>
        public int _parentWidth = 0;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the null check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Label labelTop;
        private CColorLabel labelLeftText;
        private System.Windows.Forms.Label labelBottom;
        private CColorLabel labelLeftText3;
        private CColorLabel labelLeftText2;
        private System.Windows.Forms.Panel panelFour;
        private System.Windows.Forms.Label labelLeftText5;
        private CColorLabel labelLeftText4;

        public CLabelTextAuthor()

        {
            InitializeComponent();

            // Defaults are set after InitializeComponent, since the labels exist only from then
            // on.
            this.ShowTopLine = false;
            this.ShowBottomLine = true;

        }

        #region 默认设置
        /// <summary>
        /// The getter reads only the first line. The setter colours all five so the whole entry
        /// highlights together.
        /// </summary>
        public Color ItemBkColor
        {
            get { return labelLeftText.BackColor; }
            set
            {
                labelLeftText.BackColor = value;
                labelLeftText2.BackColor = value;
                labelLeftText3.BackColor = value;
                labelLeftText4.BackColor = value;
                labelLeftText5.BackColor = value;
            }
        }
        /// <summary>
        /// Works like ItemBkColor: the getter reports only the first line's cursor, and the setter
        /// applies to all five.
        /// </summary>
        public Cursor ItemCursor
        {
            get { return labelLeftText.Cursor; }
            set
            {
                labelLeftText.Cursor = value;
                labelLeftText2.Cursor = value;
                labelLeftText3.Cursor = value;
                labelLeftText4.Cursor = value;
                labelLeftText5.Cursor = value;
            }
        }
        /// <summary>
        /// The constructor turns this off by default, so a new entry shows only the bottom divider.
        /// </summary>
        public bool ShowTopLine
        {
            get { return labelTop.Visible; }
            set { labelTop.Visible = value; }
        }
        /// <summary>
        /// The divider lines are docked top and bottom, so their thickness is the label's Height.
        /// </summary>
        public Int32 TopLineWidth
        {
            get { return labelTop.Height; }
            set { labelTop.Height = value; }
        }
        public Color TopLineColor
        {
            get { return labelTop.BackColor; }
            set { labelTop.BackColor = value; }
        }
        public bool ShowBottomLine
        {
            get { return labelBottom.Visible; }
            set { labelBottom.Visible = value; }
        }
        public Int32 BottomLineWidth
        {
            get { return labelBottom.Height; }
            set { labelBottom.Height = value; }
        }
        public Color BottomLineColor
        {
            get { return labelBottom.BackColor; }
            set { labelBottom.BackColor = value; }
        }
        //左边的文本内容
        public string LeftText
        {
            get { return labelLeftText.LeftText; }
            set
            {
                // The text is assigned before the line count is read, so the count reflects the
                // new text.
                labelLeftText.LeftText = value;
                if (labelLeftText.GetLinesCount() >= 2)
                {
                    // The new height is one line's height (the second line's) times the line count,
                    // e.g. 25 px and 2 lines give 50, however often the text is set. One-line text
                    // leaves the height unchanged.
                    labelLeftText.SetBounds(0, 0, labelLeftText.Bounds.Width, labelLeftText2.Height * labelLeftText.GetLinesCount());
                }
            }
        }
        //左边第二行的文本内容
        public string LeftText2
        {
            get { return labelLeftText2.LeftText; }
            set
            {
                labelLeftText2.LeftText = value;
            }
        }
        public string LeftText3
        {
            get { return labelLeftText3.LeftText; }
            set
            {
                labelLeftText3.LeftText = value;
            }
        }
        public string LeftText4
        {
            get { return labelLeftText4.LeftText; }
            set
            {
                labelLeftText4.LeftText = value;
            }
        }
        /// <summary>
        /// Only the fourth line exposes a second, right-hand text with its own colour. Lines one to
        /// three set only LeftText.
        /// </summary>
        public string RightText4
        {
            get { return labelLeftText4.RightText; }
            set
            {
                labelLeftText4.RightText = value;
            }
        }
        public Color RightText4Color
        {
            get { return labelLeftText4.rightColor; }
            set { labelLeftText4.rightColor = value; }
        }

        public string LeftText5
        {
            // The fifth line is a plain Label, so it uses Text and ForeColor instead of the
            // CColorLabel members.
            get { return labelLeftText5.Text; }
            set { labelLeftText5.Text = value; }
        }
        public Color LeftText5Color
        {
            get { return labelLeftText5.ForeColor; }
            set { labelLeftText5.ForeColor = value; }
        }
        //左边内容的字体
        public Font LeftTextFont
        {
            get { return labelLeftText.Font; }
            set
            {
                // Applies to the first four text lines only. The fifth keeps its own font, and the
                // same holds for colour and padding below.
                labelLeftText.Font = labelLeftText2.Font = labelLeftText3.Font = labelLeftText4.Font = value;
            }
        }
        //左边内容的颜色
        public Color LeftTextColor
        {
            get { return labelLeftText.ForeColor; }
            set
            {
                labelLeftText.ForeColor = labelLeftText2.ForeColor = labelLeftText3.ForeColor = labelLeftText4.ForeColor = value;
            }
        }
        //左边内容的边距
        public Int32 LeftTextPadding
        {
            // The getter reports only the first line's left padding.
            get { return labelLeftText.Padding.Left; }
            set
            {
                // Only the left padding is kept; top, right and bottom become 0.
                labelLeftText.Padding = labelLeftText2.Padding = labelLeftText3.Padding = labelLeftText4.Padding = new Padding(value, 0, 0, 0);
            }
        }
        public Boolean ShowText5
        {
            get { return labelLeftText5.Visible; }
            set { labelLeftText5.Visible = value; }
        }
        public Boolean ShowText
        {
            get { return labelLeftText.Visible; }
            set
            {
                labelLeftText.Visible = value;
                if (!labelLeftText.Visible) { 
                // Hiding the first line fixes the height at 75. Showing it again does not restore
                // the height.
                this.Height = 75;
                }
            }
        }
        public Int32 parentWidth
        {
            get { return _parentWidth; }
            set
            {
                // Passed to the four CColorLabel lines. The fifth is a plain Label and does not
                // take it.
                _parentWidth = value;
                labelLeftText.parentWidth = value;
                labelLeftText2.parentWidth = value;
                labelLeftText3.parentWidth = value;
                labelLeftText4.parentWidth = value;
            }
        }
        #endregion
        /// <summary>
        /// 鼠标移入
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            // Hovering any line recolours all lines, then raises this control's own MouseEnter so
            // its subscribers see it.
            this.ItemBkColor = YColor.ItemColor.HoverColor;
            // The one-argument call resolves to Control.OnMouseEnter(EventArgs), not to this
            // two-argument handler, so it does not recurse.
            this.OnMouseEnter(e);
        }
        /// <summary>
        /// 鼠标移出
        /// </summary>
        private void OnMouseLeave(object sender, EventArgs e)
        {
            // Moving between lines fires leave then enter, so the entry stays highlighted.
            this.ItemBkColor = YColor.ItemColor.BackgroundColor;
        }

        /// <summary>
        /// The base call disposes the child controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout at a fixed 480×100. Six children go into panelContainer, and WinForms
        /// docks them from the last added to the first, so the Add order decides the stacking.
        /// labelTop takes the top 1 px, labelBottom the bottom 1 px, and lines one, two and three
        /// stack down at y 1, 26 and 51. panelFour then fills what is left, here 23 px at y 76.
        /// Inside panelFour, line four docks left first and line five fills the rest. Changing the
        /// order of the Add calls changes this stacking. SuspendLayout and ResumeLayout hold off
        /// layout until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContainer = new System.Windows.Forms.Panel();
            this.panelFour = new System.Windows.Forms.Panel();
            this.labelLeftText5 = new System.Windows.Forms.Label();
            this.labelLeftText4 = new CColorLabel();
            this.labelLeftText3 = new CColorLabel();
            this.labelLeftText2 = new CColorLabel();
            this.labelLeftText = new CColorLabel();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.panelContainer.SuspendLayout();
            this.panelFour.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.panelFour);
            this.panelContainer.Controls.Add(this.labelLeftText3);
            this.panelContainer.Controls.Add(this.labelLeftText2);
            this.panelContainer.Controls.Add(this.labelLeftText);
            this.panelContainer.Controls.Add(this.labelBottom);
            this.panelContainer.Controls.Add(this.labelTop);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Font = new System.Drawing.Font("Consolas", 9F);
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(480, 100);
            this.panelContainer.TabIndex = 0;
            // 
            // panelFour
            // 
            this.panelFour.BackColor = System.Drawing.Color.White;
            this.panelFour.Controls.Add(this.labelLeftText5);
            this.panelFour.Controls.Add(this.labelLeftText4);
            this.panelFour.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFour.Location = new System.Drawing.Point(0, 76);
            this.panelFour.Name = "panelFour";
            this.panelFour.Size = new System.Drawing.Size(480, 23);
            this.panelFour.TabIndex = 7;
            // 
            // labelLeftText5
            // 
            this.labelLeftText5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLeftText5.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelLeftText5.Location = new System.Drawing.Point(224, 0);
            this.labelLeftText5.Name = "labelLeftText5";
            this.labelLeftText5.Size = new System.Drawing.Size(256, 23);
            this.labelLeftText5.TabIndex = 1;
            this.labelLeftText5.Text = "5";
            this.labelLeftText5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLeftText5.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.labelLeftText5.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // labelLeftText4
            // 
            this.labelLeftText4.BackColor = System.Drawing.Color.White;
            this.labelLeftText4.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLeftText4.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelLeftText4.Location = new System.Drawing.Point(0, 0);
            this.labelLeftText4.Name = "labelLeftText4";
            this.labelLeftText4.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelLeftText4.Size = new System.Drawing.Size(480, 23);
            this.labelLeftText4.TabIndex = 0;
            this.labelLeftText4.Text = "4";
            this.labelLeftText4.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.labelLeftText4.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // labelLeftText3
            // 
            this.labelLeftText3.BackColor = System.Drawing.Color.White;
            this.labelLeftText3.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLeftText3.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelLeftText3.Location = new System.Drawing.Point(0, 51);
            this.labelLeftText3.Name = "labelLeftText3";
            this.labelLeftText3.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelLeftText3.Size = new System.Drawing.Size(480, 25);
            this.labelLeftText3.TabIndex = 6;
            this.labelLeftText3.Text = "3";
            this.labelLeftText3.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.labelLeftText3.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // labelLeftText2
            // 
            this.labelLeftText2.BackColor = System.Drawing.Color.White;
            this.labelLeftText2.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLeftText2.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelLeftText2.Location = new System.Drawing.Point(0, 26);
            this.labelLeftText2.Name = "labelLeftText2";
            this.labelLeftText2.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelLeftText2.Size = new System.Drawing.Size(480, 25);
            this.labelLeftText2.TabIndex = 5;
            this.labelLeftText2.Text = "2";
            this.labelLeftText2.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.labelLeftText2.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // labelLeftText
            // 
            this.labelLeftText.BackColor = System.Drawing.Color.White;
            this.labelLeftText.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLeftText.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelLeftText.Location = new System.Drawing.Point(0, 1);
            this.labelLeftText.Name = "labelLeftText";
            this.labelLeftText.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelLeftText.Size = new System.Drawing.Size(480, 25);
            this.labelLeftText.TabIndex = 2;
            this.labelLeftText.Text = "1";
            this.labelLeftText.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.labelLeftText.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // labelBottom
            // 
            this.labelBottom.BackColor = System.Drawing.Color.Silver;
            this.labelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelBottom.Location = new System.Drawing.Point(0, 99);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(480, 1);
            this.labelBottom.TabIndex = 1;
            this.labelBottom.Text = "line";
            // 
            // labelTop
            // 
            this.labelTop.BackColor = System.Drawing.Color.Silver;
            this.labelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTop.Location = new System.Drawing.Point(0, 0);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(480, 1);
            this.labelTop.TabIndex = 0;
            this.labelTop.Text = "line";
            // 
            // CLabelTextAuthor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer);
            this.Name = "CLabelTextAuthor";
            this.Size = new System.Drawing.Size(480, 100);
            this.panelContainer.ResumeLayout(false);
            this.panelFour.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

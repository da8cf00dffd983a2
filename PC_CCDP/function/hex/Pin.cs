/*
 * Shows the result of a pin contact check as a dialog: one component's pins are drawn as colored
 * leads on both sides of a chip body, beside a notice box and Next/OK and Cancel buttons. The
 * constructor takes one of the PinManager.PinStatus* values. That value decides the OK text,
 * whether an error still allows OK, and which PinReply the buttons store. The caller must assign
 * PinInformation before the panel paints, then pass the measured bytes to SetPinValue, which
 * colors each PinItem, writes the notices and enables OK. After the form closes, PinReply holds
 * the user's choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PC_CCDP.Properties;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.function.hex
{
    /// <summary>
    /// 引脚检测窗体
    /// </summary>
    public class Pin : Form
    {
        /// <summary>
        /// 空脚显示图标
        /// </summary>
        public readonly static Color ColorNull = Color.Silver;

        /// <summary>
        /// 注意显示图标
        /// </summary>
        public readonly static Color ColorWarn = Color.Yellow;

        /// <summary>
        /// 接触不良显示图标
        /// </summary>
        public readonly static Color ColorError = Color.Red;

        /// <summary>
        /// 正常显示图标
        /// </summary>
        public readonly static Color ColorOk = Color.LawnGreen;

        /// <summary>
        /// 断开值
        /// </summary>
        public readonly static int Missed = 0x0001;

        /// <summary>
        /// 链接值
        /// </summary>
        public readonly static int Connected = 0x0002;

        /// <summary>
        /// 零级电压
        /// </summary>
        public readonly static string LevelZero = "00";

        /// <summary>
        /// 一级电压
        /// </summary>
        public readonly static string LevelOne = "01";

        /// <summary>
        /// 二级电压
        /// </summary>
        public readonly static string LevelTwo = "02";

        /// <summary>
        /// 引脚
        /// </summary>
        public int PinCount { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color ColorBackground { get; set; }

        /// <summary>
        /// 线宽
        /// </summary>
        public int LineWidth { get; set; }

        /// <summary>
        /// 线条厚度
        /// </summary>
        public int LineHeight { get; set; }

        /// <summary>
        /// Name 字体
        /// </summary>
        public Font FontName { get; set; }

        /// <summary>
        /// Name 颜色
        /// </summary>
        public Color ColorName { get; set; }

        /// <summary>
        /// PIN 序号字体
        /// </summary>
        public Font FontPinNumber { get; set; }

        /// <summary>
        /// PIN序号颜色
        /// </summary>
        public Color ColorPinNumber { get; set; }

        /// <summary>
        /// 引脚数据
        /// </summary>
        public PinInformation PinInformation { get; set; }

        /// <summary>
        /// 引脚检测状态
        /// </summary>
        private readonly int _mPinStatus = 0;

        private IContainer components = null;
        private Label labelColorGray;
        private Label label2;
        private Label labelColorRed;
        private Label label3;
        private Label labelColorGreen;
        private Label label5;
        private Button buttonOK;
        private Button buttonCancel;
        private Label label4;
        private Label label6;
        /// <summary>
        /// This box is cleared at the start of each SetPinValue call, then appended to by SetNotice
        /// or replaced by a summary message.
        /// </summary>
        private TextBox textBoxNotice;
        /// <summary>
        /// This is the drawing surface for the pin diagram; its Paint handler is panelDrawer_Paint,
        /// which SetPinValue triggers through Invalidate.
        /// </summary>
        private Panel panelDrawer;
        private Panel panelTitle;
        private Label labelTitle;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Pin(int pinStatus)
        {
            // The defaults are an eight-pin layout with leads 21 pixels long and 5 thick. PinCount
            // must equal both the length of the array given to SetPinValue and the item count, or
            // that call does nothing.
            PinCount = 8;
            ColorBackground = SystemColors.ActiveCaptionText;
            LineWidth = 21;
            LineHeight = 5;
            FontName = Common.YFont.TextFont9;
            ColorName = SystemColors.ControlText;
            FontPinNumber = Common.YFont.TextFont9;
            ColorPinNumber = SystemColors.ControlLightLight;

            InitializeComponent();

            ControlBox = false;

            label2.Text = YTextMap.Get(YStrings.Hex.TipPin1);
            label3.Text = YTextMap.Get(YStrings.Hex.TipPin2);
            label5.Text = YTextMap.Get(YStrings.Hex.TipPin3);
            buttonOK.Text = YTextMap.Get(YStrings.Hex.TipPin4);
            buttonCancel.Text = YTextMap.Get(YStrings.Global.Cancel);
            label6.Text = YTextMap.Get(YStrings.Hex.TipPin5);
            labelTitle.Text = YTextMap.Get(YStrings.Hex.TipPin6);
            Text = YTextMap.Get(YStrings.Hex.TipPin7);

            // In the detect status the button reads as OK; in the startup, read, write and check
            // statuses it shows the next-step text.
            if (PinManager.PinStatusDetect == pinStatus)
            {
                buttonOK.Text = YTextMap.Get(YStrings.Global.Ok);
            }
            else
            {
                buttonOK.Text = YTextMap.Get(YStrings.Hex.TipPin4);
            }

            // The status is kept because SetPinValue and both button handlers branch on it after
            // construction.
            _mPinStatus = pinStatus;

            // OK stays disabled until SetPinValue finds a result that allows continuing.
            buttonOK.Enabled = false;

            // VoltageState of the shared PinManager picks the ICP or OBP title; any other value
            // keeps the generic title set above.
            if (PinManager.Pin.VoltageState == PinManager.VoltageIcp)
            {
                labelTitle.Text = YTextMap.Get(YStrings.Hex.TitleIcp);
            }
            else if (PinManager.Pin.VoltageState == PinManager.VoltageObp)
            {
                labelTitle.Text = YTextMap.Get(YStrings.Hex.TitleObp);
            }
        }

        /// <summary>
        /// 返回值
        /// </summary>
        public string PinReply { get; set; }

        /// <summary>
        /// 设置引脚值
        /// </summary>
        /// <param name="values">引脚值</param>
        public void SetPinValue(byte[] values)
        {
            // Any mismatch among values, PinCount and the item list returns silently, leaving the
            // previous colors, notice and button state unchanged.
            if (null == values) return;
            if (values.Length != PinCount) return;

            if (null == PinInformation) return;
            if (null == PinInformation.PinItems) return;
            if (PinInformation.PinItems.Count != values.Length) return;

            // Notices are rebuilt on each call, so warnings from an earlier reading do not pile
            // up.
            textBoxNotice.Text = "";

            bool isError = false;
            bool isWarn = false;

            int missedCount = 0;

            foreach (PinItem item in PinInformation.PinItems)
            {
                // StatusOffset is a zero-based index into values and must be below PinCount.
                item.PinValue = values[item.StatusOffset];
                // For a missing pin, Clase decides how much it matters. "00" marks an unused pin
                // shown gray, "01" a warning shown yellow and "02" an error shown red; any other
                // class is gray. Each warning or error appends a notice that names the pin.
                if (item.PinValue == Missed)
                {
                    ++missedCount;
                    if (item.Clase == LevelZero)
                    {
                        item.PinColor = ColorNull;
                    }
                    else if (item.Clase == LevelOne)
                    {
                        item.PinColor = ColorWarn;
                        isWarn = true;
                        SetNotice(YTextMap.Get(YStrings.Hex.TipPin8) + item.Name + YTextMap.Get(YStrings.Hex.TipPin10));
                    }
                    else if (item.Clase == LevelTwo)
                    {
                        item.PinColor = ColorError;
                        isError = true;
                        SetNotice(YTextMap.Get(YStrings.Hex.TipPin9) + item.Name + YTextMap.Get(YStrings.Hex.TipPin10));
                    }
                    else
                    {
                        item.PinColor = ColorNull;
                    }
                }
                else if (item.PinValue == Connected)
                {
                    if (item.Clase == LevelZero)
                    {
                        item.PinColor = ColorNull;
                    }
                    else
                    {
                        item.PinColor = ColorOk;
                    }
                }
                else
                {
                    item.PinColor = ColorNull;
                }
            }

            // The diagram is repainted with the new colors before the checks below set the button
            // state.
            panelDrawer.Invalidate();

            // When the missed count equals PinTotal from the description, the per-pin notices are
            // replaced by one combined message and OK is disabled, whatever the status. The
            // comparison is against PinTotal, not PinCount.
            if (missedCount == PinInformation.PinTotal)
            {
                textBoxNotice.Text = YTextMap.Get(YStrings.Hex.TipPin11) + YTextMap.Get(YStrings.Hex.TipPin12) +
                                     YTextMap.Get(YStrings.Hex.TipPin13) + YTextMap.Get(YStrings.Hex.TipPin14) +
                                     YTextMap.Get(YStrings.Hex.TipPin15) + YTextMap.Get(YStrings.Hex.TipPin16);
                buttonOK.Enabled = false;
                return;
            }

            // In the startup, read, write and check statuses an error blocks continuing; other
            // statuses, detect included, enable OK even with red pins. For example, one missing
            // class "02" pin leaves OK disabled in the read status, while in the detect status the
            // same reading enables it.
            if (isError)
            {
                if (PinManager.PinStatusStartup == _mPinStatus || PinManager.PinStatusRead == _mPinStatus ||
                    PinManager.PinStatusWrite == _mPinStatus || PinManager.PinStatusCheck == _mPinStatus)
                {
                    buttonOK.Enabled = false;
                }
                else
                {
                    buttonOK.Enabled = true;
                }
            }
            else
            {
                // With no errors OK is enabled; if there were no warnings either, the notice shows
                // only the all-clear text.
                buttonOK.Enabled = true;
                if (false == isWarn)
                {
                    textBoxNotice.Text = YTextMap.Get(YStrings.Hex.TipPin17);
                }
            }
            return;
        }

        /// <summary>
        /// 设置提示信息
        /// </summary>
        /// <param name="notice">提示信息</param>
        private void SetNotice(string notice)
        {
            // Text is appended with no separator, so each message relies on its own prefix and
            // suffix strings.
            textBoxNotice.Text += notice;
        }

        /// <summary>
        /// 单击[下一步]按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // PinReply is what the caller reads after the dialog closes: "OK" in the detect
            // status, "NEXT" in any other.
            if (PinManager.PinStatusDetect == _mPinStatus)
            {
                PinReply = "OK";
            }
            else
            {
                PinReply = "NEXT";
            }
            Close();
            Dispose();
        }

        /// <summary>
        /// 单击[取消]按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel reports "QUIT" in the startup status and "CANCEL" elsewhere; unlike the OK
            // handler, this one closes the form without calling Dispose.
            if (PinManager.PinStatusStartup == _mPinStatus)
            {
                PinReply = "QUIT";
            }
            else
            {
                PinReply = "CANCEL";
            }

            Close();
        }

        /// <summary>
        /// 获取PinItem Name 最大长度
        /// </summary>
        /// <returns></returns>
        private int MaxLengthName(Graphics graphics)
        {
            // Every name is measured in FontName and its size cached on its PinItem for the
            // drawing code; the widest is returned rounded up, so widths 40.2 and 58.6 give 59.
            float result = 0;
            foreach (PinItem item in PinInformation.PinItems)
            {
                SizeF size = graphics.MeasureString(item.Name, FontName);
                if (size.Width > result)
                {
                    result = size.Width;
                }
                item.TextSize = size;
            }

            return (int)Math.Ceiling(result);
        }

        /// <summary>
        /// 绘制引脚线条
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">绘制图像</param>
        private void panelDrawer_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = panelDrawer.ClientRectangle;

            Graphics graphics = e.Graphics;

            // This call must come before any name is placed, because it fills each item's
            // TextSize.
            int nameMaxLength = MaxLengthName(graphics);

            // The chip body sits between the two columns of names and leads: its left edge is the
            // widest name plus LineWidth, and both margins come off the width. A 231-wide panel
            // with names up to 60 and LineWidth 21 puts the body from x 81 to 150.
            Rectangle rectDrawer = new Rectangle
                (rect.Left + LineWidth + nameMaxLength, rect.Top,
                    rect.Width - 2 * LineWidth - 2 * nameMaxLength, rect.Height);

            using (SolidBrush brushBackground = new SolidBrush(ColorBackground))
            {
                graphics.FillRectangle(brushBackground, rectDrawer);
            }

            int pinCount = PinCount;
            // An odd count is rounded up so that both sides have the same number of rows; the
            // right side then has one pin less.
            if (pinCount % 2 != 0)
            {
                ++pinCount;
            }

            // Rows are spread evenly over the panel height, with each pin centered in its band; 8
            // pins on a 237-high panel give 4 rows, 59 apart, starting at y 29.
            int pinRow = pinCount / 2;

            int topInterval = rect.Height / pinRow;
            int topOffset = topInterval / 2;

            SolidBrush brushName = new SolidBrush(ColorName);
            Pen pen = new Pen(ColorName);

            SolidBrush brushPinNumber = new SolidBrush(ColorPinNumber);

            // Left pins are taken from the start of the list, top to bottom, and right pins from
            // the end, so numbering runs down the left side and back up the right. For 8 pins, row
            // 0 pairs items 0 and 7 and row 3 pairs items 3 and 4.
            for (int i = 0; i < pinRow; ++i)
            {
                PinItem pinLeft = PinInformation.PinItems[i];
                if (false == string.IsNullOrEmpty(pinLeft.Name))
                {
                    // The name is right-aligned against the lead by subtracting its measured width
                    // from the lead's outer end.
                    PointF pointName = new PointF(rectDrawer.Left - LineWidth - pinLeft.TextSize.Width,
                        topOffset - pinLeft.TextSize.Height / 2 + 2);
                    graphics.DrawString(pinLeft.Name, FontName, brushName, pointName);
                }

                if (false == string.IsNullOrEmpty(pinLeft.Mark))
                {
                    // A pin with a Mark gets a line just above its name, as wide as the name.
                    PointF pointMarkStart = new PointF(rectDrawer.Left - LineWidth - pinLeft.TextSize.Width,
                        topOffset - pinLeft.TextSize.Height / 2);
                    PointF pointMarkEnd = new PointF(rectDrawer.Left - LineWidth,
                        topOffset - pinLeft.TextSize.Height / 2);
                    graphics.DrawLine(pen, pointMarkStart, pointMarkEnd);
                }

                // The lead is a stroke LineHeight thick in the pin's state color, running from the
                // end of the name column to the body's left edge.
                Pen penLeft = new Pen(pinLeft.PinColor, LineHeight);
                graphics.DrawLine(penLeft, new Point(rect.Left + nameMaxLength, topOffset), new Point(rect.Left + LineWidth + nameMaxLength, topOffset));

                string pinLeftNumber = pinLeft.Number.ToString();
                if (string.IsNullOrEmpty(pinLeftNumber))
                {
                    pinLeftNumber = (i + 1).ToString();
                }

                SizeF sizePinNumberLeft = graphics.MeasureString(pinLeftNumber, FontPinNumber);
                // Left numbers are drawn inside the body, 15 pixels from its left edge and
                // vertically centered on the lead.
                PointF pointNumberLeft = new PointF(rectDrawer.Left + 15, topOffset - sizePinNumberLeft.Height / 2);
                graphics.DrawString(pinLeftNumber, FontPinNumber, brushPinNumber, pointNumberLeft);

                // With an odd count the first row's right slot has no pin.
                if (pinCount - i - 1 >= PinCount)
                {
                    // Because this path skips the right side, the left pen is disposed and the row
                    // advanced here as well.
                    penLeft.Dispose();
                    topOffset += topInterval;
                    continue;
                }

                PinItem pinRight = PinInformation.PinItems[pinCount - i - 1];
                if (false == string.IsNullOrEmpty(pinRight.Name))
                {
                    PointF pointName = new PointF(rectDrawer.Right + LineWidth,
                        topOffset - pinRight.TextSize.Height / 2 + 2);
                    graphics.DrawString(pinRight.Name, FontName, brushName, pointName);
                }

                if (false == string.IsNullOrEmpty(pinRight.Mark))
                {
                    PointF pointMarkStart = new PointF(rectDrawer.Right + LineWidth,
                        topOffset - pinRight.TextSize.Height / 2);
                    PointF pointMarkEnd = new PointF(rectDrawer.Right + LineWidth + pinRight.TextSize.Width,
                        topOffset - pinRight.TextSize.Height / 2);
                    graphics.DrawLine(pen, pointMarkStart, pointMarkEnd);
                }

                Pen penRight = new Pen(pinRight.PinColor, LineHeight);
                // This mirrors the left lead on the body's right edge; the right name starts at
                // the lead's outer end.
                graphics.DrawLine(penRight, new Point(rectDrawer.Right, topOffset), new Point(rectDrawer.Right + LineWidth, topOffset));

                string pinRightNumber = pinRight.Number.ToString();
                if (string.IsNullOrEmpty(pinRightNumber))
                {
                    pinRightNumber = (PinCount - i).ToString();
                }

                SizeF sizePinNumberRight = graphics.MeasureString(pinRightNumber, FontPinNumber);
                // Right numbers are right-aligned 15 pixels inside the body's right edge by
                // subtracting their measured width.
                PointF pointNumberRight = new PointF(rectDrawer.Right - 15 - sizePinNumberRight.Width, topOffset - sizePinNumberRight.Height / 2);

                graphics.DrawString(pinRightNumber, FontPinNumber, brushPinNumber, pointNumberRight);

                penRight.Dispose();
                penLeft.Dispose();

                topOffset += topInterval;
            }

            // The brushes and the mark pen are shared by all rows, so they are released once,
            // after the loop.
            brushName.Dispose();
            pen.Dispose();
            brushPinNumber.Dispose();
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender">事件堆</param>
        /// <param name="e">事件参数</param>
        private void Pin_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Pin));
            labelColorGray = new Label();
            label2 = new Label();
            labelColorRed = new Label();
            label3 = new Label();
            labelColorGreen = new Label();
            label5 = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            label4 = new Label();
            label6 = new Label();
            textBoxNotice = new TextBox();
            panelDrawer = new Panel();
            panelTitle = new Panel();
            labelTitle = new Label();
            pictureBox1 = new PictureBox();
            pictureBox2 = new PictureBox();
            pictureBox3 = new PictureBox();
            panelTitle.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)pictureBox2).BeginInit();
            ((ISupportInitialize)pictureBox3).BeginInit();
            SuspendLayout();
            // 
            // labelColorGray
            // 
            labelColorGray.BackColor = Color.Silver;
            labelColorGray.Location = new Point(334, 68);
            labelColorGray.Name = "labelColorGray";
            labelColorGray.Size = new Size(80, 5);
            labelColorGray.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(423, 60);
            label2.Name = "label2";
            label2.Size = new Size(119, 14);
            label2.TabIndex = 2;
            label2.Text = "空脚（可不理会）";
            // 
            // labelColorRed
            // 
            labelColorRed.BackColor = Color.Red;
            labelColorRed.Location = new Point(334, 134);
            labelColorRed.Name = "labelColorRed";
            labelColorRed.Size = new Size(80, 5);
            labelColorRed.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(423, 129);
            label3.Name = "label3";
            label3.Size = new Size(84, 14);
            label3.TabIndex = 2;
            label3.Text = "接触不良(X)";
            // 
            // labelColorGreen
            // 
            labelColorGreen.BackColor = Color.Yellow;
            labelColorGreen.Location = new Point(334, 112);
            labelColorGreen.Name = "labelColorGreen";
            labelColorGreen.Size = new Size(80, 5);
            labelColorGreen.TabIndex = 1;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(423, 106);
            label5.Name = "label5";
            label5.Size = new Size(56, 14);
            label5.TabIndex = 2;
            label5.Text = "注意(!)";
            // 
            // buttonOK
            // 
            buttonOK.Location = new Point(478, 295);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(95, 38);
            buttonOK.TabIndex = 11;
            buttonOK.Text = "下一步";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new Point(340, 295);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(95, 38);
            buttonCancel.TabIndex = 12;
            buttonCancel.Text = "取消";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // label4
            // 
            label4.BackColor = Color.LawnGreen;
            label4.Location = new Point(334, 90);
            label4.Name = "label4";
            label4.Size = new Size(80, 5);
            label4.TabIndex = 1;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(423, 83);
            label6.Name = "label6";
            label6.Size = new Size(63, 14);
            label6.TabIndex = 2;
            label6.Text = "可靠焊接";
            // 
            // textBoxNotice
            // 
            textBoxNotice.Location = new Point(329, 160);
            textBoxNotice.Multiline = true;
            textBoxNotice.Name = "textBoxNotice";
            textBoxNotice.ScrollBars = ScrollBars.Vertical;
            textBoxNotice.Size = new Size(253, 115);
            textBoxNotice.TabIndex = 15;
            // 
            // panelDrawer
            // 
            panelDrawer.Location = new Point(42, 68);
            panelDrawer.Name = "panelDrawer";
            panelDrawer.Size = new Size(231, 237);
            panelDrawer.TabIndex = 18;
            panelDrawer.Paint += new PaintEventHandler(panelDrawer_Paint);
            // 
            // panelTitle
            // 
            panelTitle.Controls.Add(labelTitle);
            panelTitle.Dock = DockStyle.Top;
            panelTitle.Location = new Point(0, 0);
            panelTitle.Name = "panelTitle";
            panelTitle.Size = new Size(629, 57);
            panelTitle.TabIndex = 19;
            // 
            // labelTitle
            // 
            labelTitle.Dock = DockStyle.Fill;
            labelTitle.Font = new Font("Consolas", 14f);
            labelTitle.Location = new Point(0, 0);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(629, 57);
            labelTitle.TabIndex = 15;
            labelTitle.Text = "在适配器板上(OBP)引脚检测";
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(555, 78);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(18, 18);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 17;
            pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.Image = Resources.Warn;
            pictureBox2.Location = new Point(555, 102);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(18, 18);
            pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox2.TabIndex = 20;
            pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            pictureBox3.Image = Resources.Error;
            pictureBox3.Location = new Point(555, 127);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new Size(18, 18);
            pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox3.TabIndex = 20;
            pictureBox3.TabStop = false;
            // 
            // Pin
            // 
            AutoScaleDimensions = new SizeF(7f, 14f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(629, 354);
            Controls.Add(pictureBox3);
            Controls.Add(pictureBox2);
            Controls.Add(panelTitle);
            Controls.Add(panelDrawer);
            Controls.Add(pictureBox1);
            Controls.Add(textBoxNotice);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(label6);
            Controls.Add(label4);
            Controls.Add(label5);
            Controls.Add(labelColorGreen);
            Controls.Add(label3);
            Controls.Add(labelColorRed);
            Controls.Add(label2);
            Controls.Add(labelColorGray);
            Font = new Font("Consolas", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "Pin";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "引脚检测";
            FormClosing += new FormClosingEventHandler(Pin_FormClosing);
            panelTitle.ResumeLayout(false);
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)pictureBox2).EndInit();
            ((ISupportInitialize)pictureBox3).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * Builds the box home page: the constructor and OnEnter parse the index into _mItems, and
 * ShowImageText lays those items out under a title bar as a scrolling grid with two image tiles
 * per row. A click on a tile's picture or caption passes its Item to ShowNext, which opens the
 * FormHexEditor dialog, copies a web address to the clipboard, or asks the main form to show
 * another panel with the item's path and name. SetConnectStatus turns a status code into the title
 * bar's right-hand text through the WhatShowRight message, which OnInvokeMessage applies. A
 * separate path shows queue and calculation progress in a message box. Rows, tiles, pictures and
 * captions all take their names and tab indexes from one running counter.
 */
using ValtaNo;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CCDPRefDll.tools;
using CCDPRefDll.tools.xml;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools.YTool;
using System.Runtime.InteropServices;
using PC_CCDP.layer;
using PC_CCDP.function;
using PC_CCDP.function.hex;

namespace PC_CCDP.ccdp
{
    public class PageBox : BoxedForm
    {
        /// <summary>
        /// Status codes accepted by SetConnectStatus; any other value leaves the title bar text
        /// unchanged.
        /// </summary>
        public static int StatusNothing = 1; 
        public static int StatusSearching = 2;
        public static int StatusConnected = 3;
        public static int StatusApplication = 4;

        /// <summary>
        /// Main form that owns the panels; used to switch pages, to own message boxes, and to hide
        /// and show again around the hex editor.
        /// </summary>
        private readonly MainFrame _mMainForm;

        /// <summary>
        /// Values compared with Item.Extra in ShowNext: 1 opens the hex editor, 2 sets isUserGuide,
        /// and 3 makes a click do nothing unless the name matches an earlier case.
        /// </summary>
        private const int ExtraIc = 1;
        private const int ExtraUserGuide = 2;
        private const int ExtraStore = 3;

        private System.ComponentModel.IContainer components;
        private CTitle titleBar;
        private Panel panelWeb;

        /// <summary>
        /// Home page entries filled by XmlUtils.ParseIndexHtml; each becomes one tile, two per grid
        /// row.
        /// </summary>
        private List<Item> _mItems = new List<Item>();

        /// <summary>
        /// Running counter for TabIndex and control names. Each created row and tile control takes
        /// the next value, and it is never reset, so a rebuild continues from where the last one
        /// stopped.
        /// </summary>
        private int _indexOfTab = 100;

        private const string PatternHref = @"href=[\""\'](http:\/\/|\.\/|\/)?\w+(\.\w+)*(\/\w+(\.\w+)?)*(\/|\?\w*=\w*(&\w*=\w*)*)?[\""\']";
        private static readonly Regex RegHref = new Regex(PatternHref, RegexOptions.IgnoreCase);

        /// <summary>
        /// Matches an img tag and captures the src value, quoted or not, in the group imgUrl;
        /// whitespace around the equals sign is allowed and the tag may be self-closing.
        /// </summary>
        private const string PatternImg = @"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>";
        private static readonly Regex RegImage = new Regex(PatternImg, RegexOptions.IgnoreCase);

        /// <summary>
        /// Captures the inner text of a span tag; the inline (?is) makes the match case-insensitive
        /// and lets the lazy group cross line breaks, stopping at the first closing span.
        /// </summary>
        private const string PatternSpan = @"(?is)<span[^>]*>(.*?)</span>";
        private static readonly Regex RegSpan = new Regex(PatternSpan, RegexOptions.IgnoreCase);

        /// <summary>
        /// Message code for setting the title bar's right-hand text; OnInvokeMessage ignores all
        /// other codes.
        /// </summary>
        private const int WhatShowRight = 1;
        #region 构造 
        /// <summary>
        /// Order matters: InitializeComponent creates titleBar and panelWeb before
        /// InitializeTitleBar and ShowImageText use them.
        /// </summary>
        public PageBox(MainFrame mainForm)
        {
            _mMainForm = mainForm;

            InitializeComponent();
            InitializeTitleBar();

            //解析首页
            XmlUtils.ParseIndexHtml(ref _mItems);

            //显示导航条
            ShowImageText();
            // Wheel events go to the focused control, so the panel is focused here and on every
            // MouseEnter to let the wheel scroll the grid.
            panelWeb.MouseWheel += OnMouseWheel;
            panelWeb.Focus();
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 接口
        /// <summary>
        /// For StatusConnected the device name is shown with wifiStrength minus 255 in brackets: a
        /// name Box with strength 200 shows Box(-55), and the default 0 shows Box(-255). If no
        /// device name is available, nothing changes. The other three codes show fixed localized
        /// texts.
        /// </summary>
        public void SetConnectStatus(int status, short wifiStrength = 0)
        {
            if (status == StatusConnected)
            {
                var name = YCacheFunction.Device.GetDeviceName();
                if (name != null)
                {
                    HandleMessage(WhatShowRight, new object[] { string.Format("{0}({1})", name, wifiStrength - 255) });
                }
                return;
            }

            if (status == StatusSearching)
            {
                HandleMessage(WhatShowRight, new object[] { YTextMap.Get(YStrings.Business.BoxSearching) });
                return;
            }

            if (status == StatusNothing)
            {
                HandleMessage(WhatShowRight, new object[] { YTextMap.Get(YStrings.Business.BoxNotBind) });
                return;
            }

            if (status == StatusApplication)
            {
                HandleMessage(WhatShowRight, new object[] { YTextMap.Get(YStrings.Business.BoxOnBusy) });
                return;
            }
        }
        #endregion
        #region Override
        /// <summary>
        /// Rebuilds the tiles only when the shared RefreshIndex flag is set; the flag is cleared
        /// first, so later entries reuse the current grid.
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param)
        {
            if (YCache.Cache.RefreshIndex)
            {
                YCache.Cache.RefreshIndex = false;
                //解析首页
                _mItems.Clear();
                // The list is emptied before parsing so the new grid holds only freshly parsed
                // entries.
                XmlUtils.ParseIndexHtml(ref _mItems);
                //显示导航条
                ShowImageText();
            }
        }
        /// <summary>
        /// Casts param[0] to string, so a WhatShowRight message must carry the text as its first
        /// argument.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what != WhatShowRight)
            {
                return;
            }

            titleBar.Xbuilder.ModifyRightText((string)param[0]);
        }
        #endregion
        #region 界面初始化
        /// <summary>
        /// Sets the caption, a settings icon on the left whose callback opens the setup page and
        /// returns true, and an initial right-hand text saying the box is searching, which stays
        /// until SetConnectStatus replaces it.
        /// </summary>
        private void InitializeTitleBar()
        {
            titleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Global.Caption), 128, 128).SetLeftImage(Properties.Resources.setting, 20, (it, lf) =>
            {
                OnTitleLeftClick();
                return true;
            }).SetRightText(YTextMap.Get(YStrings.Business.BoxSearching), 12, null).Build();
        }
        #endregion
        #region 事件
        private void OnTitleLeftClick()
        {
            // Passes fromForm so the setup page receives this page's id as the page it was opened
            // from.
            _mMainForm.ShowPanel(MainFrame.PageSetup, new Dictionary<string, object> { { "fromForm", MainFrame.PageBox } });
        }
        #endregion
        #region Send ES101

        /// <summary>
        /// Takes the step as a boxed int: 0, 1 and 2 show the queue, calculating and finished
        /// texts, and any other number shows nothing. A value that is not a boxed int throws on the
        /// cast.
        /// </summary>
        private void RefreshMessageBox(object _object)
        {
            int count = (int)_object;
            if (count == 0)
            {
                InnerResponseNotify2(0, ES101Step.S0, "");
            }
            if (count == 1)
            {
                InnerResponseNotify2(0, ES101Step.S1, "");
            }
            if (count == 2)
            {
                InnerResponseNotify2(0, ES101Step.S2, "");
            }
        }
        /// <summary>
        /// Progress steps of the calculation shown by InnerResponseNotify2, in order.
        /// </summary>
        public enum ES101Step { S0 = 0, S1, S2 };

        /// <summary>
        /// Signature matches InnerResponseNotify2.
        /// </summary>
        private delegate void DelegateResponseNotify2(int cmd, ES101Step status, string content);
        /// <summary>
        /// Appends the step's phrase to content, in Chinese when the cached language is Chinese and
        /// in English otherwise; for example, S1 with empty content in English gives Calculating.
        /// cmd does not affect the text.
        /// </summary>
        private void InnerResponseNotify2(int cmd, ES101Step status, string content)
        {
            string showstring = "";
            switch (status)
            {
                case ES101Step.S0:
                    if (YCache.Cache.Language == Lang.LanguageChn)
                    {
                        showstring = content + "排队中";
                    }
                    else
                    {
                        showstring = content + "In queue";
                    }
                    break;
                case ES101Step.S1:
                    if (YCache.Cache.Language == Lang.LanguageChn)
                    {
                        showstring = content + "正在计算";
                    }
                    else
                    {
                        showstring = content + "Calculating";
                    }
                    break;
                case ES101Step.S2:
                    if (YCache.Cache.Language == Lang.LanguageChn)
                    {
                        showstring = content + "计算完成";
                    }
                    else
                    {
                        showstring = content + "Calculation finished";
                    }
                    break;
            }

            YSelectMessageBox2.CloseDialog();
            YSelectMessageBox2.ShowInfor(showstring, _mMainForm);
        }

        #endregion
        #region 鼠标滚轮
        /// <summary>
        /// Scrolling is delegated to YScroll with panelWeb as the target, whichever control raised
        /// the wheel event.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            YScroll.Scroll(panelWeb, e);
        }
        /// <summary>
        /// Shared by panelWeb and every row, tile, caption and picture, so hovering anywhere in the
        /// grid gives panelWeb the focus it needs to receive wheel events.
        /// </summary>
        private void panelWeb_MouseEnter(object sender, EventArgs e)
        {
            panelWeb.Focus();
        }
        #endregion
        #region 展示图片文本
        /// <summary>
        /// Rebuilds the grid from _mItems. With an empty list it returns before clearing, so any
        /// earlier tiles stay on screen.
        /// </summary>
        private void ShowImageText()
        {
            if (_mItems.Count == 0)
            {
                return;
            }

            // Splits the items into pairs: Take(n).Skip(i), with n running two ahead of i, yields
            // items i and i+1. For five items this gives [0,1], [2,3] and [4], the last pair
            // holding one item.
            var list = new List<List<Item>>();
            int n = 2;
            for (int i = 0; i < _mItems.Count; i += 2)
            {
                var itemTmp = _mItems.Take(n).Skip(i).ToList();
                n += 2;
                list.Add(itemTmp);
            }
            #region 倒序
            // Controls docked Top that are added later sit above earlier ones, so the pairs are
            // added in reverse to put the first pair at the top; for five items the order added is
            // [4], [2,3], [0,1].
            list.Reverse();
            #endregion
            //暂停绘制
            panelWeb.SuspendLayout();
            //清除原来的表
            while (panelWeb.Controls.Count > 0)
            {
                // Disposing a control removes it from its parent's collection, so index 0 always
                // holds the next remaining control and the loop ends when all are gone.
                panelWeb.Controls[0].Dispose();
            }
            //添加表
            int rows = list.Count;
            // Used as the row height and, less 10, as the tile size: rows are 140 pixels high and
            // tiles 130.
            int parentWidth = 140;
            for (int row = 0; row < rows; row++)
            {
                // The row index counts in the reversed list, so the bottom row (index 0) gets the
                // 243 grey and the shades alternate upwards.
                var tableLayoutPanel = CreateTableLayout(row % 2 == 1, parentWidth);

                // Index 0 is the left tile and 1 the right; a single-item row has no right tile,
                // which is why item2 is checked.
                var item1 = YList.GetValue(list[row], 0);
                var item2 = YList.GetValue(list[row], 1);

                var panel1 = CreateTablePanel(item1, parentWidth - 10);
                // Tiles go into columns 1 and 3 of the five-column row; columns 0, 2 and 4 stay
                // empty as margins and the gap between them.
                tableLayoutPanel.Controls.Add(panel1, 1, 0);

                if (item2 != null)
                {
                    var panel2 = CreateTablePanel(item2, parentWidth - 10);
                    tableLayoutPanel.Controls.Add(panel2, 3, 0);
                }

                panelWeb.Controls.Add(tableLayoutPanel);
            }
            //绘制
            panelWeb.ResumeLayout();
        }
        #region tableLayoutPanel
        /// <summary>
        /// Builds one row: five columns at 15, 32.5, 5, 32.5 and 15 percent, a single row of fixed
        /// height parentWidth, and a grey level chosen by even (220 when true, 243 when false).
        /// Docking Top stretches the row to the panel's width, so only the height in Size matters.
        /// </summary>
        private TableLayoutPanel CreateTableLayout(bool even, int parentWidth)
        {
            int alternateDark = 243;
            int alternateLight = 220;

            TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.ColumnCount = 5;
            tableLayoutPanel.Dock = DockStyle.Top;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanelFunction";
            tableLayoutPanel.Size = new Size(450, parentWidth);
            tableLayoutPanel.TabIndex = _indexOfTab++;
            tableLayoutPanel.BackColor = even ? Color.FromArgb(alternateLight, alternateLight, alternateLight) : Color.FromArgb(alternateDark, alternateDark, alternateDark);
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, parentWidth));
            tableLayoutPanel.MouseEnter += panelWeb_MouseEnter;
            return tableLayoutPanel;
        }
        /// <summary>
        /// Builds one tile of the given size. A null item gets a bare Panel with no handlers or
        /// size set. Otherwise the tile holds the item's picture with the caption inside it, and
        /// both carry the item as Tag for OnImageTextItemClick.
        /// </summary>
        private Panel CreateTablePanel(Item item, int parentWidth)
        {
            Panel panel = new Panel();

            if (item == null)
            {
                return panel;
            }

            panel.Cursor = Cursors.Hand;
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(0, 0);
            panel.Margin = new Padding(0, 5, 0, 0);
            // The name takes the counter's value before TabIndex consumes it, so the name and
            // TabIndex share a number.
            panel.Name = "panel" + _indexOfTab;
            panel.Size = new Size(parentWidth, parentWidth);
            panel.TabIndex = _indexOfTab++;
            panel.MouseEnter += panelWeb_MouseEnter;

            //create image background
            PictureBox pictureBox = new PictureBox();
            pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureBox.Image = Properties.Resources.bg;
            pictureBox.Location = new System.Drawing.Point(0, 0);
            pictureBox.Name = "pictureBox" + _indexOfTab;
            pictureBox.Size = panel.Size;
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox.TabIndex = _indexOfTab++;
            pictureBox.TabStop = false;

            string text = item.ItemName;
            Image image = item.ItemImage;

            //create label
            var newLable = CreateTablePanelTextBox(text, item, panel.Width, panel.Height);

            //create picturebox
            var picturebox = CreateTablePanelPicturebox(image, item, panel.Width);

            //create lable
            var lableTop = new Panel { Dock = System.Windows.Forms.DockStyle.Fill };

            // Inside the picture, so it stays above it when Mono rebuilds the page on re-entry
            picturebox.Controls.Add(newLable);
            panel.Controls.Add(picturebox);
            return panel;
        }
        /// <summary>
        /// Builds a caption as a Label 24 pixels high, placed 36 pixels above the parent's bottom
        /// and 20 pixels narrower, with the item as Tag and the same click and hover handlers as
        /// the picture.
        /// </summary>
        private Label CreateTablePanelLabel(string text, Item item, int parentWidth, int parentHeight)
        {
            Label label = new Label();
            label.Font = YFont.TextFont10;
            label.Location = new Point(5, parentHeight - 36);
            label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label.Name = "label" + _indexOfTab;
            label.Size = new Size(parentWidth - 20, 24);
            label.TabIndex = _indexOfTab++;
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.BackColor = Color.FromArgb(238, 241, 243);
            label.Tag = item;
            label.Click += OnImageTextItemClick;
            label.MouseEnter += panelWeb_MouseEnter;
            return label;
        }
        /// <summary>
        /// Builds the caption as a read-only, borderless, centred, word-wrapping TextBox. For a
        /// 130-pixel tile it is created 105 pixels down and 5 in, 110 wide and 40 high; placed
        /// inside the 124-pixel picture, only its top 19 pixels fall within the picture at
        /// creation.
        /// </summary>
        private TextBox CreateTablePanelTextBox(string text, Item item, int parentWidth, int parentHeight)
        {
            TextBox textBox = new TextBox();
            textBox.Font = YFont.TextFont11;
            textBox.Location = new Point(5, parentHeight - 25);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Name = "label" + _indexOfTab;
            textBox.Size = new Size(parentWidth - 20, 40);
            textBox.TabIndex = _indexOfTab++;
            textBox.Text = text;
            textBox.Multiline = true;
            textBox.WordWrap = true;
            textBox.TextAlign = HorizontalAlignment.Center;
            textBox.BorderStyle = BorderStyle.None;
            textBox.ReadOnly = true;
            textBox.Cursor = Cursors.Hand;
            textBox.BackColor = Color.FromArgb(238, 241, 243);
            textBox.ForeColor = Color.Black;
            textBox.Tag = item;
            textBox.Click += OnImageTextItemClick;
            textBox.GotFocus += TextBox_GotFocus;
            textBox.MouseEnter += panelWeb_MouseEnter;
            textBox.MouseDown += textBox1_MouseDown;
            textBox.KeyPress += textBox1_KeyPress;
            textBox.MouseHover += TextBox_GotFocus;
            // The caption can take focus after a click, so its wheel events are forwarded to
            // scroll panelWeb as well.
            textBox.MouseWheel += Label_MouseWheel;
            return textBox;
        }

        private void Label_MouseWheel(object sender, MouseEventArgs e)
        {
            YScroll.Scroll(panelWeb, e);
        }

        /// <summary>
        /// Marks every typed character as handled so nothing is entered into the caption.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void TextBox_GotFocus(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Builds the tile picture at (3,3), 6 pixels smaller than parentWidth each way, leaving a
        /// 3-pixel border: a 130-pixel tile gets a 124-pixel square image, stretched to fit.
        /// </summary>
        private PictureBox CreateTablePanelPicturebox(Image image, Item item, int parentWidth)
        {
            PictureBox pictureBox = new PictureBox();
            pictureBox.Image = image;
            pictureBox.BackColor = Color.Transparent;
            pictureBox.Location = new Point(3, 3);
            pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox.Name = "pictureBox" + _indexOfTab;
            pictureBox.Size = new Size(parentWidth - 6, parentWidth - 6);
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox.TabIndex = _indexOfTab++;
            pictureBox.TabStop = false;
            pictureBox.Tag = item;
            pictureBox.Click += OnImageTextItemClick;
            pictureBox.MouseEnter += panelWeb_MouseEnter;
            return pictureBox;
        }
        /// <summary>
        /// PictureBox is itself a Control, so both branches read Tag the same way. Every tile
        /// control built here sets Tag to its Item, so the cast below holds for them.
        /// </summary>
        private void OnImageTextItemClick(object sender, EventArgs e)
        {
            object tag = null;

            // The picture and the caption carry the tile's item as Tag. A null Tag is ignored.
            PictureBox pictureBox = sender as PictureBox;
            if (pictureBox != null)
            {
                tag = pictureBox.Tag;
            }
            else
            {
                Control lable = sender as Control;
                if (lable != null)
                {
                    tag = lable.Tag;
                }
            }
            if (tag == null)
            {
                return;
            }
            var item = (Item)tag;
            ShowNext(item);
        }
        /// <summary>
        /// Dispatches a tile by Extra and name, checked in this order: the hex editor for Extra 1,
        /// the four store and web names, the two user-guide names, Extra 2, Extra 3, then the
        /// default page. Names therefore take precedence over Extra 2 and 3 but not over Extra 1.
        /// </summary>
        private void ShowNext(Item item)
        {
            try
            {
                if (item.Extra == ExtraIc)//ic
                {
                    // The main form is hidden while the editor runs; ShowDialog blocks until the
                    // editor closes, after which it is disposed, the main form is shown again, and
                    // this page is reloaded through ShowPanel.
                    _mMainForm.Visible = false;
                    FormHexEditor frm = new FormHexEditor(_mMainForm);
                    frm.ShowDialog();
                    frm.Dispose();
                    _mMainForm.Visible = true;
                    _mMainForm.BringToFront();
                    _mMainForm.ShowPanel(MainFrame.PageBox, null);
                }
                else
                {
                    if (YString.Compare(item.ItemName, "ACDP 网站", true))
                    {
                        // The Chinese-named entries copy XmlPath with =zh-CN appended, while the
                        // English-named ones below copy XmlPath unchanged. Each shows a message
                        // and returns without changing the panel.
                        Clipboard.SetData(DataFormats.Text, item.XmlPath+"=zh-CN");
                        MessageBox.Show("网址已复制到剪贴板，请用浏览器打开ACDP商城");
                        return;
                    }
                    if (YString.Compare(item.ItemName, "ACDP商城", true))
                    {
                        Clipboard.SetData(DataFormats.Text, item.XmlPath+"=zh-CN");
                        MessageBox.Show("网址已复制到剪贴板，请用浏览器打开ACDP商城");
                        return;
                    }
                    if (YString.Compare(item.ItemName, "ACDP Store", true))
                    {
                        Clipboard.SetData(DataFormats.Text, item.XmlPath);
                        MessageBox.Show("web address is copyed to copyboard，please use web browser open ACDP store");
                        return;
                    }
                    if (YString.Compare(item.ItemName, "ACDP Web", true))
                    {
                        Clipboard.SetData(DataFormats.Text, item.XmlPath);
                        MessageBox.Show("web address is copyed to copyboard，please use web browser open ACDP store");
                        return;
                    }
                    if (YString.Compare(item.ItemName, "使用手册", true))
                    {
                        // isUserGuide comes from Extra, not from the name, so a tile named
                        // userguide whose Extra is 0 opens the page with isUserGuide false.
                        _mMainForm.ShowPanel(MainFrame.PageAntiSteel,
                        new Dictionary<string, object> { { "xmlPath", item.XmlPath }, { "module", item.ItemName }, { "isUserGuide", item.Extra == ExtraUserGuide } });
                        return;
                    }
                    if (YString.Compare(item.ItemName, "userguide", true))
                    {
                        _mMainForm.ShowPanel(MainFrame.PageAntiSteel,
                        new Dictionary<string, object> { { "xmlPath", item.XmlPath }, { "module", item.ItemName }, { "isUserGuide", item.Extra == ExtraUserGuide } });
                        return;
                    }
                    if (item.Extra == ExtraUserGuide)
                    {
                        _mMainForm.ShowPanel(MainFrame.PageAntiSteel,
                        new Dictionary<string, object> { { "xmlPath", item.XmlPath }, { "module", item.ItemName }, { "isUserGuide", item.Extra == ExtraUserGuide } });
                        return;
                    }
                    // A tile with Extra 3 and none of the names above does nothing.
                    if (item.Extra == ExtraStore)
                    {
                        return;
                    }
                    
                    // Any other item opens the same page with its path and name, and isUserGuide
                    // is false here because Extra is not 2.
                    _mMainForm.ShowPanel(MainFrame.PageAntiSteel,
                        new Dictionary<string, object> { { "xmlPath", item.XmlPath }, { "module", item.ItemName }, { "isUserGuide", item.Extra == ExtraUserGuide } });
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown; the main form hidden for the editor comes back.
                // The page stays as it was and the exception does not propagate.
                PCLogger.warn(ex.Source,null);
                PCLogger.warn(ex.Message, null);
                _mMainForm.Visible = true;
                YMessageBox.ShowWarn(ex.Message);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Lays out a 514 by 874 client area: the title bar is 48 pixels high and docked at the
        /// top, and panelWeb fills the rest with AutoScroll on. panelWeb is added before titleBar,
        /// so the title bar is docked first and the filled area starts below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBar = new CTitle();
            this.panelWeb = new Panel();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Dock = DockStyle.Top;
            this.titleBar.Font = new Font("Consolas", 9F);
            this.titleBar.Location = new Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new Size(514, 48);
            this.titleBar.TabIndex = 0;
            // 
            // panelWeb
            // 
            this.panelWeb.AutoScroll = true;
            this.panelWeb.BackColor = Color.White;
            this.panelWeb.Dock = DockStyle.Fill;
            this.panelWeb.Location = new Point(0, 48);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new Size(514, 826);
            this.panelWeb.TabIndex = 1;
            this.panelWeb.MouseEnter += new EventHandler(this.panelWeb_MouseEnter);
            // 
            // PageBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(514, 874);
            this.Controls.Add(this.panelWeb);
            this.Controls.Add(this.titleBar);
            this.Name = "PageBox";
            this.Text = "CBox";
            this.ResumeLayout(false);
        }
    }
}

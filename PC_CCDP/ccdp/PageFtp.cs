/*
 * Builds a scrollable grid of tiles for remote FTP browsing from two inputs: a JSON file and a
 * locally cached index HTML page. The constructor first has ParseJson fill the ATMatch, IC and ISN
 * lists from the JSON. Only when that succeeds does ParseIndexHtml cut the page into anchor
 * blocks, turn each block into an Item through ParseXml and keep the tiles the JSON data supports.
 * ShowImageText then lays the kept tiles out two per row. A click on a tile reaches ShowNext,
 * which either opens an FTP URL behind an overlay or hands the tile's data to the next page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ValtaNo;
using PC_CCDP.ccdp;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using CCDPBaseControl;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.ftp;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools;
using YArray = CCDPRefDll.PC_CCDP.tools.YTool.YArray;
using YString = CCDPRefDll.PC_CCDP.tools.YTool.YString;
using YImage = CCDPRefDll.PC_CCDP.tools.YTool.YImage;
using YScroll = CCDPRefDll.PC_CCDP.tools.YTool.YScroll;
using YList = CCDPRefDll.PC_CCDP.tools.YTool.YList;
using YFtp = CCDPRefDll.PC_CCDP.tools.YTool.YFtp;

namespace PC_CCDP.ccdp
{
    public class PageFtp : BoxedForm
    {
        /// <summary>
        /// Owner used to switch pages, both back to the remote phone page and forward to the FTP
        /// file page.
        /// </summary>
        private readonly MainFrame _mMainForm;
        /// <summary>
        /// Tiles in display order, filled by ParseIndexHtml and read by ShowImageText.
        /// </summary>
        private List<Item> _mItems = new List<Item>();
        private readonly layer.OpaqueCommand _mLayer = new OpaqueCommand();
        /// <summary>
        /// Running counter for TabIndex and control names of every generated control; it starts at
        /// 100 and is never reset, so names stay distinct across rebuilds.
        /// </summary>
        private int _indexOfTab = 100;
        private readonly int mFrom;
        /// <summary>
        /// Message id that the OpenFtp completion callback hands to HandleMessage and that
        /// OnInvokeMessage checks before hiding the overlay.
        /// </summary>
        protected int WhatDoneOpen = 1;

        private IContainer components;
        private CTitle titleBar;
        private Panel panelWeb;

        #region Pattern
        private const string PatternHref = "href=[\\\"\\'](http:\\/\\/|\\.\\/|\\/)?\\w+(\\.\\w+)*(\\/\\w+(\\.\\w+)?)*(\\/|\\?\\w*=\\w*(&\\w*=\\w*)*)?[\\\"\\']"; //提取href="*.html"或href='*.html'
        private const string PatternImg = "<img\\b[^<>]*?\\bsrc[\\s\\t\\r\\n]*=[\\s\\t\\r\\n]*[\"']?[\\s\\t\\r\\n]*(?<imgUrl>[^\\s\\t\\r\\n\"'<>]*)[^<>]*?/?[\\s\\t\\r\\n]*>";//匹配<img src="路径"  或者<img src="路径" />格式的标签,找到<img标签src属性对应的值
        /// <summary>
        /// (?is) makes the match case-insensitive and lets '.' cross line breaks; the lazy body
        /// stops at the first closing span.
        /// </summary>
        private const string PatternSpan = "(?is)<span[^>]*>(.*?)</span>"; //匹配Span标签

        private static readonly Regex RegHref = new Regex(PatternHref, RegexOptions.IgnoreCase);
        private static readonly Regex RegImage = new Regex(PatternImg, RegexOptions.IgnoreCase);
        private static readonly Regex RegSpan = new Regex(PatternSpan, RegexOptions.IgnoreCase);

        /// <summary>
        /// Host, port and JSON path given to the constructor; they build the FTP URLs and are
        /// forwarded to the FTP file page.
        /// </summary>
        private string mHost;
        private int mPort;
        private string mPath;
        #endregion

        #region extra
        /// <summary>
        /// Kind tags stored in Item.Extra. ShowNext branches only on ExtraIc and ExtraISN; every
        /// other kind, ExtraUserGuide included, opens the FTP file page.
        /// </summary>
        private const int ExtraNothing = 0;
        private const int ExtraIc = 1;
        private const int ExtraUserGuide = 2;
        private const int ExtraISN = 3;
        #endregion

        /// <summary>
        /// One tile: label text, icon, the module path taken from the anchor's href, its kind tag,
        /// and the JSON ATMatch entries that matched it.
        /// </summary>
        private class Item
        {
            public string ItemName { get; set; }
            public Image ItemImage { get; set; }
            public string XmlPath { get; set; }
            public int Extra { get; set; }
            public List<ATMatch> ATMatch { get; set; }
        }

        private List<ATMatch> mATmatch = new List<ATMatch>();
        /// <summary>
        /// One ATMatch string from the JSON: the raw text, its normalized relative path, and that
        /// path split into segments.
        /// </summary>
        private class ATMatch
        {
            public string Original;
            public string Relative;
            public List<string> Separate;
        }
        /// <summary>
        /// Raw string lists from the JSON "ic" and "isn" arrays; only their first entry is used to
        /// build an FTP URL.
        /// </summary>
        private List<string> mIC = new List<string>();
        private List<string> mISN = new List<string>();

        public PageFtp(MainFrame mainForm, string jsonPath, string host, int port, int from)
        {
            this._mMainForm = mainForm;
            this.mHost = host;
            this.mPort = port;
            this.mPath = jsonPath;
            this.mFrom = from;
            // The designer controls must exist before the title bar is configured and before
            // ShowImageText fills panelWeb.
            InitializeComponent();
            InitializeTitleBar();

            // The tiles are parsed only when the JSON produced data, because tile selection
            // depends on the ATMatch, IC and ISN lists.
            if (this.ParseJson(jsonPath))
            {
                this.ParseIndexHtml(ref _mItems);
            }
            this.ShowImageText();

            panelWeb.MouseWheel += OnMouseWheel;
            panelWeb.Focus();
        }

        /// <summary>
        /// 解析jsonArray数据
        /// </summary>
        private bool ParseJson(string jsonPath)
        {
            // A missing file yields false, so no tiles are built and the page stays empty.
            if (!File.Exists(jsonPath))
            {
                return false;
            }
            string resData;
            using (var reader = new StreamReader(jsonPath, Encoding.UTF8))
            {
                resData = reader.ReadToEnd();
                reader.Close();
            }

            if (!string.IsNullOrEmpty(resData))
            {
                var json = new JsonObject(resData);
                //处理搜索
                var at = json.GetArray("ATMatch");
                // Each entry keeps only its text before the first separator, with backslashes
                // turned into '/' and '/' trimmed from both ends. For example,
                // "ATmatch\volkswagen\VW_EGS" followed by a separator gives Relative
                // "ATmatch/volkswagen/VW_EGS" and Separate [ATmatch, volkswagen, VW_EGS].
                for (int i = 0; i < at.Length(); i++)
                {
                    var now = at.Get(i);
                    // 处理相对路径
                    var tempArray = YString.Split(now, new[] { "0003", "0002" });
                    string path = YArray.AtItem(tempArray, 0, "");
                    path = path.Replace("\\", "/");
                    path = path.Trim("/".ToCharArray());
                    var separate = YString.Split(path, "/");
                    var item = new ATMatch
                    {
                        Original = now,
                        Relative = path,
                        Separate = new List<string>()
                    };
                    item.Separate.AddRange(separate);
                    mATmatch.Add(item);
                }

                //处理ic
                var data = json.GetArray("ic");
                for (int i = 0; i < data.Length(); i++)
                {
                    mIC.Add(data.Get(i));
                }

                //处理isn
                var isnData = json.GetArray("isn");
                for (int i = 0; i < isnData.Length(); i++)
                {
                    mISN.Add(isnData.Get(i));
                }
            }

            // True as soon as any one of the three lists has entries; an empty or blank file also
            // ends here with false.
            if (mATmatch.Count == 0 && mIC.Count == 0 && mISN.Count == 0)
            {
                return false;
            }

            return true;
        }

        private void ParseIndexHtml(ref List<Item> items)
        {
            // The index page is downloaded only when the file is absent and the app is online; a
            // failed download or offline mode warns and leaves the list empty.
            var filePath = Resource.GetWebIndexHtmlFile();
            if (!File.Exists(filePath))
            {
                if (YCache.Cache.Online)
                {
                    if (!ResourceDownloader.DownloadIndexHtml())
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(CCDPRefDll.PC_CCDP.CCDPCommon.YStrings.Tips.Incorrect.ReadResourceFileFail));
                        return;
                    }
                }
                else
                {
                    YMessageBox.ShowWarn(YTextMap.Get(CCDPRefDll.PC_CCDP.CCDPCommon.YStrings.Tips.Incorrect.ReadResourceFileFail));
                    return;
                }
            }
            using (var reader = new StreamReader(filePath, Encoding.UTF8))
            {
                var data = reader.ReadToEnd();
                // Each pass takes the text from the first "<a" to the first "</a>" (4 characters
                // long) of what remains, turns it into an Item, and then drops everything through
                // that "</a>". The loop ends when either marker is missing.
                while (true)
                {
                    var indexBegin = YString.IndexOf(data, "<a");
                    if (indexBegin == -1)
                    {
                        break;
                    }
                    var indexEnd = YString.IndexOf(data, "</a>");
                    if (indexEnd == -1)
                    {
                        break;
                    }
                    var subString = YString.Substring(data, indexBegin, indexEnd - indexBegin + 4);
                    var tItem = ParseXml(subString);
                    bool insert = false;
                    // The IC tile is kept only when the JSON listed IC entries.
                    if (YString.Compare(tItem.XmlPath, "ic"))
                    {
                        //IC
                        if (mIC.Count > 0)
                        {
                            insert = true;
                        }
                    }
                    else
                    {
                        foreach (var strATmatch in mATmatch)
                        {
                            // Only the first two path segments are compared, so an entry
                            // "ATmatch/volkswagen/VW_EGS" matches any tile whose xmlPath (its module)
                            // is in "ATmatch/volkswagen"; an entry of one segment gives "ATmatch/". One
                            // entry can attach to several tiles, and a tile collects every entry that
                            // matches it.
                            var tempRelative = strATmatch.Separate[0] + "/" + YArray.AtItem(strATmatch.Separate.ToArray(), 1, "");
                            //相对路径中包含此xmlPath
                            if (YString.Contain(tempRelative, tItem.XmlPath))
                            {
                                if (tItem.ATMatch == null)
                                {
                                    tItem.ATMatch = new List<ATMatch>();
                                }
                                tItem.ATMatch.Add(strATmatch);
                                insert = true;
                            }
                        }
                    }
                    // A tile that matched nothing is dropped, so the grid only shows modules the
                    // JSON refers to.
                    if (insert)
                    {
                        items.Add(tItem);
                    }
                    data = YString.Substring(data, indexEnd + 4, -1);
                }
            }
            //combine ISN
            if (mISN.Count > 0)
            {
                var isn = new Item
                {
                    ItemName = "ISN",
                    ItemImage = Resources.isn,
                    XmlPath = "",
                    Extra = ExtraISN
                };
                if (mIC.Count > 0)
                {
                    items.Insert(1, isn);
                }
                else
                {
                    items.Insert(0, isn);
                }
            }
        }
        /// <summary>
        /// The kind tag starts as ExtraNothing and may be changed by ParseXmlPath through its ref
        /// parameter.
        /// </summary>
        private Item ParseXml(string aItem)
        {
            var extra = ExtraNothing;
            return new Item
            {
                ItemName = ParseItemName(aItem),
                ItemImage = ParseImage(aItem),
                XmlPath = ParseXmlPath(aItem, ref extra),
                Extra = extra
            };
        }

        /// <summary>
        /// Returns the module path of an anchor and sets its kind tag. The first regex match is
        /// split on '=' and the second piece is used. A path holding "null.html" marks the IC tile.
        /// Otherwise "Business/" is removed, the text is cut before "1.html" and trimmed. For
        /// example, href="Business/ATmatch/volkswagen/1.html" gives "ATmatch/volkswagen"; a path
        /// containing "userguide" also sets ExtraUserGuide.
        /// </summary>
        private string ParseXmlPath(string aItem, ref int extra)
        {
            var xmlPath = "";
            var matches = RegHref.Matches(aItem);
            var mtor = matches.GetEnumerator();
            if (mtor.MoveNext())
            {
                var match = (Match)mtor.Current;
                if (match != null)
                {
                    var path = YArray.AtItem(match.Value.Split("=".ToCharArray()), 1, "");
                    if (YString.Contain(path, "null.html"))
                    {
                        xmlPath = "ic";
                        extra = ExtraIc;
                    }
                    else
                    {
                        path = path.Replace("Business/", "");
                        var index = YString.IndexOf(path, "1.html");
                        var temp = YString.Substring(path, 0, index).Trim(" \t\r\n\\/\"".ToCharArray());
                        if (YString.Contain(temp, "userguide"))
                        {
                            extra = ExtraUserGuide;
                        }
                        xmlPath = temp;
                    }
                }
            }
            // Runs when the regex found nothing usable. It takes the text from "href" up to the
            // next '>' and applies the same rules to the part after the first '='.
            if (string.IsNullOrEmpty(xmlPath))
            {
                var index = YString.IndexOf(aItem, "href");
                if (index != -1)
                {
                    var data = YString.Substring(aItem, index, -1);
                    var indexof = YString.IndexOf(data, ">");
                    var path = YArray.AtItem(YString.Substring(data, 0, indexof).Split("=".ToCharArray()), 1, "");
                    if (YString.Contain(path, "null.html"))
                    {
                        xmlPath = "ic";
                        extra = ExtraIc;
                    }
                    else
                    {
                        path = path.Replace("Business/", "");
                        var index2 = YString.IndexOf(path, "1.html");
                        var temp = YString.Substring(path, 0, index2).Trim(" \t\r\n\\/\"".ToCharArray());
                        if (YString.Contain(temp, "userguide"))
                        {
                            extra = ExtraUserGuide;
                        }
                        xmlPath = temp;
                    }
                }
            }
            return xmlPath;
        }
        /// <summary>
        /// Loads the first img tag's icon. The src value is taken as the third piece after
        /// splitting on '=', which expects exactly one attribute before src. For example, &lt;img
        /// class="icon" src="./images/index/vw.png"&gt; gives "vw.png" under
        /// Resource.GetWebImage(). Online mode loads it through YImage.FromResource and offline
        /// mode from disk. Null is returned when there is no img tag.
        /// </summary>
        private Image ParseImage(string aItem)
        {
            Image image = null;
            var matches = RegImage.Matches(aItem);
            var mtor = matches.GetEnumerator();
            if (mtor.MoveNext())
            {
                var match = (Match)mtor.Current;
                if (match != null)
                {
                    var path = YArray.AtItem(match.Value.Split("=".ToCharArray()), 2, "")
                        .Replace("./images/index/", "").Replace(">", "")
                        .Trim(" \t\r\n\\/\"".ToCharArray());
                    var imgPath = Path.Combine(Resource.GetWebImage(), path);
                    if (YCache.Cache.Online)
                    {
                        image = YImage.FromResource(imgPath);
                    }
                    else
                    {
                        image = YImage.FromFile(imgPath);
                    }
                }
            }
            return image;
        }
        /// <summary>
        /// Returns the trimmed text between the first '&gt;' and the first "&lt;/" of the first
        /// span. For example, &lt;span class="t"&gt; Audi &lt;/span&gt; gives "Audi", and no span
        /// gives "".
        /// </summary>
        private string ParseItemName(string aItem)
        {
            string itemName = "";
            var matches = RegSpan.Matches(aItem);
            var mtor = matches.GetEnumerator();
            if (mtor.MoveNext())
            {
                var match = (Match)mtor.Current;
                if (match != null)
                {
                    var data = match.Value;
                    var iIndex = YString.IndexOf(data, ">");
                    var eIndex = YString.IndexOf(data, "</");
                    itemName = YString.Substring(data, iIndex + 1, eIndex - iIndex - 1).Trim(" \t\r\n".ToCharArray());
                }
            }
            return itemName;
        }



        private void InitializeTitleBar()
        {
            // The back arrow returns to the remote phone page and passes the same "from" value
            // this page received.
            this.titleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Title.RemoteFileTitle), 128, 128).
                            SetLeftImage(Resources.backward, 20, (item, lf) =>
                            {
                                this._mMainForm.ShowPanel(MainFrame.PageRemotePhone, new Dictionary<string, object>() { { "from", mFrom } });
                                return true;
                            }).
                            Build();
        }

        /// <summary>
        /// The wheel is handled by hand; panelWeb gets focus on mouse enter so that it receives the
        /// wheel events.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            YScroll.Scroll(panelWeb, e);
        }

        private void panelWeb_MouseEnter(object sender, EventArgs e)
        {
            panelWeb.Focus();
        }


        private void ShowImageText()
        {
            if (_mItems.Count == 0)
            {
                return;
            }
            // Take(index).Skip(i) with index = i + 2 cuts the list into pairs. For example, 5
            // items give [0,1], [2,3], [4], and the last row has one tile.
            var itemsCol = new List<List<Item>>();
            var index = 2;
            for (int i = 0; i < _mItems.Count; i += 2)
            {
                var tempItems = _mItems.Take(index).Skip(i).ToList();
                index += 2;
                itemsCol.Add(tempItems);
            }
            // Dock.Top stacks a later-added control above earlier ones, so the rows are added in
            // reverse to keep the first pair at the top.
            itemsCol.Reverse();
            this.panelWeb.SuspendLayout();
            this.panelWeb.Controls.Clear();
            foreach (var items in itemsCol)
            {
                // Background colours alternate by the row's position in the reversed list.
                var tablePanel = this.CreateTableLayout(itemsCol.IndexOf(items) % 2 == 1);
                var item0 = YList.GetValue(items, 0, (Item)null);
                var item1 = YList.GetValue(items, 1, (Item)null);

                // Every chunk has at least one item, so item0 is always set; tiles go into the
                // wide columns 1 and 3 of the five-column layout.
                var panel0 = CreateTablePanel(item0);
                tablePanel.Controls.Add(panel0, 1, 0);

                if (item1 != null)
                {
                    var panel1 = CreateTablePanel(item1);
                    tablePanel.Controls.Add(panel1, 3, 0);
                }

                this.panelWeb.Controls.Add(tablePanel);
            }
            this.panelWeb.ResumeLayout();
        }

        /// <summary>
        /// Columns of 15/32.5/5/32.5/15 percent centre two tiles with a gap between them, and the
        /// single row is fixed at 180 pixels.
        /// </summary>
        private TableLayoutPanel CreateTableLayout(bool even)
        {
            var tablePanel = new TableLayoutPanel()
            {
                ColumnCount = 5,
                Dock = DockStyle.Top,
                Location = new Point(0, 0),
                Name = "tableLayoutPanelFunction",
                Size = new Size(450, 180),
            };
            // The counter is incremented after use, so each call gets a new TabIndex.
            tablePanel.TabIndex = _indexOfTab++;
            tablePanel.BackColor = even ? Color.White : Color.FromArgb(0xFF, 0xEE, 0xEE, 0xEE);
            tablePanel.RowCount = 1;
            tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15F));
            tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5F));
            tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5F));
            tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15F));
            tablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 180f));
            tablePanel.MouseEnter += panelWeb_MouseEnter;
            return tablePanel;
        }

        /// <summary>
        /// A null item gets an empty, unstyled panel. Otherwise the tile is a hand-cursor panel
        /// holding a stretched background image, with the icon and the label layered on top of it.
        /// </summary>
        private Panel CreateTablePanel(Item item)
        {
            var pnl = new Panel();
            if (item == null)
            {
                return pnl;
            }

            pnl.Cursor = Cursors.Hand;
            pnl.Dock = DockStyle.Fill;
            pnl.Location = new Point(3, 3);
            // The name and the TabIndex share one counter value before it is advanced.
            pnl.Name = "panel" + _indexOfTab;
            pnl.Size = new Size(161, 174);
            pnl.TabIndex = _indexOfTab++;
            pnl.MouseEnter += panelWeb_MouseEnter;

            var pbox2 = new PictureBox
            {
                Dock = DockStyle.Fill,
                Image = Resources.bg,
                Location = new Point(0, 0),
                Name = "pictureBox" + _indexOfTab,
                Size = new Size(161, 174),
                SizeMode = PictureBoxSizeMode.StretchImage,
                TabIndex = _indexOfTab++,
                TabStop = false
            };
            var text = item.ItemName;
            var image = item.ItemImage;
            // pnl.Width and pnl.Height are still the 161x174 set above, because docking has not
            // been applied yet.
            var label = CreateTablePanelLabel(text, item, pnl.Width, pnl.Height);
            var picturebox1 = CreateTablePanelPicturebox(image, item, pnl.Width);

            pbox2.Controls.Add(picturebox1);
            pbox2.Controls.Add(label);
            pnl.Controls.Add(pbox2);
            return pnl;
        }

        /// <summary>
        /// With a 174-pixel parent the label sits at y = 138, is 141 pixels wide and is 24 pixels
        /// high, just below the icon. The Tag holds the item so that a click can find it.
        /// </summary>
        private Label CreateTablePanelLabel(string text, Item item, int parentWidth, int parentHeight)
        {
            var label = new Label()
            {
                Font = Common.YFont.TextFont10,
                Location = new Point(5, parentHeight - 36),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Name = "label" + _indexOfTab,
                Size = new Size(parentWidth - 20, 24),
            };
            label.TabIndex = _indexOfTab++;
            label.BorderStyle = BorderStyle.None;
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.BackColor = Color.FromArgb(0xFF, 0xEE, 0xF1, 0xF3);
            label.Tag = item;
            label.Click += OnImageTextItemClick;
            label.MouseEnter += panelWeb_MouseEnter;
            return label;
        }
        /// <summary>
        /// The icon sits at (12,12) and is 137x128 for a 161-pixel parent, so it ends at y = 140,
        /// next to the label. It is zoomed to keep its aspect ratio.
        /// </summary>
        private PictureBox CreateTablePanelPicturebox(Image image, Item item, int parentWidth)
        {
            var pbox = new PictureBox()
            {
                Image = image,
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Name = "pictureBox" + _indexOfTab,
                Size = new Size(parentWidth - 24, 128),
                SizeMode = PictureBoxSizeMode.Zoom,
            };
            pbox.TabIndex = _indexOfTab++;
            pbox.TabStop = false;
            pbox.Tag = item;
            pbox.Click += OnImageTextItemClick;
            pbox.MouseEnter += panelWeb_MouseEnter;
            return pbox;
        }

        /// <summary>
        /// Only the icon and the label carry the item in Tag; clicks on the background image or on
        /// the panel do nothing.
        /// </summary>
        private void OnImageTextItemClick(object sender, EventArgs e)
        {
            object tag = null;
            var pictureBox = sender as PictureBox;
            if (pictureBox != null)
            {
                tag = pictureBox.Tag;
            }
            else
            {
                var label = sender as Label;
                if (label != null)
                {
                    tag = label.Tag;
                }
            }
            if (tag == null)
            {
                return;
            }
            var item = (Item)tag;
            ShowNext(item);
        }
        private void ShowNext(Item item)
        {
            try
            {
                if (item.Extra == ExtraIc)
                {
                    if (!YNet.PingHost(mHost, mPort))
                    {
                        MessageBox.Show(YStrings.Get(YStrings.RemoteFile.OpenFtpFail));
                        return;
                    }
                    if (!YNet.TryConnect(mHost, mPort, 5000))
                    {
                        MessageBox.Show(YStrings.Get(YStrings.RemoteFile.OpenFtpFail));
                        return;
                    }
                    
                    var ic = "";
                    if (mIC.Count > 0)
                    {
                        ic = mIC[0].Replace("\\", "/").Trim("/".ToCharArray());
                    }
                    this._mLayer.ShowOpaqueLayer(panelWeb, 125, true);
                    YFtp.OpenFtp("ftp://" + mHost + ":" + mPort + "/" + ic, (r) =>
                    {
                        HandleMessage(WhatDoneOpen);
                    });
                }
                else if (item.Extra == ExtraISN)
                {
                    if (!YNet.PingHost(mHost, mPort))
                    {
                        MessageBox.Show(YStrings.Get(YStrings.RemoteFile.OpenFtpFail));
                        return;
                    }
                    if (!YNet.TryConnect(mHost, mPort, 5000))
                    {
                        MessageBox.Show(YStrings.Get(YStrings.RemoteFile.OpenFtpFail));
                        return;
                    }
                    
                    var isn = "";
                    if (mISN.Count > 0)
                    {
                        isn = mISN[0].Replace("\\", "/").Trim("/".ToCharArray());
                    }
                    this._mLayer.ShowOpaqueLayer(panelWeb, 125, true);
                    YFtp.OpenFtp("ftp://" + mHost + ":" + mPort + "/" + isn, (r) =>
                    {
                        HandleMessage(WhatDoneOpen);
                    });
                }
                else
                {
                    // Other tiles were only added after at least one entry matched, so ATMatch is
                    // set. Repeated relative paths are dropped before the FTP file page receives
                    // them.
                    var data = new List<string>();
                    foreach (var sAtmatch in item.ATMatch)
                    {
                        if (!data.Contains(sAtmatch.Relative))
                        {
                            data.Add(sAtmatch.Relative);
                        }
                    }
                    _mMainForm.ShowPanel(MainFrame.PageFtpFile, new Dictionary<string, object>() { { "xmlPath", item.XmlPath }, { "module", item.ItemName }, { "atmatch", data }, { "host", mHost }, { "port", mPort }, { "path", mPath }, { "from", mFrom } });
                }
            }
            catch (Exception e)
            {
                // Errors are logged and shown, and the overlay the click showed is hidden.
                PCLogger.warn(e.Source, null);
                this._mLayer.HideOpaqueLayer();
                YMessageBox.ShowWarn(e.Message);
            }
        }

        /// <summary>
        /// Hides the overlay that ShowNext raised once the FTP open reports completion.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what == WhatDoneOpen)
            {
                this._mLayer.HideOpaqueLayer();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            titleBar = new CTitle();
            panelWeb = new Panel();
            SuspendLayout();
            // 
            // titleBar
            // 
            titleBar.Dock = DockStyle.Top;
            titleBar.Font = new Font("Consolas", 9F);
            titleBar.Location = new Point(0, 0);
            titleBar.Name = "titleBar";
            titleBar.Size = new Size(514, 48);
            titleBar.TabIndex = 0;
            // 
            // panelWeb
            // 
            panelWeb.AutoScroll = true;
            panelWeb.BackColor = Color.White;
            panelWeb.Dock = DockStyle.Fill;
            panelWeb.Location = new Point(0, 48);
            panelWeb.Name = "panelWeb";
            panelWeb.Size = new Size(514, 826);
            panelWeb.TabIndex = 1;
            panelWeb.MouseEnter += panelWeb_MouseEnter;
            // 
            // PageBox
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(514, 874);
            Controls.Add(panelWeb);
            Controls.Add(titleBar);
            Name = "PageBox";
            Text = "CBox";
            ResumeLayout(false);
        }

        #endregion
    }
}

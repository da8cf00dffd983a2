/*
 * Shows a browsable tree of remote-file entries loaded from "menual.xml" in a module folder, keeps
 * only the entries whose ECU or HDP values match the vehicle-related list, and opens a chosen
 * entry on an FTP server. The constructor builds the controls. InitializeFromMenuXml then loads
 * the tree, marks matching leaves and their ancestors visible with CheckNData, prunes everything
 * else with RemoveVisible, and renders the first top-level item. ShowNext picks a renderer from
 * the item's class attribute; each rendered control carries its FileItems in Tag, so a click calls
 * ShowNext again, and data items go to ShowData instead. _mCurrentItem records the current
 * position, and the back actions walk up Parent links until none is left, then return to the
 * PageFtp panel with the original connection arguments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using CCDPRefDll.CCDPFileReader.cfg.staticpage;
using CCDPRefDll.PC_CCDP.CCDPCommon;
 using CCDPRefDll.PC_CCDP.common;
 using static CCDPRefDll.PC_CCDP.common.YCache;
 using CCDPRefDll.PC_CCDP.net.ftp;
 using CCDPRefDll.PC_CCDP.net.http;
 using CCDPRefDll.PC_CCDP.tools.YTool;
 using PC_CCDP.layer;
 using Common = CCDPRefDll.CCDPFileReader.cfg.staticpage.Common;
 using YFont = CCDPRefDll.PC_CCDP.CCDPCommon.Common.YFont;

namespace PC_CCDP.ccdp
{
    /// <summary>
    /// Page hosted by MainFrame; its state is the pruned item tree plus the current position in it,
    /// and it hands control back to PageFtp when the user backs out past the top level.
    /// </summary>
    public class PageFtpFile : BoxedForm
    {
        /// <summary>
        /// Relative to Resource.GetWebBusiness(), this names the directory that holds both
        /// menual.xml and the item images; it is created on demand.
        /// </summary>
        private readonly string _mXmlPath; //远程文件列表 path+name
        /// <summary>
        /// Only used as the suffix of the initial title text.
        /// </summary>
        private readonly string _mModule;
        private readonly MainFrame _mMainForm;
        /// <summary>
        /// Copied from the constructor argument, so later changes to the caller's list are not seen
        /// here; CheckNData compares leaf ECU and HDP values against these entries.
        /// </summary>
        private readonly List<string> _mRelative = new List<string>(); //与车辆相关的列表[ecu, hdp]
        /// <summary>
        /// Overlay that covers panelWeb while an FTP open is running.
        /// </summary>
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        /// <summary>
        /// Cache for LoadImage keyed by image file name; only images that loaded are stored, so a
        /// missing image is looked up again on every render.
        /// </summary>
        private readonly Dictionary<string, Image> _mImages; //静态图片资源

        /// <summary>
        /// Item whose children are on screen; null until ShowNext first succeeds, and
        /// OnTitleLeftClick treats null as leaving the page. Data items never become current.
        /// </summary>
        private FileItems _mCurrentItem;

        /// <summary>
        /// Shared counter for TabIndex values and generated control names; every created control
        /// takes the next value and it is never reset, so it keeps growing across navigations.
        /// </summary>
        private int _indexOfTab = 100;
        private readonly int mFrom;
        /// <summary>
        /// Host and port drive the reachability checks and the FTP URL; together with mPath and
        /// mFrom they are handed back to PageFtp on leaving.
        /// </summary>
        private string mHost;
        private int mPort;
        private string mPath;
        /// <summary>
        /// Message id passed to HandleMessage when an FTP open finishes; OnInvokeMessage compares
        /// against it.
        /// </summary>
        protected int WhatDoneOpen = 1;

        private System.ComponentModel.IContainer components;
        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Label backBar;
        private System.Windows.Forms.Panel panelWeb;

        public PageFtpFile(MainFrame mainForm, string xmlPath, string module, string host, int port, string path
        , List<string> relative, int from)
        {
            _mMainForm = mainForm;
            _mXmlPath = xmlPath;
            _mModule = module;
            _mRelative.AddRange(relative);
            _mImages = new Dictionary<string, Image>();
            mHost = host;
            mPort = port;
            mPath = path;
            mFrom = from;

            // Must run first, because the following initializers and the menu load use titleBar,
            // backBar and panelWeb, which it creates.
            InitializeComponent();
            InitializeTitleBar();
            InitializeBottomBar();
            InitializeFromMenuXml();

            // Wheel scrolling is handled manually; OnMouseEnter keeps focus on panelWeb so the
            // panel receives wheel events.
            panelWeb.MouseWheel += OnMouseWheel;
            panelWeb.Focus();
        }

        private void InitializeTitleBar()
        {
            // Title is the remote-file caption plus the module name; the back arrow runs the same
            // navigation as the bottom bar and returns true.
            titleBar.Xbuilder
                .SetTitle(YTextMap.Get(YStrings.Title.RemoteFileTitle) + "-" + _mModule, 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (item, left) =>
                {
                    OnTitleLeftClick();
                    return true;
                }).Build();
        }

        /// <summary>
        /// Steps one level up. Example: at root R (Parent null), the parent is null and the page
        /// returns to PageFtp; at child C of R, _mCurrentItem becomes R and R's children are
        /// rendered again.
        /// </summary>
        private void OnTitleLeftClick()
        {
            if (_mCurrentItem == null)
            {
                _mMainForm.ShowPanel(MainFrame.PageFtp, new Dictionary<string, object>
                {
                    {"path", mPath },
                    {"host", mHost },
                    {"port", mPort },
                    {"from", mFrom },
                });
                return;
            }
            _mCurrentItem = _mCurrentItem.Parent;
            if (_mCurrentItem == null)
            {
                _mMainForm.ShowPanel(MainFrame.PageFtp, new Dictionary<string, object>
                {
                    {"path", mPath },
                    {"host", mHost },
                    {"port", mPort },
                    {"from", mFrom },
                });
                return;
            }

            // ShowNext sets _mCurrentItem to this parent again and refreshes the title.
            ShowNext(_mCurrentItem);
        }

        public override void OnEnter(Dictionary<string, object> param)
        {
            // Every entry into the page scrolls the content back to the top; param is ignored.
            panelWeb.VerticalScroll.Value = 0;
        }

        private void InitializeBottomBar()
        {
            backBar.Visible = false;
            // Overrides the designer height of 53. The bar is hidden, but its click still runs the
            // back navigation.
            backBar.Height = 48;
            backBar.ForeColor = Color.White;
            backBar.BackColor = Color.FromArgb(40, 88, 138);
            backBar.Text = YTextMap.Get(YStrings.Business.Back);
            backBar.Click += (s, e) => OnTitleLeftClick();
        }

        private void InitializeFromMenuXml()
        {
            // Nothing is rendered if the file is still missing after the download attempt or does
            // not load.
            var dirModule = System.IO.Path.Combine(Resource.GetWebBusiness(), _mXmlPath);
            if (!System.IO.Directory.Exists(dirModule))
            {
                System.IO.Directory.CreateDirectory(dirModule);
            }
            var file = System.IO.Path.Combine(dirModule, "menual.xml");
            if (!System.IO.File.Exists(file))
            {
                // The downloader is given the same local path; the second Exists check covers a
                // failed download.
                ResourceDownloader.DownloadResource(file);
            }
            if (!System.IO.File.Exists(file))
            {
                return;
            }
            var list = Loader.LoadFromFile(file);
            if (list == null)
            {
                return;
            }
            // Marking has to come before pruning: CheckNData sets Visible on matching leaves and
            // their ancestors, then RemoveVisible drops every child that is still not Visible.
            var targetList = new List<FileItems>();
            foreach (FileItems fileItems in list)
            {
                CheckNData(fileItems, ref targetList);
            }
            foreach (FileItems fileItems in list)
            {
                RemoveVisible(fileItems);
            }

            // Only the first top-level item is shown, because the loop breaks after one pass; an
            // empty list leaves the panel blank and _mCurrentItem null.
            foreach (FileItems item in list)
            {
                _mCurrentItem = null;
                ShowNext(item);
                break;
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift indexes that are still to be visited. An
        /// invisible child goes with its whole subtree, and visible ones are recursed into. The
        /// item passed in is never removed, so an invisible top-level item stays and ShowNext then
        /// shows nothing for it.
        /// </summary>
        private void RemoveVisible(FileItems item)
        {
            if (item == null || item.Children == null) return;
            for (int i = item.Children.Count - 1; i >= 0; i--)
            {
                var child = item.Children[i];
                if (!child.Visible)
                {
                    item.Children.RemoveAt(i);
                    continue;
                }
                RemoveVisible(child);
            }
        }
        
        /// <summary>
        /// 与车辆相关的数据
        /// </summary>
        private void CheckNData(FileItems item, ref List<FileItems> target)
        {
            // Only children are examined, never the item itself. A child without Nodes is treated
            // as a folder and searched recursively; a child with Nodes is a leaf whose own
            // children are not visited.
            if (item.Children == null || item.Children.Count == 0) return;
            foreach (FileItems child in item.Children)
            {
                if (child.Nodes == null)
                {
                    CheckNData(child, ref target);
                    continue;
                }
                // A leaf with Nodes must carry an Ecu node; Hdp is optional and counts as empty
                // when absent.
                var ecu = child.Nodes.Ecu.Text;
                var hdp = child.Nodes.Hdp != null ? child.Nodes.Hdp.Text : "";
                // A leaf matches when its ECU text equals an entry exactly, or when it has an HDP
                // and YString.Contain(s, hdp, true) holds; the first hit marks it and stops the
                // scan, so each leaf is added at most once.
                foreach (string s in _mRelative)
                {
                    if (Equals(ecu, s))
                    {
                        SetParentVisible(child);
                        target.Add(child);
                        break;
                    }
                    if (!string.IsNullOrEmpty(hdp))
                    {
                        if (YString.Contain(s, hdp, true))
                        {
                            SetParentVisible(child);
                            target.Add(child);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Climbs the Parent chain and sets Visible on every level up to the root. Example: leaf L
        /// under folder F under root R ends with L, F and R all visible.
        /// </summary>
        private void SetParentVisible(FileItems item)
        {
            if (item == null) return;
            item.Visible = true;
            if (item.Parent != null)
            {
                item.Parent.Visible = true;
            }
            SetParentVisible(item.Parent);
        }

        //scroll
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            YScroll.Scroll(panelWeb, e, 5);
        }

        /// <summary>
        /// Attached to panelWeb and to every created control, so hovering anywhere in the content
        /// gives focus back to the panel.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            panelWeb.Focus();
        }

        //设置显示界面
        private void ShowNext(FileItems item)
        {
            if (item == null)
            {
                return;
            }
            // The scroll reset comes before the visibility check, so even an invisible item
            // scrolls the current view to the top.
            panelWeb.VerticalScroll.Value = 0;
            if (!item.Visible) return;

            bool isOpenFileItem = false;
            // The class attribute selects the renderer, compared through Common.Compare with true;
            // any value that matches none falls back to the text list.
            string aclass = item.Attributes[ItemMarks.AttrClass];
            if (Common.Compare(aclass, ItemMarks.ClassValueImageText, true))
                ShowImageText(item);
            else if (Common.Compare(aclass, ItemMarks.ClassValueImage, true))
                ShowImage(item);
            else if (Common.Compare(aclass, ItemMarks.ClassValueText, true))
                ShowText(item);
            else if (Common.Compare(aclass, ItemMarks.ClassValueTextImage, true))
                ShowTextImage(item);
            else if (Common.Compare(aclass, ItemMarks.ClassValueData, true))
            {
                ShowData(item);
                // Opening a data item starts an FTP open instead of navigating, so the title and
                // _mCurrentItem stay on the list that contains it.
                isOpenFileItem = true;
            }
            else
                ShowText(item);

            if (!isOpenFileItem)
            {
                // Literal backslash-n sequences in the name become spaces, e.g. "A\nB" written
                // with a backslash shows as "A B".
                var midText = YTextMap.Get(YStrings.Title.RemoteFileTitle) + "-" + item.Name.Replace("\\n", " ");
                titleBar.Xbuilder.ModifyMiddleText(midText);
                _mCurrentItem = item;
            }
        }

        //示例3 图文混排 
        private void ShowImageText(FileItems item)
        {
            // With no children it returns before clearing, so the previous content stays on
            // screen.
            if (item == null
                || item.Children == null
                || item.Children.Count == 0) return;
            panelWeb.SuspendLayout();
            panelWeb.Controls.Clear();
            
            var integras = new List<FileItems>();
            foreach (FileItems fileItems in item.Children) {
                // A child is kept unless its private attribute is present and true; a missing
                // attribute or false keeps it.
                if (!fileItems.Attributes.Contain(ItemMarks.AttrPrivate)
                    || !fileItems.Attributes.GetBoolean(ItemMarks.AttrPrivate, false)) {
                    integras.Add(fileItems);
                }
            }

            var twoItems = new List<List<FileItems>>();
            var twoCount = 2;
            // Groups kept items in pairs: on each pass twoCount equals i + 2, so Take then Skip
            // yields items i and i+1. Example: five items give [0,1], [2,3], [4].
            for (int i = 0; i < integras.Count; i += 2)
            {
                var items = integras.Take(twoCount).Skip(i).ToList();
                twoCount += 2;
                twoItems.Add(items);
            }
            // Rows dock Top and a control added later docks above earlier ones, so reversing puts
            // the first pair at the top.
            twoItems.Reverse();

            var count = twoItems.Count;
            for (int i = 0; i < count; i++)
            {
                // Banding is counted in the reversed list, which starts from the bottom row: with
                // three rows the bottom is gray, the middle white and the top gray.
                var tableLayout = CreateTableLayout(i % 2 == 0);
                var leftItem = twoItems[i].GetValue(0);
                var rightItem = twoItems[i].GetValue(1);
                var leftPanel = CreateTablePanel(leftItem);
                // Columns 1 and 3 are the cells; columns 0, 2 and 4 are the margins and the middle
                // gap.
                tableLayout.Controls.Add(leftPanel, 1, 0);

                // A pair left over from an odd count holds one item, so the right cell stays
                // empty.
                if (rightItem != null)
                {
                    var rightPanel = CreateTablePanel(rightItem);
                    tableLayout.Controls.Add(rightPanel, 3, 0);
                }

                panelWeb.Controls.Add(tableLayout);
            }
            panelWeb.ResumeLayout();
        }
        //示例2 图文
        private void ShowImage(FileItems item)
        {
            
        }
        //示例4 文-文
        private void ShowText(FileItems item)
        {
            // As in ShowImageText, an item without children leaves the old content in place.
            if (item == null || item.Children == null || item.Children.Count == 0) return;
            var list = new List<Control>();
            panelWeb.SuspendLayout();
            panelWeb.Controls.Clear();
            foreach (FileItems fileItems in item.Children)
            {
                if (!fileItems.Attributes.Contain(ItemMarks.AttrPrivate)
                    || !fileItems.Attributes.GetBoolean(ItemMarks.AttrPrivate, false))
                {
                    var label = CreateTextLabel(fileItems);
                    list.Add(label);
                }
            }
            // Reversed for the same Dock Top ordering, so the first child ends up at the top.
            list.Reverse();
            panelWeb.Controls.AddRange(list.ToArray());
            panelWeb.ResumeLayout();
        }

        //示例1 
        private void ShowTextImage(FileItems item)
        {
            
        }

        private void ShowData(FileItems item)
        {
            // Nodes, Ecu and FunctionId must all be present; FunctionId is only checked here, not
            // used further.
            if (item == null) return;
            var fileDownload = item.Nodes;
            if (fileDownload == null) return;
            var file = fileDownload.Ecu;
            if (file == null) return;
            var functionId = fileDownload.FunctionId;
            if (functionId == null) return;

            // Both a ping and a connect with 5000 as the limit must succeed; either failure shows
            // the same OpenFtpFail message before the overlay is shown.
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

            _mLayer.ShowOpaqueLayer(panelWeb, 125, true);
            var folder = file.Text;
            var hdp = item.Nodes.Hdp != null ? item.Nodes.Hdp.Text : "";
            // A non-empty HDP value replaces the ECU text as the folder.
            if (!string.IsNullOrEmpty(hdp))
            {
                folder = hdp;
            }
            YFtp.OpenFtp("ftp://" + mHost + ":" + mPort + "/" + folder + "/0003",
                r => HandleMessage(WhatDoneOpen));
        }
        
        public override void OnInvokeMessage(int what, params object[] param)
        {
            // Only WhatDoneOpen is acted on, removing the overlay that ShowData put up; other ids
            // do nothing.
            if (what == WhatDoneOpen)
            {
                _mLayer.HideOpaqueLayer();
            }
        }

        //创建图文显示布局
        private TableLayoutPanel CreateTableLayout(bool even)
        {
            // One fixed 180 px row with five percent columns, 15 + 32.5 + 5 + 32.5 + 15 = 100,
            // giving two equal cells with side margins and a gap; even picks light gray, otherwise
            // white.
            var tableLayoutPanelFunction = new TableLayoutPanel
            {
                ColumnCount = 5,
                Dock = DockStyle.Top,
                Location = new Point(0, 0),
                Name = "tableLayoutPanelFunction",
                Size = new Size(450, 180),
            };
            tableLayoutPanelFunction.TabIndex = _indexOfTab++;
            tableLayoutPanelFunction.BackColor = even ? Color.FromArgb(255, 238, 238, 238) : Color.White;
            tableLayoutPanelFunction.RowCount = 1;
            tableLayoutPanelFunction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.0f));
            tableLayoutPanelFunction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5f));
            tableLayoutPanelFunction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.0f));
            tableLayoutPanelFunction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5f));
            tableLayoutPanelFunction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.0f));
            tableLayoutPanelFunction.RowStyles.Add(new RowStyle(SizeType.Absolute, 180f));
            tableLayoutPanelFunction.MouseEnter += OnMouseEnter;
            return tableLayoutPanelFunction;
        }

        //创建图文 左右Panel
        private Panel CreateTablePanel(FileItems item)
        {
            var panelDetail = new Panel();
            // A null item yields a bare, unstyled panel.
            if (item == null) {
                return panelDetail;
            }

            panelDetail.Cursor = Cursors.Hand;
            panelDetail.Dock = DockStyle.Fill;
            panelDetail.Location = new Point(3, 3);
            // The name uses the counter before this control's TabIndex takes it, and each nested
            // control takes the next value: starting at 105, the panel gets 105, the background
            // 106, the label 107 and the picture 108.
            panelDetail.Name = "panel" + _indexOfTab;
            panelDetail.Size = new Size(161, 174);
            panelDetail.TabIndex = _indexOfTab++;
            panelDetail.MouseEnter += OnMouseEnter;

            var pictureBoxItemBg = new PictureBox
            {
                Dock = DockStyle.Fill,
                Image = Properties.Resources.bg,
                Location = new Point(0, 0),
                Name = "pictureBox" + _indexOfTab,
                Size = new Size(161, 174),
                SizeMode = PictureBoxSizeMode.StretchImage,
                TabIndex = _indexOfTab++,
                TabStop = false,
            };

            var itemTitle = item.Name;
            var itemImage = LoadImage(item.Attr(ItemMarks.AttrImg));

            // Child sizes come from the 161 x 174 design size, since the panel has not been laid
            // out yet; anchoring then stretches them with the cell. Only the label and the picture
            // carry the item and handle clicks, not the background.
            var label= CreateTablePanelLabel(itemTitle, item, panelDetail.Width, panelDetail.Height);
            var pic= CreateTablePanelPicturebox(itemImage, item, panelDetail.Width);

            pictureBoxItemBg.Controls.Add(pic);
            pictureBoxItemBg.Controls.Add(label);
            panelDetail.Controls.Add(pictureBoxItemBg);
            return panelDetail;
        }

        //创建图文 左右label
        private Label CreateTablePanelLabel(string text, FileItems item, int parentWidth, int parentHeight)
        {
            // With a 161 x 174 parent the caption sits at (2, 136) with size 155 x 36, along the
            // bottom of the card.
            var labelItemTitle = new Label
            {
                BackColor = Color.FromArgb(255, 238, 241, 243),
                Anchor = AnchorStyles.Top
                         | AnchorStyles.Bottom
                         | AnchorStyles.Left
                         | AnchorStyles.Right,
                Font = YFont.TextFont10,
                Name = "label" + _indexOfTab,
                Size = new Size(parentWidth - 6, 36),
                Location = new Point(2, parentHeight - 38),
            };
            labelItemTitle.TabIndex = _indexOfTab++;
            labelItemTitle.Text = text;
            labelItemTitle.TextAlign = ContentAlignment.MiddleCenter;
            labelItemTitle.Tag = item;
            labelItemTitle.Click += OnImageTextItemClick;
            labelItemTitle.MouseEnter += OnMouseEnter;
            return labelItemTitle;
        }

        //创建图文 左右图片
        private PictureBox CreateTablePanelPicturebox(Image image, FileItems item, int parentWidth)
        {
            // With a parent width of 161 the image sits at (12, 12) with size 137 x 128, zoomed so
            // it keeps its aspect ratio.
            var pic = new PictureBox
            {
                Image = image,
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Name = "pictureBox" + _indexOfTab,
                Size = new Size(parentWidth - 24, 128),
                SizeMode = PictureBoxSizeMode.Zoom
            };
            pic.TabIndex = _indexOfTab++;
            pic.TabStop = false;
            pic.Tag = item;

            pic.Click += OnImageTextItemClick;
            pic.MouseEnter += OnMouseEnter;

            return pic;
        }

        //创建上下文
        private CLabelTextText CreateTextLabel(FileItems item)
        {
            var cLabelTextText1 = new CLabelTextText();
            // A null item yields a default control with no handlers and no Tag.
            if (item == null) {
                return cLabelTextText1;
            }

            cLabelTextText1.BottomLineColor = Color.Silver;
            cLabelTextText1.BottomLineWidth = 1;
            cLabelTextText1.Dock = DockStyle.Top;
            cLabelTextText1.ItemCursor = Cursors.Hand;
            // Literal backslash-n sequences become real line breaks here, unlike in the title,
            // where they become spaces.
            cLabelTextText1.LeftText = item.Name.Replace("\\n","\n") ;
            cLabelTextText1.LeftTextColor = SystemColors.ControlText;
            cLabelTextText1.LeftTextFont = YFont.TextFont12;
            cLabelTextText1.LeftTextPadding = 24;
            cLabelTextText1.LeftWidthPercent = 0.9F;
            cLabelTextText1.Location = new Point(0, 0);
            cLabelTextText1.Name = "cLabelTextText" + _indexOfTab;
            cLabelTextText1.RightText = "";
            cLabelTextText1.RightTextColor = SystemColors.ControlText;
            cLabelTextText1.RightTextFont = YFont.TextFont12;
            cLabelTextText1.RightTextPadding = 24;
            cLabelTextText1.ShowBottomLine = true;
            cLabelTextText1.ShowTopLine = false;
            cLabelTextText1.Size = new Size(514, 64);
            cLabelTextText1.TabIndex = _indexOfTab++;
            cLabelTextText1.TopLineColor = Color.Silver;
            cLabelTextText1.TopLineWidth = 1;
            // OnTextItemClick reads the item back from Tag.
            cLabelTextText1.OnItemClick += OnTextItemClick;
            cLabelTextText1.Tag = item;
            cLabelTextText1.ShowSperateLine = false;
            cLabelTextText1.MouseEnter += OnMouseEnter;
            return cLabelTextText1;
        }

        //load image
        private Image LoadImage(string imageName)
        {
            // Returns null for an empty name or an image that cannot be found; the picture box
            // then just shows no image.
            if (string.IsNullOrEmpty(imageName))
            {
                return null;
            }

            if (_mImages.ContainsKey(imageName))
            {
                return _mImages[imageName];
            }

            // Images are looked up in the same module directory as menual.xml, which is created if
            // missing.
            var dirModule = System.IO.Path.Combine(Resource.GetWebBusiness(), _mXmlPath);
            if (!System.IO.Directory.Exists(dirModule))
            {
                System.IO.Directory.CreateDirectory(dirModule);
            }
            var file = System.IO.Path.Combine(dirModule,imageName);
            if (System.IO.File.Exists(file))
            {
                _mImages.Add(imageName, YImage.FromFile(file));
                return _mImages[imageName];
            }

            // YImage.FromResource is tried with the same local path only while Cache.Online is
            // set; a null result is not cached.
            if (Cache.Online)
            {
                var image = YImage.FromResource(file);
                if (image != null)
                {
                    _mImages.Add(imageName, image);
                    return _mImages[imageName];
                }
            }

            return null;
        }

        //图文点击
        private void OnImageTextItemClick(object sender, EventArgs e)
        {
            // Only PictureBox and Label senders are recognized; on this page their Tag is set only
            // by CreateTablePanelLabel or CreateTablePanelPicturebox to a FileItems, which the
            // cast relies on.
            object target = null;
            var pictureBox = sender as PictureBox;
            if (pictureBox != null)
            {
                target = pictureBox.Tag;
            }
            else
            {
                var label = sender as Label;
                if (label != null)
                {
                    target = label.Tag;
                }
            }
            if (target == null)
            {
                return;
            }
            var fileItem = (FileItems)target;
            ShowNext(fileItem);
        }
        
        //文-文点击
        private void OnTextItemClick(object item, bool left)
        {
            // left, the clicked side, is ignored; both sides open the same item.
            var label = item as CLabelTextText;
            if (label == null) return;
            var targetItem = label.Tag;
            if (targetItem == null) return;
            var itemConfig = (FileItems)targetItem;
            //显示Item的下一级列表
            ShowNext(itemConfig);
        }
        

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed first, and only when disposing, then the base form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed controls: a 48 px title docked at the top, the back bar docked at the
        /// bottom and the scrolling content panel. panelWeb is added first, so it docks last and
        /// fills the space the bars leave; AutoScrollMinSize keeps at least 740 px of scrollable
        /// height.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBar = new ValtaNo.CTitle();
            this.backBar = new System.Windows.Forms.Label();
            this.panelWeb = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(514, 48);
            this.titleBar.TabIndex = 0;
            // 
            // backBar
            // 
            this.backBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(88)))), ((int)(((byte)(138)))));
            this.backBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.backBar.Font = new System.Drawing.Font("Consolas", 12F);
            this.backBar.Location = new System.Drawing.Point(0, 834);
            this.backBar.Name = "backBar";
            this.backBar.Size = new System.Drawing.Size(514, 53);
            this.backBar.TabIndex = 4;
            this.backBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelWeb
            // 
            this.panelWeb.AutoScroll = true;
            this.panelWeb.AutoScrollMinSize = new System.Drawing.Size(0, 740);
            this.panelWeb.BackColor = System.Drawing.Color.White;
            this.panelWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWeb.Location = new System.Drawing.Point(0, 48);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(514, 786);
            this.panelWeb.TabIndex = 5;
            this.panelWeb.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // PageStaticPages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 887);
            this.Controls.Add(this.panelWeb);
            this.Controls.Add(this.backBar);
            this.Controls.Add(this.titleBar);
            this.Name = "PageStaticPages";
            this.Text = "CBox";
            this.ResumeLayout(false);
        }
    }
}

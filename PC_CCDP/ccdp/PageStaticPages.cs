/*
 * Shows a tree of static pages inside a boxed form and handles navigation through it.
 * InitializeFromMenuXml loads the tree, either from menual.xml (downloaded first when online and
 * absent) or from local files when offline, and renders its first root. ShowNext picks a layout
 * from each node's class attribute: a two-column grid of image tiles, a list of text rows, or, for
 * data nodes, a hand-off to the business page through DeviceManager. _mCurrentItem holds the page
 * on screen, and back steps to its Parent or leaves to PageBox. _mImages caches tile images, and
 * _indexOfTab gives each generated control a unique tab index and name suffix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValtaNo;
using CCDPRefDll.CCDPFileReader.cfg.staticpage;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using CCDPBaseControl;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using Common = CCDPRefDll.CCDPFileReader.cfg.staticpage.Common;

namespace PC_CCDP.ccdp
{
    public class PageStaticPages : BoxedForm
    {
        /// <summary>
        /// 在Cache.Directory目录下面的XML文件的目录名
        /// 类似 /CarType/staticpage/th
        /// </summary>
        private readonly string _mXmlPath;
        /// <summary>
        /// 模块名
        /// </summary>
        private readonly string _mModule;
        /// <summary>
        /// 是否为用户手册
        /// </summary>
        private readonly bool _mIsUserGuide;
        /// <summary>
        /// 父窗体
        /// </summary>
        private readonly MainFrame _mMainForm;

        /// <summary>
        /// 图片缓存
        /// </summary>
        private readonly Dictionary<string, Image> _mImages;

        /// <summary>
        /// 对当前页的引用
        /// </summary>
        private FileItems _mCurrentItem;

        /// <summary>
        /// 显示页面
        /// </summary>
        /// <param name="mainForm">父窗体</param>
        /// <param name="xmlPath">在Cache.Directory目录下面的XML文件的目录名</param>
        /// <param name="module">模块名</param>
        /// <param name="isUserGuide">是否为用户手册</param>
        public PageStaticPages(MainFrame mainForm, string xmlPath, string module, bool isUserGuide)
        {
            // The arguments are stored before any initialisation, because InitializeTitleBar reads
            // _mModule and InitializeFromMenuXml reads _mXmlPath.
            _mMainForm = mainForm;
            _mXmlPath = xmlPath;
            _mModule = module;
            _mIsUserGuide = isUserGuide;

            // Image cache keyed by image file name, filled by LoadImage and kept for the life of
            // this page, so revisiting a tile grid does not reload files.
            _mImages = new Dictionary<string, Image>();
            

            // InitializeComponent creates titleBar, backBar and panelWeb, and the three calls that
            // follow all use those controls, so it must run first.
            InitializeComponent();

            InitializeTitleBar();

            InitializeBottomBar();

            // Loads the tree and renders its first root node into panelWeb during construction.
            InitializeFromMenuXml();

            // Wheel input is passed to YScroll for panelWeb. The panel is focused so it receives
            // wheel messages, and OnMouseEnter focuses it again whenever the pointer enters a
            // generated control.
            panelWeb.MouseWheel += OnMouseWheel;
            panelWeb.Focus();
        }
        /// <summary>
        /// 初始化标题栏
        /// </summary>
        private void InitializeTitleBar()
        {
            // The title starts as the module name, and ShowNext later replaces the middle text
            // with each rendered node's name. The left arrow runs the same back logic as backBar.
            titleBar.Xbuilder.SetTitle(_mModule, 128, 128)
                .SetLeftImage(Resources.backward, 20, (it, lf) =>
                {
                    OnTitleLeftClick();
                    return true;
                }).Build();
            
        }
        /// <summary>
        /// 处理标题左侧点击
        /// </summary>
        private void OnTitleLeftClick()
        {
            // No page has been rendered (the tree failed to load or its root was a data node), so
            // back leaves this page for PageBox.
            if (_mCurrentItem == null)
            {
                _mMainForm.ShowPanel(MainFrame.PageBox, null);
                return;
            }

            // Steps up one level. A root's Parent is null, so back from a root clears
            // _mCurrentItem and closes the page. For example, root → child A → back shows root
            // again → back goes to PageBox.
            _mCurrentItem = _mCurrentItem.Parent;
            if (_mCurrentItem == null)
            {
                _mMainForm.ShowPanel(MainFrame.PageBox, null);
                return;
            }

            // Re-renders the parent; ShowNext also sets the title and stores the parent again as
            // _mCurrentItem.
            ShowNext(_mCurrentItem);
        }
        /// <summary>
        /// 进入本页事件
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param)
        {
            // Each time the page is entered, the content scrolls back to the top while the
            // navigation position in _mCurrentItem is kept.
            panelWeb.VerticalScroll.Value = 0;
        }
        
        /// <summary>
        /// 初始化底部栏
        /// </summary>
        private void InitializeBottomBar()
        {
            // The bar is hidden, but its click is already wired to the same back handling as the
            // title arrow, so making it visible needs no further wiring.
            backBar.Visible = false;
            backBar.Height = 48;
            backBar.ForeColor = Color.White;
            backBar.BackColor = Color.FromArgb(40, 88, 138);
            backBar.Text = YTextMap.Get(YStrings.Business.Back);
            backBar.Click += (s, e) =>
            {
                OnTitleLeftClick();
            };
        }
        
        /// <summary>
        /// 读取菜单XML文件
        /// </summary>
        private void InitializeFromMenuXml()
        {
            // Folder of this tree under the web business root; LoadImage looks for tile images in
            // the same folder.
            string configPath = Path.Combine(Resource.GetWebBusiness(), _mXmlPath);

            // Online, the tree comes from menual.xml, which is downloaded first when absent.
            // Offline, the folder must already exist and Loader.LoadFromFile reads it.
            if (YCache.Cache.Online)
            {
               
                if (!Directory.Exists(configPath))
                {
                    // Created so a download has a target folder.
                    Directory.CreateDirectory(configPath);
                }
                string menualXmlPath = Path.Combine(configPath, "menual.xml");
                if (File.Exists(menualXmlPath))
                {
                    // Only the first node of the loaded collection is rendered, because the loop
                    // breaks after one pass. An empty or null collection leaves panelWeb blank
                    // with _mCurrentItem null.
                    var items = Loader.LoadFromMenuXml(configPath);
                    if (items != null)
                    {
                        foreach (FileItems item in items)
                        {
                            // Cleared before the root is shown. For a non-data root, ShowNext then
                            // stores the root; for a data root it stays null, so back leaves the
                            // page.
                            _mCurrentItem = null;
                            ShowNext(item);
                            break;
                        }
                    }
                }
                else
                {
                    // If the download fails, nothing is rendered and no message is shown, so back
                    // goes straight to PageBox.
                    if (ResourceDownloader.DownloadResource(menualXmlPath))
                    {
                        var items = Loader.LoadFromMenuXml(configPath);
                        if (items != null)
                        {
                            foreach (FileItems item in items)
                            {
                                _mCurrentItem = null;
                                ShowNext(item);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (!Directory.Exists(configPath))
                {
                    // Offline without the local folder there is nothing to read, so a warning is
                    // shown and the page stays empty.
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.ReadResourceFileFail));
                    return;
                }

                var items = Loader.LoadFromFile(configPath, null);
                if (items != null)
                {
                    foreach (FileItems item in items)
                    {
                        _mCurrentItem = null;
                        ShowNext(item);
                        break;
                    }
                }
            }
            
            
        }
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            YScroll.Scroll(panelWeb, e, 5);
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            // Generated child controls take the pointer from panelWeb, so each one hooks this
            // handler to hand focus back and keep wheel scrolling working.
            panelWeb.Focus();
        }
        
        

        /// <summary>
        /// 显示节点
        /// </summary>
        /// <param name="item">节点</param>
        private void ShowNext(FileItems item)
        {
            if (item == null)
            {
                return;
            }
            // Every newly shown node starts at the top of the scroll area.
            panelWeb.VerticalScroll.Value = 0;
            bool showData = false;
            // The class attribute selects the layout, and any class not matched below falls back
            // to the text list.
            string cls = item.Attributes[ItemMarks.AttrClass];
            if (Common.Compare(cls, ItemMarks.ClassValueImageText, true))
            {
                //图文并茂
                ShowImageText(item);
            }
            else if (Common.Compare(cls, ItemMarks.ClassValueImage, true))
            {
                //单图片
                ShowImage(item);
            }
            else if (Common.Compare(cls, ItemMarks.ClassValueText, true))
            {
                //单文本
                ShowText(item);
            }
            else if (Common.Compare(cls, ItemMarks.ClassValueTextImage, true))
            {
                //上文下图
                ShowTextImage(item);
            }
            else if (Common.Compare(cls, ItemMarks.ClassValueData, true))
            {
                //数据流
                ShowData(item);
                // Data nodes switch to the business page instead of drawing here. The flag keeps
                // the title and _mCurrentItem on the menu that listed the data node.
                showData = true;
            }
            else
            {
                ShowText(item);
            }

            if (!showData)
            {
                // Names may contain the two-character sequence backslash-n. The one-line title
                // turns it into a space, while CreateTextLabel turns it into a real newline.
                titleBar.Xbuilder.ModifyMiddleText(item.Name.Replace("\\n", " "));
                // Only rendered nodes become the current page, which OnTitleLeftClick walks up
                // from.
                _mCurrentItem = item;
            }
        }

        /// <summary>
        /// 显示图文并茂
        /// </summary>
        /// <param name="item">节点</param>
        private void ShowImageText(FileItems item)
        {
            // Null or childless nodes return before panelWeb is cleared, so the previous content
            // stays on screen.
            if (item == null)
            {
                return;
            }

            if (item.Children == null)
            {
                return;
            }

            if (item.Children.Count == 0)
            {
                return;
            }

            // Layout is suspended while the old controls are removed and all rows are added, then
            // resumed once at the end.
            panelWeb.SuspendLayout();
            panelWeb.Controls.Clear();
            
            List<FileItems> itemList = new List<FileItems>();
            foreach (FileItems child in item.Children)
            {
                // A child is hidden only when it has the private attribute and that attribute
                // reads true; a missing or false attribute keeps it visible.
                if (!child.Attributes.Contain(ItemMarks.AttrPrivate) ||
                    !child.Attributes.GetBoolean(ItemMarks.AttrPrivate, false))
                {
                    itemList.Add(child);
                }
            }
            var itemGroups = new List<List<FileItems>>();
            int groupLength = 2;
            // Pairs visible children for the two tile columns. Because groupLength stays two ahead
            // of i, Take(groupLength).Skip(i) yields items i and i+1. With five items: i=0 gives
            // [0,1], i=2 takes 4 and skips 2 to give [2,3], and i=4 takes 6 and skips 4 to give
            // [4].
            for (int i = 0; i < itemList.Count; i += 2)
            {
                List<FileItems> group = itemList.Take(groupLength).Skip(i).ToList();
                groupLength += 2;
                itemGroups.Add(group);
            }

            //反向显示
            itemGroups.Reverse();
            // Rows dock to the top, and with DockStyle.Top a later-added control sits above
            // earlier ones, so the reversed list puts the first pair at the top. Row colour
            // follows the index in the reversed list: with three rows, i=0 (bottom) and i=2 (top)
            // are white and the middle row is grey.
            int count = itemGroups.Count;
            for (int i = 0; i < count; ++i)
            {
                var tableLayout = CreateTableLayout(i % 2 == 0);
                FileItems item1 = itemGroups[i].GetValue(0);
                FileItems item2 = itemGroups[i].GetValue(1);
                // The first tile goes in column 1 and the second in column 3, the two 32.5%
                // columns between the 15% margins and the 5% gap.
                Panel panel1 = CreateTablePanel(item1);
                
                tableLayout.Controls.Add(panel1, 1, 0);

                // An odd number of visible children leaves the last group with one item, and its
                // column 3 stays empty.
                if (item2 != null)
                {
                    Panel panel2 = CreateTablePanel(item2);
                    tableLayout.Controls.Add(panel2, 3, 0);
                }

                panelWeb.Controls.Add(tableLayout);
            }
            
            panelWeb.ResumeLayout();
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        /// <param name="item">节点</param>
        private void ShowImage(FileItems item)
        {
        }

        /// <summary>
        /// 显示文本
        /// </summary>
        /// <param name="item">节点</param>
        private void ShowText(FileItems item)
        {
            // Same guards as ShowImageText: with nothing to list, the previous content is kept.
            if (item == null)
            {
                return;
            }

            if (item.Children == null)
            {
                return;
            }

            if (item.Children.Count == 0)
            {
                return;
            }

            List<Control> groups = new List<Control>();
            panelWeb.SuspendLayout();
            panelWeb.Controls.Clear();
            // Each visible child becomes one docked row, filtered by the same private-attribute
            // rule as the tile grid.
            foreach (FileItems child in item.Children)
            {
                if (!child.Attributes.Contain(ItemMarks.AttrPrivate) ||
                    !child.Attributes.GetBoolean(ItemMarks.AttrPrivate, false))
                {
                    CLabelTextText label = CreateTextLabel(child);
                    groups.Add(label);
                }
            }
            groups.Reverse();
            //这种控件的添加方式会按照正向的层级顺序向父窗口添加，也就是说底层的设置步骤A,顶层的设置步骤B,操作系统最终展示的结构是步骤A盖住步骤B,违反直觉，所以需要反向添加。
            panelWeb.Controls.AddRange(groups.ToArray());
            panelWeb.ResumeLayout();
        }

        /// <summary>
        /// 显示上文下页
        /// </summary>
        /// <param name="item">节点</param>
        private void ShowTextImage(FileItems item)
        {
            
        }

        /// <summary>
        /// 显示数据流
        /// </summary>
        /// <param name="item">节点</param>
        private void ShowData(FileItems item)
        {
            // A missing Nodes, Ecu or FunctionId aborts silently, leaving the current page and
            // title unchanged.
            if (item == null)
            {
                return;
            }

            FileNode nodes = item.Nodes;
            if (nodes == null)
            {
                return;
            }

            ItemNode ecu = nodes.Ecu;
            if (ecu == null)
            {
                return;
            }

            ItemNode fun = nodes.FunctionId;
            if (fun == null)
            {
                return;
            }

            // The licence and device file names default to the function id text, and a non-empty
            // License or DevFile node overrides each one. For example, function id "F", an empty
            // License and DevFile "D" give lic "F" and dev "D".
            string licFile = fun.Text;
            if (nodes.License != null)
            {
                if (!string.IsNullOrEmpty(nodes.License.Text))
                {
                    licFile = nodes.License.Text;
                }
            }

            string devFile = fun.Text;
            if (nodes.DevFile != null)
            {
                if (!string.IsNullOrEmpty(nodes.DevFile.Text))
                {
                    devFile = nodes.DevFile.Text;
                }
            }
            // The node's name serves as the module name, the ECU text as the car type, and
            // FilePath is passed in the manual slot.
            LoadBusiness(item.Name, ecu.Text, fun.Text, licFile, devFile, item.NodesXml, item.FilePath);
        }

        /// <summary>
        /// 创建图文并茂布局的布局
        /// </summary>
        /// <param name="even">是否为偶数行，偶数行背景为白色</param>
        /// <returns></returns>
        private TableLayoutPanel CreateTableLayout(bool even)
        {
            // One fixed 180-pixel row per tile pair, stacked in panelWeb. The five columns are
            // 15/32.5/5/32.5/15 percent, summing to 100.
            TableLayoutPanel tableLayout = new TableLayoutPanel
            {
                ColumnCount = 5,
                Dock = DockStyle.Top,
                Location = new Point(0, 0),
                Name = "tableLayoutPanelFunction",
                Size = new Size(450, 180)
            };
            // _indexOfTab rises with every generated control and is never reset, so tab indices
            // and name suffixes keep increasing across pages.
            tableLayout.TabIndex = _indexOfTab++;
            // Even indices in the reversed group list are white and odd ones light grey.
            tableLayout.BackColor = even ? Color.White : Color.FromArgb(0xFF, 0xEE, 0xEE, 0xEE);
            tableLayout.RowCount = 1;
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.0F));
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5F));
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.0F));
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.5F));
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.0F));
            tableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 180.0F));
            tableLayout.MouseEnter += OnMouseEnter;
            return tableLayout;
        }

        /// <summary>
        /// 创建一个子panel。
        /// </summary>
        /// <param name="item">数据源</param>
        /// <returns></returns>
        private Panel CreateTablePanel(FileItems item)
        {
            Panel panel = new Panel();
            // A null item yields an empty panel with no size, cursor or handlers.
            if (item == null)
            {
                return panel;
            }
            panel.Cursor = Cursors.Hand;
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(3, 3);
            panel.Name = "panel" + _indexOfTab;
            // 161x174 is the size before docking fills the table cell. The caption and image sizes
            // below are computed from this value, not from the final cell size.
            panel.Size = new Size(161, 174);
            panel.TabIndex = _indexOfTab++;
            panel.MouseEnter += OnMouseEnter;

            // The background picture fills the tile and hosts the item image and caption as
            // children. It has no click handler, so only the image and caption navigate.
            PictureBox pictureBox1 = new PictureBox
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
            string text = item.Name;
            // An empty image attribute or an image LoadImage cannot find gives null, which leaves
            // the picture box blank.
            Image image = LoadImage(item.Attr(ItemMarks.AttrImg));

            // From the 161x174 panel, the caption is 155 wide at y=136 and the image is 137 wide
            // and 128 high at (12,12).
            Label label = CreateTablePanelLabel(text, item, panel.Width, panel.Height);
            PictureBox pictureBox2 = CreateTablePanelPicturebox(image, item, panel.Width);
            pictureBox1.Controls.Add(pictureBox2);
            pictureBox1.Controls.Add(label);
            panel.Controls.Add(pictureBox1);
            return panel;
        }

        /// <summary>
        /// 创建一个描述图片的label控件。
        /// </summary>
        /// <param name="text">源文本</param>
        /// <param name="item">数据源</param>
        /// <param name="parentWidth">父容器的宽度，用于设定控件的宽度。</param>
        /// <param name="parentHeight">父容器的高度，用于设定控件的位置。</param>
        /// <returns></returns>
        private Label CreateTablePanelLabel(string text, FileItems item, int parentWidth, int parentHeight)
        {
            // Anchoring on all four sides lets the caption stretch with the tile when docking
            // resizes it.
            Label label = new Label
            {
                BackColor = Color.FromArgb(255, 238, 241, 243),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Font = CCDPRefDll.PC_CCDP.CCDPCommon.Common.YFont.TextFont10,
                Name = "label" + _indexOfTab,
                Size = new Size(parentWidth - 6, 36),
                Location = new Point(2, parentHeight - 38)
            };
            label.TabIndex = _indexOfTab++;
            label.BorderStyle = BorderStyle.None;
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            // Tag carries the node that OnImageTextItemClick opens.
            label.Tag = item;
            label.Click += OnImageTextItemClick;
            label.MouseEnter += OnMouseEnter;
            return label;
        }

        /// <summary>
        /// 创建一个菜单图片
        /// </summary>
        /// <param name="image">菜单图片</param>
        /// <param name="item">菜单数据源</param>
        /// <param name="parentWidth">父容器的宽度</param>
        /// <returns></returns>
        private PictureBox CreateTablePanelPicturebox(Image image, FileItems item, int parentWidth)
        {
            // Zoom keeps the image's aspect ratio inside the box, and the left, right and top
            // anchors widen it with the tile.
            PictureBox picBox = new PictureBox
            {
                Image = image,
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right),
                Name = "pictureBox" + _indexOfTab,
                Size = new Size(parentWidth - 24, 128),
                SizeMode = PictureBoxSizeMode.Zoom
            };
            picBox.TabIndex = _indexOfTab++;
            picBox.TabStop = false;
            picBox.Tag = item;
            picBox.Click += OnImageTextItemClick;
            picBox.MouseEnter += OnMouseEnter;

            return picBox;
        }

        /// <summary>
        /// 创建一个为步骤的文本内容
        /// </summary>
        /// <param name="item">数据源</param>
        /// <returns></returns>
        private CLabelTextText CreateTextLabel(FileItems item)
        {
            // For a null item the control is returned with default settings and no click handler.
            var label = new CLabelTextText();
            
            if (item == null)
            {
                return label;
            }

            // The help attribute decides whether the row gets right-side text, and OnTextItemClick
            // acts on a right click only when that text is non-empty.
            bool bHelp = item.Attributes.ContainsKey(ItemMarks.AttrHelp);

            label.BottomLineColor = Color.Silver;
            label.BottomLineWidth = 1;
            label.Dock = DockStyle.Top;
            label.ItemCursor = Cursors.Hand;
            label.LeftText = item.Name.Replace("\\n", "\n");
            label.LeftTextColor = System.Drawing.SystemColors.ControlText;
            label.LeftTextFont = CCDPRefDll.PC_CCDP.CCDPCommon.Common.YFont.TextFont12;
            label.LeftTextPadding = 24;
            // The left text gets 75% of the width for the English user guide and 80% otherwise.
            label.LeftWidthPercent = _mIsUserGuide && YTextMap.IsEng ? .75f : .8f;
            label.Location = new Point(0, 0);
            label.Name = "cLabelTextText" + _indexOfTab;
            // With help present, the user guide labels the right side "Detail" and other modules
            // label it "Help".
            label.RightText = bHelp ? (_mIsUserGuide ? YTextMap.Get(YStrings.Business.Detail) :  YTextMap.Get(YStrings.Business.Help)) : "";
            label.RightTextColor = System.Drawing.SystemColors.ControlText;
            label.RightTextFont = CCDPRefDll.PC_CCDP.CCDPCommon.Common.YFont.TextFont12;
            label.RightTextPadding = 24;
            label.ShowBottomLine = true;
            label.ShowTopLine = false;
            label.Size = new System.Drawing.Size(514, 64);
            label.TabIndex = _indexOfTab++;
            label.TopLineColor = System.Drawing.Color.Silver;
            label.TopLineWidth = 1;
            // OnItemClick reports the clicked control and whether the left side was hit; Tag gives
            // the node.
            label.OnItemClick += OnTextItemClick;
            label.Tag = item;
            label.ShowSperateLine = false;
            label.MouseEnter += this.OnMouseEnter;
            return label;
        }

        /// <summary>
        /// 从缓存里面加载图像
        /// </summary>
        /// <param name="imageName">导航菜单的图像名</param>
        /// <returns></returns>
        private Image LoadImage(string imageName)
        {
            // An empty name returns null without touching the cache or the disk.
            if (string.IsNullOrEmpty(imageName))
            {
                return null;
            }

            // Cache hit: the same Image instance is shared by every tile that uses this name.
            if (_mImages.ContainsKey(imageName))
            {
                return _mImages[imageName];
            }

            // Looks in the same folder as the menu XML and creates it if missing.
            string configPath = Path.Combine(Resource.GetWebBusiness(), _mXmlPath);
            if (!Directory.Exists(configPath))
            {
                Directory.CreateDirectory(configPath);
            }
            string imagePath = Path.Combine(configPath, imageName);
            if (File.Exists(imagePath))
            {
                FileInfo info = new FileInfo(imagePath);
                long imageSize = info.Length;
                // A zero-length file is deleted and treated as absent, so execution falls through
                // to the online fetch.
                if (imageSize <= 0)
                {
                    File.Delete(imagePath);
                }
                else
                {
                    // A non-empty local file is read, cached and returned.
                    _mImages.Add(imageName, YImage.FromFile(imagePath));
                    return _mImages[imageName];
                }
            }
            // Offline with no usable local file, the result is null. Online, YImage.FromResource
            // is asked for the same path, and only non-null images are cached.
            if (YCache.Cache.Online)
            {
                Image image = YImage.FromResource(imagePath);
               if (image != null)
                {
                    _mImages.Add(imageName, image);
                    return _mImages[imageName];
                }
            }
            // Misses are not cached, so a later call for the same name tries again.
            return null;
        }

        /// <summary>
        /// 处理图文混排的点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImageTextItemClick(object sender, EventArgs e)
        {
            // Image and caption both carry the node in Tag; any other sender or a null tag does
            // nothing.
            object tag = null;
            PictureBox item = sender as PictureBox;
            if (item != null)
            {
                tag = item.Tag;
            }
            else {
                Label label = sender as Label;
                if (label != null)
                {
                    tag = label.Tag;
                }
            }
            if (tag == null)
            {
                return;
            }
            FileItems data = (FileItems)tag;
            // Opens the clicked node like any other navigation, making it the current page unless
            // it is a data node.
            ShowNext(data);
        }


        /// <summary>
        /// 处理文本的点击
        /// </summary>
        /// <param name="item"></param>
        /// <param name="left"></param>
        private void OnTextItemClick(object item, bool left)
        {
            CLabelTextText label = item as CLabelTextText;
            if (label == null)
            {
                return;
            }

            object tag = label.Tag;
            if (tag == null)
            {
                return;
            }

            // A right click acts only when RightText is non-empty, which CreateTextLabel sets only
            // for items with the help attribute.
            if (left == false)
            {
                //说明为右侧
                if (!string.IsNullOrEmpty(label.RightText))
                {
                    // The help file name comes from the help attribute, and an empty value means
                    // nothing is opened.
                    string xmlName = YMap.GetString(((FileItems)tag).Attributes, ItemMarks.AttrHelp, "");
                    if (!string.IsNullOrEmpty(xmlName))
                    {
                        //_mXmlPath 类似 CarType/staticpage/th
                        string searchXml = _mXmlPath.Replace("static/", "");
                        // The help file is looked up under the diagnosis root. The image folder is
                        // the directory of the same relative name under the business image root,
                        // so an xmlName of "a/b.xml" gives a folder ending in searchXml/a.
                        string helpPath = Path.Combine(Path.Combine(Resource.GetWebDiagnosisPath(), searchXml), xmlName);
                        string imagePath = Path.Combine(Path.Combine(Resource.GetWebBusinessImage(), searchXml), xmlName);
                        var fileInfo = new FileInfo(imagePath);
                        imagePath = fileInfo.DirectoryName;
                        if (!string.IsNullOrEmpty(helpPath))
                        {
                            // Opens the help page with PageAntiSteel passed as the origin form id.
                            ShowHelp(helpPath, imagePath, MainFrame.PageAntiSteel);
                        }
                    }
                }
            }
            else
            {
                // A left click navigates into the node, like a tile click.
                FileItems data = (FileItems)tag;
                ShowNext(data);
            }
        }

        /// <summary>
        /// 显示帮助
        /// </summary>
        /// <param name="helpPath">帮助界面路径</param>
        /// <param name="imagePath">图片文件夹路径</param>
        /// <param name="fromForm">来源于哪个界面</param>
        private void ShowHelp(string helpPath, string imagePath, int fromForm)
        {
            // The help page receives these four values under these keys, including whether this is
            // the user guide.
            _mMainForm.ShowPanel(MainFrame.PageHelp, new Dictionary<string, object>
            {
                {"help", helpPath},
                {"imagePath", imagePath},
                {"form", fromForm},
                {"isUserGuide", _mIsUserGuide}
            });
        }

        /// <summary>
        /// 设置车型和功能Id然后进入诊断界面
        /// </summary>
        /// <param name="module">模块名</param>
        /// <param name="carType">车型</param>
        /// <param name="functionId">功能Id</param>
        /// <param name="lic">授权</param>
        /// <param name="dev">设备文件目录</param>
        /// <param name="xml">库文件路径</param>
        /// <param name="menual">用户指导信息</param>
        private void LoadBusiness(string module, string carType, string functionId, string lic, string dev, string xml, string menual)
        {
            // The DeviceManager.Manager fields are set before the page switch so the business page
            // can read them; only module and car type also go in the parameter dictionary.
            DeviceManager.Manager.BusinessLicense = lic;
            DeviceManager.Manager.BusinessDevFile = dev;
            DeviceManager.Manager.BusinessCarType = carType;
            DeviceManager.Manager.BusinessFunctionId = functionId;
            DeviceManager.Manager.BusinessModuleName = module;
            DeviceManager.Manager.BusinessXml = xml;
            DeviceManager.Manager.BusinessMenual = menual;
            _mMainForm.ShowPanel(MainFrame.PageBusiness, new Dictionary<string, object>
            {
                {"module", module},
                {"carType", carType}
            });
        }

        #region 界面布局

        /// <summary>
        /// Created in InitializeComponent: the title bar docks top, the hidden back bar docks
        /// bottom, and panelWeb fills the rest and holds all rendered content.
        /// </summary>
        private CTitle titleBar;
        private Label backBar;
        private Panel panelWeb;
        
        /// <summary>
        /// Starts at 100, above the fixed tab indices 0, 4 and 5 that InitializeComponent assigns.
        /// </summary>
        private int _indexOfTab = 100;

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when disposing is true, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBar = new CTitle();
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
            this.backBar.BackColor = System.Drawing.Color.FromArgb(40, 88, 138);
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
            this.panelWeb.MouseEnter += this.OnMouseEnter;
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

        #endregion
    }
}

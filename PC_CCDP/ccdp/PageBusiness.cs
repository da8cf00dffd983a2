/*
 * Shows a car type's menu tree as a scrolling list of rows, one row per child node, and lets the
 * user go down a level, go back, open help or start a function. Display loads the root node and
 * seeds the title stack with "MENU". ShowNext pushes a title and ResetListboxItems rebuilds the
 * rows, while OnTitleLeftClick pops a title and finds the level above through the ExtraData of the
 * first row. Entries whose N flag is set go through StartNode, which checks binding, the notice
 * result, the license path and the .dev file before passing a bundle to the main frame. License
 * download callbacks post numbered messages through HandleMessage, so the UI work runs on the
 * form's thread.
 */
using CCDPBaseControl;
using ValtaNo;
using CCDPRefDll;
using CCDPRefDll.CCDPFileReader;
using CCDPRefDll.CCDPFileReader.XML;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using static CCDPRefDll.PC_CCDP.device.DiagnosisResource;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP;
using PC_CCDP.function.hex;
using PC_CCDP.layer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace PC_CCDP.ccdp
{
    public class PageBusiness : BoxedForm
    {
        /// <summary>
        /// Owning frame, used to switch panels and to read the notice result in StartNode.
        /// </summary>
        private readonly MainFrame _mMainForm;

        /// <summary>
        /// Stack of titles for the levels entered, where the last entry is the title of the level
        /// shown. Display seeds it with "MENU", ShowNext pushes, and OnTitleLeftClick pops. Backing
        /// out while it is already empty leaves the page.
        /// </summary>
        private readonly List<string> _mParents;

        /// <summary>
        /// Root node for the current car type, set by Display. Going back falls back to it when no
        /// parent can be resolved.
        /// </summary>
        private XMLNode _mRootNode;

        /// <summary>
        /// Row last clicked whose node has N set. ColorItem colors it and then clears this field,
        /// so each click is colored at most once.
        /// </summary>
        private CLabelTextText _mCurrentItem;

        /// <summary>
        /// Message codes for HandleMessage. InnerHandleMessage has branches only for codes 2, 3, 4,
        /// 5 and 10, so posting 0 or 1 does nothing.
        /// </summary>
        private const int WhatQueryAuthorizeInformation = 0;

        private const int WhatShowAuthorizeInformation = 1;

        private const int WhatUpdateAuthorizeFile = 2;

        private const int WhatUpdateAuthorizeFileDone = 3;

        private const int WhatError = 4;

        private const int WhatLicNotFound = 5;

        /// <summary>
        /// Posted when the user backs out past the top level, before the device state is reset.
        /// </summary>
        private const int WhatNeedUptoOSS = 10;

        private System.ComponentModel.IContainer components = null;

        private Label backBar;

        private CTitle ccdpTitleBar;

        private Panel panelListbox;

        public PageBusiness(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            _mParents = new List<string>();
            _mCurrentItem = null;

            // InitializeComponent must run first, because the title bar and back bar setup use the
            // controls it creates.
            InitializeComponent();
            InitializeTitleBar();
            InitializeOtherBar();
            // The wheel scrolls the list through YScroll with a step of 5. The focus call lets
            // wheel events reach the panel.
            panelListbox.MouseWheel += OnMouseWheel;
            panelListbox.Focus();
        }

        /// <summary>
        /// Shows the voltage with one decimal on the right of the title bar, so 12.46 becomes "12.5
        /// v". Zero or negative readings keep the previous text.
        /// </summary>
        public void UpdateVoltage(float voltage)
        {
            if (voltage > 0.0f)
            {
                ccdpTitleBar.Xbuilder.ModifyRightText(voltage.ToString("F1") + " v");
            }
        }

        /// <summary>
        /// Resets navigation to the top level: it clears the stack, seeds "MENU", selects the car
        /// type resource, queries the root for that path and lists its children under moduleName.
        /// </summary>
        public void Display(string moduleName, string carType)
        {
            _mParents.Clear();
            _mParents.Add("MENU");
            MResource.SetCarTypeResource(carType);
            _mRootNode = MResource.QueryCarType(_mParents);

            ResetListboxItems(moduleName, _mRootNode);
        }

        /// <summary>
        /// Marks the result on the remembered row and does nothing when no row is remembered. When
        /// ok is true it uses InactiveCaption colors and appends " √". Otherwise it restores the
        /// default item colors and removes the mark.
        /// </summary>
        public void ColorItem(bool ok)
        {
            if (_mCurrentItem != null)
            {
                if (ok)
                {
                    _mCurrentItem.ItemBackgroundColor = SystemColors.InactiveCaption;
                    _mCurrentItem.ItemHoverColor = SystemColors.InactiveCaption;
                    // This guard keeps a second ok report for the same row from adding another
                    // mark.
                    if (!YString.EndWith(_mCurrentItem.LeftText, "√", true))
                    {
                        _mCurrentItem.LeftText = _mCurrentItem.LeftText + " √";
                    }
                }
                else
                {
                    _mCurrentItem.ItemBackgroundColor = YColor.ItemColor.BackgroundColor;
                    _mCurrentItem.ItemHoverColor = YColor.ItemColor.HoverColor;
                    if (YString.EndWith(_mCurrentItem.LeftText, "√", true))
                    {
                        // TrimEnd removes every trailing '√' and space, so "Unlock √" becomes
                        // "Unlock" again. Spaces that ended the text before the mark are removed
                        // too.
                        _mCurrentItem.LeftText = _mCurrentItem.LeftText.TrimEnd("√ ".ToCharArray());
                    }
                }

                _mCurrentItem.RefreshItemColor();
                _mCurrentItem.Refresh();
                _mCurrentItem = null;
            }
        }

        /// <summary>
        /// Page id that StartNode passes to ShowPanel when a function starts.
        /// </summary>
        public int BusinessPage()
        {
            return MainFrame.PageBusinessAntisteel;
        }

        private void InitializeTitleBar()
        {
            // The back arrow in the title bar runs the same logic as the bottom back bar.
            ccdpTitleBar.Xbuilder.SetLeftImage(Properties.Resources.backward, 20,
                    (it, lf) =>
                    {
                        OnTitleLeftClick();
                        return true;
                    }
                )
                .Build();
        }

        /// <summary>
        /// Goes up one level by popping the current title. If a title is left, the listed node is
        /// read from the first row's ExtraData, and its Parent is shown under that title. If that
        /// fails, the root is shown. Example: the stack ["MENU","Keys"] becomes ["MENU"] and lists
        /// the parent of the Keys node. At the top level, ["MENU"] becomes [] and lists the root
        /// again, so only a second press leaves the page.
        /// </summary>
        private void OnTitleLeftClick()
        {
            if (_mParents.Count > 0)
            {
                _mParents.RemoveAt(_mParents.Count - 1);
                if (_mParents.Count > 0)
                {
                    string titText = _mParents[_mParents.Count - 1];
                    // Every row of a level carries the same ExtraData, the node whose children are
                    // listed, so any one row is enough.
                    CLabelTextText text = panelListbox.Controls.Count > 0 ? panelListbox.Controls[0] as CLabelTextText : null;
                    if (text != null)
                    {
                        XMLNode node = (XMLNode) text.ExtraData;
                        if (node != null)
                        {
                            node = node.Parent;
                            if (node != null)
                            {
                                ResetListboxItems(titText, node);
                                return;
                            }
                        }
                    }
                }

                if (_mRootNode != null)
                {
                    ResetListboxItems(DeviceManager.Manager.BusinessModuleName, _mRootNode);
                    return;
                }
            }
            // Leaves the page. It notifies the frame, clears the loaded device name and flag,
            // stops the bootstrap and resets the broadcast, empties the stack, then shows the
            // anti-steel page.
            HandleMessage(WhatNeedUptoOSS);

            DeviceManager.Manager.HasLoadDev = false;
            DeviceManager.Manager.LoadDevName = "";
            DeviceManager.Manager.Device.bootstrap_stop();
            DeviceManager.Manager.Device.broadcast_reset();
            _mParents.Clear();

            _mMainForm.ShowPanel(MainFrame.PageAntiSteel, null);
        }

        /// <summary>
        /// The back bar starts hidden, and its click behaves like the title arrow. Height and
        /// colors set here replace the designer values, for example 48 instead of 53.
        /// </summary>
        private void InitializeOtherBar()
        {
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

        private void ThreadDownloadAuthorizedFile()
        {
            // Asks the server for this device id's authorized files. ProcessAuthorizedFile gets
            // the outcome.
            DiagnosisClient.QueryAuthorizedFile(YCacheFunction.Device.GetDeviceId(), ProcessAuthorizedFile);
        }

        /// <summary>
        /// On success the message is the JSON payload. On failure the message text is shown to the
        /// user as it is.
        /// </summary>
        private void ProcessAuthorizedFile(bool status, string message)
        {
            if (status)
            {
                DownloadAuthorizedFile(message);
            }
            else
            {
                YMessageBox.ShowInformation(message, null);
            }
        }

        /// <summary>
        /// Deletes the folder named after the JSON deviceId under the license path, including its
        /// contents, then posts WhatUpdateAuthorizeFileDone.
        /// </summary>
        private void DownloadAuthorizedFile(string message)
        {
            JsonObject jobj = new JsonObject(message);
            string deviceId = jobj.Get("deviceId");
            JsonArray jModules = jobj.GetArray("modules");

            string deviceDir = Resource.GetLicensePath();
            deviceDir = Path.Combine(Resource.GetLicensePath(), deviceId);
            if (Directory.Exists(deviceDir))
            {
                Directory.Delete(deviceDir, true);
            }

            HandleMessage(WhatUpdateAuthorizeFileDone);
        }

        private void ProcessAuthorizedFile2(bool status, string message)
        {
            if (status)
            {
                DownloadAuthorizedFile2(message);
            }
            else
            {
                YMessageBox.ShowInformation(message, null);
            }
        }

        /// <summary>
        /// Clears the device's license folder, then walks the modules and keeps only those whose
        /// functionId equals BusinessLicense. Each kept module is downloaded, then
        /// WhatUpdateAuthorizeFile is posted. A failed download ends the loop, and its error
        /// callback posts WhatError. If no module matched, WhatLicNotFound is posted instead of the
        /// done message.
        /// </summary>
        private void DownloadAuthorizedFile2(string message)
        {
            JsonObject jobj = new JsonObject(message);
            string deviceId = jobj.Get("deviceId");
            JsonArray jModules = jobj.GetArray("modules");

            string deviceDir = Resource.GetLicensePath();
            deviceDir = Path.Combine(Resource.GetLicensePath(), deviceId);
            if (Directory.Exists(deviceDir))
            {
                Directory.Delete(deviceDir, true);
            }

            bool updated = false;
            for (int i = 0; i < jModules.Length(); i++)
            {
                JsonObject jModule = jModules.GetObject(i);
                string functionId = jModule.Get("functionId");
                if (functionId != DeviceManager.Manager.BusinessLicense)
                {
                    continue;
                }

                // This is set before the download, so a matching module whose download fails still
                // counts as found, and the done message is still posted.
                updated = true;
                string path = jModule.Get("path");
                if (!DiagnosisClient.DownloadLicense(deviceId, functionId, path, null, error =>
                {
                    HandleMessage(WhatError, error);
                }))
                {
                    break;
                }

                HandleMessage(WhatUpdateAuthorizeFile, functionId);
            }

            if (!updated)
            {
                HandleMessage(WhatLicNotFound);
                return;
            }

            HandleMessage(WhatUpdateAuthorizeFileDone);
        }

        /// <summary>
        /// Hands the message to the UI thread with BeginInvoke and returns without waiting. The
        /// message is dropped when the form is disposed or has no window handle, since BeginInvoke
        /// needs a handle.
        /// </summary>
        private void HandleMessage(int what, object param = null)
        {
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }

            DelegateHandleMessage dhm = InnerHandleMessage;
            BeginInvoke(dhm, new object[] { what, param });
        }

        /// <summary>
        /// Runs on the UI thread. It dispatches on the code, and param carries the function id or
        /// the error text as a string.
        /// </summary>
        private void InnerHandleMessage(int what, object param)
        {
            if (what == WhatUpdateAuthorizeFile)
            {
                string functionId = (string)param;
                HandleUpdateAuthorizeFile(functionId);
                return;
            }

            if (what == WhatUpdateAuthorizeFileDone)
            {
                HandleUpdateAuthorizeFileDone();
                return;
            }

            if (what == WhatError)
            {
                string error = (string)param;
                HandleShowError(error);
                return;
            }

            if (what == WhatLicNotFound)
            {
                // Builds the prompt by filling the NoLic format with the license code as {0} and
                // its module name as {1}, then adds the IfBuy line. Yes opens the add-license
                // page, and No shows this page again.
                string title = YTextMap.Get(YStrings.Tips.Incorrect.NoLic);
                string menual = LicenseFiles.LicenseModuleName(DeviceManager.Manager.BusinessLicense);
                title = string.Format(title, DeviceManager.Manager.BusinessLicense, menual);
                title = title + "\r\n";
                title = title + YTextMap.Get(YStrings.AddLicense.IfBuy);
                DialogResult dr = YMessageBox.ShowChooseYesNo(title, null);
                if (dr == DialogResult.Yes)
                {
                    _mMainForm.ShowPanel(MainFrame.PageAddLicense, null);
                }
                else
                {
                    _mMainForm.ShowPanel(MainFrame.PageBusiness, null);
                }
                return;
            }

            if (what == WhatNeedUptoOSS)
            {
                // Hands off to the main frame before OnTitleLeftClick resets the device.
                _mMainForm.HandleNeedUpToOSS();
            }
        }

        private void HandleShowError(string error)
        {
            YMessageBox.ShowWarn(error, null);
        }

        private void HandleUpdateAuthorizeFile(string functionId)
        {

        }

        private void HandleUpdateAuthorizeFileDone()
        {

        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            // Focus follows the pointer onto the list so the wheel keeps scrolling it.
            panelListbox.Focus();
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            YScroll.Scroll(panelListbox, e, 5);
        }

        /// <summary>
        /// Rebuilds the rows for the children of node; a null node leaves the list unchanged. Each
        /// row's Tag is its child, used on click, and its ExtraData is node, used by back. A
        /// literal "\n" in the text becomes a line break in rows and a space in the title.
        /// </summary>
        private void ResetListboxItems(string parent, XMLNode node)
        {

            if (node == null)
            {
                return;
            }

            panelListbox.SuspendLayout();
            panelListbox.Controls.Clear();

            List<Control> ctrls = new List<Control>();
            foreach (XMLNode item in node.Child)
            {
                CLabelTextText text = CreateItem(item.Value.Replace("\\n", "\n"), HasHelp(item));
                text.Tag = item;
                text.ExtraData = node;
                ctrls.Add(text);
            }
            // With Dock Top, the last control in the collection docks first and appears on top.
            // Reversing the list keeps the XML order from top to bottom.
            ctrls.Reverse();

            panelListbox.Controls.AddRange(ctrls.ToArray());

            panelListbox.ResumeLayout();
            panelListbox.Focus();
            // Set after layout resumes, so each new level starts at its first row.
            panelListbox.VerticalScroll.Value = 0;
            ccdpTitleBar.Xbuilder.ModifyMiddleText(parent.Replace("\\n", " "));
            ccdpTitleBar.Refresh();
        }

        /// <summary>
        /// True only when Attr is not empty and YImage does not treat it as an image. Such rows
        /// show the Help text on the right.
        /// </summary>
        private bool HasHelp(XMLNode item)
        {
            if (item == null)
            {
                return false;
            }

            string attr = item.Attr;
            if (string.IsNullOrEmpty(attr))
            {
                return false;
            }

            if (YImage.IsImage(attr))
            {
                return false;
            }

            return true;
        }

        private CLabelTextText CreateItem(string text, bool hasHelp)
        {
            // The left text takes 80% of the width. Height 64 is the row height, because Dock Top
            // keeps the height and stretches the width.
            CLabelTextText cLabel = new CLabelTextText
            {
                Dock = DockStyle.Top,
                LeftText = text,
                LeftWidthPercent = 0.8F,

            };
            cLabel.RightText = hasHelp ? YTextMap.Get(YStrings.Business.Help) : "";
            cLabel.ShowBottomLine = true;
            cLabel.ShowTopLine = false;
            cLabel.ShowSperateLine = false;
            // _tabIndex is static and shared by all instances, so rows get unique names and tab
            // indexes such as cLabelTextText10, then cLabelTextText11.
            cLabel.Name = @"cLabelTextText" + _tabIndex;
            cLabel.Location = new Point(0, 0);
            cLabel.Size = new Size(447, 64);
            cLabel.TabIndex = _tabIndex++;
            cLabel.OnItemClick += OnItemClick;
            cLabel.MouseEnter += OnMouseEnter;
            return cLabel;
        }

        private void OnItemClick(object sender, bool left)
        {
            CLabelTextText cLabel = sender as CLabelTextText;
            if (cLabel == null)
            {
                return;
            }
            XMLNode item = (XMLNode)cLabel.Tag;
            // A click on the help text opens help. Every other click
            // continues as a normal selection.
            if (!left && !string.IsNullOrEmpty(cLabel.RightText))
            {
                ShowHelp(item);
                return;
            }

            // Only rows whose node has N set are remembered for ColorItem, so a later result
            // colors the row that started the function.
            if (item.N)
            {
                _mCurrentItem = cLabel;
            }
            else
            {
                _mCurrentItem = null;
            }

            ShowNext(item);
        }

        /// <summary>
        /// Turns Attr into a path relative to the web diagnosis folder. Leading slashes are
        /// stripped so that Path.Combine does not treat it as rooted. Example:
        /// ":DBTable/help/a.html" gives "DBTable/help/a.html", then "help/a.html". The bundle also
        /// gives the current car type's image folder and this page's id as "form".
        /// </summary>
        private void ShowHelp(XMLNode item)
        {
            string attr = item.Attr;
            attr = attr.TrimStart(":".ToCharArray());
            attr = attr.Replace("DBTable/", "");
            attr = attr.TrimStart("/\\".ToCharArray());

            string help = Path.Combine(Resource.GetWebDiagnosisPath(), attr);

            string imagePath = Path.Combine(Resource.GetWebBusinessImage(), DeviceManager.Manager.BusinessCarType);
            Dictionary<string, object> bundle = new Dictionary<string, object>();
            bundle.Add("help", help);
            bundle.Add("imagePath", imagePath);
            bundle.Add("form", MainFrame.PageBusiness);
            _mMainForm.ShowPanel(MainFrame.PageHelp, bundle);
        }

        /// <summary>
        /// Handles three cases. An entry equal to the localized OpenHexEditor text opens a modal
        /// hex editor and disposes it afterwards. N set goes to StartNode. Any other entry pushes
        /// its title and lists its children. A null item is ignored.
        /// </summary>
        private void ShowNext(XMLNode item)
        {
            if (item != null)
            {
                if (item.Value.Equals(YTextMap.Get(YStrings.Business.OpenHexEditor)))
                {
                    FormHexEditor form = new FormHexEditor(_mMainForm);
                    form.SetPopupButtonState(false, true, false, true, true, true, true);
                    form.ShowDialog();
                    form.Dispose();
                    return;
                }

                if (item.N)
                {
                    StartNode(item);
                    return;
                }

                _mParents.Add(item.Value);
                ResetListboxItems(item.Value, item);
            }
        }

        /// <summary>
        /// Returns the trimmed element name, or "" for a null element or an empty name. ElementText
        /// does the same for the inner text.
        /// </summary>
        private static string ElementName(XmlElement element)
        {
            if (element == null)
            {
                return "";
            }

            string name = element.Name;
            if (!string.IsNullOrEmpty(name))
            {
                return name.Trim();
            }

            return "";
        }

        private static string ElementText(XmlElement element)
        {
            if (element == null)
            {
                return "";
            }

            string val = element.InnerText;
            if (!string.IsNullOrEmpty(val))
            {
                return val.Trim();
            }

            return "";
        }

        /// <summary>
        /// Searches the XML file at BusinessMenual for a second-level child of an "item" element
        /// that holds a third-level element whose "lic" and "dev" children equal BusinessLicense
        /// and BusinessDevFile. It returns that child's name value, read from its outer XML. It
        /// returns null when the path is empty or the file is missing. It returns "" when nothing
        /// matches or loading fails.
        /// </summary>
        private string GetMenualLicenseName()
        {
            string _mFunctionCode = DeviceManager.Manager.BusinessLicense;
            string _mDevFile = DeviceManager.Manager.BusinessDevFile;
            string _mMenualPath = DeviceManager.Manager.BusinessMenual;
            if (string.IsNullOrEmpty(_mMenualPath))
            {
                return null;
            }
           
            if (!File.Exists(_mMenualPath))
            {
                return null;
            }

            Dictionary<string, XmlItem> dicFullItems = new Dictionary<string, XmlItem>();

            XmlDocument oDocXml = new XmlDocument();
            try
            {
                oDocXml.Load(_mMenualPath);
                XmlNodeList oNodes1 = oDocXml.GetElementsByTagName("item");
                if (oNodes1.Count > 0)
                {
                    foreach (XmlElement element1 in oNodes1)
                    {
                        XmlNodeList oNodes2 = element1.ChildNodes;
                        foreach (XmlElement item2 in oNodes2)
                        {
                            XmlNodeList oNodes3 = item2.ChildNodes;
                            //每一个item
                            XmlItem currItem = new XmlItem();
                            foreach (XmlElement item3 in oNodes3)
                            {
                                XmlNodeList oNodesChild = item3.ChildNodes;

                                string _mItemName = "";
                                string _mItemDev = "";

                                foreach (XmlElement item4 in oNodesChild)
                                {
                                    string childName = ElementName(item4);
                                    if (childName == "lic")
                                    {
                                        _mItemName = ElementText(item4);
                                    }
                                    if (childName == "dev")
                                    {
                                        _mItemDev = ElementText(item4);
                                    }
                                }

                                if (_mItemName == _mFunctionCode && _mItemDev == _mDevFile)
                                {
                                    //找到了
                                    string _mItemSignature = item2.OuterXml;
                                    int iSigIndex = _mItemSignature.IndexOf("item name=");
                                    XmlDocument tempXml = new XmlDocument();
                                    tempXml.LoadXml(_mItemSignature);
                                    XmlNodeList oNodes4 = tempXml.GetElementsByTagName("item");
                                    JsonObject jSign = new JsonObject(_mItemSignature);
                                    string _mItemName2 = jSign.Get("name");


                                    // Splits the outer XML on spaces and takes the first token
                                    // containing "name=". It drops five characters and the quotes,
                                    // so the token name="Remote" gives Remote.
                                    string[] dataArray = _mItemSignature.Split(' ');
                                    foreach (string key in dataArray)
                                    {
                                        if (key.Contains("name="))
                                        {
                                            return key.Substring(5).Trim(new char[] { '\"' });
                                        }
                                    }
                                    return "";
                                }
                            }
                        }
                    }
                } 
            }
            catch (Exception e)
            {
                // Load and parse errors are only written to the console, and the method then
                // returns "".
                Console.WriteLine(e.Message);
            }
            return "";
        }

        /// <summary>
        /// Starts the function for a node. It refuses when the device is not bound, and it stops
        /// when the notice page was not confirmed. It then resolves the license and .dev paths and
        /// opens the business page with a bundle.
        /// </summary>
        private void StartNode(XMLNode item)
        {

            XMLNodeInfo xmlnode = item.GetXmlNodeInfo();
            string value = xmlnode.value;
            string json = xmlnode.datas;
            string address = xmlnode.address;
            string ecu = xmlnode.ecu;
            string pub = xmlnode.pub;

            if (DeviceManager.Manager.IsBindStatusNone)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Business.TipBusiness3), null);
                return;
            }

            _mMainForm.ShowPanel(MainFrame.PageAntiSteelNotice, null);
            // mbNoticeOK is read right after the notice page is shown. If it is false, this page
            // is shown again and nothing starts.
            if (!_mMainForm.mbNoticeOK)
            {
                _mMainForm.ShowPanel(MainFrame.PageBusiness, null);
                return;
            }

            //文件是否存在
            string authorizedFilePath = Path.Combine(Resource.GetLicensePath(),
                 YCacheFunction.Device.GetDeviceId() + "\\" + DeviceManager.Manager.BusinessLicense + ".lic");
            string devFilePath = Path.Combine(Resource.GetWebDevPath(), 
                DeviceManager.Manager.BusinessDevFile + ".dev");

            // The license is first looked for as license path\deviceId\code.lic. If that is
            // missing and the code starts with "00", code.lic directly under the license path is
            // used; for code 0012 this is <lic>\0012.lic. All00 ends false when neither exists,
            // yet "lic" in the bundle still gets the last path tried.
            bool All00 = true;
            if (!File.Exists(authorizedFilePath))
            {
                if (DeviceManager.Manager.BusinessLicense.StartsWith("00"))
                {                 
                    string AllLicense00FilePath = Path.Combine(Resource.GetLicensePath(),
                        DeviceManager.Manager.BusinessLicense + ".lic");
                    authorizedFilePath = AllLicense00FilePath;
                    if (!File.Exists(authorizedFilePath))
                    {
                        All00 = false;
                    }
                }
                else
                {
                    All00 = false;
                }
            }

            if (!All00)
            {
                string licenseName = DeviceManager.Manager.BusinessLicense;
                string deviceId = YCacheFunction.Device.GetDeviceId();
            }

            // A missing .dev file is downloaded to its path when online. When offline, or when the
            // download fails, NoDev is shown and this page is shown again.
            if (!File.Exists(devFilePath))
            {
                if (YCache.Cache.Online)
                {
                    if (ResourceDownloader.DownloadResource(devFilePath) == false)
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NoDev), null);
                        _mMainForm.ShowPanel(MainFrame.PageBusiness, null);
                        return;
                    }
                }
                else
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NoDev), null);
                    _mMainForm.ShowPanel(MainFrame.PageBusiness, null);
                    return;
                }
            }

            PCLogger.Debug("CarType:" + DeviceManager.Manager.BusinessCarType);
            PCLogger.Debug("PUB:" + pub);
            PCLogger.Debug("ECU:" + ecu);

            // The target page reads these keys. "lic" and "dev" are full file paths, and
            // "address", "pub" and "ecu" come from the clicked node's info.
            string xml = DeviceManager.Manager.BusinessXml;
            Dictionary<string, Object> bundle = new Dictionary<string, Object>();
            bundle.Add("functionId", DeviceManager.Manager.BusinessFunctionId);
            bundle.Add("carType", DeviceManager.Manager.BusinessCarType);
            bundle.Add("module", DeviceManager.Manager.BusinessModuleName);
            bundle.Add("address", address);
            bundle.Add("pub", pub);
            bundle.Add("ecu", ecu);
            bundle.Add("lic", authorizedFilePath);
            bundle.Add("dev", devFilePath);
            bundle.Add("xml", xml);

            _mMainForm.ShowPanel(BusinessPage(), bundle);
        }

        /// <summary>
        /// Disposes the designer container before the base form.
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
        /// Designer layout: a title bar docked on top, the back bar at the bottom and a scrolling
        /// list filling the rest. panelListbox is added first, so it docks last and its Fill takes
        /// only the space the other two leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.backBar = new System.Windows.Forms.Label();
            this.panelListbox = new System.Windows.Forms.Panel();
            this.ccdpTitleBar = new ValtaNo.CTitle();
            this.SuspendLayout();
            // 
            // backBar
            // 
            this.backBar.BackColor = System.Drawing.Color.FromArgb(40, 88, 138);
            this.backBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.backBar.Font = new System.Drawing.Font("Consolas", 12F);
            this.backBar.Location = new System.Drawing.Point(0, 795);
            this.backBar.Name = "backBar";
            this.backBar.Size = new System.Drawing.Size(514, 53);
            this.backBar.TabIndex = 2;
            this.backBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelListbox
            // 
            this.panelListbox.AutoScroll = true;
            this.panelListbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelListbox.Location = new System.Drawing.Point(0, 48);
            this.panelListbox.Name = "panelListbox";
            this.panelListbox.Size = new System.Drawing.Size(514, 747);
            this.panelListbox.TabIndex = 8;
            this.panelListbox.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // ccdpTitleBar
            // 
            this.ccdpTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ccdpTitleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.ccdpTitleBar.Location = new System.Drawing.Point(0, 0);
            this.ccdpTitleBar.Name = "ccdpTitleBar";
            this.ccdpTitleBar.Size = new System.Drawing.Size(514, 48);
            this.ccdpTitleBar.TabIndex = 7;
            // 
            // PageBusiness
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 848);
            this.Controls.Add(this.panelListbox);
            this.Controls.Add(this.ccdpTitleBar);
            this.Controls.Add(this.backBar);
            this.Name = "PageBusiness";
            this.Text = "PageBusiness";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Starts at 10, grows by one per created row across all instances and is never reset.
        /// </summary>
        private static int _tabIndex = 10;

        /// <summary>
        /// Matches InnerHandleMessage, so BeginInvoke can pass what and param as the argument
        /// array.
        /// </summary>
        private delegate void DelegateHandleMessage(int what, object param = null);
    }
}

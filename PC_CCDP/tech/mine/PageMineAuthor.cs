/*
 * Shows the connected device's authorization list as rows in a scrollable panel. On load, rows are
 * built from a cached JSON file named after the device id in the license path, or a server query
 * is started when no cache exists. Worker threads only post a message code to HandleMessage, which
 * queues it onto the UI thread with BeginInvoke, and InnerHandleMessage dispatches on the What
 * constants. A successful query rewrites the cache, rebuilds the panel with one CLabelTextAuthor
 * row per distinct function id, and refills mFunList. The opaque layer covers the panel while this
 * work runs, and later resizes rebuild the rows from the cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using PC_CCDP.layer;
using CCDPBaseControl;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.tools;
using YTool = CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.http;

using Point = System.Drawing.Point;
using Common = CCDPRefDll.PC_CCDP.CCDPCommon.Common;

namespace PC_CCDP.tech.mine
{
    public class PageMineAuthor : BoxedForm
    {
        /// <summary>
        /// Static, so it is shared by every instance of this page and grows by one for each row
        /// created, across reloads and instances.
        /// </summary>
        private static int _tabIndex = 30;
        private readonly MainFrame _mMainFrame;

        /// <summary>
        /// Overlay placed over panelDevices while a list loads. It is hidden when a list is built,
        /// when a query fails, and when the download loop finishes.
        /// </summary>
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        /// <summary>
        /// Upper-cased function ids of the rows currently shown. It is replaced on each list build
        /// and read by IsLicenseFileExist.
        /// </summary>
        private List<string> mFunList;
        /// <summary>
        /// True from the moment HandleQueryAuthorizeInformation sends its request until
        /// ProcessAuthorizedInformation runs. OnTitleRightClick checks it so a second query is not
        /// started.
        /// </summary>
        private bool bSendReturn;

        /// <summary>
        /// Codes for HandleMessage. Code 1 carries the reply JSON, 2 a function id and 4 an error
        /// text; 0 and 3 carry nothing.
        /// </summary>
        private const int WhatQueryAuthorizeInformation = 0; // 查询授权信息 ！！！
        private const int WhatShowAuthorizeInformation = 1; // 展示授权信息 ！！！
        private const int WhatUpdateAuthorizeFile = 2; // 更新授权文件
        private const int WhatUpdateAuthorizeFileDone = 3; // 授权文件更新完成
        private const int WhatError = 4; // 错误显示

        public PageMineAuthor(MainFrame mainFrame)
        {
            _mMainFrame = mainFrame;

            InitializeComponent();
            InitializeText();
            InitializeTitlebar();
            // Wheel events over the panel are routed to YScroll. The panel gets focus so that it
            // receives them.
            panelDevices.MouseWheel += OnMouseWheel;
            panelDevices.Focus();

            Resize += PageMineAuthor_Resize;
        }

        /// <summary>
        /// 进入页面 
        /// </summary>
        /// <param name="param"></param>
        public override void OnEnter(Dictionary<string, object> param)
        {

        }

        // Read From List File
        public void ReadList()
        {
            Resource.GetLicensePath();
            // The cache file is "<license path>/<device id>.list". StreamReader throws when it is
            // missing, so Load and Resize check File.Exists before calling here.
            StreamReader sr = new StreamReader(Path.Combine(Resource.GetLicensePath(), YCacheFunction.Device.GetDeviceId()) + ".list");
            var info = sr.ReadToEnd();
            sr.Close();

            // Expects an object whose "modules" array holds entries with functionId, functionName,
            // functionNameEn, authorized, authorizedTime, className and classNameEn.
            JsonObject json = new JsonObject(info);
            JsonArray array = json.GetArray("modules");

            panelDevices.ResumeLayout();
            // Disposing a control removes it from its parent's collection, so taking index 0 each
            // pass empties the panel.
            while (panelDevices.Controls.Count > 0)
            {
                panelDevices.Controls[0].Dispose();
            }

            var itemList = new List<Control>();
            
            var ulist = new List<string>();
            if (mFunList != null)
            {
                mFunList.Clear();
            }
            mFunList = new List<string>();
            for (var i = 0; i < array.Length(); i++)
            {
                var item = array.GetObject(i);

                string functionId = item.Get("functionId");
                string authdModuleName = item.Get("functionName");
                string authdModuleNameEn = item.Get("functionNameEn");
                int authorized = item.GetInt("authorized", 0);
                string authorizedTime = item.Get("authorizedTime");
                string className = item.Get("className");
                string classNameEn = item.Get("classNameEn");
                var fileStatus = "";
                bool isAuthorized = false;
                // A missing "authorized" value reads as 0. Only exactly 1 counts as authorized;
                // any other value gets the not-downloaded text, which CreateItem2 shows in red.
                if (authorized == 1)
                {
                    isAuthorized = true;
                    fileStatus = YTextMap.Get(YStrings.Authorize.AuthFileYetDownload);
                }
                else
                {
                    isAuthorized = false;
                    fileStatus = YTextMap.Get(YStrings.Authorize.AuthFileNotDownload);
                }
                // Ids are compared upper-cased, so "ab01" and "AB01" count as one id and only the
                // first entry is shown.
                if (!ulist.Contains(functionId.ToUpper()))
                {
                    mFunList.Add(functionId.ToUpper());
                    CLabelTextAuthor row = CreateItem2(YCacheFunction.Device.GetDeviceId(), functionId, authdModuleName, authdModuleNameEn, isAuthorized, fileStatus, authorizedTime, className, classNameEn, i);
                    itemList.Add(row);

                    ulist.Add(functionId.ToUpper());
                }
            }

            // Docking stacks Top controls starting from the last one in the collection. Reversing
            // the list puts the first JSON entry at the top.
            itemList.Reverse();
            panelDevices.Controls.AddRange(itemList.ToArray());

            panelDevices.ResumeLayout();
            panelDevices.Focus();

            _mLayer.HideOpaqueLayer();
        }

        public void UpdateList()
        {
            // The worker only posts WhatQueryAuthorizeInformation. The request itself is sent on
            // the UI thread by HandleQueryAuthorizeInformation.
            new Thread(ThreadAuthorizeInformation).Start();
        }

        private void PageMineAuthor_Load(object sender, EventArgs e)
        {
            // With a connected device this starts a server query. Meanwhile the code below shows
            // cached rows at once, and the reply replaces them later.
            InitializeInformation();
            bSendReturn = false;

            Resource.GetLicensePath();
            var sFullPath = Path.Combine(Resource.GetLicensePath(), YCacheFunction.Device.GetDeviceId());
            windowInited = false;

            if (File.Exists(sFullPath + ".list"))
            {
                ReadList();
            }
            else
            {
                UpdateList();
            }

            windowInited = true;
        }

        private void PageMineAuthor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Gives the main frame back a resizable border when this page closes.
            _mMainFrame.FormBorderStyle = FormBorderStyle.Sizable;
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            panelDevices.Focus();
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            YTool.YScroll.Scroll(panelDevices, e, 5);
        }

        private void InitializeTitlebar()
        {
            // Back, add-license and refresh actions. HandleQueryAuthorizeInformation reduces the
            // bar to the title alone during a query, and this method is called again afterwards to
            // restore the buttons.
            ccdpTitleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Title.AuthTitle), 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) =>
                {
                    OnTitleLeftClick();
                    return true;
                })
                .SetLeftText2(YTextMap.Get(YStrings.AddLicense.TipAddLicense), 70, (it, lf) =>
                {
                    OnTitleLeft2Click();
                    return true;
                })
                .SetRightText(YTextMap.Get(YStrings.Authorize.AuthUpdate), 50, (it, lf) =>
                {
                    OnTitleRightClick();
                    return true;
                }).Build();
        }

        private void OnTitleLeftClick()
        {
            // Shows the target page first, then closes and disposes this one. FormClosing restores
            // the frame border in between.
            _mMainFrame.ShowPanel(MainFrame.PageMine);
            Close();
            Dispose(true);
        }

        private void OnTitleLeft2Click()
        {
            _mMainFrame.ShowPanel(MainFrame.PageAddLicense);
            Close();
            Dispose(true);
        }

        private void OnTitleRightClick()
        {
            // Checks run in this order: device connected, diagnosis server reachable by ping, then
            // the overlay and a progress notice.
            if (!YCacheFunction.Device.IsConnected())
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Authorize.AuthNotConnected));
            }
            else
            {
                if (!YPing.ping_host(YCache.Cache.DiagnosisServer.Host, YCache.Cache.DiagnosisServer.Port))
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NetLinkFail));
                    return;
                }

                _mLayer.ShowOpaqueLayer(panelDevices);
                // While a query is pending, only the notice is shown again and no new thread
                // starts. The overlay stays until the pending reply hides it.
                if (!bSendReturn)
                {
                    if (YCache.Cache.Language == Lang.LanguageChn)
                    {
                        YSelectMessageBox2.ShowInfor("正在获取服务器授权列表...", this);
                    }
                    else
                    {
                        YSelectMessageBox2.ShowInfor("refreshing license now ...", this);
                    }
                }
                else
                {
                    if (YCache.Cache.Language == Lang.LanguageChn)
                    {
                        YSelectMessageBox2.ShowInfor("正在获取服务器授权列表...", this);
                    }
                    else
                    {
                        YSelectMessageBox2.ShowInfor("refreshing license now ...", this);
                    }
                    return;
                }

                // Rows are removed before the new query, so the panel stays empty until the reply
                // arrives.
                panelDevices.ResumeLayout();
                while (panelDevices.Controls.Count > 0)
                {
                    panelDevices.Controls[0].Dispose();
                }

                new Thread(ThreadAuthorizeInformation).Start();
            }
        }

        private void InitializeText()
        {
            // Left empty here; InitializeInformation writes the device id into it only when a
            // device is connected.
            labelDevice.LeftWidthPercent = 0.8f;
            labelDevice.LeftText = "";

            labelCurrent.Text = YTextMap.Get(YStrings.Authorize.AuthCurrent) + YCacheFunction.Device.GetDeviceName();
            labelList.Text = YTextMap.Get(YStrings.Authorize.AuthAlready);
        }

        private void InitializeInformation()
        {
            // Without a device there is no id label and no query, but Load can still read the
            // cached list.
            if (!YCacheFunction.Device.IsConnected())
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotConnectDevice));
                return;
            }

            labelDevice.LeftText = YTextMap.Get(YStrings.Authorize.AuthDeviceId) + YCacheFunction.Device.GetDeviceId();

            _mLayer.ShowOpaqueLayer(panelDevices);

            new Thread(ThreadAuthorizeInformation).Start();
        }

        private void ThreadAuthorizeInformation()
        {
            // Runs on a worker thread. All UI work happens later on the UI thread through
            // HandleMessage.
            HandleMessage(WhatQueryAuthorizeInformation);
        }

        private void ThreadDownloadAuthorizedFile()
        {
            // Asks the client for this device's license files. ProcessAuthorizedFile receives the
            // status and reply text.
            DiagnosisClient.QueryAuthorizedFile(YCacheFunction.Device.GetDeviceId(), ProcessAuthorizedFile);
        }

        /// <summary>
        /// Lets BeginInvoke call InnerHandleMessage with its two arguments.
        /// </summary>
        private delegate void DelegateHandleMessage(int what, object param = null);

        private void HandleMessage(int what, object param = null)
        {
            // If the form is disposed or has no handle yet, the message is dropped. A reply that
            // arrives after the page has closed does nothing.
            if (IsDisposed || !base.IsHandleCreated)
            {
                return;
            }
            DelegateHandleMessage d = InnerHandleMessage;
            // BeginInvoke queues the call and returns without waiting. Messages posted from one
            // thread run on the UI thread in the order they were posted.
            BeginInvoke(d, new[] { what, param });
        }

        private void InnerHandleMessage(int what, object param)
        {
            // Unknown codes are ignored. Each param cast assumes a string, or null for codes
            // without data.
            switch (what)
            {
                case WhatQueryAuthorizeInformation:
                    {
                        HandleQueryAuthorizeInformation();
                        break;
                    }

                case WhatShowAuthorizeInformation:
                    {
                        var message = (string)param;
                        HandleShowAuthorizeInformation(message);
                        break;
                    }

                case WhatUpdateAuthorizeFile:
                    {
                        var functionId = (string)param;
                        HandleUpdateAuthorizeFile(functionId);
                        break;
                    }

                case WhatUpdateAuthorizeFileDone:
                    {
                        HandleUpdateAuthorizeFileDone();
                        break;
                    }

                case WhatError:
                    {
                        var error = (string)param;
                        HandleShowError(error);
                        break;
                    }
            }
        }

        private void HandleQueryAuthorizeInformation()
        {
            // With no device connected, no request is sent and bSendReturn stays unchanged.
            if (!YCacheFunction.Device.IsConnected())
            {
                return;
            }
            // Set before the request is sent, so refresh clicks during the query only show the
            // notice again.
            bSendReturn = true;

            string deviceId = YCacheFunction.Device.GetDeviceId();
            ccdpTitleBar.RemoveAll();
            ccdpTitleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Title.AuthTitle), 128, 128);

            // On success, the reply is reposted to the UI thread as WhatShowAuthorizeInformation.
            DiagnosisClient.QueryAuthorizedInformation2(deviceId, ProcessAuthorizedInformation);
        }

        private void ProcessAuthorizedInformation(bool status, string message)
        {
            if (status)
            {
                HandleMessage(WhatShowAuthorizeInformation, message);
            }
            else
            {
                // The list is not touched on failure, so the previous rows stay visible; the
                // overlay and the progress notice of the query are closed.
                YSelectMessageBox2.CloseDialog();
                _mLayer.HideOpaqueLayer();
                InitializeTitlebar();
                YMessageBox.ShowInformation(message);
            }
            // Cleared after both outcomes. On success this happens before the posted message has
            // run.
            bSendReturn = false;
        }

        private void HandleShowAuthorizeInformation(string message)
        {
            var sFullPath = Resource.GetLicensePath();
            // The old cache is deleted, and delete errors are ignored. The StreamWriter then
            // creates the file or overwrites it.
            sFullPath = Path.Combine(Resource.GetLicensePath(), YCacheFunction.Device.GetDeviceId());
            if (File.Exists(sFullPath + ".list"))
            {
                try
                {
                    File.Delete(sFullPath + ".list");
                }
                catch { }
            }
            StreamWriter swTmp = new StreamWriter(sFullPath + ".list");
            swTmp.Write(message);
            swTmp.Close();

            // The reply is written to the cache before it is parsed, so ReadList and Resize later
            // read exactly this text.
            JsonObject jsobj = new JsonObject(message);

            JsonArray array = jsobj.GetArray("modules");
            // Closes the progress notice opened by OnTitleRightClick.
            YSelectMessageBox2.CloseDialog();

            panelDevices.ResumeLayout();
            while (panelDevices.Controls.Count > 0)
            {
                panelDevices.Controls[0].Dispose();
            }

            var itemList = new List<Control>();
            var ulist = new List<string>();
            if (mFunList != null)
            {
                mFunList.Clear();
            }
            mFunList = new List<string>();
            for (var i = 0; i < array.Length(); i++)
            {
                var item = array.GetObject(i);

                string functionId = item.Get("functionId");
                string authdModuleName = item.Get("functionName");
                string authdModuleNameEn = item.Get("functionNameEn");
                int authorized = item.GetInt("authorized", 0);
                string authorizedTime = item.Get("authorizedTime");
                string className = item.Get("className");
                string classNameEn = item.Get("classNameEn");
                var fileStatus = "";
                bool isAuthorized = false;
                if (authorized == 1)
                {
                    isAuthorized = true;
                    fileStatus = YTextMap.Get(YStrings.Authorize.AuthFileYetDownload);
                }
                else
                {
                    isAuthorized = false;
                    fileStatus = YTextMap.Get(YStrings.Authorize.AuthFileNotDownload);
                }
                // An id already added, in any case, is skipped, so the first entry for an id
                // wins. The index i still counts skipped entries.
                if (!ulist.Contains(functionId.ToUpper()))
                {
                    mFunList.Add (functionId.ToUpper());
                    CLabelTextAuthor row = CreateItem2(YCacheFunction.Device.GetDeviceId(), functionId, authdModuleName, authdModuleNameEn, isAuthorized, fileStatus, authorizedTime, className, classNameEn, i);
                    itemList.Add(row);

                    ulist.Add(functionId.ToUpper());
                }
            }

            // Reversed for the same docking reason as in ReadList, so the first JSON entry shows
            // at the top.
            itemList.Reverse();
            panelDevices.Controls.AddRange(itemList.ToArray());

            panelDevices.ResumeLayout();
            panelDevices.Focus();

            _mLayer.HideOpaqueLayer();

            // Restores the title bar buttons that HandleQueryAuthorizeInformation removed.
            InitializeTitlebar();
        }

        private void ProcessAuthorizedFile(bool status, string message)
        {
            if (status)
            {
                // On success, the reply JSON is handed to the download loop; on failure, its text
                // is shown to the user.
                DownloadAuthorizedFile(message);
            }
            else
            {
                YMessageBox.ShowInformation(message);
            }
        }

        private void DownloadAuthorizedFile(string message)
        {
            // Expects a "deviceId" and a "modules" array whose entries have "functionId" and
            // "path".
            var jsonObject = new JsonObject(message);

            var deviceId = jsonObject.Get("deviceId");
            var modules = jsonObject.GetArray("modules");
            for (var i = 0; i < modules.Length(); i++)
            {
                var item = modules.GetObject(i);
                var functionId = item.Get("functionId");
                var path = item.Get("path");
                // A false result stops the loop, so the remaining modules are not downloaded.
                // Errors reported through the callback are posted as WhatError.
                if (!DiagnosisClient.DownloadLicense(deviceId, functionId, path, null, error =>
                {
                    HandleMessage(WhatError, error);
                }))
                {
                    break;
                }

                HandleMessage(WhatUpdateAuthorizeFile, functionId);
            }
            // Posted even after a break, so the overlay is always hidden when the loop ends.
            HandleMessage(WhatUpdateAuthorizeFileDone);
        }

        private void HandleShowError(string error)
        {
            YMessageBox.ShowWarn(error);
        }

        private void HandleUpdateAuthorizeFile(string functionId)
        {
            // Marks the rows whose Tag matches the given id, setting LeftText5 to the downloaded
            // text in blue.
            foreach (var item in panelDevices.Controls)
            {
                var row = item as CLabelTextAuthor;
                if (row != null && YTool.YString.Compare(row.Tag.ToString(), functionId, true))
                {
                    row.LeftText5 = YTextMap.Get(YStrings.Authorize.AuthFileYetDownload);
                    row.LeftText5Color = Color.Blue;
                }
            }
        }

        private void HandleUpdateAuthorizeFileDone()
        {
            _mLayer.HideOpaqueLayer();
        }

        /// <summary>
        /// Builds a row of fixed height 100 whose file status comes from IsLicenseFileExist. The
        /// initial y is 160 + index * 100, for example 360 for index 2; Top docking then decides
        /// the final position.
        /// </summary>
        private CLabelTextAuthor CreateItem(string deviceId, string functionId, string functionName, string functionNameEn, string authorizedTime, int index)
        {
            var item = new CLabelTextAuthor
            {
                BottomLineColor = Common.YColor.LineColor,
                BottomLineWidth = 1,
                Dock = DockStyle.Top,
                ItemBkColor = Common.YColor.ItemColor.BackgroundColor,
                ItemCursor = Cursors.Hand,
                LeftText = YTextMap.Get(YStrings.Authorize.AuthFunctionId) + functionId,
                LeftText2 = YTextMap.Get(YStrings.Authorize.AuthFunctionName) + (YTextMap.IsChn ? functionName : functionNameEn),
                LeftText3 = YTextMap.Get(YStrings.Authorize.AuthAuthTime) + authorizedTime,
                LeftText4 = YTextMap.Get(YStrings.Authorize.AuthFileStatus),
                LeftText5 = IsLicenseFileExist(deviceId, functionId) ? YTextMap.Get(YStrings.Authorize.AuthFileYetDownload) : YTextMap.Get(YStrings.Authorize.AuthFileNotDownload),
                LeftText5Color = IsLicenseFileExist(deviceId, functionId) ? Color.Blue : Color.Red,
                LeftTextColor = Common.YColor.MajorTextColor,
                LeftTextFont = Common.YFont.TextFont12,
                LeftTextPadding = 24,
                Location = new Point(0, 160 + index * 100),
                Name = functionId + ": " + functionName,
                ShowBottomLine = true,
                ShowTopLine = false,
                Size = new Size(500, 100),
                TabIndex = _tabIndex++,
                TopLineColor = Common.YColor.LineColor,
                TopLineWidth = 1,
                Tag = functionId
            };
            item.MouseEnter += OnMouseEnter;
            return item;
        }

        /// <summary>
        /// Estimates how many lines the module-name text needs at the parent's current width. It
        /// needs Parent to be set, because Parent.Width is read.
        /// </summary>
        public int GetLinesCount(string str)
        {
            string authdModuleName = YTextMap.Get(YStrings.Authorize.AuthModuleName);
            if (str.Length > authdModuleName.Length)
            {
                // Drops the label prefix. For example, a 5-character prefix in a 12-character
                // string leaves the last 7 characters. A string no longer than the prefix is kept
                // whole.
                str = str.Substring(authdModuleName.Length, (str.Length - authdModuleName.Length));
            }

            var font = Common.YFont.TextFont11;

            Graphics graphics = this.CreateGraphics();

            // w1 measures a two-character sample used as a margin. w2 and w3 both measure the
            // label prefix.
            int w1 = (int)Tools.MeasureSize(graphics, font, "中A").Width;
            int totalWidth = (int)Tools.MeasureSize(graphics, font, str).Width;

            int w2 = (int)Tools.MeasureSize(graphics, font, authdModuleName).Width;

            // 如果最外层容器 移出界面，那么宽度则变成maxwidth
            int sMax = 17;
            int maxwidth = Bounds.Width - sMax;

            maxwidth = Parent.Width - sMax;
            var lines = 1;

            int w3 = (int)Tools.MeasureSize(graphics, font, YTextMap.Get(YStrings.Authorize.AuthModuleName)).Width;

            // Example: parent width 515 gives maxwidth 498. With w3 = 80 the threshold is 394, so
            // a 420-pixel text plus w1 = 20 (440) is split at 498 - 24 - 20 - 80 = 374 pixels.
            if (totalWidth + w1 >= (maxwidth - 24 - w3))
            {
                lines = Tools.SplitLinesWithWidth(graphics, font, str, maxwidth - 24 - w1 - w2).Count;
            }

            graphics.Dispose();

            return lines;
        }

        /// <summary>
        /// Builds a row whose height follows GetLinesCount, with the module name on top and the
        /// file status in RightText4.
        /// </summary>
        private CLabelTextAuthor CreateItem2(string deviceId, string functionId, string functionName, string functionNameEn,
            bool isAuthorized, string authorized, string authorizedTime, string className, string classNameEn, int index)
        {
       
            // 仅仅授权，再无其他特殊
            bool showText = true;
            // Only the exact strings "0001" and "0002" turn ShowText off; the comparison is
            // case-sensitive.
            if (functionId == "0001")
            {
                showText = false;
            }
            if (functionId == "0002")
            {
                showText = false;
            }

            int pw = this.Parent.Width;
            // Each extra line adds 25 pixels to the height, so 3 lines give 100 + 2 * 25 = 150.
            int lines = GetLinesCount(YTextMap.Get(YStrings.Authorize.AuthModuleName) + (YTextMap.IsChn ? className : classNameEn));
           
            var item = new CLabelTextAuthor
            {

                BottomLineColor = Common.YColor.LineColor,
                BottomLineWidth = 1,
                parentWidth = pw,
                Dock = DockStyle.Top,
                ItemBkColor = Common.YColor.ItemColor.BackgroundColor,
                ItemCursor = Cursors.Hand,
                LeftText = YTextMap.Get(YStrings.Authorize.AuthModuleName) + (YTextMap.IsChn ? className : classNameEn),
                LeftText2 = YTextMap.Get(YStrings.Authorize.AuthFunctionId) + "  " + functionId,
                LeftText3 = YTextMap.Get(YStrings.Authorize.AuthAuthTime) + authorizedTime,
                RightText4Color = isAuthorized ? Color.Blue : Color.Red,
                LeftText4 = YTextMap.Get(YStrings.Authorize.AuthFileStatus),
                RightText4 = authorized,
                LeftTextColor = Common.YColor.MajorTextColor,
                LeftTextFont = Common.YFont.TextFont12,
                LeftTextPadding = 24,
                Location = new Point(0, 160 + index * 100),
                Name = functionId + ": " + functionName,
                ShowBottomLine = true,
                ShowTopLine = false,
                Size = new Size(500, 100 + (lines - 1) * 25),
                TabIndex = _tabIndex++,
                TopLineColor = Common.YColor.LineColor,
                TopLineWidth = 1,
                Tag = functionId, // 功能函数id
                ShowText5 = false,
                ShowText = showText,
            };
            item.MouseEnter += OnMouseEnter;
            return item;
        }
        private bool windowInited;
        // 窗口宽度发生变化，重新绘制界面 !!!
        private int formWidth;
        /// <summary>
        /// windowInited is false during Load, so resizes caused by loading are ignored. The first
        /// resize after that only records the width. Later ones rebuild the rows from the cached
        /// list, when there is one, because row heights depend on the parent's width.
        /// </summary>
        private void PageMineAuthor_Resize(object sender, EventArgs e)
        {
            if (windowInited)
            {
                // On the first resize after Load, formWidth is 0, so no rebuild happens. Later
                // rebuilds need the cache file and also run when only the height changes.
                if (formWidth != 0 && File.Exists(Path.Combine(Resource.GetLicensePath(), YCacheFunction.Device.GetDeviceId()) + ".list"))
                {
                    _mLayer.ShowOpaqueLayer(this.panelDevices);
                    ReadList();
                    _mLayer.HideOpaqueLayer();
                }

                formWidth = this.Width;
            }
        }

        private bool IsLicenseFileExist(string deviceId, string functionId)
        {
            
            // Both checks test mFunList, whose ids are upper-cased, so an id with lower-case
            // letters is never found.
            if (functionId.StartsWith("00") && IsSpecialLicenseFileExist(functionId))
            {
                return true;
            }

            if (mFunList == null) { return false; } // 可能还为空
            if (mFunList.Contains(functionId))
            {
                return true;
            }

            return false;
        }

        private bool IsSpecialLicenseFileExist(string functionId)
        {
            if (mFunList == null) { return false; }
            if (mFunList.Contains(functionId))
            {
                return true;
            }

            return false;
        }

        private System.ComponentModel.IContainer components;
        private CTitle ccdpTitleBar;
        private Label labelCurrent;
        private Label labelLine;
        private Panel panelName;
        private CLabelTextText labelDevice;
        private Panel panelCurrent;
        private Panel panelTitle;
        private Label labelList;
        private Panel panelDevices;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the controls added last dock first, so the title bar comes first, then the
        /// device panel, then the list label, and panelDevices fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.ccdpTitleBar = new CTitle();
            this.labelCurrent = new Label();
            this.labelLine = new Label();
            this.panelName = new Panel();
            this.labelDevice = new CLabelTextText();
            this.panelCurrent = new Panel();
            this.panelTitle = new Panel();
            this.labelList = new Label();
            this.panelDevices = new Panel();
            this.panelName.SuspendLayout();
            this.panelCurrent.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // ccdpTitleBar
            // 
            this.ccdpTitleBar.Dock = DockStyle.Top;
            this.ccdpTitleBar.Font = new Font("Consolas", 9F);
            this.ccdpTitleBar.Location = new Point(0, 0);
            this.ccdpTitleBar.Name = "ccdpTitleBar";
            this.ccdpTitleBar.Size = new Size(515, 48);
            this.ccdpTitleBar.TabIndex = 1;
            // 
            // labelCurrent
            // 
            this.labelCurrent.Dock = DockStyle.Fill;
            this.labelCurrent.Font = new Font("Consolas", 12F);
            this.labelCurrent.Location = new Point(0, 0);
            this.labelCurrent.Margin = new Padding(0);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.Padding = new Padding(24, 0, 0, 0);
            this.labelCurrent.Size = new Size(515, 44);
            this.labelCurrent.TabIndex = 9;
            this.labelCurrent.Text = "当前设备";
            this.labelCurrent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelLine
            // 
            this.labelLine.BackColor = Color.Silver;
            this.labelLine.Dock = DockStyle.Bottom;
            this.labelLine.Location = new Point(0, 44);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new Size(515, 1);
            this.labelLine.TabIndex = 8;
            this.labelLine.Text = "label1";
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.labelDevice);
            this.panelName.Dock = DockStyle.Fill;
            this.panelName.Location = new Point(0, 45);
            this.panelName.Name = "panelName";
            this.panelName.Size = new Size(515, 46);
            this.panelName.TabIndex = 1;
            // 
            // labelDevice
            // 
            this.labelDevice.BottomLineColor = Color.Silver;
            this.labelDevice.BottomLineWidth = 1;
            this.labelDevice.Dock = DockStyle.Fill;
            this.labelDevice.ExtraData = null;
            this.labelDevice.ItemBackgroundColor = Color.White;
            this.labelDevice.ItemCursor = Cursors.Hand;
            this.labelDevice.ItemHoverColor = Color.WhiteSmoke;
            this.labelDevice.LeftText = "Left Text";
            this.labelDevice.LeftTextColor = SystemColors.ControlText;
            this.labelDevice.LeftTextFont = new Font("Consolas", 12F);
            this.labelDevice.LeftTextPadding = 24;
            this.labelDevice.LeftWidthPercent = 0.6834952F;
            this.labelDevice.Location = new Point(0, 0);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.RightText = "";
            this.labelDevice.RightTextColor = SystemColors.ControlText;
            this.labelDevice.RightTextFont = new Font("Consolas", 12F);
            this.labelDevice.RightTextPadding = 24;
            this.labelDevice.ShowBottomLine = true;
            this.labelDevice.ShowSperateLine = false;
            this.labelDevice.ShowTopLine = false;
            this.labelDevice.Size = new Size(515, 46);
            this.labelDevice.TabIndex = 0;
            this.labelDevice.TopLineColor = Color.Silver;
            this.labelDevice.TopLineWidth = 1;
            // 
            // panelCurrent
            // 
            this.panelCurrent.BackColor = Color.White;
            this.panelCurrent.Controls.Add(this.panelName);
            this.panelCurrent.Controls.Add(this.panelTitle);
            this.panelCurrent.Dock = DockStyle.Top;
            this.panelCurrent.Location = new Point(0, 48);
            this.panelCurrent.Name = "panelCurrent";
            this.panelCurrent.Size = new Size(515, 91);
            this.panelCurrent.TabIndex = 4;
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.labelCurrent);
            this.panelTitle.Controls.Add(this.labelLine);
            this.panelTitle.Dock = DockStyle.Top;
            this.panelTitle.Location = new Point(0, 0);
            this.panelTitle.Margin = new Padding(0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new Size(515, 45);
            this.panelTitle.TabIndex = 0;
            // 
            // labelList
            // 
            this.labelList.Dock = DockStyle.Top;
            this.labelList.Font = new Font("Consolas", 10F);
            this.labelList.Location = new Point(0, 139);
            this.labelList.Name = "labelList";
            this.labelList.Padding = new Padding(24, 0, 0, 0);
            this.labelList.Size = new Size(515, 39);
            this.labelList.TabIndex = 7;
            this.labelList.Text = "设备授权";
            this.labelList.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelDevices
            // 
            this.panelDevices.AutoScroll = true;
            this.panelDevices.Dock = DockStyle.Fill;
            this.panelDevices.Location = new Point(0, 178);
            this.panelDevices.Name = "panelDevices";
            this.panelDevices.Size = new Size(515, 288);
            this.panelDevices.TabIndex = 8;
            this.panelDevices.MouseEnter += new EventHandler(this.OnMouseEnter);
            // 
            // PageMineAuthor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(515, 466);
            this.Controls.Add(this.panelDevices);
            this.Controls.Add(this.labelList);
            this.Controls.Add(this.panelCurrent);
            this.Controls.Add(this.ccdpTitleBar);
            this.Name = "PageMineAuthor";
            this.Text = "PageMineAuthor";
            this.FormClosing += new FormClosingEventHandler(this.PageMineAuthor_FormClosing);
            this.Load += new EventHandler(this.PageMineAuthor_Load);
            this.panelName.ResumeLayout(false);
            this.panelCurrent.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

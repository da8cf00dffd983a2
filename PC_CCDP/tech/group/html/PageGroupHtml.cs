/*
 * Shows the technician's group list in an embedded browser and opens a group chat when the page
 * asks for one. The title bar is built in the constructor, with the add button depending on the
 * current user's role or Id, while the browser is created only when the form loads. Page-load and
 * script callbacks are posted through HandleMessage and handled in OnInvokeMessage. There they
 * either hide the loading layer or act on a "sendGroup" command.
 */
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;
using PC_CCDP.web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PC_CCDP.tech.group.html {
    /// <summary>
    /// Lists the technician's groups in a web page and opens a group chat when the page sends
    /// "sendGroup".
    /// </summary>
    public class PageGroupHtml : BoxedForm {
        private readonly MainFrame _mMainFrame;
        readonly OpaqueCommand _mLayer = new OpaqueCommand();
        private ChromiumWebBrowser _browser;

        private const int WhatLoadFinish = 1;
        private const int WhatCommand = 2;

        private IContainer components;
        private CTitle ccdpTitleBar;
        private Panel panelGroups;

        /// <summary>
        /// InitializeTitleBar uses the title bar that InitializeComponent creates, so these two
        /// calls must keep this order.
        /// </summary>
        public PageGroupHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitleBar();
        }

        private void PageGroupList_Load(object sender, EventArgs e) {
            InitializeCommand();
        }

        /// <summary>
        /// _browser is only assigned in the Load handler, so this relies on Load having run before
        /// the form closes.
        /// </summary>
        private void PageGroupList_FormClosing(object sender, FormClosingEventArgs e) {
            _browser.Dispose();
        }

        private void InitializeTitleBar() {
            // 只有普通管理员和指定用户能建群，其他人不能创建
            Image rightImage = null;
            // rightImage stays null, so no add icon is shown, unless the current user is an
            // administrator or the account with Id 19. When there is no current user, no icon is
            // shown either.
            if(YCache.Cache.Self != null) {
                if(YCache.Cache.Self.Role == YConstan.Role.RoleAdmin || YCache.Cache.Self.Id == 19) {
                    rightImage = Properties.Resources.add;
                }
            }
            ccdpTitleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Title.Groups), 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) => {
                    _mMainFrame.ShowPanel(MainFrame.PageTech);
                    return true;
                })
                .SetRightImage(rightImage, 20, (it, lf) => {
                    _mMainFrame.ShowPanel(MainFrame.PageAddGroup);
                    return true;
                }).Build();
        }

        /// <summary>
        /// Called from the Load handler, so the group list URL is requested and a new browser
        /// created each time the form loads.
        /// </summary>
        private void InitializeCommand() {
            // The layer stays up until FrameLoadEnd hides it.
            _mLayer.ShowOpaqueLayer(panelGroups, 125);
            string url = TechnicianClient.Web.GetGroupListUrl();

            _browser = new ChromiumWebBrowser(url);
            // Camel-casing is off, so the page must call the bound methods with their C# casing.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs),
                new BindingOptions {CamelCaseJavascriptNames = false});
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelGroups.Controls.Add(_browser);
        }

        /// <summary>
        /// FrameLoadEnd fires once per finished frame, so the layer is hidden and the simulated
        /// click repeated for each frame.
        /// </summary>
        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatLoadFinish);
        }

        /// <summary>
        /// The mark and content are posted through HandleMessage so they are handled in
        /// OnInvokeMessage instead of on the calling thread.
        /// </summary>
        private void FnFromJs(string mark, string content) {
            HandleMessage(WhatCommand, mark, content);
        }

        /// <summary>
        /// param[0] is the mark and param[1] the content, as FnFromJs posts them. Unknown codes
        /// fall through and do nothing.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param) {
            switch(what) {
                case WhatLoadFinish: {
                    HandleLoadFinish();
                    break;
                }
                case WhatCommand: {
                    HandleJavascriptCommand((string)param[0], (string)param[1]);
                    break;
                }
            }
        }

        private void HandleLoadFinish() {
            _mLayer.HideOpaqueLayer();
            YWinApi.SimulationClick(Width, ccdpTitleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content) {
            if(YString.Compare(mark, "sendGroup")) {
                // content is "id\nname". For example, "12\nOps" gives id "12" and name "Ops", and
                // a missing part becomes "".
                string[] parts = YString.Split(content, "\n".ToCharArray());
                string id = YArray.AtItem(parts, 0, "");
                string name = YArray.AtItem(parts, 1, "");
                // The group id and name travel under the userId and userName keys, and the
                // conversation type marks the chat as a group.
                _mMainFrame.ShowPanel(MainFrame.PageChat, new Dictionary<string, object> {
                    {"userId", id},
                    {"userName", name},
                    {"conversationType", ChatCommand.ChatCategoryGroup},
                    {"isChat", true},
                    {"isFromNormalGroup", true}  // 构建自己已经创建的群聊名片，从群列表打开群聊
                });
            }
        }

        /// <summary>
        /// Only the designer components are disposed here. The browser is disposed when the form
        /// closes.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fill panel is added before the title bar, so the 48-pixel title bar docks at the top
        /// and the list fills the remaining 557 pixels of the 605-pixel client area.
        /// </summary>
        private void InitializeComponent() {
            ccdpTitleBar = new CTitle();
            panelGroups = new Panel();
            SuspendLayout();
            // ccdpTitleBar
            ccdpTitleBar.Dock = DockStyle.Top;
            ccdpTitleBar.Font = new Font("Consolas", 9F);
            ccdpTitleBar.Location = new Point(0, 0);
            ccdpTitleBar.Name = "ccdpTitleBar";
            ccdpTitleBar.Size = new Size(452, 48);
            ccdpTitleBar.TabIndex = 0;
            // panelGroups
            panelGroups.AutoScroll = true;
            panelGroups.BackColor = SystemColors.ButtonHighlight;
            panelGroups.Dock = DockStyle.Fill;
            panelGroups.Location = new Point(0, 48);
            panelGroups.Name = "panelGroups";
            panelGroups.Size = new Size(452, 557);
            panelGroups.TabIndex = 4;
            // PageGroupHtml
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(452, 605);
            Controls.Add(panelGroups);
            Controls.Add(ccdpTitleBar);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            Name = "PageTechnicianGroup";
            Text = "群列表";
            FormClosing += PageGroupList_FormClosing;
            Load += PageGroupList_Load;
            ResumeLayout(false);
        }

        /// <summary>
        /// GetMessageAsync waits about 10 ms and then returns a fixed string.
        /// </summary>
        public class AsyncBoundObject {
            public async Task<string> GetMessageAsync() {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }
    }
}

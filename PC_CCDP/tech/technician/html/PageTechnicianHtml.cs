/*
 * Shows the technician friend list as a web page under a title bar and turns page actions into
 * navigation through MainFrame. Load creates the Chromium browser with an overlay covering it
 * until the first frame finishes, and OnEnter reloads the list when Cache.RefreshFriend is set.
 * Page script calls Fn with a mark and content, which is posted through HandleMessage and
 * dispatched in OnInvokeMessage. "sfaq" and "tfaq" query the server and post the reply back the
 * same way, where it becomes a group chat of the returned members plus the current user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValtaNo;
using CCDPRefDll.PC_CCDP;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using static CCDPRefDll.PC_CCDP.common.YCache;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;
using PC_CCDP.tech.chat;
using static PC_CCDP.tech.chat.RongCloud;
using PC_CCDP.web;

namespace PC_CCDP.tech.technician.html {
    public class PageTechnicianHtml : BoxedForm {
        public class AsyncBoundObject {
            public async System.Threading.Tasks.Task<String> GetMessageAsync() {
                await System.Threading.Tasks.Task.Delay(10);
                return "Hello from C#!";
            }
        }

        private readonly MainFrame _mMainFrame;
        private ChromiumWebBrowser _browser;
        /// <summary>
        /// Message codes for OnInvokeMessage; each must stay distinct from the others in this
        /// class.
        /// </summary>
        private const int WhatCreateSaleGroup = 2;
        private const int WhatCreateTechSupportGroup = 3;

        private const int WhatHideLayer = 4;
        private const int WhatCommand = 5;

        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        private IContainer components;
        private CTitle cTitle;
        private Panel panelContent;
        private Panel panelFriend;

        public PageTechnicianHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitlebar();
        }

        /// <summary>
        /// Relies on _browser created in Load. The flag is cleared before reloading, so one refresh
        /// request causes one reload.
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param) {
            YWinApi.SimulationClick(SystemInformation.VerticalScrollBarWidth, cTitle.Height);
            if (Cache.RefreshFriend) {
                Cache.RefreshFriend = false;
                string url = TechnicianClient.Web.GetFriendListUrl();
                _browser.Load(url);
            }
        }

        private void PageTechnician_Load(object sender, EventArgs e) {
            InitializeInformation();
        }

        private void PageTechnician_FormClosing(object sender, FormClosingEventArgs e) {
            _browser.Dispose();
        }

        private void InitializeTitlebar() {
            cTitle.Xbuilder.
                SetMiddle(YStrings.Title.Technicians, 128, 128).
                Build();
        }

        private void InitializeInformation() {
            // The overlay sits over panelFriend until OnLoadingFinish hides it on the first
            // finished frame.
            _mLayer.ShowOpaqueLayer(panelFriend, 125, true);
            string url = TechnicianClient.Web.GetFriendListUrl();
            _browser = new ChromiumWebBrowser(url);
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs), new BindingOptions {
                CamelCaseJavascriptNames = false,
            });
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelFriend.Controls.Add(_browser);
        }

        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatHideLayer);
        }

        /// <summary>
        /// Page script entry point; mark and content are handed on through HandleMessage and cast
        /// back in that order by OnInvokeMessage.
        /// </summary>
        private void FnFromJs(string mark, string content) {
            HandleMessage(WhatCommand, mark, content);
        }

        public override void OnInvokeMessage(int what, params object[] param) {
            if (what == WhatCreateSaleGroup) {
                HandleCreateSaleGroup((string) param[0]);
            } else if (what == WhatCreateTechSupportGroup) {
                HandleCreateTechSupportGroup((string) param[0]);
            } else if (what == WhatHideLayer) {
                HandleHideLayer();
            } else if (what == WhatCommand) {
                HandleJavascriptCommand((string) param[0], (string) param[1]);
            }
        }

        /// <summary>
        /// Shows the chat bottom button before any check, so it appears even when the reply is
        /// empty or its status is not ok. Members are the userId of each entry in the content
        /// array.
        /// </summary>
        private void HandleCreateSaleGroup(string content) {
            _mMainFrame.ShowChatBottomButton();
            if (string.IsNullOrEmpty(content)) {
                return;
            }
            JsonObject job = new JsonObject(content);
            if (!YString.Compare(job.Get("status"), "ok", true)) {
                return;
            }
            JsonArray memberList = job.GetArray("content");
            List<string> principalIdList = new List<string>();
            for (int i = 0; i < memberList.Length(); i++) {
                JsonObject element = memberList.GetObject(i);
                principalIdList.Add(element.Get("userId"));
            }
            // The current user's id is added after the returned members so the creator is always
            // in the group.
            principalIdList.Add(YParser.ParseToString(Cache.Self.Id));
            // Example: with Self.Id 42 the id is PrivateSaleGroupBenchmark + 42, so the same user
            // always targets the same sale group id.
            int saleGroupId = ChatCommand.PrivateSaleGroupBenchmark + Cache.Self.Id;
            string saleGroupName = Cache.Self.NickName + YTextMap.Get(YStrings.Chat.SaleSupportSuffix);
            // The chat page opens only when creation reports success; otherwise nothing further
            // happens.
            bool created = RongC.MGroup.Create(principalIdList, saleGroupId.ToString(), saleGroupName);
            if (created) {
                Dictionary<string, object> args = new Dictionary<string, object> {
                    {"userId", saleGroupId},
                    {"userName", saleGroupName},
                    {"isChat", true},
                    {"conversationType", ChatCommand.ChatCategoryGroup},
                    {"private", ChatMessageParser.FmtPrivateGroupCreate(saleGroupId.ToString(), saleGroupName,
                        CachedImage.DefaultGroupName)}
                };
                _mMainFrame.ShowPanel(MainFrame.PageChat, args);
            }
        }

        /// <summary>
        /// Follows the same steps as HandleCreateSaleGroup but uses the tech benchmark and suffix,
        /// and the chat args also carry isFromNormalGroup.
        /// </summary>
        private void HandleCreateTechSupportGroup(string content) {
            _mMainFrame.ShowChatBottomButton();
            if (string.IsNullOrEmpty(content)) {
                return;
            }
            JsonObject job = new JsonObject(content);
            if (!YString.Compare(job.Get("status"), "ok", true)) {
                return;
            }
            JsonArray memberList = job.GetArray("content");
            List<string> principalIdList = new List<string>();
            for (int i = 0; i < memberList.Length(); i++) {
                JsonObject element = memberList.GetObject(i);
                principalIdList.Add(element.Get("userId"));
            }
            principalIdList.Add(YParser.ParseToString(Cache.Self.Id));
            int techGroupId = ChatCommand.PrivateTechGroupBenchmark + Cache.Self.Id;
            string techGroupName = Cache.Self.NickName + YTextMap.Get(YStrings.Chat.TechSupportSuffix);
            bool created = RongC.MGroup.Create(principalIdList, techGroupId.ToString(), techGroupName);
            if (created) {
                Dictionary<string, object> args = new Dictionary<string, object> {
                    {"userId", techGroupId},
                    {"userName", techGroupName},
                    {"isChat", true},
                    {"isFromNormalGroup", true},
                    {"conversationType", ChatCommand.ChatCategoryGroup},
                    {"private", ChatMessageParser.FmtPrivateGroupCreate(techGroupId.ToString(), techGroupName,
                        CachedImage.DefaultGroupName)}
                };
                _mMainFrame.ShowPanel(MainFrame.PageChat, args);
            }
        }

        /// <summary>
        /// After the overlay is hidden, a simulated click is issued at the form's width and the
        /// title bar's height.
        /// </summary>
        private void HandleHideLayer() {
            _mLayer.HideOpaqueLayer();
            YWinApi.SimulationClick(Width, cTitle.Height);
        }

        /// <summary>
        /// Internal, so other classes in the assembly can drive the same commands. "showFriend"
        /// parses content as a technician id, and "executeFunc" picks a page or a server query by
        /// content. Unrecognised marks or sub-commands do nothing.
        /// </summary>
        internal void HandleJavascriptCommand(string mark, string content) {
            if (YString.Compare(mark, "showFriend", true)) {
                int technicianId = YParser.ParseToInt(content);
                _mMainFrame.ShowPanel(MainFrame.PageTechnicianDetail, new Dictionary<string, object> {
                    {"userId", technicianId}
                });
            } else if (YString.Compare(mark, "executeFunc", true)) {
                if (YString.Compare(content, "add", true)) {
                    _mMainFrame.ShowPanel(MainFrame.PageTechnicianSearch);
                } else if (YString.Compare(content, "newF", true)) {
                    _mMainFrame.ShowPanel(MainFrame.PageTechnicianNewFriend);
                } else if (YString.Compare(content, "grp", true)) {
                    _mMainFrame.ShowPanel(MainFrame.PageTechnicianGroup);
                } else if (YString.Compare(content, "sfaq", true)) {
                    // The reply is posted through HandleMessage unchecked; HandleCreateSaleGroup
                    // does the empty and status checks.
                    TechnicianClient.Ajax.QuerySales(ret => {
                        HandleMessage(WhatCreateSaleGroup, ret);
                    });
                } else if (YString.Compare(content, "tfaq", true)) {
                    // Here the status is checked before posting. A failed reply never reaches
                    // HandleCreateTechSupportGroup, so the chat bottom button is not shown for it.
                    TechnicianClient.Ajax.QueryTechSupports(ret => {
                        JsonObject job = new JsonObject(ret);
                        if (YString.Compare(job.Get("status"), "ok", true)) {
                            HandleMessage(WhatCreateTechSupportGroup, ret);
                        }
                    });
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageTechnicianHtml));
            cTitle = new CTitle();
            panelContent = new Panel();
            panelFriend = new Panel();
            panelContent.SuspendLayout();
            SuspendLayout();

            cTitle.AutoInvalidate = false;
            cTitle.Dock = DockStyle.Top;
            cTitle.Font = new Font("Consolas", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            cTitle.Id = 0;
            cTitle.KeyValues = (Dictionary<string, object>) resources.GetObject("cTitle.KeyValues");
            cTitle.Location = new Point(0, 0);
            cTitle.Margin = new Padding(0);
            cTitle.Name = "cTitle";
            cTitle.Size = new Size(498, 48);
            cTitle.TabIndex = 1001;

            panelContent.Controls.Add(panelFriend);
            panelContent.Dock = DockStyle.Fill;
            panelContent.Location = new Point(0, 48);
            panelContent.Name = "panelContent";
            panelContent.Size = new Size(498, 680);
            panelContent.TabIndex = 1002;

            panelFriend.AutoScroll = true;
            panelFriend.BackColor = SystemColors.ButtonHighlight;
            panelFriend.Dock = DockStyle.Fill;
            panelFriend.Location = new Point(0, 0);
            panelFriend.Name = "panelFriend";
            panelFriend.Size = new Size(498, 680);
            panelFriend.TabIndex = 6;

            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(498, 728);
            Controls.Add(panelContent);
            Controls.Add(cTitle);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "PageTechnicianHtml";
            Text = "PageTechnician";
            FormClosing += PageTechnician_FormClosing;
            Load += PageTechnician_Load;
            panelContent.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

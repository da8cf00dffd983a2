/*
 * Form that shows a group's profile page in an embedded Chromium browser, using the same pattern
 * as the member list form. The browser is created on Load, page calls to Fn and frame-load events
 * pass through HandleMessage, and OnInvokeMessage dispatches them. The only page command handled
 * opens the member list, and the single title button returns to the group's chat.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;
using PC_CCDP.web;

namespace PC_CCDP.tech.group.html
{
    public partial class PageGroupViewHtml : ValtaNo.BoxedForm
    {
        private readonly MainFrame _mMainFrame;
        private readonly int _groupId;
        private readonly string _groupName;
        /// <summary>
        /// Null until Load runs InitializeCommand; disposed on FormClosing.
        /// </summary>
        private ChromiumWebBrowser _browser;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        /// <summary>
        /// Codes passed to HandleMessage and switched on in OnInvokeMessage; a new code needs a
        /// matching case there.
        /// </summary>
        private const int WhatLoadFinish = 0X0001;
        private const int WhatCommand = 0X0002;

        public PageGroupViewHtml(MainFrame mainFrame, int groupId, string groupName)
        {
            _mMainFrame = mainFrame;
            _groupId = groupId;
            _groupName = groupName;

            InitializeComponent();
            InitializeTitleBar();
        }

        private void PageGroupViewHtml_Load(object sender, EventArgs e)
        {
            InitializeCommand();
        }


        private void PageGroupViewHtml_FormClosing(object sender, FormClosingEventArgs e)
        {
            _browser.Dispose();
        }


        #region Title bar functions

        private void InitializeTitleBar()
        {
            // Only a left back button is configured; this form has no right button.
            ccdpTitleBar.Xbuilder
                        .SetTitle(CCDPRefDll.PC_CCDP.CCDPCommon.YStrings.Title.GroupMember, 128, 128)
                        .SetLeftImage(Properties.Resources.backward, 20, (it, lf) => { OnTitleLeftClick(); return true; })
                        .Build();
        }

        /// <summary>
        /// 点击左边按钮的时候，触发此事件
        /// </summary>
        private void OnTitleLeftClick()
        {
            // Opens the group chat: the group id goes in userId and the group name in userName,
            // together with the group conversation type and isChat set to true.
            _mMainFrame.ShowPanel(MainFrame.PageChat, new Dictionary<string, object>
            {
                {"userId", _groupId },
                {"userName", _groupName },
                {"conversationType", ChatCommand.ChatCategoryGroup },
                {"isChat", true },
            });
        }
        #endregion 标题栏操作函数

        private void InitializeCommand()
        {
            string url = TechnicianClient.Web.GetGroupViewUrl(_groupId.ToString());

            _browser = new ChromiumWebBrowser(url);
            // Page script calls Fn(mark, content), which is delivered to FnFromJs; JavaScript
            // names keep their C# casing because camel-casing is off.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs), new BindingOptions { CamelCaseJavascriptNames = false });
            // Raised once for each frame that finishes loading, so HandleLoadFinish can run
            // several times for one page.
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        public class AsyncBoundObject
        {
            public async Task<string> GetMessageAsync()
            {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }

        /// <summary>
        /// Both CefSharp callbacks only forward their data to HandleMessage with a what code.
        /// </summary>
        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e)
        {
            HandleMessage(WhatLoadFinish);
        }

        private void FnFromJs(string mark, string content)
        {
            HandleMessage(WhatCommand, mark, content);
        }

        /// <summary>
        /// Unknown codes are ignored; for WhatCommand, the two params are the mark and content
        /// strings from FnFromJs.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param)
        {
            switch (what)
            {
                case WhatLoadFinish: HandleLoadFinish(); break;
                case WhatCommand: HandleJavascriptCommand((string)param[0], (string)param[1]); break;
            }
        }

        private void HandleLoadFinish()
        {
            _mLayer.HideOpaqueLayer();
            YWinApi.SimulationClick(Width, ccdpTitleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content)
        {
            // showMembers opens the member list form for this group; content is not read, and any
            // other mark is ignored.
            if (YString.Compare(mark, "showMembers"))
            {
                _mMainFrame.ShowPanel(MainFrame.PageGroupMembers, new Dictionary<string, object>
                {
                    {"groupId", _groupId },
                    {"groupName", _groupName },
                });
            }
        }
    }
}

/*
 * Form that lists a group's members in an embedded Chromium browser and turns actions clicked on
 * that page into navigation or chat commands. On Load it creates the browser for the members URL
 * and binds an object named Fn. Calls to Fn and the frame-load event are both handed to
 * HandleMessage with a what code, and OnInvokeMessage switches on that code to hide the loading
 * layer or run HandleJavascriptCommand. The title bar buttons return to the group view or, for app
 * managers, open the add-member page, and the browser is disposed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;
using PC_CCDP.web;

namespace PC_CCDP.tech.group.html
{
    public partial class PageGroupMemberHtml : ValtaNo.BoxedForm
    {
        /// <summary>
        /// _groupId and _groupName are forwarded in the parameters of every page this form opens.
        /// </summary>
        private readonly MainFrame _mMainFrame;
        private readonly int _groupId;
        private readonly string _groupName;
        /// <summary>
        /// Null until Load runs InitializeCommand; FormClosing disposes it.
        /// </summary>
        private ChromiumWebBrowser _browser;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        /// <summary>
        /// What codes sent through HandleMessage and matched in OnInvokeMessage; adding a new kind
        /// of message needs both a code here and a case there.
        /// </summary>
        private const int WhatLoadFinish = 0X0001;
        private const int WhatCommand = 0X0002;

        public PageGroupMemberHtml(MainFrame mainFrame, int groupId, string groupName)
        {
            _mMainFrame = mainFrame;
            _groupId = groupId;
            _groupName = groupName;
            InitializeComponent();
            // InitializeTitleBar uses ccdpTitleBar, so it must run after InitializeComponent,
            // which creates the title bar.
            InitializeTitleBar();
        }

        private void PageGroupMember_Load(object sender, EventArgs e)
        {
            InitializeCommand();
        }


        private void PageGroupMember_FormClosing(object sender, FormClosingEventArgs e)
        {
            _browser.Dispose();
        }


        #region Title bar functions

        private void InitializeTitleBar()
        {
            // The add icon on the right is set only when the current technician is an app manager;
            // everyone else gets a null image.
            ccdpTitleBar.Xbuilder
                        .SetTitle(CCDPRefDll.PC_CCDP.CCDPCommon.YStrings.Title.GroupMember, 128, 128)
                        .SetLeftImage(Properties.Resources.backward, 20, (it, lf) => { OnTitleLeftClick(); return true; })
                        .SetRightImage(YCacheFunction.Technician.IsAppManager() ? Properties.Resources.add : null, 20, (it, lf) => { OnTitleRightClick(); return true; })
                        .Build();
        }

        /// <summary>
        /// 点击左边按钮的时候，触发此事件
        /// </summary>
        private void OnTitleLeftClick()
        {
            _mMainFrame.ShowPanel(MainFrame.PageGroupView, new Dictionary<string, object>
            {
                {"groupId", _groupId },
                {"groupName", _groupName },
            });
        }

        /// <summary>
        /// 点击右边按钮的时候，触发此事件
        /// </summary>
        private void OnTitleRightClick()
        {
            // The manager check is repeated at click time, so the add-member page opens only for
            // app managers even if the handler fires.
            if (YCacheFunction.Technician.IsAppManager())
            {
                _mMainFrame.ShowPanel(MainFrame.PageAddGroupMember, new Dictionary<string, object>
                {
                    {"parent", this },
                    {"groupId", _groupId },
                    {"groupName", _groupName },
                });
            }
        }

        #endregion 标题栏操作函数

        private void InitializeCommand()
        {
            string url = TechnicianClient.Web.GetGroupMembersUrl(_groupId.ToString());

            _browser = new ChromiumWebBrowser(url);
            // Script on the page calls Fn with a mark and a content string, and the call is
            // delivered to FnFromJs; CamelCaseJavascriptNames is off, so bound names keep their C#
            // casing.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs), new BindingOptions {CamelCaseJavascriptNames = false});
            // FrameLoadEnd is raised for each frame that finishes loading, so a page with
            // subframes runs HandleLoadFinish more than once.
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        public class AsyncBoundObject
        {
            /// <summary>
            /// Waits 10 ms and then returns a fixed greeting string.
            /// </summary>
            public async Task<string> GetMessageAsync()
            {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }

        /// <summary>
        /// CefSharp raises FrameLoadEnd and bound-object calls on its own threads; both of these
        /// handlers only forward their data to HandleMessage.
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
        /// param[0] and param[1] are the mark and content from FnFromJs, cast back to strings; what
        /// codes without a case are ignored.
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
            // Marks are matched with YString.Compare. Content is a user id for viewMember and
            // contactMember and JSON text for the moderation marks, and any other mark does
            // nothing.
            if (YString.Compare(mark, "viewMember"))
            {
                _mMainFrame.ShowPanel(MainFrame.PageTechnicianDetail, new Dictionary<string, object>
                {
                    {"userId", content},
                    {"groupId", _groupId},
                    {"groupName", _groupName},
                    {"fromForm", "PageGroupMember" },
                });
            }
            else if (YString.Compare(mark, "contactMember"))
            {
                // 聊天
                _mMainFrame.ShowPanel(MainFrame.PageChat,
                                      new Dictionary<string, object>
                                      {
                                          { "userId", content },
                                          { "conversationType", ChatCommand.ChatCategoryPrivate },
                                      });
            }
            else if (YString.Compare(mark, "remove") ||
                     YString.Compare(mark, "confine") ||
                     YString.Compare(mark, "liftconfine") ||
                     YString.Compare(mark, "ban") ||
                     YString.Compare(mark, "liftban"))
            {
                // 限制(ban), 解除限制(liftban), 禁言(confine), 解除禁言(liftconfine), 移除(remove)
                var joContent = new JsonObject(content);
                // The moderation action is sent to the chat page script as a CommandYhMsg aimed at
                // this group, with the parsed JSON object embedded as content instead of the raw
                // string.
                _mMainFrame.SendToChatJs(ChatCommand.H5Command.ToJs.CommandYhMsg,
                                         ChatCommand.H5Command.JavascriptParameter(new Dictionary<string, object>
                                                                                   {
                                                                                       { "targetId", _groupId },
                                                                                       { "conversationType", ChatCommand.ChatCategoryGroup },
                                                                                       { "content", joContent },
                                                                                   }));
            }
        }
    }
}

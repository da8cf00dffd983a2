/*
 * Shows incoming friend requests as a web page in a Chromium browser, created on Load under an
 * opaque layer that is hidden once a frame finishes loading. Load completion and script calls
 * through the bound "Fn" object both go to HandleMessage as what codes, which OnInvokeMessage
 * dispatches. Both the back arrow and an acceptFriend call from the page set
 * YCache.Cache.RefreshFriend.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using ValtaNo;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;
using PC_CCDP.web;

namespace PC_CCDP.tech.technician.html
{
    public partial class PageTechnicianNewFriendHtml : BoxedForm
    {
        private readonly MainFrame _mMainFrame;

        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        private ChromiumWebBrowser _browser;

        private const int WhatHideLayer = 1;
        private const int WhatCommand = 2;

        public PageTechnicianNewFriendHtml(MainFrame mainFrame)
        {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitlebar();
        }

        private void PageTechnicianNewFriend_Load(object sender, EventArgs e)
        {
            InitializeCommand();
        }

        private void PageTechnicianNewFriend_FormClosing(object sender, FormClosingEventArgs e)
        {
            _browser.Dispose();
        }

        #region Init

        private void InitializeTitlebar()
        {
            titleBar.Xbuilder
                .SetTitle(YTextMap.Get(YStrings.Title.NewFriend))
                .SetLeftImage(Properties.Resources.backward, 20, delegate
                {
                    // Set unconditionally on leaving, before switching to PageTech, whether or not
                    // anything was accepted.
                    YCache.Cache.RefreshFriend = true;
                    _mMainFrame.ShowPanel(MainFrame.PageTech);
                    return true;
                })
                .Build();
        }

        private void InitializeCommand()
        {
            // Covers panelFriends until FrameLoadEnd leads to HandleHideLayer.
            _mLayer.ShowOpaqueLayer(panelFriends, 125, true);

            var url = TechnicianClient.Web.GetNewFriendsUrl();

            // Built during Load rather than in the constructor, so _browser is null until the form
            // has loaded.
            _browser = new ChromiumWebBrowser(url);
            // Camel-casing is off so script sees the bound member names exactly as in C#.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs),
                new BindingOptions {CamelCaseJavascriptNames = false});
            _browser.FrameLoadEnd += OnLoadingFinish;

            _browser.Dock = DockStyle.Fill;
            panelFriends.Controls.Add(_browser);
        }

        #endregion

        #region Event

        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e)
        {
            HandleMessage(WhatHideLayer);
        }

        /// <summary>
        /// Called from page script with a mark naming the action plus its content; both are
        /// forwarded as strings.
        /// </summary>
        private void FnFromJs(string mark, string content)
        {
            HandleMessage(WhatCommand, mark, content);
        }

        #endregion

        #region Override

        public override void OnInvokeMessage(int what, params object[] param)
        {
            switch (what)
            {
                case WhatHideLayer: HandleHideLayer(); break;
                // param[0] is the mark and param[1] the content, in the order FnFromJs passes
                // them.
                case WhatCommand: HandleJavascriptCommand((string) param[0], (string) param[1]); break;
            }
        }

        #endregion

        #region Hander

        private void HandleHideLayer()
        {
            _mLayer.HideOpaqueLayer(0, false);
            YWinApi.SimulationClick(Width, titleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content)
        {
            // Any mark other than acceptFriend is ignored, and content is never used.
            if (YString.Compare(mark, "acceptFriend", true))
            {
                YCache.Cache.RefreshFriend = true;
            }
        }

        public class AsyncBoundObject
        {
            public async Task<string> GetMessageAsync()
            {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }

        #endregion
    }
}

/*
 * Shows a technician's extra details as a web page in a Chromium browser, under a title bar whose
 * back arrow returns to the detail page for the same user. The browser is built on Load, covered
 * by an opaque layer until a frame finishes loading, and disposed when the form closes. Load
 * completion and script calls are both passed to HandleMessage as what codes, and OnInvokeMessage
 * switches on those codes to reach the handlers.
 */
using System;
using System.Collections.Generic;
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
    public partial class PageTechnicianMoreHtml : BoxedForm
    {
        private readonly MainFrame _mMainFrame;
        /// <summary>
        /// Technician id from the constructor; it builds the page URL and is sent back to the
        /// detail page.
        /// </summary>
        private readonly int _mUserId;

        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        /// <summary>
        /// Created in InitializeInformation during Load, so it is null until the form has loaded.
        /// </summary>
        private ChromiumWebBrowser _browser;

        private const int WhatHideLayer = 1;
        private const int WhatCommand = 2;

        public PageTechnicianMoreHtml(MainFrame mainFrame, int userId)
        {
            _mMainFrame = mainFrame;
            _mUserId = userId;
            InitializeComponent();

            InitializeTitlebar();
        }

        private void PageTechnicianMoreHtml_Load(object sender, EventArgs e)
        {
            InitializeInformation();
        }

        private void PageTechnicianMore_FormClosing(object sender, FormClosingEventArgs e)
        {
            _browser.Dispose();
        }

        #region Init

        private void InitializeTitlebar()
        {
            titleBar.Xbuilder
                .SetTitle(YTextMap.Get(YStrings.Title.More))
                .SetLeftImage(Properties.Resources.backward, 20, delegate
                {
                    // Passes the same id under the "userId" key so the detail page reopens for
                    // this technician.
                    _mMainFrame.ShowPanel(MainFrame.PageTechnicianDetail,
                        new Dictionary<string, object>
                        {
                            {"userId", _mUserId}
                        });
                    return true;
                })
                .Build();
        }

        private void InitializeInformation()
        {
            // Covers the container until a FrameLoadEnd leads to HandleHideLayer.
            _mLayer.ShowOpaqueLayer(panelContainer, 125, true);

            var url = TechnicianClient.Web.GetTechnicianMoreUrl(_mUserId.ToString());

            _browser = new ChromiumWebBrowser(url);
            // Exposes FnFromJs to page script as "Fn"; with camel-casing off, member names reach
            // script unchanged.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs),
                new BindingOptions {CamelCaseJavascriptNames = false});
            _browser.FrameLoadEnd += OnLoadingFinish;

            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        #endregion

        #region Event

        /// <summary>
        /// FrameLoadEnd fires for each frame that finishes, so the hide can run more than once per
        /// page.
        /// </summary>
        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e)
        {
            HandleMessage(WhatHideLayer);
        }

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

        #region Handler

        private void HandleHideLayer()
        {
            _mLayer.HideOpaqueLayer(0, false);
            YWinApi.SimulationClick(Width, titleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content)
        {
            // Only rejectFriend acts, setting the shared friend-refresh flag; content is ignored
            // and other marks do nothing.
            if (YString.Compare(mark, "rejectFriend", true))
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

/*
 * Shows the technician setup web page in a CefSharp browser. The title bar's back button returns
 * to PageMineInformation, the page that opens this one on its setupTech command. Page script calls
 * Fn with a mark and content. That call and frame-load completion are both passed to HandleMessage
 * with a what code, and OnInvokeMessage dispatches on the same codes.
 */
using CefSharp;
using CefSharp.WinForms;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using PC_CCDP.web;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PC_CCDP.tech.mine.html {
    public partial class PageMineSetupHtml : BoxedForm {
        private readonly MainFrame _mMainFrame;
        private ChromiumWebBrowser _browser;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        private const int WhatLoadFinish = 1;
        private const int WhatCommand = 2;

        public PageMineSetupHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitleBar();
        }

        private void PageMineSetup_Load(object sender, EventArgs e) {
            InitializeShow();
        }

        private void PageMineSetup_FormClosing(object sender, FormClosingEventArgs e) {
            _browser.Dispose();
        }

        private void InitializeTitleBar() {
            ccdpTitleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Title.TechnicianSetup))
                .SetLeftImage(Resources.backward, 20, (it, lf) => {
                    _mMainFrame.ShowPanel(MainFrame.PageMineInformation);
                    return true;
                })
                .Build();
        }

        /// <summary>
        /// Runs on Load, so _browser is only set once the form has loaded. The opaque layer stays
        /// over the panel until HandleLoadFinish runs.
        /// </summary>
        private void InitializeShow() {
            _mLayer.ShowOpaqueLayer(panelContainer, 125);

            string url = TechnicianClient.Web.GetPersonalSetupUrl();

            _browser = new ChromiumWebBrowser(url);

            // With camel-casing off, FnFromJs keeps its C# member names when seen from script.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs), new BindingOptions {
                CamelCaseJavascriptNames = false
            });

            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatLoadFinish);
        }

        private void FnFromJs(string mark, string content) {
            HandleMessage(WhatCommand, mark, content);
        }

        public override void OnInvokeMessage(int what, params object[] param) {
            if (what == WhatLoadFinish) {
                HandleLoadFinish();
            } else if (what == WhatCommand) {
                HandleJavascriptCommand((string) param[0], (string) param[1]);
            }
        }

        /// <summary>
        /// The Y offset is the title bar height because the browser sits below the bar.
        /// </summary>
        private void HandleLoadFinish() {
            _mLayer.HideOpaqueLayer(0);
            YWinApi.SimulationClick(Width, ccdpTitleBar.Height);
        }

        /// <summary>
        /// Only showFriend is handled. Its content is parsed as an integer id and passed as userId
        /// to the technician detail page. Any other mark is ignored.
        /// </summary>
        private void HandleJavascriptCommand(string mark, string content) {
            if (YString.Compare(mark, "showFriend", true)) {
                int friendId = YParser.ParseToInt(content);
                _mMainFrame.ShowPanel(MainFrame.PageTechnicianDetail, new Dictionary<string, object>()
                    {
                        { "userId", friendId }
                    });
            }
        }

        public class AsyncBoundObject {
            public async System.Threading.Tasks.Task<string> GetMessageAsync() {
                await System.Threading.Tasks.Task.Delay(10);
                return "Hello from C#!";
            }
        }
    }
}

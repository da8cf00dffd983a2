/*
 * Shows the change-password web page in a CefSharp browser under a title bar whose back button
 * returns to PageMine. Unlike the other pages here, it binds no script object. The only message it
 * handles is load completion, which hides the opaque loading layer.
 */
using CefSharp;
using CefSharp.WinForms;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using System;
using System.Windows.Forms;

namespace PC_CCDP.tech.mine.html {
    public partial class PageMinePasswordHtml : BoxedForm {
        private readonly MainFrame _mMainFrame;
        private ChromiumWebBrowser _browser;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        private const int WhatLoadFinish = 1;

        public PageMinePasswordHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitlebar();
        }

        private void PageMinePasswordHtml_Load(object sender, EventArgs e) {
            InitializeWeb();
        }

        private void PageMinePassword_FormClosing(object sender, FormClosingEventArgs e) {
            _browser.Dispose();
        }

        private void InitializeTitlebar() {
            ccdpTitleBar.Xbuilder.SetTitle(YStrings.Title.ChangePassword)
                .SetLeftImage(Resources.backward, 20, (it, lf) => {
                    _mMainFrame.ShowPanel(MainFrame.PageMine);
                    return true;
                })
                .Build();
        }

        /// <summary>
        /// Runs on Load. The layer shown here stays until the first FrameLoadEnd reaches
        /// HandleLoadFinish.
        /// </summary>
        private void InitializeWeb() {
            _mLayer.ShowOpaqueLayer(panelContainer, 125);

            string url = TechnicianClient.Web.GetPersonalPasswordUrl();
            _browser = new ChromiumWebBrowser(url);

            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatLoadFinish);
        }

        public override void OnInvokeMessage(int what, params object[] param) {
            if (what == WhatLoadFinish) {
                HandleLoadFinish();
            }
        }

        /// <summary>
        /// The Y offset is the title bar height because the browser panel is docked below the bar.
        /// </summary>
        private void HandleLoadFinish() {
            _mLayer.HideOpaqueLayer(0);
            YWinApi.SimulationClick(Width, ccdpTitleBar.Height);
        }
    }
}

/*
 * Shows a device page: a title bar with a back button above a panel that holds an embedded
 * Chromium browser. On Load it reads the device id, name and FPGA value from the cache, builds the
 * page URL from them and covers the panel with an opaque layer. When a frame finishes loading, the
 * WhatHideLayer message removes the layer. Closing the form disposes the browser.
 */
using System;
using System.Windows.Forms;
using ValtaNo;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using static CCDPRefDll.PC_CCDP.common.YCache;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;

// ReSharper disable ArgumentsStyleLiteral

// ReSharper disable once CheckNamespace

namespace PC_CCDP.tech.mine.html
{
    public partial class PageMineDeviceHtml : BoxedForm
    {
        private readonly MainFrame _mMainFrame;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        private ChromiumWebBrowser _browser;
        private const int WhatHideLayer = 1;

        /// <summary>
        /// InitializeTitlebar must run after InitializeComponent, because cTitleBar is created
        /// there.
        /// </summary>
        public PageMineDeviceHtml(MainFrame mainFrame)
        {
            _mMainFrame = mainFrame;

            InitializeComponent();
            InitializeTitlebar();
        }

        private void PageMineDevice_Load(object sender, EventArgs e)
        {
            InitializeInformation();
        }

        private void PageMineDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            _browser.Dispose();
        }

        /// <summary>
        /// The left image's callback sends the user back to the PageMine panel and returns true.
        /// </summary>
        private void InitializeTitlebar()
        {
            cTitleBar.Xbuilder.SetTitle(YStrings.Title.Device, 128, 128).SetLeftImage(Resources.backward, 20, (it, lf) =>
                {
                    _mMainFrame.ShowPanel(MainFrame.PageMine, null);
                    return true;
                })
                .Build();
        }

        /// <summary>
        /// The browser is created on Load rather than in the constructor, so it only exists after
        /// the form has loaded.
        /// </summary>
        private void InitializeInformation()
        {
            var deviceId = YCacheFunction.Device.GetDeviceId();
            var deviceName = YCacheFunction.Device.GetDeviceName();
            var deviceFpga = YCacheFunction.Device.GetFpga();

            // The layer covers panelContainer until OnLoadingFinish asks for it to be hidden.
            _mLayer.ShowOpaqueLayer(panelContainer, 125, true, "");

            var url = TechnicianClient.Web.GetSetVerifyDeviceUrl(deviceId, deviceName, deviceFpga);
            _browser = new ChromiumWebBrowser(url);
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        /// <summary>
        /// CefSharp raises FrameLoadEnd once for each frame that finishes, so the hide request can
        /// arrive more than once for a single page.
        /// </summary>
        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e)
        {
            HandleMessage(WhatHideLayer);
        }

        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (WhatHideLayer == what) HandleHideLayer();
        }

        /// <summary>
        /// The layer is hidden first; then YWinApi.SimulationClick is called with the form width
        /// and the title bar height.
        /// </summary>
        private void HandleHideLayer()
        {
            _mLayer.HideOpaqueLayer(0, false);
            YWinApi.SimulationClick(Width, cTitleBar.Height);
        }
    }
}

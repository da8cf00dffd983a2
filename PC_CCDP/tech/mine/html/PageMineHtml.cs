/*
 * Hosts the web-based "mine" page in a CefSharp browser and turns its events into MainFrame
 * navigation. The browser is built on Load from a URL that depends on Cache.Silence. Page script
 * calls back through a bound object named Fn with a mark and content pair. Frame-load events and
 * those script calls are both passed to HandleMessage with a what code, and OnInvokeMessage
 * branches on the same codes. Cache.RefreshMine is shared with the personal-information page:
 * either page can set it, and OnEnter reloads the browser only when it is set.
 */
using CefSharp;
using CefSharp.WinForms;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using static CCDPRefDll.PC_CCDP.common.ChatCommand;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using PC_CCDP.web;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cache = CCDPRefDll.PC_CCDP.common.YCache.Cache;

namespace PC_CCDP.tech.mine.html {
    public partial class PageMineHtml : BoxedForm {
        private readonly MainFrame _mMainFrame;
        private ChromiumWebBrowser _browser;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        /// <summary>
        /// Message codes given to HandleMessage and matched in OnInvokeMessage. The load code
        /// carries the frame URL, and the command code carries mark and content.
        /// </summary>
        private const int WhatLoadFinish = 1;
        private const int WhatCommand = 2;

        public PageMineHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
        }

        private void PageMine_Load(object sender, EventArgs e) {
            InitializeFunction();
        }

        private void PageMineHtml_FormClosed(object sender, FormClosedEventArgs e) {
            _browser.Dispose();
        }

        /// <summary>
        /// Runs each time the page is entered. The browser reloads only if another step set
        /// Cache.RefreshMine, and the flag is cleared first so later entries reuse the loaded page.
        /// The URL is rebuilt so it reflects the current Cache.Silence.
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param) {
            if (Cache.RefreshMine) {
                Cache.RefreshMine = false;

                string url = TechnicianClient.Web.GetMeUrl(Cache.Silence);
                _browser.Load(url);
            }
        }

        /// <summary>
        /// Called from Load, so _browser exists only once the form has loaded; OnEnter and the
        /// close handler both rely on it. The opaque layer covers the panel until HandleLoadFinish
        /// hides it.
        /// </summary>
        private void InitializeFunction() {
            _mLayer.ShowOpaqueLayer(panelContainer, 125);

            string url = TechnicianClient.Web.GetMeUrl(Cache.Silence);
            _browser = new ChromiumWebBrowser(url);

            // Exposes FnFromJs to page script as Fn. With camel-casing off, CefSharp keeps member
            // names exactly as declared in C#.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs), new BindingOptions {
                CamelCaseJavascriptNames = false 
            });

            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        /// <summary>
        /// CefSharp raises FrameLoadEnd for each frame that finishes, so this may run more than
        /// once per navigation.
        /// </summary>
        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatLoadFinish, e.Url);
        }

        private void FnFromJs(string mark, string content) {
            HandleMessage(WhatCommand, mark, content);
        }

        public override void OnInvokeMessage(int what, params object[] param) {
            if (what == WhatLoadFinish) {
                HandleLoadFinish((string)param[0]);
            } else if (what == WhatCommand) {
                HandleJavascriptCommand((string)param[0], (string)param[1]);
            }
        }

        private void HandleLoadFinish(string url) {
            // The main frame's bottom bar stays visible only while the loaded URL contains
            // "/me.get". Any other page reached inside this browser hides it.
            if (YString.Contain(url, "/me.get", true)) {
                _mMainFrame.ShowBottom(true);
            } else {
                _mMainFrame.ShowBottom(false);
            }

            _mLayer.HideOpaqueLayer(0);
            YWinApi.SimulationClick(Width, 0);
        }

        public class AsyncBoundObject {
            public async Task<string> GetMessageAsync() {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }

        /// <summary>
        /// Dispatches on the mark sent from page script. Each recognised mark returns after acting,
        /// and an unknown mark does nothing. The personal, device and password pages need a cached
        /// Self, and auth needs a bound device; otherwise a warning is shown and nothing navigates.
        /// </summary>
        private void HandleJavascriptCommand(string mark, string content) {
            // Logout sets RefreshMine before leaving, so the next OnEnter reloads this page.
            if (YString.Compare(mark, "logout", true)) {
                Cache.RefreshMine = true;
                _mMainFrame.ResponseLogout();
                _mMainFrame.ShowPanel(MainFrame.PageBox);
                return;
            }

            if (YString.Compare(mark, "login", true)) {
                _mMainFrame.ShowPanel(MainFrame.PageLogin);
                return;
            }

            if (YString.Compare(mark, "setup", true)) {
                // The setup page is told through the fromForm entry that it was opened from
                // PageMine.
                _mMainFrame.ShowPanel(MainFrame.PageSetup, new Dictionary<string, object>() {{"fromForm", MainFrame.PageMine}});
                return;
            }

            if (YString.Compare(mark, "personal", true)) {
                if (Cache.Self == null) {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotLogin));
                    return;
                }
                _mMainFrame.ShowPanel(MainFrame.PageMineInformation);
                return;
            }

            if (YString.Compare(mark, "device", true)) {
                if (Cache.Self == null) {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotLogin));
                    return;
                }

                _mMainFrame.ShowPanel(MainFrame.PageMineDevice);
                return;
            }

            if (YString.Compare(mark, "password", true)) {
                if (Cache.Self == null) {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotLogin));
                    return;
                }

                _mMainFrame.ShowPanel(MainFrame.PageMinePassword);
                return;
            }

            if (YString.Compare(mark, "auth", true)) {
                if (DeviceManager.Manager.IsBindStatusNone) {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotConnectDevice));
                    return;
                }

                _mMainFrame.ShowPanel(MainFrame.PageMineAuthor);
                return;
            }

            // Content other than "on" or "off" falls through the remaining checks, and none of
            // them match "silence", so it is ignored. Each accepted value updates Cache.Silence
            // and sends the same flag to the chat page script.
            if (YString.Compare(mark, "silence", true)) {
                if (YString.Compare(content, "off", true)) {
                    Cache.Silence = false;
                    _mMainFrame.SendToChatJs(H5Command.ToJs.CommandSilent,
                        H5Command.JavascriptParameter(new Dictionary<string, object>() { {"silent", false} }));
                    return;
                }

                if (YString.Compare(content, "on", true)) {
                    Cache.Silence = true;
                    _mMainFrame.SendToChatJs(H5Command.ToJs.CommandSilent,
                        H5Command.JavascriptParameter(new Dictionary<string, object>() { { "silent", true } }));
                    return;
                }
            }

            if (YString.Compare(mark, "about", true)) {
                _mMainFrame.ShowPanel(MainFrame.PageAbout);
                return;
            }

            if (YString.Compare(mark, "ftp", true)) {
                _mMainFrame.ShowPanel(MainFrame.PageRemotePhone);
            }
        }
    }
}

/*
 * Hosts the personal-information web page in a CefSharp browser below a title bar whose back
 * button returns to PageMine. Page script calls Fn with a mark and content. pickupImage opens a
 * file dialog and uploads the chosen image, setupTech opens the technician setup page, and mdfName
 * only marks the mine page for reload. The load event, script commands and upload result are all
 * passed to HandleMessage with a what code, and OnInvokeMessage dispatches on those codes. A
 * successful upload is pushed back into the page through the script function setImage and recorded
 * in Cache.Self.Icon.
 */
using CefSharp;
using CefSharp.WinForms;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using static CCDPRefDll.PC_CCDP.common.ChatCommand;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using PC_CCDP.web;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cache = CCDPRefDll.PC_CCDP.common.YCache.Cache;

namespace PC_CCDP.tech.mine.html {
    public partial class PageMineInformationHtml : BoxedForm {
        private readonly MainFrame _mMainFrame;
        private ChromiumWebBrowser _browser;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        /// <summary>
        /// Codes 1 and 2 match those in PageMineHtml. Code 3 carries the uploaded image name and
        /// its local path from the upload callback.
        /// </summary>
        private const int WhatLoadFinish = 1;
        private const int WhatCommand = 2;
        private const int WhatSetImage = 3;

        public PageMineInformationHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitlebar();
        }

        private void PageMineInformation_Load(object sender, EventArgs e) {
            InitializeInformation();
        }

        private void PageMineInformation_FormClosing(object sender, FormClosingEventArgs e) {
            _browser.Dispose();
        }

        private void InitializeTitlebar() {
            ccdpTitleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Title.MineInformation))
                .SetLeftImage(Resources.backward, 20, (it, lf) => {
                    _mMainFrame.ShowPanel(MainFrame.PageMine);
                    return true;
                })
                .Build();
        }

        private void InitializeInformation() {
            _mLayer.ShowOpaqueLayer(panelContainer, 125);

            string url = TechnicianClient.Web.GetPersonalUrl();
            _browser = new ChromiumWebBrowser(url);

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
            } else if (what == WhatSetImage) {
                SetImageToWeb((string) param[0], (string) param[1]);
            }
        }

        /// <summary>
        /// Updates the page image, then the cached profile icon. It also sets RefreshMine so the
        /// mine page reloads on its next entry.
        /// </summary>
        private void SetImageToWeb(string imageName, string imageUrl) {
            string js = $"setImage('{EscapeJs(imageName)}', '{EscapeJs(imageUrl)}');";
            RunJs(js);

            Cache.Self.Icon = imageName;
            Cache.RefreshMine = true;
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped; in the other order, the backslash
        /// added before a quote would itself be doubled. Example: a'b\c becomes a\'b\\c, which a
        /// single-quoted JS literal reads back as a'b\c. A null value yields null through the whole
        /// chain, which the interpolation renders as an empty string.
        /// </summary>
        private static string EscapeJs(string value) {
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        private void RunJs(string fn) {
            _browser.ExecuteScriptAsync(fn);
        }

        /// <summary>
        /// The Y offset is the title bar height because the browser panel sits below the bar;
        /// PageMineHtml, which has no bar, passes 0.
        /// </summary>
        private void HandleLoadFinish() {
            _mLayer.HideOpaqueLayer(0);
            YWinApi.SimulationClick(Width, ccdpTitleBar.Height);

        }

        private void HandleJavascriptCommand(string mark, string content) {
            if (YString.Compare(mark, "pickupImage", true)) {
                PickupImage();
                return;
            }

            if (YString.Compare(mark, "setupTech", true)) {
                _mMainFrame.ShowPanel(MainFrame.PageMineSetup);
                return;
            }

            if (YString.Compare(mark, "mdfName", true)) {
                // 我的主页，下一次需要刷新 
                Cache.RefreshMine = true;
            }
        }

        /// <summary>
        /// Returns early when no user is cached, because the upload needs Cache.Self.Id. Only an OK
        /// or Yes dialog result continues.
        /// </summary>
        private void PickupImage() {
            if (Cache.Self == null) return;

            OpenFileDialog fd = new OpenFileDialog() {
                InitialDirectory = Resource.TechnicianPath,
                Filter = YTextMap.Get(YStrings.Filter.ImageFilter),
            };

            DialogResult dr = fd.ShowDialog();
            if (dr != DialogResult.Yes && dr != DialogResult.OK) return;

            // The callback may run off the form's thread, so the result goes through
            // HandleMessage. The uploaded image name is passed on, and the local path with forward
            // slashes as the image URL. A failed upload leaves the page unchanged.
            TechnicianClient.FileImage.UploadPicture(new FileInfo(fd.FileName).Name, fd.FileName,
                Cache.Self.Id, true, (ok, imageName) => {
                    if (ok) {
                        string url = fd.FileName.Replace("\\", "/");
                        HandleMessage(WhatSetImage, imageName, url);
                    }
                });
        }

        public class AsyncBoundObject {
            public async Task<string> GetMessageAsync() {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }
    }
}

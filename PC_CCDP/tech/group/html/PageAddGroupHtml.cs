/*
 * Shows the group-creation web page inside an embedded Chromium browser and connects it to the
 * desktop app. When the form loads, it creates the browser and exposes a JavaScript object named
 * "Fn". Both page-load completion and calls from the page pass a message code to HandleMessage,
 * and OnInvokeMessage dispatches on those codes. The page can ask the app to pick an image, report
 * a validation problem or signal that the group was created. A picked file is uploaded, and on
 * success its name and local path are sent back to the page through setImage.
 */
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;
using PC_CCDP.web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PC_CCDP.tech.group.html {
    public class PageAddGroupHtml : BoxedForm {
        private readonly MainFrame _mMainFrame;
        readonly OpaqueCommand _mLayer = new OpaqueCommand();
        private ChromiumWebBrowser _browser;

        /// <summary>
        /// Message codes carried in `what`; each one selects a branch in OnInvokeMessage, which
        /// reads the extra arguments in the order its sender passed them.
        /// </summary>
        private const int WhatLoadFinish = 1;
        private const int WhatCommand = 2;
        private const int WhatSetImage = 3;

        private IContainer components;
        private CTitle ccdpTitleBar;
        private Panel panelContainer;

        public PageAddGroupHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitleBar();
        }

        private void PageAddGroup_Load(object sender, EventArgs e) {
            LoadWeb();
        }

        private void PageAddGroup_FormClosing(object sender, FormClosingEventArgs e) {
            // The browser is created in the Load handler, so closing the form releases it.
            _browser.Dispose();
        }

        private void InitializeTitleBar() {
            ccdpTitleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Title.AddGroup), 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) => {
                    _mMainFrame.ShowPanel(MainFrame.PageTechnicianGroup);
                    return true;
                }).Build();
        }

        private void LoadWeb() {
            // The overlay covers the panel until HandleLoadFinish hides it after the page reports
            // that loading has finished.
            _mLayer.ShowOpaqueLayer(panelContainer, 125);
            string url = TechnicianClient.Web.GetAddGroupUrl();

            _browser = new ChromiumWebBrowser(url);
            // With camel-casing turned off, the page calls the bound method by its .NET name and
            // passes two strings, a mark and a content value.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs),
                new BindingOptions {CamelCaseJavascriptNames = false});
            // FrameLoadEnd fires once for each frame that finishes, so HandleLoadFinish can run
            // more than once.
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
            switch(what) {
                case WhatLoadFinish: {
                    HandleLoadFinish();
                    break;
                }
                case WhatCommand: {
                    // param[0] is the mark and param[1] the content, matching the order FnFromJs
                    // passes them.
                    HandleJavascriptCommand((string)param[0], (string)param[1]);
                    break;
                }
                case WhatSetImage: {
                    SetImageToWeb((string) param[0], (string) param[1]);
                    break;
                }
            }
        }

        private void HandleLoadFinish() {
            _mLayer.HideOpaqueLayer();
            // Once the overlay is hidden, a click is simulated at the form's width and the title
            // bar's height.
            YWinApi.SimulationClick(Width, ccdpTitleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content) {
            // For "pickupImage" the content is ignored; for "noticeApp" the content picks a
            // warning or the return to the group panel. Any other mark or content does nothing.
            if(YString.Compare(mark, "pickupImage")) {
                //选择照片
                PickupImage();
            } else if(YString.Compare(mark, "noticeApp")) {
                if(YString.Compare(content, "noImage")) {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NoGroupIcon));
                } else if(YString.Compare(content, "noName")) {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NoGroupName));
                } else if(YString.Compare(content, "created")) {
                    _mMainFrame.ShowPanel(MainFrame.PageTechnicianGroup);
                }
            }
        }

        private void SetImageToWeb(string imageName, string imageUrl) {
            // Both values are placed inside single-quoted JavaScript strings, so a name like
            // O'Brien.png is emitted as 'O\'Brien.png'.
            string fn = $"setImage('{EscapeJs(imageName)}', '{EscapeJs(imageUrl)}');";
            RunJs(fn);
        }

        private static string EscapeJs(string value) {
            if(value == null) {
                return "";
            }
            // Backslashes are replaced first; otherwise the backslashes added for quotes and line
            // breaks would be doubled. A null value becomes an empty string literal.
            return value.Replace("\\", "\\\\").Replace("'", "\\'")
                .Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private void RunJs(string fn) {
            // The script is queued, and any value it returns is not read.
            _browser.ExecuteScriptAsync(fn);
        }

        private void PickupImage() {
            // The upload is tagged with the cached user's Id, so without a cached user no dialog
            // is shown.
            if(YCache.Cache.Self == null) {
                return;
            }
            OpenFileDialog fd = new OpenFileDialog {
                InitialDirectory = Resource.TechnicianPath,
                Filter = YTextMap.Get(YStrings.Filter.ImageFilter)
            };
            DialogResult dr = fd.ShowDialog();
            // Either Yes or OK counts as a confirmed choice; cancelling uploads nothing.
            if(dr == DialogResult.Yes || dr == DialogResult.OK) {
                TechnicianClient.FileImage.UploadPicture(new FileInfo(fd.FileName).Name, fd.FileName, YCache.Cache.Self.Id, false,
                    (ok, imageName) => {
                        if(ok) {
                            // Backslashes become forward slashes, so C:\pics\a.png is sent to the
                            // page as C:/pics/a.png.
                            string localPath = fd.FileName.Replace("\\", "/");
                            HandleMessage(WhatSetImage, imageName, localPath);
                        }
                    });
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageAddGroupHtml));
            ccdpTitleBar = new CTitle();
            panelContainer = new Panel();
            SuspendLayout();
            // ccdpTitleBar
            ccdpTitleBar.AutoInvalidate = false;
            ccdpTitleBar.Dock = DockStyle.Top;
            ccdpTitleBar.Font = new Font("Consolas", 9F);
            ccdpTitleBar.Id = 0;
            ccdpTitleBar.KeyValues = (Dictionary<string, object>)resources.GetObject("ccdpTitleBar.KeyValues");
            ccdpTitleBar.Location = new Point(0, 0);
            ccdpTitleBar.Margin = new Padding(0);
            ccdpTitleBar.Name = "ccdpTitleBar";
            ccdpTitleBar.Size = new Size(480, 48);
            ccdpTitleBar.TabIndex = 0;
            // panelContainer
            panelContainer.Dock = DockStyle.Fill;
            panelContainer.Location = new Point(0, 48);
            panelContainer.Name = "panelContainer";
            panelContainer.Size = new Size(480, 512);
            panelContainer.TabIndex = 1;
            // PageAddGroupHtml
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(480, 560);
            Controls.Add(panelContainer);
            Controls.Add(ccdpTitleBar);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            Name = "PageAddGroupHtml";
            Text = "创建群";
            FormClosing += PageAddGroup_FormClosing;
            Load += PageAddGroup_Load;
            ResumeLayout(false);
        }

        public class AsyncBoundObject {
            /// <summary>
            /// Waits 10 ms and then returns a fixed greeting string.
            /// </summary>
            public async Task<string> GetMessageAsync() {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }
    }
}

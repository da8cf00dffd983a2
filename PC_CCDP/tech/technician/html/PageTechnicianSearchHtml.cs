/*
 * Lets the user type an account keyword and shows matching technicians in a Chromium browser that
 * starts on about:blank and is reloaded with a search URL on each accepted click. The text box
 * fakes a grey placeholder through its Enter, Leave and TextChanged handlers. The search button
 * stays disabled from a click until the next FrameLoadEnd re-enables it. Script calls through the
 * bound "Fn" object reach OnInvokeMessage as what codes, and a showTechnician call opens the
 * detail page for the chosen user id.
 */
using System;
using System.Drawing;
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
    /// <summary>
    /// 技师搜索页，显示技师搜索内容
    /// </summary>
    public partial class PageTechnicianSearchHtml : BoxedForm
    {
        private readonly MainFrame _mMainFrame;

        private ChromiumWebBrowser _browser;

        private const int WhatHideLayer = 1;
        private const int WhatCommand = 2;

        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        public PageTechnicianSearchHtml(MainFrame mainFrame)
        {
            _mMainFrame = mainFrame;
            InitializeComponent();

            InitializeTitlebar();
        }

        private void PageTechnicianSearch_Load(object sender, EventArgs e)
        {
            InitializeWeb();
        }

        private void PageTechnicianSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            _browser.Dispose();
        }

        #region Init

        private void InitializeTitlebar()
        {
            titleBar.Xbuilder
                .SetTitle(YStrings.Title.SearchTechnician)
                .SetLeftImage(Properties.Resources.backward, 20, delegate
                {
                    _mMainFrame.ShowPanel(MainFrame.PageTech);
                    return true;
                })
                .Build();

            buttonSearch.Text = YTextMap.Get(YStrings.Global.Search);
            // Setting Text fires TextChanged, which picks WindowText for the non-empty
            // placeholder, so Silver must be set after it or the placeholder would look like typed
            // text.
            textBoxSearch.Text = YTextMap.Get(YStrings.Placeholder.Account);
            textBoxSearch.ForeColor = Color.Silver;
        }

        private void InitializeWeb()
        {
            // Starts on about:blank; that page's own FrameLoadEnd runs HandleHideLayer, enabling
            // the button before any search.
            _browser = new ChromiumWebBrowser("about:blank");
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs),
                new BindingOptions {CamelCaseJavascriptNames = false});
            _browser.FrameLoadEnd += OnLoadingFinish;

            _browser.Dock = DockStyle.Fill;
            panelFriend.Controls.Add(_browser);
        }


        #endregion

        #region Event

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
                case WhatCommand: HandleJavascriptCommand((string) param[0], (string) param[1]); break;
            }
        }

        #endregion

        #region Hander

        private void HandleHideLayer()
        {
            // Re-enables the button disabled in buttonSearch_Click once the requested page has
            // loaded.
            buttonSearch.Enabled = true;
            _mLayer.HideOpaqueLayer(0, false);
            YWinApi.SimulationClick(Width, titleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content)
        {
            if (YString.Compare(mark, "showTechnician", true))
            {
                // For example, content "42" becomes userId 42; 0 is passed as ParseToInt's second
                // argument.
                var userId = YParser.ParseToInt(content, 0);
                // Uses the same "userId" key that the More page sends to the detail page.
                _mMainFrame.ShowPanel(MainFrame.PageTechnicianDetail,
                    new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"userId", userId}
                    });
            }
        }

        /// <summary>
        /// 搜索按钮被点击
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            var keyWords = textBoxSearch.Text;
            // Neither empty text nor the untouched placeholder string is searched, and in both
            // cases the button stays enabled.
            if (string.IsNullOrEmpty(keyWords))
            {
                return;
            }
            if (keyWords == YTextMap.Get(YStrings.Placeholder.Account))
            {
                return;
            }
            // Stays disabled until the loaded page's FrameLoadEnd calls HandleHideLayer.
            buttonSearch.Enabled = false;

            var url = TechnicianClient.Web.GetSearchTechnicianUrl(keyWords);
            _browser.Load(url);
            
            // Set on every search that gets this far, before any results have loaded.
            YCache.Cache.RefreshFriend = true;
        }

        /// <summary>
        /// 处理【搜索框】的TextChange事件
        /// </summary>
        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            var input = textBoxSearch.Text;
            // Empty text is grey and anything else, including the placeholder string itself, gets
            // WindowText; code that sets the placeholder recolours it afterwards.
            textBoxSearch.ForeColor = string.IsNullOrEmpty(input) ? Color.Silver : SystemColors.WindowText;
        }

        /// <summary>
        /// 处理【搜索框】的Enter事件
        /// </summary>
        private void textBoxSearch_Enter(object sender, EventArgs e)
        {
            var input = textBoxSearch.Text;
            if (string.IsNullOrEmpty(input))
            {
                return;
            }
            // Only the exact placeholder string is cleared on focus; text the user typed is kept.
            if (input == YTextMap.Get(YStrings.Placeholder.Account))
            {
                textBoxSearch.Text = "";
                textBoxSearch.ForeColor = Color.Silver;
            }
        }

        /// <summary>
        /// 处理【搜索框】的Leave事件
        /// </summary>
        private void textBoxSearch_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxSearch.Text))
            {
                return;
            }
            // As in InitializeTitlebar, the colour is set after the text, because the TextChanged
            // fired by this assignment sets WindowText.
            textBoxSearch.Text = YTextMap.Get(YStrings.Placeholder.Account);
            textBoxSearch.ForeColor = Color.Silver;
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

/*
 * Hosts an account search for one group: pressing the search button loads a search URL into an
 * embedded browser, and the page reports back through the bound "Fn" object. Browser events and
 * script calls are posted through HandleMessage and reach OnInvokeMessage, which routes load
 * completion and script commands to their handlers. The search button stays disabled from a click
 * until the next FrameLoadEnd. The TextChanged, Enter and Leave handlers together keep a grey
 * placeholder in the text box. Both the back button and a "joinGroup" command return to the member
 * list with the stored group id and name.
 */
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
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
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PC_CCDP.tech.group.html {
    /// <summary>
    /// Searches accounts to add to one group. The group id and name are kept only to hand back to
    /// PageGroupMembers.
    /// </summary>
    public class PageAddGroupMemberHtml : BoxedForm {
        private readonly MainFrame _mMainFrame;
        readonly OpaqueCommand _mLayer = new OpaqueCommand();

        /// <summary>
        /// Holds the box text read by the latest search click. It is assigned before the empty and
        /// placeholder checks, so it can hold either of those values too.
        /// </summary>
        private string _mFuzzy;
        private readonly int _groupId;
        private readonly string _groupName;
        private ChromiumWebBrowser _browser;

        private const int WhatLoadFinish = 1;
        private const int WhatCommand = 2;

        private IContainer components;
        private CTitle titleBar;
        private Panel panelSeach;
        private TextBox textBoxSearch;
        private Button buttonSearch;
        private Panel panelFriend;

        public PageAddGroupMemberHtml(MainFrame mainFrame, int groupId, string groupName) {
            _mMainFrame = mainFrame;
            _groupId = groupId;
            _groupName = groupName;
            // InitializeComponent must run first, because InitializeTitlebar writes to the title
            // bar, button and text box that it creates.
            InitializeComponent();
            InitializeTitlebar();
        }

        private void InitializeTitlebar() {
            titleBar.Xbuilder.SetTitle(YStrings.Title.AddGroupMember, 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) => {
                    _mMainFrame.ShowPanel(MainFrame.PageGroupMembers, new Dictionary<string, object> {
                        {"groupId", _groupId},
                        {"groupName", _groupName}
                    });
                    return true;
                }).Build();
            // Text is set before ForeColor because the TextChanged handler turns any non-empty
            // text to WindowText. The placeholder has to end up grey.
            buttonSearch.Text = YTextMap.Get(YStrings.Global.Search);
            textBoxSearch.Text = YTextMap.Get(YStrings.Placeholder.Account);
            textBoxSearch.ForeColor = Color.Silver;
        }

        private void PageAddGroupMember_FormClosing(object sender, FormClosingEventArgs e) {
            _browser.Dispose();
        }

        private void PageAddGroupMember_Load(object sender, EventArgs e) {
            // The browser starts blank and shows results only after a search. Its FrameLoadEnd
            // still fires for the blank page, which enables the search button.
            _browser = new ChromiumWebBrowser("about:blank");
            // The browser is given its binding before it is added to the panel, so every page
            // later loaded into it, including search results, can call the same "Fn" methods.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs),
                new BindingOptions {CamelCaseJavascriptNames = false});
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelFriend.Controls.Add(_browser);
        }

        private void FnFromJs(string mark, string content) {
            HandleMessage(WhatCommand, mark, content);
        }

        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatLoadFinish);
        }

        /// <summary>
        /// param holds the mark and then the content, in the order FnFromJs posts them. A code
        /// other than the two constants is ignored.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param) {
            switch(what) {
                case WhatLoadFinish: {
                    HandleLoadFinish();
                    break;
                }
                case WhatCommand: {
                    HandleJavascriptCommand((string)param[0], (string)param[1]);
                    break;
                }
            }
        }

        /// <summary>
        /// This runs on every FrameLoadEnd, including the one for about:blank at load time, when
        /// the button was never disabled and no layer was shown.
        /// </summary>
        private void HandleLoadFinish() {
            // Re-enables the button that buttonSearch_Click disabled.
            buttonSearch.Enabled = true;
            _mLayer.HideOpaqueLayer();
            YWinApi.SimulationClick(Width, titleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content) {
            // "joinGroup" returns to the member list with the same keys as the back button, so the
            // two must stay in step.
            if(YString.Compare(mark, "joinGroup")) {
                _mMainFrame.ShowPanel(MainFrame.PageGroupMembers, new Dictionary<string, object> {
                    {"groupId", _groupId},
                    {"groupName", _groupName}
                });
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e) {
            _mFuzzy = textBoxSearch.Text;
            if(string.IsNullOrEmpty(_mFuzzy)) {
                return;
            }
            // The grey placeholder is real text in the box, so it is excluded from searches.
            if(_mFuzzy == YTextMap.Get(YStrings.Placeholder.Account)) {
                return;
            }
            // The button stays disabled until FrameLoadEnd, so a second search cannot start while
            // one is loading.
            buttonSearch.Enabled = false;
            _mLayer.ShowOpaqueLayer(panelFriend);
            // The group id is passed as text alongside the fuzzy account string.
            string url = TechnicianClient.Web.GetSearchGroupMemberUrl(_mFuzzy, _groupId.ToString());
            // Load replaces the page in the same browser, so a new search's results take the place
            // of the previous ones.
            _browser.Load(url);
        }

        /// <summary>
        /// The colour follows the text alone. Empty text is grey and anything else turns
        /// WindowText, the placeholder string included, which is why code that sets the placeholder
        /// sets grey afterwards.
        /// </summary>
        private void textBoxSearch_TextChanged(object sender, EventArgs e) {
            if(string.IsNullOrEmpty(textBoxSearch.Text)) {
                textBoxSearch.ForeColor = Color.Silver;
            } else {
                textBoxSearch.ForeColor = SystemColors.WindowText;
            }
        }

        private void textBoxSearch_Enter(object sender, EventArgs e) {
            string text = textBoxSearch.Text;
            if(!string.IsNullOrEmpty(text)) {
                if(text == YTextMap.Get(YStrings.Placeholder.Account)) {
                    // Clearing the text fires TextChanged, which already greys the box, so the
                    // field is blank and grey once focused.
                    textBoxSearch.Text = "";
                    textBoxSearch.ForeColor = Color.Silver;
                }
            }
        }

        private void textBoxSearch_Leave(object sender, EventArgs e) {
            if(string.IsNullOrEmpty(textBoxSearch.Text)) {
                // Setting Text first lets TextChanged switch to WindowText. The next line then
                // restores grey, so the order matters.
                textBoxSearch.Text = YTextMap.Get(YStrings.Placeholder.Account);
                textBoxSearch.ForeColor = Color.Silver;
            }
        }

        /// <summary>
        /// Only the designer components are disposed here. The browser is disposed in the
        /// FormClosing handler instead.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fill panel is added before the two top-docked controls, so the title bar docks
        /// topmost and the 57-pixel search strip sits under it. The results panel then fills the
        /// rest from y 105, which is 48 plus 57.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageAddGroupMemberHtml));
            panelSeach = new Panel();
            buttonSearch = new Button();
            textBoxSearch = new TextBox();
            panelFriend = new Panel();
            titleBar = new CTitle();
            panelSeach.SuspendLayout();
            SuspendLayout();
            // panelSeach
            panelSeach.Controls.Add(buttonSearch);
            panelSeach.Controls.Add(textBoxSearch);
            panelSeach.Dock = DockStyle.Top;
            panelSeach.Location = new Point(0, 48);
            panelSeach.Name = "panelSeach";
            panelSeach.Size = new Size(465, 57);
            panelSeach.TabIndex = 1;
            // buttonSearch
            buttonSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSearch.ImageIndex = 1;
            buttonSearch.Location = new Point(384, 15);
            buttonSearch.Name = "buttonSearch";
            buttonSearch.Size = new Size(69, 25);
            buttonSearch.TabIndex = 1;
            buttonSearch.Text = "搜索";
            buttonSearch.UseVisualStyleBackColor = true;
            buttonSearch.Click += buttonSearch_Click;
            // textBoxSearch
            textBoxSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxSearch.Font = new Font("Consolas", 12F);
            textBoxSearch.Location = new Point(15, 15);
            textBoxSearch.Name = "textBoxSearch";
            textBoxSearch.Size = new Size(364, 26);
            textBoxSearch.TabIndex = 0;
            textBoxSearch.TextChanged += textBoxSearch_TextChanged;
            textBoxSearch.Enter += textBoxSearch_Enter;
            textBoxSearch.Leave += textBoxSearch_Leave;
            // panelFriend
            panelFriend.AutoScroll = true;
            panelFriend.BackColor = Color.White;
            panelFriend.Dock = DockStyle.Fill;
            panelFriend.Location = new Point(0, 105);
            panelFriend.Name = "panelFriend";
            panelFriend.Size = new Size(465, 466);
            panelFriend.TabIndex = 4;
            // titleBar
            titleBar.AutoInvalidate = false;
            titleBar.Dock = DockStyle.Top;
            titleBar.Font = new Font("Consolas", 9F);
            titleBar.Id = 0;
            titleBar.KeyValues = (Dictionary<string, object>)resources.GetObject("titleBar.KeyValues");
            titleBar.Location = new Point(0, 0);
            titleBar.Margin = new Padding(0);
            titleBar.Name = "titleBar";
            titleBar.Size = new Size(465, 48);
            titleBar.TabIndex = 0;
            // PageAddGroupMemberHtml
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(465, 571);
            Controls.Add(panelFriend);
            Controls.Add(panelSeach);
            Controls.Add(titleBar);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            Name = "PageAddGroupMemberHtml";
            Text = "AddGroupMember";
            FormClosing += PageAddGroupMember_FormClosing;
            Load += PageAddGroupMember_Load;
            panelSeach.ResumeLayout(false);
            panelSeach.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// GetMessageAsync waits about 10 ms and then returns a fixed string.
        /// </summary>
        public class AsyncBoundObject {
            public async Task<string> GetMessageAsync() {
                await Task.Delay(10);
                return "Hello from C#!";
            }
        }
    }
}

/*
 * Shows a web contact list in an embedded Chromium browser and turns the user's pick into a chat
 * target. Load creates the browser and registers the "Fn" script object. The page-load event and
 * the script calls each go through HandleMessage with a What code, and OnInvokeMessage dispatches
 * on that code. A pick stores TargetId, TargetName and ConversationType and then closes the form,
 * so a caller reads those properties once the form has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;
using PC_CCDP.web;

namespace PC_CCDP.tech.technician.html {
    public class PageRedirectToHtml : BoxedForm {
        public class AsyncBoundObject {
            public async Task<string> GetMessageAsync() {
                await Task.Delay(TimeSpan.FromMilliseconds(10));

                return "Hello from C#!";
            }
        }

        private ChromiumWebBrowser _browser;
        public int TargetId { get; set; }
        public string TargetName { get; set; }
        public int ConversationType { get; set; }

        /// <summary>
        /// Message codes passed to HandleMessage and matched in OnInvokeMessage; they must stay
        /// distinct from each other.
        /// </summary>
        private const int WhatHideLayer = 1;
        private const int WhatCommand = 2;

        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        private IContainer components;
        private Panel panelContainer;

        public PageRedirectToHtml() {
            InitializeComponent();
            Text = YTextMap.Get(YStrings.Title.FriendList);
        }

        /// <summary>
        /// Sealing the override means the Text assignment in the constructor cannot run an override
        /// from a further derived class.
        /// </summary>
        public override sealed string Text {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private void PageRedirectToHtml_Load(object sender, EventArgs e) {
            InitializeWeb();
        }

        private void PageRedirectToHtml_FormClosed(object sender, FormClosedEventArgs e) {
            // The browser is only created in Load, so this handler relies on Load having run
            // first.
            _browser.Dispose();
        }

        private void InitializeWeb() {
            string url = TechnicianClient.Web.GetHexContactUrl();
            _browser = new ChromiumWebBrowser(url);
            // CamelCaseJavascriptNames = false keeps the bound .NET member names as declared
            // instead of camel-casing them for page scripts.
            _browser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs), new BindingOptions {
                CamelCaseJavascriptNames = false,
            });
            // FrameLoadEnd fires once per frame, so a page with several frames runs the hide-layer
            // step more than once.
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(_browser);
        }

        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatHideLayer);
        }

        public override void OnInvokeMessage(int what, params object[] param) {
            if (what == WhatHideLayer) {
                HandleHideLayer();
            } else if (what == WhatCommand) {
                HandleJavascriptCommand((string) param[0], (string) param[1], (string) param[2]);
            }
        }

        private void HandleHideLayer() {
            _mLayer.HideOpaqueLayer();
            YWinApi.SimulationClick(Width, 0);
        }

        /// <summary>
        /// Only the "contactGroup" and "contactFriend" marks set the target properties, with the id
        /// parsed to an int. Any other mark leaves them as they were, but the form still closes.
        /// </summary>
        private void HandleJavascriptCommand(string mark, string id, string name) {
            if (YString.Compare(mark, "contactGroup", true)) {
                TargetId = YParser.ParseToInt(id);
                ConversationType = ChatCommand.ChatCategoryGroup;
                TargetName = name;
            } else if (YString.Compare(mark, "contactFriend", true)) {
                TargetId = YParser.ParseToInt(id);
                ConversationType = ChatCommand.ChatCategoryPrivate;
                TargetName = name;
            }
            Close();
        }

        /// <summary>
        /// Called from page script. The values are not acted on here; they are passed on through
        /// HandleMessage, and OnInvokeMessage casts them back in mark, id, name order.
        /// </summary>
        private void FnFromJs(string mark, string id, string name) {
            HandleMessage(WhatCommand, mark, id, name);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRedirectToHtml));
            panelContainer = new Panel();
            SuspendLayout();

            panelContainer.AutoScroll = true;
            panelContainer.AutoScrollMinSize = new Size(420, 512);
            panelContainer.BackColor = SystemColors.Control;
            panelContainer.Dock = DockStyle.Fill;
            panelContainer.Location = new Point(0, 0);
            panelContainer.Name = "panelContainer";
            panelContainer.Size = new Size(453, 555);
            panelContainer.TabIndex = 4;

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(453, 555);
            Controls.Add(panelContainer);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon) resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PageRedirectToHtml";
            StartPosition = FormStartPosition.CenterParent;
            Text = "好友列表";
            FormClosed += PageRedirectToHtml_FormClosed;
            Load += PageRedirectToHtml_Load;
            ResumeLayout(false);
        }
    }
}

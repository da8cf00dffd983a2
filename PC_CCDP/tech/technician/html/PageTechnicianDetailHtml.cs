/*
 * Shows one technician's detail web page in an embedded Chromium browser under a title bar, and
 * turns commands from that page into panel changes in the main frame. The constructor stores the
 * user and group values and sets up the title bar. Load builds the browser from a URL derived from
 * the user id and binds the "Fn" callback object. Page calls go from FnFromJs through
 * HandleMessage to OnInvokeMessage and then to HandleJavascriptCommand, which opens a private chat
 * or sets the friend-refresh flag. FormClosing disposes the browser.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;

using CCDPRefDll.PC_CCDP.tools;
using YTool = CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.tech.technician.html
{
    public class PageTechnicianDetailHtml : BoxedForm
    {
        private readonly MainFrame _mMainFrame;
        private readonly int _userId;
        private readonly int _groupId;
        private readonly string _groupName;
        /// <summary>
        /// Name of the page that opened this one. The back button compares it to choose which panel
        /// to return to.
        /// </summary>
        private readonly string _from;

        /// <summary>
        /// Created in InitializeFunction when the form loads, not in the constructor, and disposed
        /// in FormClosing.
        /// </summary>
        private ChromiumWebBrowser _browser;

        /// <summary>
        /// Message code shared by FnFromJs and OnInvokeMessage. Both must use the same value for
        /// page commands to be handled.
        /// </summary>
        const int WhatCommand = 1;

        private IContainer components;
        private CTitle titleBar;
        private Panel panelContent;

        public PageTechnicianDetailHtml(MainFrame mainFrame, int userId, string from, int groupId, string groupName)
        {
            _mMainFrame = mainFrame;
            _userId = userId;
            _groupId = groupId;
            _groupName = groupName;
            _from = from;
            // InitializeComponent must run first: it creates titleBar and panelContent, which the
            // next call and Load's InitializeFunction use.
            InitializeComponent();
            InitializeTitlebar();
        }

        private void PageTechnicianDetail_Load(object sender, EventArgs e)
        {
            InitializeFunction();
        }

        private void PageTechnicianDetail_FormClosing(object sender, FormClosingEventArgs e)
        {
            _browser.Dispose();
        }

        private void InitializeTitlebar()
        {
            // Builds a title bar with the detail title in the middle, a back image on the left and
            // "More" text on the right. Build applies these settings.
            titleBar.Xbuilder.SetMiddle(YStrings.Title.Detail, 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (item, lfbtn) =>
                {
                    // Hides this page before the target panel is shown.
                    Visible = false;
                    // Only this exact, case-sensitive value returns to the group member list; any
                    // other value, null included, goes to the technician list.
                    if (_from == "PageGroupMember")
                    {
                        // Passes the user id, group id and group name captured at construction, so
                        // the group member panel opens for the same group.
                        _mMainFrame.ShowPanel(MainFrame.PageGroupMembers, new Dictionary<string, object>
                        {
                            {"userId", _userId},
                            {"groupId", _groupId},
                            {"groupName", _groupName},
                            {"conversationType", ChatCommand.ChatCategoryGroup},
                        });
                    }
                    else
                    {
                        _mMainFrame.ShowPanel(MainFrame.PageTech, null);
                    }
                    return true;
                })
                .SetRightText(YTextMap.Get(YStrings.Title.More), 12, (item, lf) =>
                {
                    // Opens the "more" panel for the same technician, passing only the user id.
                    _mMainFrame.ShowPanel(MainFrame.PageTechnicianMore, new Dictionary<string, object>()
                    {
                        {"userId", _userId},
                    });
                    return true;
                }).Build();
        }

        private void InitializeFunction()
        {
            // The URL is built from the user id as a string, so user 42 passes "42".
            string address = TechnicianClient.Web.GetTechnicianUrl(_userId.ToString());
            _browser = new ChromiumWebBrowser(address, null);
            // The page reaches these callbacks as the JavaScript object "Fn"; with camel-casing
            // off, the method names stay as declared in the C# type.
            _browser.RegisterAsyncJsObject("Fn", new web.JavascriptFunctions(FnFromJs), new BindingOptions{CamelCaseJavascriptNames = false});
            // Docking to fill panelContent keeps the page below the 48-pixel title bar.
            _browser.Dock = DockStyle.Fill;
            panelContent.Controls.Add(_browser);
        }

        private void FnFromJs(string mark, string content)
        {
            // CefSharp calls bound-object methods off the UI thread, so the command goes through
            // HandleMessage as WhatCommand instead of opening panels here.
            HandleMessage(WhatCommand, mark, content);
        }

        /// <summary>
        /// This override acts only on WhatCommand; any other code does nothing here.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what == WhatCommand)
            {
                // param[0] is the mark and param[1] the content, in the order FnFromJs passes
                // them.
                HandleJavascriptCommand((string)param[0], (string)param[1]);
            }
        }

        private void HandleJavascriptCommand(string mark, string content)
        {
            // Marks other than sendFriend and acceptFriend are ignored.
            if (YTool.YString.Compare(mark, "sendFriend", true))
            {
                // The page's content string becomes the chat's userName.
                _mMainFrame.ShowPanel(MainFrame.PageChat, new Dictionary<string, object>()
                {
                    {"userId", _userId},
                    {"userName", content},
                    {"conversationType", ChatCommand.ChatCategoryPrivate},
                    {"isChat", true},
                });
            }
            else if (YTool.YString.Compare(mark, "acceptFriend", true))
            {
                // This only sets a flag and ignores content; nothing is reloaded here.
                YCache.Cache.RefreshFriend = true;
            }
        }

        /// <summary>
        /// Disposes only the designer container here. The browser is disposed separately in
        /// FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelContent is added before titleBar, so the top-docked title bar takes its 48 pixels
        /// first. The filled panel then gets the remaining 791 of the 839-pixel height.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageTechnicianDetailHtml));
            this.titleBar = new CTitle();
            this.panelContent = new Panel();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.AutoInvalidate = false;
            this.titleBar.Dock = DockStyle.Top;
            this.titleBar.Font = new Font("Consolas", 9F);
            this.titleBar.Id = 0;
            this.titleBar.KeyValues = ((Dictionary<string, object>)(resources.GetObject("titleBar.KeyValues")));
            this.titleBar.Location = new Point(0, 0);
            this.titleBar.Margin = new Padding(0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new Size(464, 48);
            this.titleBar.TabIndex = 0;
            // 
            // panelContent
            // 
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new Point(0, 48);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(464, 791);
            this.panelContent.TabIndex = 1;
            // 
            // PageTechnicianDetailHtml
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 839);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.titleBar);
            this.DoubleBuffered = true;
            this.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageTechnicianDetail2";
            this.Text = "PageDetail";
            this.FormClosing += new FormClosingEventHandler(this.PageTechnicianDetail_FormClosing);
            this.Load += new EventHandler(this.PageTechnicianDetail_Load);
            this.ResumeLayout(false);
        }

        public class AsyncBoundObject
        {
            /// <summary>
            /// Waits about 10 milliseconds without blocking a thread, then returns a fixed greeting
            /// string.
            /// </summary>
            public async System.Threading.Tasks.Task<string> GetMessageAsync()
            {
                await System.Threading.Tasks.Task.Delay(10);

                return "Hello from C#!";
            }
        }
    }
}

using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using ValtaNo;

namespace PC_CCDP.web
{
    /// <summary>
    /// A page showing one page of the technician server under a title bar. The loading layer
    /// covers it until the page has loaded; the page's script reaches the subclass through the
    /// bound object "Fn" (Fn.FromJs(mark, content)), handed on to the UI thread.
    /// </summary>
    public abstract class HtmlPage : BoxedForm
    {
        private const int WhatLoadFinish = 1;
        private const int WhatCommand = 2;

        protected readonly MainFrame mMainFrame;
        protected ChromiumWebBrowser mBrowser;
        protected CTitle titleBar;
        private Panel panelContainer;
        private readonly OpaqueCommand mLayer = new OpaqueCommand();

        protected HtmlPage(MainFrame mainFrame)
        {
            mMainFrame = mainFrame;
            InitializeComponent();
        }

        /// <summary>
        /// The address the page opens with.
        /// </summary>
        protected abstract string PageUrl();

        /// <summary>
        /// A command of the page's script, on the UI thread; marks a page does not know are left.
        /// </summary>
        protected abstract void OnCommand(string mark, string content);

        /// <summary>
        /// Runs once per loaded frame, so it may repeat for one page.
        /// </summary>
        protected virtual void OnLoadFinish()
        {
            mLayer.HideOpaqueLayer();
            YWinApi.SimulationClick(Width, titleBar.Height);
        }

        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what == WhatLoadFinish)
            {
                OnLoadFinish();
            }
            else if (what == WhatCommand)
            {
                OnCommand((string) param[0], (string) param[1]);
            }
        }

        /// <summary>
        /// Calls a function of the page's script with text arguments, e.g. FnFromApp('quit', '').
        /// Any thread.
        /// </summary>
        protected void RunJs(string function, params string[] args)
        {
            mBrowser?.ExecuteScriptAsync(function + "(" + string.Join(", ", args.Select(a => "'" + EscapeJs(a) + "'")) + ");");
        }

        /// <summary>
        /// Quotes, backslashes, line breaks and markup characters become \uXXXX, so the text stays
        /// one string literal.
        /// </summary>
        private static string EscapeJs(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c == '\\' || c == '\'' || c == '"' || c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                {
                    sb.Append("\\u").Append(((int) c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        // Once: Mono raises Load again each time MainFrame adds a kept page back
        private void HtmlPage_Load(object sender, EventArgs e)
        {
            Load -= HtmlPage_Load;
            mLayer.ShowOpaqueLayer(panelContainer, 125, true);
            mBrowser = new ChromiumWebBrowser(PageUrl());
            // Registered before the browser is added, as CefSharp binds when the browser is made;
            // camel-casing off, so the script calls Fn.FromJs as declared.
            mBrowser.RegisterAsyncJsObject("Fn", new JavascriptFunctions(FnFromJs), new BindingOptions {
                CamelCaseJavascriptNames = false
            });
            mBrowser.FrameLoadEnd += OnLoadingFinish;
            mBrowser.Dock = DockStyle.Fill;
            panelContainer.Controls.Add(mBrowser);
        }

        private void HtmlPage_FormClosing(object sender, FormClosingEventArgs e)
        {
            mBrowser?.Dispose();
        }

        // CefSharp raises this and calls Fn on its own threads
        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e)
        {
            HandleMessage(WhatLoadFinish);
        }

        private void FnFromJs(string mark, string content)
        {
            HandleMessage(WhatCommand, mark, content);
        }

        private void InitializeComponent()
        {
            titleBar = new CTitle();
            panelContainer = new Panel();
            SuspendLayout();

            titleBar.AutoInvalidate = false;
            titleBar.Dock = DockStyle.Top;
            titleBar.Font = new Font("Consolas", 9F);
            titleBar.Location = new Point(0, 0);
            titleBar.Margin = new Padding(0);
            titleBar.Name = "titleBar";
            titleBar.Size = new Size(485, 48);
            titleBar.TabIndex = 0;

            panelContainer.Dock = DockStyle.Fill;
            panelContainer.Location = new Point(0, 48);
            panelContainer.Name = "panelContainer";
            panelContainer.Size = new Size(485, 636);
            panelContainer.TabIndex = 1;

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(485, 684);
            Controls.Add(panelContainer);
            Controls.Add(titleBar);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Name = "HtmlPage";
            FormClosing += HtmlPage_FormClosing;
            Load += HtmlPage_Load;
            ResumeLayout(false);
        }
    }
}

using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using PC_CCDP.web;

namespace PC_CCDP.ccdp.html
{
    /// <summary>
    /// Log in: the page logs in with the technician server and hands over the token
    /// (Fn.FromJs('login', token)); the program logs in with it as at start, which keeps the token
    /// for the next start, then shows the page that asked for the login. The page's links send
    /// 'register' and 'forgetPassword'.
    /// </summary>
    public class PageLoginHtml : HtmlPage
    {
        private const int WhatLogin = 3;
        private readonly int mFromPage;

        public PageLoginHtml(MainFrame mainFrame, int fromPage) : base(mainFrame)
        {
            mFromPage = fromPage;
            titleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Me.LoginX), 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) =>
                {
                    mMainFrame.ShowPanel(MainFrame.PageBox, null);
                    return true;
                })
                .Build();
        }

        protected override string PageUrl()
        {
            return TechnicianClient.Web.GetLoginUrl();
        }

        protected override void OnCommand(string mark, string content)
        {
            if (YString.Compare(mark, "login", true))
            {
                TechnicianClient.Ajax.LoginToken(content, ret => HandleMessage(WhatLogin, ret));
            }
            else if (YString.Compare(mark, "register", true))
            {
                mMainFrame.ShowPanel(MainFrame.PageRegister, null);
            }
            else if (YString.Compare(mark, "forgetPassword", true))
            {
                mMainFrame.ShowPanel(MainFrame.PageForgetPassword, null);
            }
        }

        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what == WhatLogin)
            {
                HandleLogin((string) param[0]);
                return;
            }
            base.OnInvokeMessage(what, param);
        }

        private void HandleLogin(string answer)
        {
            mMainFrame.ResponseLogin(answer);
            if (YCache.Cache.Self != null)
            {
                mMainFrame.ShowPanel(mFromPage, null);
                return;
            }
            // Refused (the server's reason) or the server not reached
            string message = new JsonObject(answer).Get("message");
            YMessageBox.ShowWarn(string.IsNullOrEmpty(message) ? YTextMap.Get(YStrings.Tips.Incorrect.NetLinkFail) : message, this);
        }
    }
}

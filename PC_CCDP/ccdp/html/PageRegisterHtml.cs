using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.web;

namespace PC_CCDP.ccdp.html
{
    /// <summary>
    /// Register: the page makes the account with the technician server; once it is made
    /// (Fn.FromJs('registered', account)) the user logs in with it on the login page.
    /// </summary>
    public class PageRegisterHtml : HtmlPage
    {
        public PageRegisterHtml(MainFrame mainFrame) : base(mainFrame)
        {
            titleBar.Xbuilder.SetTitle(YTextMap.IsChn ? "注册" : "Register", 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) =>
                {
                    mMainFrame.ShowPanel(MainFrame.PageLogin, null);
                    return true;
                })
                .Build();
        }

        protected override string PageUrl()
        {
            return TechnicianClient.Web.GetRegisterUrl();
        }

        protected override void OnCommand(string mark, string content)
        {
            if (YString.Compare(mark, "registered", true))
            {
                mMainFrame.ShowPanel(MainFrame.PageLogin, null);
            }
        }
    }
}

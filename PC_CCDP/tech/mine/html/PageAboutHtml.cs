using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.web;

namespace PC_CCDP.tech.mine.html
{
    /// <summary>
    /// About: the technician server's about page under the app's version, with the manual update
    /// check (title's right text, or Fn.FromJs('checkVersion', '') from the page). A newer version
    /// on the diagnosis server offers its download address for the clipboard.
    /// </summary>
    public class PageAboutHtml : HtmlPage
    {
        public PageAboutHtml(MainFrame mainFrame) : base(mainFrame)
        {
            titleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Me.ItemAbout) + " " + YCache.Cache.AppVersion, 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) =>
                {
                    mMainFrame.ShowPanel(MainFrame.PageMine, null);
                    return true;
                })
                .SetRightText(YTextMap.IsChn ? "检查更新" : "Check update", 128, (it, lf) =>
                {
                    mMainFrame.StartChecAppVersion();
                    return true;
                })
                .Build();
        }

        protected override string PageUrl()
        {
            return TechnicianClient.Web.GetAboutUrl();
        }

        protected override void OnCommand(string mark, string content)
        {
            if (YString.Compare(mark, "checkVersion", true))
            {
                mMainFrame.StartChecAppVersion();
            }
        }
    }
}

using System.Collections.Generic;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.web;

namespace PC_CCDP.learn
{
    /// <summary>
    /// Learn (bottom bar): the technician server's list of articles; an article the page picks
    /// (Fn.FromJs('showArticle', url)) opens in PageArticleHtml.
    /// </summary>
    public class PageLearnHtml : HtmlPage
    {
        public PageLearnHtml(MainFrame mainFrame) : base(mainFrame)
        {
            titleBar.Xbuilder.SetTitle(YTextMap.IsChn ? "学习" : "Learn", 128, 128).Build();
        }

        /// <summary>
        /// Every visit: the page gets the focus, so the wheel scrolls it.
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param)
        {
            YWinApi.SimulationClick(SystemInformation.VerticalScrollBarWidth, titleBar.Height);
        }

        protected override string PageUrl()
        {
            return TechnicianClient.Web.GetLearnUrl();
        }

        protected override void OnCommand(string mark, string content)
        {
            if (YString.Compare(mark, "showArticle", true))
            {
                mMainFrame.ShowPanel(MainFrame.PageArticle, new Dictionary<string, object>
                {
                    {"url", content}
                });
            }
        }
    }
}

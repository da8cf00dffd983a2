using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.web;

namespace PC_CCDP.learn
{
    /// <summary>
    /// One article of the learn page, at the address it gave; links to other articles
    /// (Fn.FromJs('showArticle', url)) open here too. Back returns to the learn page.
    /// </summary>
    public class PageArticleHtml : HtmlPage
    {
        private string mUrl;

        public PageArticleHtml(MainFrame mainFrame, string url) : base(mainFrame)
        {
            mUrl = url;
            titleBar.Xbuilder.SetTitle(YTextMap.IsChn ? "文章" : "Article", 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) =>
                {
                    mMainFrame.ShowPanel(MainFrame.PageLearn, null);
                    return true;
                })
                .Build();
        }

        protected override string PageUrl()
        {
            return mUrl;
        }

        /// <summary>
        /// Shows the article at url; the one already shown is not loaded again.
        /// </summary>
        public void ShowArticle(string url)
        {
            mUrl = url;
            if (mBrowser != null && mBrowser.Address != url)
            {
                mBrowser.Load(url);
            }
        }

        protected override void OnCommand(string mark, string content)
        {
            if (YString.Compare(mark, "showArticle", true))
            {
                ShowArticle(content);
            }
        }
    }
}

using System;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// Small helpers for the popups' HTML content and their link buttons.
    /// </summary>
    public static class WebHelper
    {
        /// <summary>
        /// Turns every line break (\r\n, \n or \r) into &lt;br&gt;; used after HtmlEncode, which
        /// leaves line breaks alone. "a\r\nb\nc" gives "a&lt;br&gt;b&lt;br&gt;c".
        /// </summary>
        public static string ReplaceLineToBr(string text)
        {
            return text.Replace("\r\n", "<br>").Replace("\n", "<br>").Replace("\r", "<br>");
        }

        /// <summary>
        /// Opens the address in the system's web browser; a failure is logged, the popup stays.
        /// </summary>
        public static void ShowWeb(string url)
        {
            try
            {
                YWinApi.OpenUrl(url);
            }
            catch (Exception ex)
            {
                PCLogger.warn(ex.Message, ex);
            }
        }
    }
}

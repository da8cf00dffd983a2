using System;
using System.Net;
using System.Text;
using PC_CCDP.ccdp;

namespace CCDPRefDll.tools
{
    /// <summary>
    /// Builds the page the help viewer shows for one help entry: the caption, then its text,
    /// picture or video.
    /// </summary>
    public static class HtmlBuilder
    {
        /// <summary>
        /// A text page: the entry's resource is the text itself.
        /// </summary>
        public static string ToHtml(Res res)
        {
            return Page(res.Name, Encode(res.Resource));
        }

        /// <summary>
        /// A picture or, for an .mp4 resource, a video page showing the file at uri.
        /// </summary>
        public static string ToHtml(Res res, string uri)
        {
            string src = WebUtility.HtmlEncode(uri ?? "");
            bool video = (res.Resource ?? "").IndexOf(".mp4", StringComparison.OrdinalIgnoreCase) > 0;
            string body = video
                ? "<video src=\"" + src + "\" controls style=\"width: 100%;\"></video>"
                : "<img src=\"" + src + "\" style=\"max-width: 100%;\"/>";
            return Page(res.Name, body);
        }

        private static string Page(string name, string body)
        {
            StringBuilder b = new StringBuilder();
            b.Append("<html><head><meta charset=\"utf-8\"/></head>");
            b.Append("<body style=\"font-family: Consolas;\">");
            b.Append("<p style=\"border-bottom: 1px solid silver; padding: 8px; font-size: 18px;\">");
            b.Append(Encode(name));
            b.Append("</p><div style=\"padding: 8px;\">");
            b.Append(body);
            b.Append("</div></body></html>");
            return b.ToString();
        }

        /// <summary>
        /// HTML-encodes the text; real and literal (backslash-n) line breaks become &lt;br&gt;.
        /// </summary>
        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode((text ?? "").Replace("\\n", "\n")).Replace("\r\n", "\n").Replace("\n", "<br/>");
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.tools.xml
{
    /// <summary>
    /// Loads the XML files the readers parse, and reads the tiles of the home page from
    /// index.html. Each tile is one link:
    /// &lt;a href="Business/ATmatch/1.html"&gt;&lt;img src="./images/index/atmatch.png"&gt;&lt;span&gt;Anti-theft&lt;/span&gt;&lt;/a&gt;
    /// A link to null.html is the IC editor, a module path holding "userguide" a user guide, and an
    /// http(s) address a web tile.
    /// </summary>
    public static class XmlUtils
    {
        private const int ExtraModule = 0;
        private const int ExtraIc = 1;
        private const int ExtraUserGuide = 2;
        private const int ExtraWeb = 3;

        private static readonly Regex RegLink = new Regex(@"<a\b[^>]*>.*?</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex RegHref = new Regex(@"\bhref\s*=\s*[""']([^""']*)[""']", RegexOptions.IgnoreCase);
        private static readonly Regex RegImage = new Regex(@"<img\b[^>]*?\bsrc\s*=\s*[""']?([^""'\s>]*)", RegexOptions.IgnoreCase);
        private static readonly Regex RegSpan = new Regex(@"<span[^>]*>(.*?)</span>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// The document of the file, or null, with a warning that names what it is, when the file
        /// is not well-formed XML.
        /// </summary>
        public static XmlDocument Load(string path, string what)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
            }
            catch (XmlException e)
            {
                PCLogger.warn(what + " " + path + ": " + e.Message);
                return null;
            }
            return doc;
        }

        /// <summary>
        /// Appends the tiles of the local index.html, in page order. A missing file is fetched
        /// first when online; without a file nothing is added.
        /// </summary>
        public static void ParseIndexHtml(ref List<Item> items)
        {
            string file = Resource.GetWebIndexHtmlFile();
            if (!File.Exists(file) && (!YCache.Cache.Online || !ResourceDownloader.DownloadIndexHtml()))
            {
                return;
            }
            string html = File.ReadAllText(file, Encoding.UTF8);
            foreach (Match link in RegLink.Matches(html))
            {
                items.Add(ParseLink(link.Value));
            }
        }

        private static Item ParseLink(string link)
        {
            Item item = new Item { ItemName = "", XmlPath = "", Extra = ExtraModule };
            Match span = RegSpan.Match(link);
            if (span.Success)
            {
                item.ItemName = span.Groups[1].Value.Trim();
            }
            Match href = RegHref.Match(link);
            string target = href.Success ? href.Groups[1].Value.Trim() : "";
            if (target.StartsWith("http://") || target.StartsWith("https://"))
            {
                item.XmlPath = target;
                item.Extra = ExtraWeb;
            }
            else if (target.Contains("null.html"))
            {
                item.XmlPath = "ic";
                item.Extra = ExtraIc;
            }
            else
            {
                // "Business/ATmatch/1.html" names the module folder "ATmatch".
                string path = target.Replace("Business/", "");
                int end = path.IndexOf("1.html");
                if (end >= 0)
                {
                    path = path.Substring(0, end);
                }
                item.XmlPath = path.Trim(" \t\r\n\\/.".ToCharArray());
                if (item.XmlPath.Contains("userguide"))
                {
                    item.Extra = ExtraUserGuide;
                }
            }
            Match image = RegImage.Match(link);
            if (image.Success)
            {
                string name = image.Groups[1].Value.Replace("./images/index/", "").Trim('/', '\\');
                string path = Path.Combine(Resource.GetWebImage(), name);
                item.ItemImage = YCache.Cache.Online ? YImage.FromResource(path) : YImage.FromFile(path);
            }
            return item;
        }
    }
}

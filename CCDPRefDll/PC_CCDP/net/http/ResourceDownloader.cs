using System;
using System.IO;
using System.Net;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.log;

namespace CCDPRefDll.PC_CCDP.net.http
{
    /// <summary>
    /// Fetches the diagnosis server's files. The server keeps its web resources under
    /// /CCDPWebServer/, mirrored locally under Resource.WebResourcePath: server path P lands at
    /// WebResourcePath + P.
    /// </summary>
    public static class ResourceDownloader
    {
        /// <summary>
        /// Fetches the file that belongs at the given local path under the web resource folder.
        /// </summary>
        public static bool DownloadResource(string path)
        {
            string root = Path.GetFullPath(Resource.WebResourcePath).TrimEnd('/', '\\');
            string local = Path.GetFullPath(path);
            if (!local.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                PCLogger.warn("not a web resource: " + path);
                return false;
            }
            return Download(local.Substring(root.Length + 1), local);
        }

        public static bool DownloadIndexHtml()
        {
            return DownloadResource(Resource.GetWebIndexHtmlFile());
        }

        internal static string ServerUrl()
        {
            return "http://" + YCache.Cache.DiagnosisServer.Host + ":" + YCache.Cache.DiagnosisServer.Port + "/";
        }

        /// <summary>
        /// Fetches server path remote (relative to /CCDPWebServer/) into the local file. A failed
        /// fetch leaves an existing local file as it was.
        /// </summary>
        internal static bool Download(string remote, string local)
        {
            string url = ServerUrl() + "CCDPWebServer/" + remote.Replace('\\', '/').TrimStart('/');
            string temp = local + ".part";
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(local)));
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, temp);
                }
                File.Delete(local);
                File.Move(temp, local);
                return true;
            }
            catch (Exception e)
            {
                PCLogger.warn("download " + url + " failed", e);
                if (File.Exists(temp))
                {
                    File.Delete(temp);
                }
                return false;
            }
        }
    }
}

using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using CCDPRefDll.PC_CCDP.log;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YFtp
    {
        /// <summary>
        /// Opens an FTP folder in the system's file browser once the server lists it; the callback
        /// gets whether it was opened (on a pool thread).
        /// </summary>
        public static void OpenFtp(string url, Action<bool> callback)
        {
            Task.Run(() =>
            {
                bool opened = false;
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
                    request.Method = WebRequestMethods.Ftp.ListDirectory;
                    request.GetResponse().Close();
                    YWinApi.OpenUrl(url);
                    opened = true;
                }
                catch (Exception e) when (e is WebException || e is Win32Exception || e is InvalidOperationException)
                {
                    PCLogger.warn("ftp folder " + url + " not opened", e);
                }
                callback(opened);
            });
        }
    }
}

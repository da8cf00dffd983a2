using System;
using System.IO;
using System.Net;
using CCDPRefDll.PC_CCDP.log;

namespace CCDPRefDll.PC_CCDP.net.ftp
{
    /// <summary>
    /// Fetches files from an FTP server (the phone app's); an empty user logs in anonymously.
    /// </summary>
    public class FtpClient
    {
        private readonly string mHost;
        private readonly NetworkCredential mCredential;

        // host: address[:port]
        public FtpClient(string host, string user, string password)
        {
            mHost = host;
            mCredential = string.IsNullOrEmpty(user) ? null : new NetworkCredential(user, password);
        }

        // Copies the remote file to local; false when it could not be fetched (no partial file left)
        public bool Download(string remote, string local)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + mHost + "/" + remote.Replace('\\', '/').TrimStart('/'));
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.UseBinary = true;
                if (mCredential != null)
                {
                    request.Credentials = mCredential;
                }
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(local))
                {
                    input.CopyTo(output);
                }
                return true;
            }
            catch (Exception e) when (e is WebException || e is IOException)
            {
                PCLogger.warn("ftp " + mHost + " " + remote + " not fetched", e);
                if (File.Exists(local))
                {
                    File.Delete(local);
                }
                return false;
            }
        }
    }
}

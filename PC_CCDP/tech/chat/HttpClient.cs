using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace PC_CCDP.tech.chat
{
    /// <summary>
    /// RongCloud's server API: a POST signed with the app's key and secret (headers App-Key,
    /// Nonce, Timestamp and Signature = SHA1 hex of secret + nonce + timestamp).
    /// </summary>
    public static class HttpClient
    {
        private static readonly Random mRandom = new Random();

        /// <summary>
        /// Returns the answer's JSON text, also for an error status (RongCloud puts "code" and
        /// "errorMessage" in it); a server that is not reached throws a WebException.
        /// </summary>
        public static string ExecutePost(string appKey, string appSecret, string methodUrl, string postStr, string contentType)
        {
            string nonce;
            lock (mRandom)
            {
                nonce = mRandom.Next().ToString();
            }
            string timestamp = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(methodUrl);
            request.Method = "POST";
            request.ContentType = contentType;
            request.Headers["App-Key"] = appKey;
            request.Headers["Nonce"] = nonce;
            request.Headers["Timestamp"] = timestamp;
            request.Headers["Signature"] = Sha1(appSecret + nonce + timestamp);
            byte[] body = Encoding.UTF8.GetBytes(postStr ?? "");
            request.ContentLength = body.Length;
            using (Stream output = request.GetRequestStream())
            {
                output.Write(body, 0, body.Length);
            }

            WebResponse response;
            try
            {
                response = request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static string Sha1(string text)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in sha1.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Text;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.log;

namespace CCDPRefDll.PC_CCDP.net.http
{
    /// <summary>
    /// Calls of the diagnosis server: version, server list and box files, and the licence
    /// queries (/ccdp/financial.do?fn=...). A licence reply is JSON: "code" 0 with the data, or
    /// another code with the reason in "massage".
    /// </summary>
    public static class DiagnosisClient
    {
        public static bool DownloadVerFile(string remote, string local)
        {
            return ResourceDownloader.Download(remote, local);
        }

        public static bool DownloadBin(string remote, string local)
        {
            return ResourceDownloader.Download(remote, local);
        }

        /// <summary>
        /// Refreshes the server list that ServerXmlParser reads; on failure the old list stays.
        /// </summary>
        public static void DownloadServerSetting()
        {
            ResourceDownloader.DownloadResource(Resource.GetServerSettingFile());
        }

        /// <summary>
        /// The licence files of the box: on success the reply holds "deviceId" and "modules"
        /// ("functionId", "path").
        /// </summary>
        public static void QueryAuthorizedFile(string deviceId, Action<bool, string> callback)
        {
            QueryLicense("queryAuthorizedFile", deviceId, callback);
        }

        /// <summary>
        /// The authorisation list of the box: on success the reply holds "modules" ("functionId",
        /// "functionName", "authorized", "authorizedTime", ...).
        /// </summary>
        public static void QueryAuthorizedInformation2(string deviceId, Action<bool, string> callback)
        {
            QueryLicense("queryAuthorizedInformation", deviceId, callback);
        }

        /// <summary>
        /// Fetches one licence file to the license folder as deviceId/functionId.lic.
        /// </summary>
        public static bool DownloadLicense(string deviceId, string functionId, string path, object arg, Action<string> error)
        {
            string local = Path.Combine(Resource.GetLicensePath(), deviceId, functionId + ".lic");
            if (ResourceDownloader.Download(path, local))
            {
                return true;
            }
            error(YTextMap.Get(YStrings.Tips.Incorrect.NetLinkFail));
            return false;
        }

        private static void QueryLicense(string fn, string deviceId, Action<bool, string> callback)
        {
            string url = ResourceDownloader.ServerUrl() + "ccdp/financial.do?fn=" + fn + "&deviceId=" + Uri.EscapeDataString(deviceId);
            string content;
            try
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    content = client.DownloadString(url);
                }
            }
            catch (Exception e)
            {
                PCLogger.warn(fn + " failed", e);
                callback(false, YTextMap.Get(YStrings.Tips.Incorrect.NetLinkFail));
                return;
            }
            JsonObject json = new JsonObject(content);
            if (json.GetInt("code", -1) == 0)
            {
                callback(true, content);
            }
            else
            {
                callback(false, json.Get("massage"));
            }
        }
    }
}

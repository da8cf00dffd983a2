using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tech.database;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.PC_CCDP.net.http
{
    /// <summary>
    /// The technician server, at http://Technician.Host:Technician.Port/technician/ (settings;
    /// unset: the diagnosis server). Every call carries the token of the logged-in technician
    /// (TechnicianDatabase) and answers JSON: "status" "ok" with "content", or "error" with
    /// "message".
    /// </summary>
    public static class TechnicianClient
    {
        private static string ServerUrl()
        {
            string host = YCache.Cache.GetSetting("Technician.Host", null) ?? YCache.Cache.DiagnosisServer.Host;
            string port = YCache.Cache.GetSetting("Technician.Port", null) ?? YCache.Cache.DiagnosisServer.Port.ToString();
            return "http://" + host + ":" + port + "/technician/";
        }

        // The fields as a query (a field without value is sent empty), with the token
        private static string Query(NameValueCollection fields)
        {
            if (fields["token"] == null)
            {
                string token = SqLiteDatabase.TechnicianDatabase.QueryLoginToken();
                if (token != null)
                {
                    fields["token"] = token;
                }
            }
            return string.Join("&", fields.AllKeys.SelectMany(k => (fields.GetValues(k) ?? new[] { "" }).Select(v => k + "=" + Uri.EscapeDataString(v ?? ""))));
        }

        private static bool IsOk(JsonObject json)
        {
            return YString.Compare(json.Get("status"), "ok", true);
        }

        /// <summary>
        /// Calls that answer through a callback on a pool thread with the answer's text, "" when
        /// the server is not reached.
        /// </summary>
        public static class Ajax
        {
            // The box's folders to upload (openTask), their files (GetDirectoryFileList: JsonObject
            // path, size, md5; path relative to the box's files folder, with /)
            public static ArrayList OSSUpDirList { get; } = new ArrayList();
            public static ArrayList FilesinfoList { get; } = new ArrayList();

            // The files the server asks for (findUploadFile), with \ as MainFrame reads them, and
            // per file: 1 when it exists, the upload's status (filled by MainFrame)
            public static ArrayList OSSUPFilesList { get; } = new ArrayList();
            public static List<int> OSSLocalFilesState { get; } = new List<int>();
            public static List<HttpStatusCode> OSSUPFilesState { get; } = new List<HttpStatusCode>();

            private static readonly List<string> mUpPaths = new List<string>();

            private static string Post(string call, NameValueCollection fields)
            {
                try
                {
                    using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                    {
                        client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                        return client.UploadString(ServerUrl() + call, Query(fields));
                    }
                }
                catch (WebException e)
                {
                    PCLogger.warn(call + " failed", e);
                    return "";
                }
            }

            private static void PostAsync(string call, NameValueCollection fields, Action<string> done)
            {
                Task.Run(() => done(Post(call, fields)));
            }

            // A good answer keeps the token, so the next start logs in with it
            public static void LoginToken(string token, Action<string> callback)
            {
                PostAsync("user/loginToken", new NameValueCollection { { "token", token } }, ret =>
                {
                    JsonObject json = new JsonObject(ret);
                    if (IsOk(json))
                    {
                        SqLiteDatabase.TechnicianDatabase.SaveMy(json.GetObject("content").GetInt("id"), token);
                    }
                    callback(ret);
                });
            }

            // The bound box becomes one of the technician's devices
            public static void RecordUserDevice(Action<string> callback)
            {
                PostAsync("user/recordDevice", new NameValueCollection
                {
                    { "deviceId", YCacheFunction.Device.GetDeviceId() },
                    { "deviceName", YCacheFunction.Device.GetDeviceName() }
                }, callback);
            }

            // content: the sales staff, "userId" and "nickName" each
            public static void QuerySales(Action<string> callback)
            {
                PostAsync("support/sales", new NameValueCollection(), callback);
            }

            // content: the technical support staff
            public static void QueryTechSupports(Action<string> callback)
            {
                PostAsync("support/tech", new NameValueCollection(), callback);
            }

            /// <summary>
            /// Starts over with the folders of an openTask answer ("" for none): content "dirs",
            /// relative to the box's files folder.
            /// </summary>
            public static void InitGetDirectoryFileList(string s)
            {
                OSSUpDirList.Clear();
                FilesinfoList.Clear();
                JsonArray dirs = new JsonObject(s).GetObject("content").GetArray("dirs");
                for (int i = 0; i < dirs.Length(); i++)
                {
                    OSSUpDirList.Add(Path.Combine(Resource.GetDevFromDevPath(), dirs.Get(i)));
                }
            }

            /// <summary>
            /// Starts over with the files of a findUploadFile answer ("" for none): content, paths
            /// relative to the box's files folder.
            /// </summary>
            public static void InitUpFileIdList(string s)
            {
                OSSUPFilesList.Clear();
                OSSLocalFilesState.Clear();
                OSSUPFilesState.Clear();
                mUpPaths.Clear();
                JsonArray files = new JsonObject(s).GetArray("content");
                for (int i = 0; i < files.Length(); i++)
                {
                    mUpPaths.Add(files.Get(i));
                    OSSUPFilesList.Add(Path.Combine(Resource.GetDevFromDevPath(), files.Get(i)).Replace('/', '\\'));
                }
            }

            // Asks for the folders to upload into OSSUpDirList
            public static void OSSopentask(Action<string> callback)
            {
                PostAsync("oss/openTask", new NameValueCollection(), ret =>
                {
                    InitGetDirectoryFileList(ret);
                    callback(ret);
                });
            }

            // Adds the files under the folders to FilesinfoList
            public static void GetDirectoryFileList(ArrayList dirs)
            {
                string root = Resource.GetDevFromDevPath();
                foreach (string dir in dirs)
                {
                    if (!Directory.Exists(dir))
                    {
                        continue;
                    }
                    foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    {
                        JsonObject info = new JsonObject();
                        info.Put("path", file.Substring(root.Length).Replace('\\', '/').TrimStart('/'));
                        info.Put("size", new FileInfo(file).Length);
                        info.Put("md5", YEncryptor.FileMd5(file));
                        FilesinfoList.Add(info);
                    }
                }
            }

            // Tells the server which files the box has
            public static void OSSaddAppFileInfo(Action<string> callback, string deviceId, string deviceName, ArrayList files)
            {
                NameValueCollection fields = new NameValueCollection { { "deviceId", deviceId }, { "deviceName", deviceName } };
                foreach (JsonObject info in files)
                {
                    fields.Add("path", info.Get("path"));
                    fields.Add("size", info.Get("size"));
                    fields.Add("md5", info.Get("md5"));
                }
                PostAsync("oss/addAppFileInfo", fields, callback);
            }

            // Asks which of them to upload into OSSUPFilesList
            public static void OSSfindUploadFile(Action<string> callback, string deviceId)
            {
                PostAsync("oss/findUploadFile", new NameValueCollection { { "deviceId", deviceId } }, ret =>
                {
                    InitUpFileIdList(ret);
                    callback(ret);
                });
            }

            /// <summary>
            /// Tells the server the files now in storage: those of OSSUPFilesList that were there
            /// and uploaded with status OK, and the further ones given (path, MD5).
            /// </summary>
            public static void OSSaddOssFileInfo(Action<string> callback, string deviceId, string deviceName, List<string> paths, List<string> md5s)
            {
                NameValueCollection fields = new NameValueCollection { { "deviceId", deviceId }, { "deviceName", deviceName } };
                for (int i = 0; i < mUpPaths.Count && i < OSSUPFilesState.Count; i++)
                {
                    if (OSSLocalFilesState[i] == 1 && OSSUPFilesState[i] == HttpStatusCode.OK)
                    {
                        fields.Add("path", mUpPaths[i]);
                        fields.Add("md5", YEncryptor.FileMd5((string)OSSUPFilesList[i]));
                    }
                }
                for (int i = 0; i < paths.Count; i++)
                {
                    fields.Add("path", paths[i]);
                    fields.Add("md5", md5s[i]);
                }
                PostAsync("oss/addOssFileInfo", fields, callback);
            }
        }

        /// <summary>
        /// Pictures (avatars, group icons) and chat files kept by the server under a name it gives.
        /// </summary>
        public static class FileImage
        {
            // The address of a kept picture; an address already whole stays as it is
            public static string GetPictureUrl(string icon)
            {
                if (string.IsNullOrEmpty(icon) || icon.StartsWith("http://") || icon.StartsWith("https://"))
                {
                    return icon;
                }
                return ServerUrl() + "file/" + Uri.EscapeDataString(icon);
            }

            // done(true, the picture's name) or done(false, why); self: the technician's avatar
            public static void UploadPicture(string name, string file, int userId, bool self, Action<bool, string> done)
            {
                Task.Run(() =>
                {
                    string ret = Upload("file/picture", new NameValueCollection
                    {
                        { "name", name }, { "userId", userId.ToString() }, { "self", self ? "1" : "0" }
                    }, file, null);
                    Done(ret, content => content, done);
                });
            }

            // done(true, the file's address) or done(false, why); progress(total, sent) in bytes
            public static void UploadChatFile(string name, string file, string targetId, string conversationType, Action<long, long> progress, Action<bool, string> done)
            {
                Task.Run(() =>
                {
                    string ret = Upload("file/chat", new NameValueCollection
                    {
                        { "name", name }, { "targetId", targetId }, { "conversationType", conversationType }
                    }, file, progress);
                    Done(ret, GetPictureUrl, done);
                });
            }

            private static void Done(string ret, Func<string, string> result, Action<bool, string> done)
            {
                if (ret == null)
                {
                    done(false, YTextMap.Get(YStrings.Tips.Incorrect.NetLinkFail));
                    return;
                }
                JsonObject json = new JsonObject(ret);
                if (IsOk(json))
                {
                    done(true, result(json.Get("content")));
                }
                else
                {
                    done(false, json.Get("message"));
                }
            }

            // The file as the request body; null when it could not be sent
            private static string Upload(string call, NameValueCollection fields, string file, Action<long, long> progress)
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ServerUrl() + call + "?" + Query(fields));
                    request.Method = "POST";
                    request.ContentType = "application/octet-stream";
                    using (FileStream input = File.OpenRead(file))
                    {
                        request.ContentLength = input.Length;
                        using (Stream output = request.GetRequestStream())
                        {
                            byte[] buffer = new byte[64 * 1024];
                            long sent = 0;
                            int count;
                            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                output.Write(buffer, 0, count);
                                sent += count;
                                progress?.Invoke(input.Length, sent);
                            }
                        }
                    }
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (Exception e) when (e is IOException || e is WebException)
                {
                    PCLogger.warn(call + " " + file + " failed", e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Addresses of the server's pages (page/name?token=...&amp;lang=...&amp;...).
        /// </summary>
        public static class Web
        {
            private static string Page(string name, params string[] pairs)
            {
                NameValueCollection fields = new NameValueCollection { { "lang", YCache.Cache.Language } };
                for (int i = 0; i + 1 < pairs.Length; i += 2)
                {
                    fields.Add(pairs[i], pairs[i + 1]);
                }
                return ServerUrl() + "page/" + name + "?" + Query(fields);
            }

            // The VIN is appended
            public static string GetFindVINUrl()
            {
                return ServerUrl() + "vin/find?vin=";
            }

            public static string GetLoginUrl()
            {
                return Page("login");
            }

            public static string GetRegisterUrl()
            {
                return Page("register");
            }

            public static string GetForgetPasswordUrl(string zone)
            {
                return Page("forgetPassword", "zone", zone);
            }

            public static string GetMeUrl(bool silence)
            {
                return Page("me", "silence", silence ? "1" : "0");
            }

            public static string GetPersonalUrl()
            {
                return Page("personal");
            }

            public static string GetPersonalSetupUrl()
            {
                return Page("personalSetup");
            }

            public static string GetPersonalPasswordUrl()
            {
                return Page("personalPassword");
            }

            public static string GetSetVerifyDeviceUrl(string deviceId, string deviceName, string fpga)
            {
                return Page("verifyDevice", "deviceId", deviceId, "deviceName", deviceName, "fpga", fpga);
            }

            public static string GetAboutUrl()
            {
                return Page("about");
            }

            public static string GetChatUrl()
            {
                return Page("chat");
            }

            public static string GetLearnUrl()
            {
                return Page("learn");
            }

            public static string GetFriendListUrl()
            {
                return Page("friends");
            }

            public static string GetNewFriendsUrl()
            {
                return Page("newFriends");
            }

            public static string GetSearchTechnicianUrl(string keyWords)
            {
                return Page("search", "keyWords", keyWords);
            }

            public static string GetTechnicianUrl(string userId)
            {
                return Page("technician", "userId", userId);
            }

            public static string GetTechnicianMoreUrl(string userId)
            {
                return Page("technicianMore", "userId", userId);
            }

            // Friends and groups to send a file to
            public static string GetHexContactUrl()
            {
                return Page("hexContact");
            }

            public static string GetGroupListUrl()
            {
                return Page("groups");
            }

            public static string GetAddGroupUrl()
            {
                return Page("addGroup");
            }

            public static string GetGroupViewUrl(string groupId)
            {
                return Page("groupView", "groupId", groupId);
            }

            public static string GetGroupMembersUrl(string groupId)
            {
                return Page("groupMembers", "groupId", groupId);
            }

            // Technicians matching fuzzy who are not in the group yet
            public static string GetSearchGroupMemberUrl(string fuzzy, string groupId)
            {
                return Page("searchGroupMember", "fuzzy", fuzzy, "groupId", groupId);
            }
        }
    }
}

// Stand-in for the technician server and RongCloud's server API (the real ones can't be had here).
// Technician server, under /technician/: accounts (user/register, user/login, user/loginToken,
// user/recordDevice), the sales and support staff (support/sales, support/tech), the upload lists
// of the box's files (oss/*), pictures and chat files (file/picture, file/chat, file/<name>), VIN
// look-up by characters 4-7 of the VIN (vin/find) and plain pages (page/<name>) listing what the
// caller may see. Answers are JSON {"status":"ok","content":...} or
// {"status":"error","message":...}; the caller is named by the "token" field its login gave.
// RongCloud (/user/*.json, /group/*.json) takes only calls signed by an app it knows: SHA1 hex of
// secret + Nonce + Timestamp in the Signature header.
// Data folder: users.txt (one user a line: account,password,nickName[,roleIds[,friend accounts]],
// ids and lists space separated; roleIds: 1 technician, 2 administrator, 3 sales, 4 support),
// rongcloud-apps.txt (appKey=secret lines), oss-dirs.txt (folders of the box's files to upload,
// one a line; none: the whole folder), vin/<VIN>.json (a car's data), files/ (what was uploaded).
// Accounts, groups and lists live in memory from the start on.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInServer
{
    public partial class Server
    {
        private const string TechnicianPrefix = "/technician/";

        private readonly object mTechLock = new object();
        private List<User> mUsers;
        private readonly Dictionary<string, Group> mGroups = new Dictionary<string, Group>();
        // deviceId -> (path -> MD5) the box holds, and those in storage
        private readonly Dictionary<string, Dictionary<string, string>> mBoxFiles = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<string, Dictionary<string, string>> mStoredFiles = new Dictionary<string, Dictionary<string, string>>();

        private class User
        {
            public int Id;
            public string Account, Password, NickName, Icon = "", Token;
            public List<int> RoleIds = new List<int>();
            public List<string> FriendAccounts = new List<string>();
            public List<string> Devices = new List<string>();
            public DateTime Created = DateTime.Now;
        }

        private class Group
        {
            public string Id, Name;
            public List<string> Members = new List<string>();
        }

        partial void RouteTechnician(HttpListenerContext context, string path, ref bool handled)
        {
            bool technician = path.StartsWith(TechnicianPrefix);
            bool rongCloud = (path.StartsWith("/user/") || path.StartsWith("/group/")) && path.EndsWith(".json");
            if (!technician && !rongCloud)
            {
                return;
            }
            handled = true;
            NameValueCollection fields = Fields(context.Request);
            lock (mTechLock)
            {
                if (mUsers == null)
                {
                    mUsers = LoadUsers();
                }
                if (technician)
                {
                    Technician(context, path.Substring(TechnicianPrefix.Length), fields);
                }
                else
                {
                    RongCloud(context, path, fields);
                }
            }
        }

        // Query fields and, for a form post, the body's
        private static NameValueCollection Fields(HttpListenerRequest request)
        {
            NameValueCollection fields = new NameValueCollection(request.QueryString);
            if (request.HasEntityBody && (request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
            {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    fields.Add(Decode(kv[0]), kv.Length > 1 ? Decode(kv[1]) : "");
                }
            }
            return fields;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private List<User> LoadUsers()
        {
            List<User> users = new List<User>();
            string file = Path.Combine(mDataFolder, "users.txt");
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] parts = line.Split(',');
                if (parts.Length < 3)
                {
                    continue;
                }
                User user = new User { Id = users.Count + 1, Account = parts[0].Trim(), Password = parts[1].Trim(), NickName = parts[2].Trim() };
                if (parts.Length > 3)
                {
                    user.RoleIds = Words(parts[3]).Select(int.Parse).ToList();
                }
                if (parts.Length > 4)
                {
                    user.FriendAccounts = Words(parts[4]).ToList();
                }
                users.Add(user);
            }
            return users;
        }

        private static string[] Words(string text)
        {
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private User ById(string id)
        {
            return mUsers.FirstOrDefault(u => u.Id.ToString() == id);
        }

        private List<User> Friends(User user)
        {
            return mUsers.Where(u => user.FriendAccounts.Contains(u.Account)).ToList();
        }

        // ---- technician server

        private void Technician(HttpListenerContext context, string call, NameValueCollection fields)
        {
            User me = fields["token"] == null ? null : mUsers.FirstOrDefault(u => u.Token == fields["token"]);
            if (call.StartsWith("page/"))
            {
                Page(context, call.Substring(5), fields, me);
                return;
            }
            if (call.StartsWith("file/") && context.Request.HttpMethod == "GET")
            {
                SendKept(context, Path.Combine(mDataFolder, "files", Path.GetFileName(call.Substring(5))));
                return;
            }
            switch (call)
            {
                case "user/register":
                    if (string.IsNullOrEmpty(fields["account"]) || mUsers.Any(u => u.Account == fields["account"]))
                    {
                        Answer(context, null, "account missing or taken");
                        return;
                    }
                    User user = new User { Id = mUsers.Count + 1, Account = fields["account"], Password = fields["password"] ?? "", NickName = fields["nickName"] ?? fields["account"] };
                    mUsers.Add(user);
                    Answer(context, Login(user), null);
                    return;
                case "user/login":
                    User known = mUsers.FirstOrDefault(u => u.Account == fields["account"] && u.Password == fields["password"]);
                    Answer(context, known == null ? null : Login(known), "wrong account or password");
                    return;
                case "vin/find":
                    FindVin(context, fields["vin"] ?? "");
                    return;
            }
            if (me == null)
            {
                Answer(context, null, "not logged in");
                return;
            }
            switch (call)
            {
                case "user/loginToken":
                    Answer(context, UserJson(me), null);
                    break;
                case "user/recordDevice":
                    if (!string.IsNullOrEmpty(fields["deviceId"]) && !me.Devices.Contains(fields["deviceId"]))
                    {
                        me.Devices.Add(fields["deviceId"]);
                    }
                    Answer(context, Items(me.Devices.Select(Json)), null);
                    break;
                case "support/sales":
                case "support/tech":
                    int role = call == "support/sales" ? 3 : 4;
                    Answer(context, Items(mUsers.Where(u => u.RoleIds.Contains(role))
                        .Select(u => "{\"userId\":" + Json(u.Id.ToString()) + ",\"nickName\":" + Json(u.NickName) + "}")), null);
                    break;
                case "oss/openTask":
                    string dirs = Path.Combine(mDataFolder, "oss-dirs.txt");
                    string[] list = File.Exists(dirs) ? File.ReadAllLines(dirs).Where(l => l.Trim().Length > 0).ToArray() : new[] { "" };
                    Answer(context, "{\"dirs\":" + Items(list.Select(Json)) + "}", null);
                    break;
                case "oss/addAppFileInfo":
                    mBoxFiles[fields["deviceId"]] = FileList(fields);
                    Answer(context, mBoxFiles[fields["deviceId"]].Count.ToString(), null);
                    break;
                case "oss/findUploadFile":
                    Dictionary<string, string> held = Lookup(mBoxFiles, fields["deviceId"]);
                    Dictionary<string, string> stored = Lookup(mStoredFiles, fields["deviceId"]);
                    Answer(context, Items(held.Where(f => !stored.ContainsKey(f.Key) || stored[f.Key] != f.Value).Select(f => Json(f.Key))), null);
                    break;
                case "oss/addOssFileInfo":
                    Dictionary<string, string> now = Lookup(mStoredFiles, fields["deviceId"]);
                    foreach (var file in FileList(fields))
                    {
                        now[file.Key] = file.Value;
                    }
                    mStoredFiles[fields["deviceId"]] = now;
                    Answer(context, now.Count.ToString(), null);
                    break;
                case "file/picture":
                case "file/chat":
                    string name = Keep(context.Request, fields["name"] ?? "file");
                    if (call == "file/picture" && fields["self"] == "1")
                    {
                        me.Icon = name;
                    }
                    Answer(context, Json(name), null);
                    break;
                default:
                    Send(context, 404, "text/plain", "not found: " + call);
                    break;
            }
        }

        private static string Login(User user)
        {
            user.Token = Guid.NewGuid().ToString("N");
            return UserJson(user).TrimEnd('}') + ",\"token\":" + Json(user.Token) + "}";
        }

        private static Dictionary<string, string> FileList(NameValueCollection fields)
        {
            string[] paths = fields.GetValues("path") ?? new string[0];
            string[] md5s = fields.GetValues("md5") ?? new string[0];
            Dictionary<string, string> files = new Dictionary<string, string>();
            for (int i = 0; i < paths.Length && i < md5s.Length; i++)
            {
                files[paths[i]] = md5s[i];
            }
            return files;
        }

        private static Dictionary<string, string> Lookup(Dictionary<string, Dictionary<string, string>> map, string key)
        {
            Dictionary<string, string> value;
            return key != null && map.TryGetValue(key, out value) ? new Dictionary<string, string>(value) : new Dictionary<string, string>();
        }

        // Keeps the request body under a new name: <number>_<name>
        private string Keep(HttpListenerRequest request, string name)
        {
            string folder = Path.Combine(mDataFolder, "files");
            Directory.CreateDirectory(folder);
            string kept = (Directory.GetFiles(folder).Length + 1) + "_" + Path.GetFileName(name);
            using (FileStream output = File.Create(Path.Combine(folder, kept)))
            {
                request.InputStream.CopyTo(output);
            }
            return kept;
        }

        private void SendKept(HttpListenerContext context, string file)
        {
            if (!File.Exists(file))
            {
                Send(context, 404, "text/plain", "not found: " + Path.GetFileName(file));
                return;
            }
            byte[] body = File.ReadAllBytes(file);
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        // ok for the first car held in vin/<VIN>.json whose VIN has the given characters 4-7, nothing
        // for none, error when no four VIN characters are given
        private void FindVin(HttpListenerContext context, string part)
        {
            part = part.Trim().ToUpperInvariant();
            string folder = Path.Combine(mDataFolder, "vin");
            bool given = Regex.IsMatch(part, "^[A-HJ-NPR-Z0-9]{4}$");
            string file = !given || !Directory.Exists(folder) ? null : Directory.GetFiles(folder, "*.json")
                .FirstOrDefault(f => Regex.IsMatch(Path.GetFileName(f), "^.{3}" + part + ".{10}\\.json$", RegexOptions.IgnoreCase));
            string status = !given ? "error" : file != null ? "ok" : "nothing";
            string content = status == "ok" ? File.ReadAllText(file, Encoding.UTF8) : "null";
            Send(context, 200, "application/json", "{\"status\":\"" + status + "\",\"content\":" + content + "}");
        }

        private static void Answer(HttpListenerContext context, string content, string error)
        {
            Send(context, 200, "application/json", content != null
                ? "{\"status\":\"ok\",\"content\":" + content + "}"
                : "{\"status\":\"error\",\"message\":" + Json(error) + "}");
        }

        private static string UserJson(User user)
        {
            return "{\"id\":" + user.Id + ",\"account\":" + Json(user.Account) + ",\"nickName\":" + Json(user.NickName) +
                   ",\"icon\":" + Json(user.Icon) + ",\"role\":" + (user.RoleIds.Contains(2) ? 2 : 0) +
                   ",\"roleIds\":" + Items(user.RoleIds.Select(r => r.ToString())) + "}";
        }

        private static string Items(IEnumerable<string> items)
        {
            return "[" + string.Join(",", items) + "]";
        }

        private static string Json(string text)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in text ?? "")
            {
                sb.Append(c == '"' || c == '\\' ? "\\" + c : c < 0x20 ? "\\u" + ((int)c).ToString("x4") : c.ToString());
            }
            return sb.Append('"').ToString();
        }

        // ---- pages: a title and the entries the caller may see, each with its id

        private static readonly string[] mOwnPages = { "friends", "newFriends", "groups", "hexContact", "me", "personal", "personalSetup", "personalPassword", "verifyDevice" };
        private static readonly string[] mOpenPages = { "login", "register", "forgetPassword", "about", "chat", "learn", "addGroup" };

        private void Page(HttpListenerContext context, string name, NameValueCollection fields, User me)
        {
            if (me == null && mOwnPages.Contains(name))
            {
                Send(context, 401, "text/html", "<html><body>" + name + ": not logged in</body></html>");
                return;
            }
            Group group;
            mGroups.TryGetValue(fields["groupId"] ?? "", out group);
            string fuzzy = fields["keyWords"] ?? fields["fuzzy"] ?? "";
            IEnumerable<User> users = new User[0];
            IEnumerable<Group> groups = new Group[0];
            switch (name)
            {
                case "friends":
                    users = Friends(me);
                    break;
                case "newFriends":
                    users = mUsers.Where(u => u.FriendAccounts.Contains(me.Account) && !me.FriendAccounts.Contains(u.Account));
                    break;
                case "search":
                case "searchGroupMember":
                    users = mUsers.Where(u => fuzzy.Length > 0 && (u.Account.Contains(fuzzy) || u.NickName.Contains(fuzzy))
                                              && (group == null || !group.Members.Contains(u.Id.ToString())));
                    break;
                case "technician":
                case "technicianMore":
                    users = mUsers.Where(u => u.Id.ToString() == fields["userId"]);
                    break;
                case "groupView":
                case "groupMembers":
                    users = group == null ? users : group.Members.Select(ById).Where(u => u != null);
                    break;
                case "groups":
                case "hexContact":
                    users = name == "groups" ? users : Friends(me);
                    groups = mGroups.Values.Where(g => g.Members.Contains(me.Id.ToString()));
                    break;
                default:
                    if (!mOwnPages.Contains(name) && !mOpenPages.Contains(name))
                    {
                        Send(context, 404, "text/html", "<html><body>no page " + WebUtility.HtmlEncode(name) + "</body></html>");
                        return;
                    }
                    users = me == null ? users : new[] { me };
                    break;
            }
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + name + "</title></head><body><h1>" + name + "</h1><ul>");
            foreach (User user in users)
            {
                html.Append("<li class=\"user\" data-id=\"" + user.Id + "\">" + WebUtility.HtmlEncode(user.NickName) + "</li>");
            }
            foreach (Group each in groups)
            {
                html.Append("<li class=\"group\" data-id=\"" + WebUtility.HtmlEncode(each.Id) + "\">" + WebUtility.HtmlEncode(each.Name) + "</li>");
            }
            Send(context, 200, "text/html", html.Append("</ul></body></html>").ToString());
        }

        // ---- RongCloud's server API

        private void RongCloud(HttpListenerContext context, string path, NameValueCollection fields)
        {
            if (!SignedByKnownApp(context.Request))
            {
                Send(context, 401, "application/json", "{\"code\":1004,\"errorMessage\":\"Signature Error\"}");
                return;
            }
            string[] userIds = fields.GetValues("userId") ?? new string[0];
            string groupId = fields["groupId"];
            string result = null;
            switch (path)
            {
                case "/user/info.json":
                    User user = ById(fields["userId"]);
                    if (user != null)
                    {
                        Send(context, 200, "application/json", "{\"code\":200,\"userName\":" + Json(user.NickName) + ",\"userPortrait\":" + Json(user.Icon) +
                                                              ",\"createTime\":" + Json(user.Created.ToString("yyyy-MM-dd HH:mm:ss")) + "}");
                        return;
                    }
                    result = "no such user";
                    break;
                case "/user/refresh.json":
                    User refreshed = ById(fields["userId"]);
                    if (refreshed != null)
                    {
                        refreshed.NickName = fields["name"] ?? refreshed.NickName;
                        refreshed.Icon = fields["portraitUri"] ?? refreshed.Icon;
                    }
                    result = refreshed == null ? "no such user" : null;
                    break;
                case "/group/create.json":
                case "/group/join.json":
                    if (string.IsNullOrEmpty(groupId) || string.IsNullOrEmpty(fields["groupName"]))
                    {
                        result = "groupId and groupName are needed";
                        break;
                    }
                    Group group;
                    if (!mGroups.TryGetValue(groupId, out group))
                    {
                        mGroups[groupId] = group = new Group { Id = groupId };
                    }
                    group.Name = fields["groupName"];
                    group.Members.AddRange(userIds.Where(id => !group.Members.Contains(id)));
                    break;
                case "/group/quit.json":
                    Group left;
                    if (groupId == null || !mGroups.TryGetValue(groupId, out left))
                    {
                        result = "no such group";
                        break;
                    }
                    left.Members.RemoveAll(userIds.Contains);
                    break;
                case "/group/dismiss.json":
                    result = groupId != null && mGroups.Remove(groupId) ? null : "no such group";
                    break;
                default:
                    Send(context, 404, "application/json", "{\"code\":404,\"errorMessage\":\"not found\"}");
                    return;
            }
            Send(context, 200, "application/json", result == null ? "{\"code\":200}" : "{\"code\":1002,\"errorMessage\":" + Json(result) + "}");
        }

        private bool SignedByKnownApp(HttpListenerRequest request)
        {
            string apps = Path.Combine(mDataFolder, "rongcloud-apps.txt");
            string key = request.Headers["App-Key"] ?? "";
            string secret = (File.Exists(apps) ? File.ReadAllLines(apps) : new string[0])
                .Select(l => l.Split(new[] { '=' }, 2)).Where(kv => kv.Length == 2 && kv[0].Trim() == key)
                .Select(kv => kv[1].Trim()).FirstOrDefault();
            if (secret == null)
            {
                return false;
            }
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(secret + request.Headers["Nonce"] + request.Headers["Timestamp"]));
                string expected = string.Concat(hash.Select(b => b.ToString("x2")));
                return string.Equals(expected, request.Headers["Signature"], StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}

/*
 * Provides user lookups and updates against the RongCloud server API, along with the reply types
 * they are parsed into. RongCloudUser posts form-encoded parameters with its stored app key and
 * secret. It then reads either a RongCloudCodeUser for the info call or a
 * RongCloudCodeSuccessReslut for the refresh call, and both types treat code 200 as success.
 */
using System;
using RestSharp;
using System.Collections.Specialized;
using static PC_CCDP.tech.chat.RongCloudFunctions;
using Newtonsoft.Json;

namespace PC_CCDP.tech.chat
{
    public class RongCloudUser
    {
        private readonly string _mAppKey;
        private readonly string _mAppSecret;

        public RongCloudUser(string appKey, string appSecret)
        {
            _mAppKey = appKey;
            _mAppSecret = appSecret;
        }

        /// <summary>
        /// 获取用户名
        /// </summary>
        /// <exception cref="Exception"></exception>
        /// <param name="userId">用户账号</param>
        public string GetName(string userId)
        {
            // An empty id returns an empty string without calling the server, the same value given
            // for a failed lookup, so callers cannot tell the two cases apart.
            if (string.IsNullOrEmpty(userId))
            {
                return string.Empty;
            }
            NameValueCollection parameters = new NameValueCollection
            {
                    { "userId", userId }
            };
            
            // JsonToCodeUser parses the info reply; a code other than 200 yields an empty string
            // rather than any name field that was returned.
            RongCloudCodeUser userResult = JsonHelper.JsonToCodeUser(HttpClient.ExecutePost(_mAppKey,_mAppSecret, RongCloud.RongCloudUri + "/user/info.json", UrlHelper.Parameters(parameters) , "application/x-www-form-urlencoded"));
            if (!userResult.Ok)
            {
                return string.Empty;
            }
            return userResult.UserName;
        }

        /// <summary>
        /// 刷新用户昵称与头像
        /// </summary>
        /// <exception cref="Exception"></exception>
        /// <param name="userId">用户id</param>
        /// <param name="name">用户昵称</param>
        /// <param name="portraitUri">用户头像 Uri</param>
        /// <returns>用户昵称与头像刷新是否成功</returns>
        public bool Refresh(string userId, string name, string portraitUri)
        {
            // Only the id is checked; name and portraitUri go into the form as given, including
            // null or empty values.
            if (string.IsNullOrEmpty(userId))
            {
                return false;
            }
            NameValueCollection parameters = new NameValueCollection
            {
                    { "userId", userId },
                    { "name", name },
                    { "portraitUri", portraitUri }
            };
            RongCloudCodeSuccessReslut result = JsonHelper.JsonStringToObject<RongCloudCodeSuccessReslut>(HttpClient.ExecutePost(_mAppKey, _mAppSecret, RongCloud.RongCloudUri + "/user/refresh.json", UrlHelper.Parameters(parameters), "application/x-www-form-urlencoded"));
            return result.Ok;
        }


    }

    /// <summary>
    /// Holds the fields of the info reply; Ok compares the stored code with 200.
    /// </summary>
    public class RongCloudCodeUser
    {

        private int _code;
        private string _userName;
        private string _userPortrait;
        private string _createTime;

        public int Code { get => _code; set => _code = value; }
        public string UserName { get => _userName; set => _userName = value; }
        public string UserPortrait { get => _userPortrait; set => _userPortrait = value; }
        public string CreateTime { get => _createTime; set => _createTime = value; }

        public bool Ok
        {
            get { return _code == 200; }
        }
    }

    public class RongCloudCodeSuccessReslut
    {
        /// <summary>
        /// JsonProperty lets Newtonsoft.Json read and write these private fields, which are
        /// otherwise reachable only through the Get and Set methods.
        /// </summary>
        [JsonProperty]
        private int _code;
        [JsonProperty]
        private string _errorMessage;

        public RongCloudCodeSuccessReslut(int code, string errorMessage)
        {
            _code = code;
            _errorMessage = errorMessage;
        }

        public void SetCode(int code)
        {
            _code = code;
        }

        public int GetCode()
        {
            return _code;
        }

        /// <summary>
        /// True only when the code is 200; any other value, including the default 0, counts as
        /// failure.
        /// </summary>
        public bool Ok
        {
            get { return _code == 200; }
        }

        public void SetErrorMessage(string errorMessage)
        {
            _errorMessage = errorMessage;
        }

        public string GetErrorMessage()
        {
            return _errorMessage;
        }

        public override string ToString()
        {
            // Serializes the two JsonProperty fields plus the public Ok property, which
            // Newtonsoft.Json includes because it has a getter.
            return JsonConvert.SerializeObject(this);
        }
    }
}

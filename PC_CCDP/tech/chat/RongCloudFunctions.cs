/*
 * Helper functions for the chat API: JSON conversion into typed objects, and URL encoding of form
 * parameters. Parameters uses Encode to turn a NameValueCollection into a key=value query string.
 */
using System;
using System.Text;
using CCDPRefDll.PC_CCDP.json;
using Newtonsoft.Json;
using RestSharp.Extensions.MonoHttp;

namespace PC_CCDP.tech.chat
{
    /// <summary>
    /// 聊天所需的工具函数
    /// </summary>
    public class RongCloudFunctions
    {
        /// <summary>
        /// JSON 处理函数
        /// </summary>
        public class JsonHelper
        {

            /// <summary>
            /// 泛型 : 从 <see cref="string"/> 转换到 指定对象
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="jsonString"></param>
            /// <returns></returns>
            public static T JsonStringToObject<T>(string jsonString) where T : class
            {
                return JsonConvert.DeserializeObject<T>(jsonString);
            }

            /// <summary>
            /// 从 <see cref="String"/> 转换到 <see cref="RongCloudCodeUser"/>
            /// </summary>
            /// <param name="jsonString"></param>
            /// <returns></returns>
            public static RongCloudCodeUser JsonToCodeUser(string jsonString)
            {
                var json = new JsonObject(jsonString);
                return new RongCloudCodeUser
                       {
                           Code = json.GetInt("code"),
                           UserName = json.Get("userName"),
                           UserPortrait = json.Get("userPortrait"),
                           CreateTime = json.Get("createTime"),
                       };
            }
        }

        /// <summary>
        /// 专门针 URL 的帮手
        /// </summary>
        public class UrlHelper
        {
            /// <summary>
            /// 编码
            /// </summary>
            /// <param name="s"></param>
            /// <returns></returns>
            public static string Encode(string s)
            {
                // Null and empty both give an empty string, so a missing value is written as key=
                // with nothing after it.
                if (string.IsNullOrEmpty(s))
                    return string.Empty;
                // The value's UTF-8 bytes are percent-encoded, with spaces becoming +, so an & or
                // = inside a value cannot be mistaken for a separator.
                return HttpUtility.UrlEncode(s, Encoding.UTF8);
            }

            /// <summary>
            /// URL 参数处理
            /// 把映射关系的数据变换到 xxx=abc&yyy=def 这种形式
            /// </summary>
            /// <param name="map"></param>
            /// <returns></returns>
            public static string Parameters(System.Collections.Specialized.NameValueCollection map)
            {
                StringBuilder query = new StringBuilder();
                // Keys are appended as they stand, without encoding, and a key with several values
                // is repeated once per value. Example: a=["1","2"] plus b with no values builds
                // a=1&a=2&b=&.
                for (int i = 0; i < map.Count; i++)
                {
                    string key = map.GetKey(i);
                    string[] values = map.GetValues(i);
                    if (values == null)
                    {
                        query.Append(key + "=" + Encode("") + "&");
                        continue;
                    }
                    foreach (string s in values)
                    {
                        query.Append(key + "=" + Encode(s) + "&");
                    }
                }
                string returnvalue = query.ToString();
                // Cutting at the last & removes the trailing separator; because values are
                // encoded, that & is always one added by the loop. An empty collection contains no
                // &, so LastIndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
                return returnvalue.Substring(0, returnvalue.LastIndexOf('&'));
            }
        }
    }
}

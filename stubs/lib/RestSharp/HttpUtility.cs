// Stands in for RestSharp.Extensions.MonoHttp.HttpUtility, which the served RestSharp versions
// no longer have: it hands on to System.Web.HttpUtility (same encoding, "+" for a space).
using System.Text;

namespace RestSharp.Extensions.MonoHttp
{
    public sealed class HttpUtility
    {
        public static string UrlEncode(string str, Encoding e)
        {
            return System.Web.HttpUtility.UrlEncode(str, e);
        }
    }
}

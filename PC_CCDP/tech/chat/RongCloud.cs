/*
 * Single shared holder for the group and user API wrappers, both built with the app key and secret
 * from ChatCommand, plus the base addresses of the REST and SMS services. The API base address
 * comes from the RongCloud.Api setting and falls back to the built-in address when the setting is
 * absent.
 */
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;

namespace PC_CCDP.tech.chat
{
    /// <summary>
    /// 融云类, 这个类主要封装了融云服务端的api, 方便直接调用
    /// </summary>
    public class RongCloud
    {
        /// <summary>
        /// 群组相关
        /// </summary>
        public RongCloudGroup MGroup;
        /// <summary>
        /// 用户相关
        /// </summary>
        public RongCloudUser MUsr;

        /// <summary>
        /// Private, so RongC returns the only instance; that instance is created once, when the
        /// type's static fields are initialized.
        /// </summary>
        private RongCloud()
        {
            string key = ChatCommand.AppKey();
            string secret = ChatCommand.AppSecret();
            MGroup = new RongCloudGroup(key, secret);
            MUsr = new RongCloudUser(key, secret);
        }

        public static RongCloud RongC { get { return MRongCloud; } }
        /// <summary>
        /// Static initializers run in textual order, so this instance, and the constructors it
        /// calls, are built before RongCloudUri and RongCloudSmsUri below are assigned.
        /// </summary>
        private static readonly RongCloud MRongCloud = new RongCloud();

        ///<summary>  
        ///公共uri：http://api.cn.ronghub.com  
        ///</summary>  
        public static string RongCloudUri = YCache.Cache.GetSetting("RongCloud.Api", "http://api.cn.ronghub.com");
        /// <summary>  
        /// 公共手机短信服务uri：http://api.sms.ronghub.com  
        /// </summary>  
        public static string RongCloudSmsUri = "http://api.sms.ronghub.com";
    }
}

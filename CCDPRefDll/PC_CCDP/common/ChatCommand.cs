using System;
using System.Collections.Generic;
using CCDPRefDll.PC_CCDP.json;

namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// Names shared with RongCloud and with the chat page's script: conversation types, message
    /// classes, the commands the program sends to the page, and the RongCloud app the program
    /// signs its server calls with (settings RongCloud.AppKey and RongCloud.AppSecret).
    /// </summary>
    public static class ChatCommand
    {
        // RongCloud conversation types
        public const int ChatCategoryPrivate = 1;
        public const int ChatCategoryGroup = 3;

        // Message classes (RongCloud's own and the program's custom ones)
        public const string ChatTxtMsg = "RC:TxtMsg";
        public const string ChatImgMsg = "RC:ImgMsg";
        public const string ChatFileMsg = "RC:FileMsg";
        public const string ChatVcMsg = "RC:VcMsg";
        public const string ChatReadNtf = "RC:ReadNtf";
        public const string ChatCmdMsg = "RC:CmdMsg";
        public const string ChatHex = "YH:HexMsg";
        public const string ChatYhMsg = "YH:YhMsg";

        // Result of a chat call reported by the page
        public const string ChatResultOk = "ok";

        // Names of the command messages about private groups
        public const string CmdMessageTypePrivateGroupCreate = "PrivateGroupCreate";
        public const string CmdMessageTypePrivateGroupDismiss = "PrivateGroupDismiss";

        // A technician's sales and support groups have the id benchmark + the technician's id
        public const int PrivateSaleGroupBenchmark = 100000000;
        public const int PrivateTechGroupBenchmark = 200000000;

        public static string AppKey()
        {
            return Required("RongCloud.AppKey");
        }

        public static string AppSecret()
        {
            return Required("RongCloud.AppSecret");
        }

        private static string Required(string key)
        {
            string value = YCache.Cache.GetSetting(key, null);
            if (value == null)
            {
                throw new InvalidOperationException("setting " + key + " is not set");
            }
            return value;
        }

        /// <summary>
        /// Commands to the chat page: SendToJs(mark, JavascriptParameter(...)).
        /// </summary>
        public static class H5Command
        {
            public static class ToJs
            {
                public const string CommandShareFile = "shareFile";
                public const string CommandSilent = "silent";
                public const string CommandYhMsg = "yhMsg";
            }

            // The parameters as one JSON object
            public static string JavascriptParameter(Dictionary<string, object> param)
            {
                JsonObject json = new JsonObject();
                foreach (var pair in param)
                {
                    json.Put(pair.Key, pair.Value);
                }
                return json.ToString();
            }
        }
    }
}

/*
 * Holds the fields of one chat message and classifies the message by comparing its class-name
 * string with the message-kind constants in ChatCommand. Each kind has an instance property that
 * tests ClazzName and a static twin, ending in an underscore, that tests any string passed in.
 */
using CCDPRefDll.PC_CCDP.common;

namespace PC_CCDP.tech.chat
{
    public class ChatMessage
    {
        public int Count;
        public string AppData;
        public string ClazzName;
        public int ConversationType;
        public bool Direction;
        public string Message;
        public int MessageId;
        public int MessageType;
        public string Push;
        public string MsgUId;
        public string RcvTime;
        public int ReadStatus;
        public int SendStatus;
        public string SendTime;
        public string SenderId;
        public string TargetId;
        public string Result;

        /// <summary>
        /// Ok and every instance Is* property call Equals on the field itself, so Result or
        /// ClazzName must be non-null or a NullReferenceException is thrown; the comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        public bool Ok { get { return Result.Equals(ChatCommand.ChatResultOk); } }
        public bool IsTxtMsg { get { return ClazzName.Equals(ChatCommand.ChatTxtMsg); } }
        /// <summary>
        /// The static forms check first and return false for a null or empty rc; for example,
        /// IsTxtMsg_(null) is false, while IsTxtMsg on a message whose ClazzName is null throws.
        /// </summary>
        public static bool IsTxtMsg_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatTxtMsg); }
        public bool IsImgMsg { get { return ClazzName.Equals(ChatCommand.ChatImgMsg); } }
        public static bool IsImgMsg_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatImgMsg); }
        public bool IsFileMsg { get { return ClazzName.Equals(ChatCommand.ChatFileMsg); } }
        public static bool IsFileMsg_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatFileMsg); }
        public bool IsHexMsg { get { return ClazzName.Equals(ChatCommand.ChatHex); } }
        public static bool IsHexMsg_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatHex); }
        public bool IsYhMsg { get { return ClazzName.Equals(ChatCommand.ChatYhMsg); } }
        public static bool IsYhMsg_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatYhMsg); }
        public bool IsVoice { get { return ClazzName.Equals(ChatCommand.ChatVcMsg); } }
        public static bool IsVoice_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatVcMsg); }
        public bool IsNtfRead { get { return ClazzName.Equals(ChatCommand.ChatReadNtf); } }
        public static bool IsNtfRead_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatReadNtf); }
        // cmd
        public bool IsCmdMsg { get { return ClazzName.Equals(ChatCommand.ChatCmdMsg); } }
        public static bool IsCmdMsg_(string rc) { return string.IsNullOrEmpty(rc) ? false : rc.Equals(ChatCommand.ChatCmdMsg); }
    }
}

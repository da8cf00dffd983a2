/*
 * Builds the JSON command strings for creating, inviting to and dismissing a private group. Each
 * result has a name field holding a ChatCommand command type and a data field holding a second
 * JSON object already serialized to a string, so a receiver has to parse data a second time.
 */
using CCDPRefDll.PC_CCDP.common;
using static CCDPRefDll.PC_CCDP.common.YCache;
using CCDPRefDll.PC_CCDP.json;

namespace PC_CCDP.tech.chat
{
    public class ChatMessageParser
    {
        /// <summary>
        /// An invitation produces exactly the same payload as a creation, including the create
        /// command name.
        /// </summary>
        public static string FmtPrivateGroupInvite(string groupId, string groupName, string groupIcon)
        {
            return FmtPrivateGroupCreate(groupId, groupName, groupIcon);
        }

        public static string FmtPrivateGroupCreate(string groupId, string groupName, string groupIcon)
        {
            JsonObject json = new JsonObject();
            json.Put("name", ChatCommand.CmdMessageTypePrivateGroupCreate);

            JsonObject data = new JsonObject();
            data.Put("groupId", groupId);
            data.Put("groupName", groupName);
            data.Put("groupPortraitUri", groupIcon);
            // When no current user is cached, the creator fields become 0 and empty strings rather
            // than being left out, so the data object always has the same six keys.
            if (Cache.Self != null)
            {
                data.Put("creatorId", Cache.Self.Id);
                data.Put("creatorName", Cache.Self.NickName);
                data.Put("creatorPortraitUri", Cache.Self.Icon);
            }
            else
            {
                data.Put("creatorId", 0);
                data.Put("creatorName", "");
                data.Put("creatorPortraitUri", "");
            }

            json.Put("data", data.ToString());
            return json.ToString();
        }

        public static string FmtPrivateGroupDismiss(string groupId)
        {
            JsonObject json = new JsonObject();
            json.Put("name", ChatCommand.CmdMessageTypePrivateGroupDismiss);

            JsonObject data = new JsonObject();
            data.Put("groupId", groupId);

            json.Put("data", data.ToString());
            return json.ToString();
        }
    }
}

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CCDPRefDll.PC_CCDP.json
{
    /// <summary>
    /// One value of a JSON array or object.
    /// </summary>
    public class JsonItem
    {
        internal JsonItem(JToken token)
        {
            Token = token ?? JValue.CreateNull();
        }

        internal JToken Token { get; }

        /// <summary>
        /// A string as it is, another value as its JSON text, null and a missing value as "".
        /// </summary>
        internal static string Text(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
            {
                return "";
            }
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }

        /// <summary>
        /// A number in the int range (cut to its whole part) or a text holding a whole number;
        /// otherwise defaultValue.
        /// </summary>
        internal static int Int(JToken token, int defaultValue)
        {
            if (token == null)
            {
                return defaultValue;
            }
            switch (token.Type)
            {
                case JTokenType.Integer:
                case JTokenType.Float:
                    decimal number = (decimal)token;
                    return number >= int.MinValue && number <= int.MaxValue ? (int)number : defaultValue;
                case JTokenType.String:
                    int value;
                    return int.TryParse(((string)token).Trim(), out value) ? value : defaultValue;
                default:
                    return defaultValue;
            }
        }
    }
}

using System.IO;
using CCDPRefDll.PC_CCDP.log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CCDPRefDll.PC_CCDP.json
{
    /// <summary>
    /// A JSON object, read from the servers' answers and built for requests. Reads never throw:
    /// a missing key gives "", the default, an empty object or an empty array.
    /// </summary>
    public class JsonObject
    {
        private readonly JObject mObject;

        public JsonObject()
        {
            mObject = new JObject();
        }

        /// <summary>
        /// Text that is no JSON object (empty, an error page, an array) gives an empty object.
        /// </summary>
        public JsonObject(string json)
        {
            mObject = Parse(json) ?? new JObject();
        }

        internal JsonObject(JObject value)
        {
            mObject = value ?? new JObject();
        }

        private static JObject Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            try
            {
                // Dates and decimals stay as written: "2020-01-02" is not turned into a date,
                // 1.50 keeps its zero.
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Decimal;
                    return JToken.ReadFrom(reader) as JObject;
                }
            }
            catch (JsonReaderException e)
            {
                PCLogger.warn("not JSON: " + json, e);
                return null;
            }
        }

        public string Get(string key)
        {
            return JsonItem.Text(mObject[key]);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            return JsonItem.Int(mObject[key], defaultValue);
        }

        public JsonObject GetObject(string key)
        {
            return new JsonObject(mObject[key] as JObject);
        }

        public JsonArray GetArray(string key)
        {
            JArray array = mObject[key] as JArray;
            return array == null ? new JsonArray() : new JsonArray(array);
        }

        /// <summary>
        /// Sets key to a text, a number, a bool, a nested JsonObject or null.
        /// </summary>
        public void Put(string key, object value)
        {
            JsonObject obj = value as JsonObject;
            if (obj != null)
            {
                mObject[key] = obj.mObject;
            }
            else
            {
                mObject[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
        }

        /// <summary>
        /// The object as compact JSON text.
        /// </summary>
        public override string ToString()
        {
            return mObject.ToString(Formatting.None);
        }
    }
}

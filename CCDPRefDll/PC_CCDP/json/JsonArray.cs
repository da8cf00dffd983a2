using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CCDPRefDll.PC_CCDP.json
{
    /// <summary>
    /// A JSON array; reads outside it give "", the default or an empty object.
    /// </summary>
    public class JsonArray : List<JsonItem>
    {
        public JsonArray()
        {
        }

        internal JsonArray(JArray array)
        {
            AddRange(array.Select(t => new JsonItem(t)));
        }

        private JToken At(int index)
        {
            return index >= 0 && index < Count ? this[index].Token : null;
        }

        public int Length()
        {
            return Count;
        }

        public string Get(int index)
        {
            return JsonItem.Text(At(index));
        }

        public int GetInt(int index, int defaultValue = 0)
        {
            return JsonItem.Int(At(index), defaultValue);
        }

        public JsonObject GetObject(int index)
        {
            return new JsonObject(At(index) as JObject);
        }
    }
}

using Newtonsoft.Json.Linq;

namespace FleetCommon
{
    public static class CommonUtils
    {
        /// <summary>
        /// Reads the property name of json converted to T.
        /// </summary>
        public static T GetVal<T>(JObject json, string name)
        {
            return json[name].ToObject<T>();
        }

        /// <summary>
        /// Writes value to the property name of json.
        /// </summary>
        public static void SetVal(JObject json, string name, object value)
        {
            json[name] = JToken.FromObject(value);
        }
    }
}

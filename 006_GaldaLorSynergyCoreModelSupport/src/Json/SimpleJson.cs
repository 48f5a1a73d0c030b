/*
 * Turns JsonObject/JsonArray trees into JSON text and back, with Newtonsoft.Json doing the
 * reading and writing. Parsed numbers come back as long (or double when they have a fraction or
 * exponent), dates stay strings, objects become JsonObject and arrays JsonArray.
 */
using System.IO;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    public static class SimpleJson
    {
        public static string SerializeObject(object json)
        {
            return JsonConvert.SerializeObject(json, Formatting.None);
        }

        public static object DeserializeObject(string json)
        {
            object result;
            if (!TryDeserializeObject(json, out result))
            {
                throw new SerializationException("Invalid JSON string");
            }
            return result;
        }

        public static bool TryDeserializeObject(string json, out object result)
        {
            result = null;
            if (json == null)
            {
                return false;
            }
            try
            {
                using (var reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    var token = JToken.ReadFrom(reader);
                    // Anything but whitespace after the value makes the text invalid.
                    if (reader.Read())
                    {
                        return false;
                    }
                    result = FromToken(token);
                    return true;
                }
            }
            catch (JsonException)
            {
                return false;
            }
        }

        private static object FromToken(JToken token)
        {
            if (token is JObject)
            {
                var jsonObject = new JsonObject();
                foreach (var property in (JObject)token)
                {
                    jsonObject[property.Key] = FromToken(property.Value);
                }
                return jsonObject;
            }
            if (token is JArray)
            {
                var jsonArray = new JsonArray();
                foreach (var item in (JArray)token)
                {
                    jsonArray.Add(FromToken(item));
                }
                return jsonArray;
            }
            return ((JValue)token).Value;
        }
    }
}

using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Json
{
    /// <summary>
    /// Reads a JSON value held in an object member as a plain .NET value: arrays become
    /// List&lt;object&gt;, objects Dictionary&lt;string, object&gt;, integers int (long beyond its range), reals
    /// double.
    /// </summary>
    public class JsonPlainObjectConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(object);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return toPlain(JToken.Load(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }

        public static object toPlain(JToken token)
        {
            if (token == null) return null;
            switch (token.Type)
            {
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken t in token) list.Add(toPlain(t));
                    return list;
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = toPlain(p.Value);
                    return dict;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.Integer:
                    // small integers come back as int, as the programs set them
                    object integer = ((JValue)token).Value;
                    if (integer is long l && l >= int.MinValue && l <= int.MaxValue) return (int)l;
                    return integer;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanlaDor.Model.Production.Quuppa
{
    /// <summary>
    /// A string member that holds a JSON value as its text (1.2, or "1.2" with its quotes): read
    /// as the text of the value, written back as that text.
    /// </summary>
    public class RawJsonValueConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return JToken.Load(reader).ToString(Formatting.None);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteRawValue((string)value);
        }
    }
}

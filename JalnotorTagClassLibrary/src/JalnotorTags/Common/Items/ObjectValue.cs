using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using Newtonsoft.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Items
{
    /// <summary>
    /// The description of one parameter in a tag's configuration schema: its type, its default
    /// value, its bounds and the values it may take.
    /// </summary>
    public class ObjectValue
    {
        public string type;

        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object default_value;

        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object minimum;

        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object maximum;

        [JsonProperty(ItemConverterType = typeof(JsonPlainObjectConverter))]
        public List<object> enumeration = new List<object>();
    }
}

using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Json
{
    /// <summary>
    /// One parameter of a tag's JSON configuration: its current value, the value it had at
    /// initialisation, its bounds and the list of allowed values. A JSON array value is read as a
    /// List&lt;object&gt;, integers as int (long when larger), reals as double, so callers can use the plain .NET types.
    /// </summary>
    public class JsonField
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object value;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object init;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object minimum;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object maximum;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, ItemConverterType = typeof(JsonPlainObjectConverter))]
        public List<object> items;

        public JsonField()
        {
        }

        public JsonField(object _value)
        {
            value = _value;
        }

        /// <summary>
        /// Sets one property of the field.
        /// </summary>
        public void set(EnuJsonProperty property, object _value)
        {
            switch (property)
            {
                case EnuJsonProperty.init:
                    init = _value;
                    break;
                case EnuJsonProperty.minimum:
                    minimum = _value;
                    break;
                case EnuJsonProperty.maximum:
                    maximum = _value;
                    break;
                default:
                    value = _value;
                    break;
            }
        }
    }
}

using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using Newtonsoft.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability
{
    /// <summary>
    /// One parameter of an interoperable tag: its key and value.
    /// </summary>
    public class JalnotorPropertyObject
    {
        public string key;

        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object value;

        public JalnotorPropertyObject()
        {
        }

        public JalnotorPropertyObject(string _key, object _value)
        {
            key = _key;
            value = _value;
        }
    }
}

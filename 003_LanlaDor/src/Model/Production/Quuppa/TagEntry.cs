using System.ComponentModel;
using Newtonsoft.Json;

namespace LanlaDor.Model.Production.Quuppa
{
    /// <summary>
    /// One tag of a Quuppa tag file: its id (MAC address, 12 hex digits), firmware version and
    /// name (properties, which the views bind). fwVersion is left out of the JSON when it has none;
    /// it holds the text of its JSON value, as the merge of production files reads it (unquoted).
    /// </summary>
    public class TagEntry
    {
        public string id { get; set; } = string.Empty;

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        [JsonConverter(typeof(RawJsonValueConverter))]
        public string fwVersion { get; set; } = string.Empty;

        public string name { get; set; } = string.Empty;
    }
}

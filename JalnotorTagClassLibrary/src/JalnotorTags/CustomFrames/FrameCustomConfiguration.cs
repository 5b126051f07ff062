using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using Newtonsoft.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.CustomFrames
{
    /// <summary>
    /// A custom frame as saved in a file: its definition (buffer), the sensor format and frame
    /// type it goes with, and the fields read from the definition.
    /// </summary>
    public class FrameCustomConfiguration
    {
        public string version;

        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object format;

        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object type;

        public string buffer;
        public List<FrameCustomItem> infos = new List<FrameCustomItem>();

        public string toJson()
        {
            return JsonTools.toJson(this);
        }

        /// <summary>
        /// Reads a saved custom frame; false (and this left as it was) when the JSON is not one.
        /// </summary>
        public bool fromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return false;
            try
            {
                FrameCustomConfiguration c = JsonTools.fromJson<FrameCustomConfiguration>(json);
                if (c == null || c.buffer == null) return false;
                version = c.version;
                format = c.format;
                type = c.type;
                buffer = c.buffer;
                infos = c.infos ?? new List<FrameCustomItem>();
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }
    }
}

using JalnotorTagClassLibrary.JalnotorTags.Common.Items;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration
{
    /// <summary>
    /// The configuration schema of a tag: for each parameter its type, default, bounds and
    /// allowed values. The values the tag holds come apart in the matching values object.
    /// </summary>
    public class TagBleConfig
    {
        public string FirmwareVersion;

        public TagBleConfig_properties properties;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }

        public class TagBleConfig_properties
        {
            public ObjectValue name;
            public ObjectValue enable;
            public ObjectValue power;
            public ObjectValue format;
            public ObjectValue advertising_interval;
            public ObjectValue d_advertising_value;
            public ObjectValue log_interval;
            public ObjectValue uuid;
            public ObjectValue major;
            public ObjectValue minor;
            public ObjectValue nid;
            public ObjectValue bid;
            public ObjectValue log_enable;
            public ObjectValue acceleration_threshold;
        }
    }
}

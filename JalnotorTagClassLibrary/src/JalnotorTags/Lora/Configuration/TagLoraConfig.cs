using JalnotorTagClassLibrary.JalnotorTags.Common.Items;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration
{
    /// <summary>
    /// The configuration schema of a tag: for each parameter its type, default, bounds and
    /// allowed values. The values the tag holds come apart in the matching values object.
    /// </summary>
    public class TagLoraConfig
    {
        public string FirmwareVersion;

        public TagLoraConfig_properties properties;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }

        public class TagLoraConfig_properties
        {
            public ObjectValue name;
            public ObjectValue enable;
            public ObjectValue power;
            public ObjectValue tag_address;
            public ObjectValue lora_dr_mode;
            public ObjectValue lora_ack;
            public ObjectValue mov_sensor_periodic;
            public ObjectValue acc_sensor_periodic;
            public ObjectValue temp_sensor_periodic;
        }
    }
}

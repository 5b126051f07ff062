using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration
{
    /// <summary>
    /// The parameter values a tag holds, described by its configuration schema.
    /// </summary>
    public class TagLoraValues
    {
        public string name;
        public bool enable;
        public int power;
        public string tag_address;
        public int lora_dr_mode;
        public int lora_ack;
        public int mov_sensor_periodic;
        public int acc_sensor_periodic;
        public int temp_sensor_periodic;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }
    }
}

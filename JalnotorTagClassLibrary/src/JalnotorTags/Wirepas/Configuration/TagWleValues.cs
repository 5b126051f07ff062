using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration
{
    /// <summary>
    /// The parameter values a tag holds, described by its configuration schema.
    /// </summary>
    public class TagWleValues
    {
        public string name;
        /// <summary>
        /// Value-type fields have no unset state. A missing bool reads false, an int reads 0, and a
        /// string reads null.
        /// </summary>
        public bool enable;
        public string node_role;
        public string node_role_flag;
        public string network_channel;
        public string network_id;
        public bool rtls;
        public int mode;
        public int period;
        public bool longSleepEN;
        public int longSleepPeriod;
        public bool bleAdv;
        public string bleName;
        public int power;
        public int advRec;
        public string format;
        public string accThres;
        public bool enableRtls;
        public string v100_id;
        public string v100_add;
        public string v100_chan;
        public int v100_class;
        public string v101_class;
        public string v100_role;
        public int v100_pmin;
        public int v100_pmax;
        public string v100_threshold;
        public int v100_ble_enabe;
        public int v100_ble_adverting_interval;
        public string v100_ble_name;
        public int v100_ble_power;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }
    }
}

using JalnotorTagClassLibrary.JalnotorTags.Common.Items;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration
{
    /// <summary>
    /// The configuration schema of a tag: for each parameter its type, default, bounds and
    /// allowed values. The values the tag holds come apart in the matching values object.
    /// </summary>
    public class TagWleConfig
    {
        public string FirmwareVersion;
        public string Title;

        /// <summary>
        /// Each parameter here has a value in TagWleValues, though some names differ: noderole and
        /// node_role, nodeRoleFlag and node_role_flag, v101_en_rtls and enableRtls.
        /// </summary>
        public TagWleConfig_properties properties;

        public string toJson()
        {
            // The schema and its values are serialized apart, each by its own toJson.
            return JsonTools.toJson(this);
        }

        public class TagWleConfig_properties
        {
            public ObjectValue name;
            public ObjectValue enable;
            public ObjectValue noderole;
            public ObjectValue nodeRoleFlag;
            public ObjectValue networkChannel;
            public ObjectValue networkID;
            public ObjectValue rtls;
            public ObjectValue mode;
            public ObjectValue period;
            public ObjectValue longSleepEN;
            public ObjectValue longSleepPeriod;
            public ObjectValue bleAdv;
            public ObjectValue bleName;
            public ObjectValue power;
            public ObjectValue advRec;
            public ObjectValue format;
            public ObjectValue accThres;
            public ObjectValue v100_id;
            public ObjectValue v100_add;
            public ObjectValue v100_chan;
            public ObjectValue v100_class;
            public ObjectValue v101_class;
            public ObjectValue v100_role;
            public ObjectValue v100_pmin;
            public ObjectValue v100_pmax;
            public ObjectValue v100_threshold;
            public ObjectValue v100_ble_enabe;
            public ObjectValue v100_ble_adverting_interval;
            public ObjectValue v100_ble_name;
            public ObjectValue v100_ble_power;
            public ObjectValue v101_en_rtls;
        }
    }
}

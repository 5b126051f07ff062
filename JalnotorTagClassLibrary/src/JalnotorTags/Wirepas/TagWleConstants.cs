namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas
{
    /// <summary>
    /// The keys of the Wirepas parameters in the configuration forms and production files.
    /// </summary>
    public class TagWleConstants
    {
        /// <summary>
        /// Each value is its constant's name in lower case without KEY_TAG_, so
        /// KEY_TAG_WP_ROLE_V100 is "wp_role_v100". Keep this pattern when adding keys.
        /// </summary>
        public const string KEY_TAG_WP_ADDRESS = "wp_address";
        public const string KEY_TAG_WP_ADDRESS_110 = "wp_address_110";
        public const string KEY_TAG_WP_BLE_EMIT_PERIOD = "wp_ble_emit_period";
        /// <summary>
        /// Several parameters carry one key per generation, marked by _OLD, _100, _101, _110, V100,
        /// V101 or V110. These are separate keys, not aliases of the plain one.
        /// </summary>
        public const string KEY_TAG_WP_BLE_EMIT_PERIOD_OLD = "wp_ble_emit_period_old";
        public const string KEY_TAG_WP_BLE_ENABLE_STATE = "wp_ble_enable_state";
        public const string KEY_TAG_WP_BLE_ENABLE_STATE_OLD = "wp_ble_enable_state_old";
        public const string KEY_TAG_WP_BLE_FORMAT = "wp_ble_format";
        public const string KEY_TAG_WP_BLE_NAME = "wp_ble_name";
        public const string KEY_TAG_WP_BLE_NAME_OLD = "wp_ble_name_old";
        public const string KEY_TAG_WP_BLE_POWER = "wp_ble_power";
        public const string KEY_TAG_WP_BLE_POWER_OLD = "wp_ble_power_old";
        public const string KEY_TAG_WP_CHANNEL = "wp_channel";
        public const string KEY_TAG_WP_CHANNEL_110 = "wp_channel_110";
        public const string KEY_TAG_WP_CLASS_100 = "wp_class_100";
        public const string KEY_TAG_WP_CLASS_101 = "wp_class_101";
        public const string KEY_TAG_WP_CLASS_110 = "wp_class_110";
        public const string KEY_TAG_WP_ENABLE = "wp_enable";
        public const string KEY_TAG_WP_ENABLE_110 = "wp_enable_110";
        public const string KEY_TAG_WP_ENABLE_RTLS = "wp_enable_rtls";
        public const string KEY_TAG_WP_ENABLE_RTLS_V101 = "wp_enable_rtls_v101";
        public const string KEY_TAG_WP_FORMAT = "wp_format";
        public const string KEY_TAG_WP_FORMAT_110 = "wp_format_110";
        public const string KEY_TAG_WP_ID = "wp_id";
        public const string KEY_TAG_WP_ID_110 = "wp_id_110";
        public const string KEY_TAG_WP_LEVEL = "wp_level";
        public const string KEY_TAG_WP_LONG_SLEEP_ENABLE = "wp_long_sleep_enable";
        public const string KEY_TAG_WP_LONG_SLEEP_PERIOD = "wp_long_sleep_period";
        public const string KEY_TAG_WP_MAJOR = "wp_major";
        public const string KEY_TAG_WP_MINOR = "wp_minor";
        public const string KEY_TAG_WP_MODE = "wp_mode";
        public const string KEY_TAG_WP_NAME = "wp_name";
        public const string KEY_TAG_WP_NETWORK_CHANNEL = "wp_network_channel";
        public const string KEY_TAG_WP_NETWORK_ID = "wp_network_id";
        public const string KEY_TAG_WP_NODE_ROLE_FLAG = "wp_node_role_flag";
        public const string KEY_TAG_WP_PERIOD = "wp_period";
        public const string KEY_TAG_WP_PMAX = "wp_pmax";
        public const string KEY_TAG_WP_PMIN = "wp_pmin";
        public const string KEY_TAG_WP_ROLE_OLD = "wp_role_old";
        public const string KEY_TAG_WP_ROLE_V100 = "wp_role_v100";
        public const string KEY_TAG_WP_ROLE_V110 = "wp_role_v110";
        public const string KEY_TAG_WP_THRESHOLD = "wp_threshold";
        public const string KEY_TAG_WP_UUID = "wp_uuid";
        public const string KEY_TAG_WP_V100_THRESHOLD = "wp_v100_threshold";
        public const string KEY_TAG_WP_V110_MAG_LAT = "wp_v110_mag_lat";
        public const string KEY_TAG_WP_V110_MOV_LAT = "wp_v110_mov_lat";
        public const string KEY_TAG_WP_V110_THRESHOLD = "wp_v110_threshold";
    }
}

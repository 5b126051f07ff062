using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common
{
    /// <summary>
    /// The parameters of an Elason tag configuration, as named in its JSON "properties" object.
    /// </summary>
    public class ElasonGenericProperties
    {
        /// <summary>
        /// Field names are the JSON keys. They must match the names in TagElasonBase's property
        /// map, because getProperty and setProperty find a member by that name. They must also
        /// match the names of the "properties" entries in ID1s. Renaming a field breaks all three.
        /// </summary>
        public JsonField name;
        public JsonField enable;
        public JsonField main_tx_power;
        public JsonField tx_emit_period_1_ms;
        public JsonField tx_emit_period_2_ms;
        public JsonField ble_frame_type;
        public JsonField sensor_format;
        public JsonField sensor_measurement_period;
        public JsonField sensor_measurement_period_2_ms;
        public JsonField sensor_threshold_01;
        public JsonField sensor_threshold_02;
        public JsonField acc_latency;
        public JsonField mag_latency;
        /// <summary>
        /// "sensivity" is spelled this way in the JSON key and in both tables, so the spelling has
        /// to stay.
        /// </summary>
        public JsonField pir_sensivity_level;
        public JsonField td_range_mode;
        public JsonField dot_rssi_level;
        public JsonField dot_activation_delay;
        public JsonField dot_disable_delay;
        public JsonField dot_reset_time;
        public JsonField binary_sensor_hold_enable;
        public JsonField binary_sensor_hold_duration_ms;
        public JsonField binary_sensor_min_signal_enable;
        public JsonField binary_sensor_min_signal_duration_ms;
        public JsonField sensor_average_depth;
        public JsonField manufacturer_data_enable;
        public JsonField manufacturer_data_number;
        public JsonField ble_tx_channels;
        public JsonField sensor_datalog_enable;
        public JsonField sensor_datalog_period;
        public JsonField sensor_datalog_period_2_ms;
        public JsonField data_transmit_mode;
        public JsonField event_tx_ms;
        public JsonField sensor_edge_detect_01;
        public JsonField sensor_edge_detect_02;
        public JsonField dt_sensor_info_detect;
        public JsonField null_payload_frames;
        public JsonField battvoltage_in_sr;
        /// <summary>
        /// The three led_alarm fields and mac_address_type have no entry in TagElasonBase's
        /// property map. They are read and written with the JSON, but getProperty, setProperty and
        /// getNonNullProperties do not reach them.
        /// </summary>
        public JsonField led_alarm_blink_period;
        public JsonField led_alarm_timeout;
        public JsonField led_alarm_total_time;
        public JsonField ibeacon_uuid;
        public JsonField ibeacon_major;
        public JsonField ibeacon_minor;
        public JsonField eddystone_nid;
        public JsonField eddystone_bid;
        public JsonField emulated_ble_enable;
        public JsonField emul_ble_frame_type;
        public JsonField emulated_ble_period;
        public JsonField wp_battvoltage_period;
        public JsonField qp_storage_longsleep;
        public JsonField qp_enable_acc;
        public JsonField lora_deveui;
        public JsonField lora_appeui;
        public JsonField lora_appkey;
        public JsonField lora_class;
        public JsonField lora_dr_mode;
        public JsonField lora_tx_ack;
        public JsonField number_used_sensor;
        public JsonField simultaneous_sensor_config;
        /// <summary>
        /// "indentifiant_wp" must keep this spelling, since it is the JSON key.
        /// </summary>
        public JsonField indentifiant_wp;
        public JsonField network_address;
        public JsonField network_channel;
        public JsonField network_class;
        public JsonField tag_wp_role;
        public JsonField virtual_mac_address;
        public JsonField mac_address_type;
    }
}

namespace JalnotorTagClassLibrary.JalnotorTags.Elason
{
    /// <summary>
    /// The keys of the Elason parameters: each is the parameter's name in the JSON "properties"
    /// object of the configuration.
    /// </summary>
    public class TagElasonConstants
    {
        /// <summary>
        /// The string is matched against the JSON character for character, so the string decides
        /// which parameter is read. Renaming a constant has no effect on the data, but changing a
        /// string does.
        /// </summary>
        public const string KEY_TAG_ACC_LATENCY = "acc_latency";
        public const string KEY_TAG_BATT_VOLTAGE_IN_SCANRESP = "battvoltage_in_sr";
        public const string KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS = "binary_sensor_hold_duration_ms";
        public const string KEY_TAG_BINARYSENSOR_HOLD_ENABLE = "binary_sensor_hold_enable";
        public const string KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS = "binary_sensor_min_signal_duration_ms";
        public const string KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE = "binary_sensor_min_signal_enable";
        public const string KEY_TAG_BLE_FRAME_TYPE = "ble_frame_type";
        public const string KEY_TAG_BLE_TX_CHANNELS = "ble_tx_channels";
        public const string KEY_TAG_DATA_TRANSMIT_MODE = "data_transmit_mode";
        public const string KEY_TAG_DOT_ACTIVATION_DELAY = "dot_activation_delay";
        public const string KEY_TAG_DOT_DISABLE_DELAY = "dot_disable_delay";
        public const string KEY_TAG_DOT_RESET_TIME = "dot_reset_time";
        public const string KEY_TAG_DOT_RSSI_LEVEL = "dot_rssi_level";
        public const string KEY_TAG_DT_SENSOR_INFO_DETECT = "dt_sensor_info_detect";
        public const string KEY_TAG_EDDYSTONE_BID = "eddystone_bid";
        public const string KEY_TAG_EDDYSTONE_NID = "eddystone_nid";
        public const string KEY_TAG_EMULATED_BLE_ENABLE = "emulated_ble_enable";
        public const string KEY_TAG_EMULATED_BLE_PERIOD = "emulated_ble_period";
        public const string KEY_TAG_EMUL_BLE_FRAME_TYPE = "emul_ble_frame_type";
        /// <summary>
        /// These two keys are bare words with no prefix, so they match the plain "enable" and
        /// "name" properties.
        /// </summary>
        public const string KEY_TAG_ENABLE_TAG = "enable";
        public const string KEY_TAG_EVENT_TX = "event_tx_ms";
        public const string KEY_TAG_IBEACON_MAJOR = "ibeacon_major";
        public const string KEY_TAG_IBEACON_MINOR = "ibeacon_minor";
        public const string KEY_TAG_IBEACON_UUID = "ibeacon_uuid";
        public const string KEY_TAG_ID_WIREPAS = "indentifiant_wp";
        public const string KEY_TAG_LED_ALARM_BLINK_PERIOD = "led_alarm_blink_period";
        public const string KEY_TAG_LED_ALARM_TIMEOUT = "led_alarm_timeout";
        public const string KEY_TAG_LED_ALARM_TOTAL_TIME = "led_alarm_total_time";
        public const string KEY_TAG_LORACLASS = "lora_class";
        public const string KEY_TAG_LORA_APPEUI = "lora_appeui";
        public const string KEY_TAG_LORA_APPKEY = "lora_appkey";
        public const string KEY_TAG_LORA_DEVEUI = "lora_deveui";
        public const string KEY_TAG_LORA_DR_MODE = "lora_dr_mode";
        /// <summary>
        /// The constant name and its key differ ("ACQ" in the name, "ack" in the key); the key is
        /// what counts.
        /// </summary>
        public const string KEY_TAG_LORA_TX_ACQ = "lora_tx_ack";
        public const string KEY_TAG_MAG_LATENCY = "mag_latency";
        public const string KEY_TAG_MAIN_TX_POWER = "main_tx_power";
        public const string KEY_TAG_MANUFACTURER_DATA_ENABLE = "manufacturer_data_enable";
        public const string KEY_TAG_MANUFACTURER_DATA_NUM = "manufacturer_data_number";
        public const string KEY_TAG_NAME = "name";
        public const string KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER = "null_payload_frames";
        public const string KEY_TAG_NUM_USED_SENSOR = "number_used_sensor";
        public const string KEY_TAG_PIR_SENSITIVITY_LEVEL = "pir_sensivity_level";
        public const string KEY_TAG_QP_ENABLE_ACC = "qp_enable_acc";
        public const string KEY_TAG_QP_STORAGE_LONGSLEEP = "qp_storage_longsleep";
        public const string KEY_TAG_SENSEOR_EDGE_DETECT_01 = "sensor_edge_detect_01";
        public const string KEY_TAG_SENSOR_AVERAGE_DEPTH = "sensor_average_depth";
        public const string KEY_TAG_SENSOR_DATALOG_ENABLE = "sensor_datalog_enable";
        /// <summary>
        /// The key of the first period has no "_ms" suffix even though its constant name does; the
        /// key of the second period has one.
        /// </summary>
        public const string KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS = "sensor_datalog_period_2_ms";
        public const string KEY_TAG_SENSOR_DATALOG_PERIOD_MS = "sensor_datalog_period";
        public const string KEY_TAG_SENSOR_EDGE_DETECT_02 = "sensor_edge_detect_02";
        public const string KEY_TAG_SENSOR_FORMAT = "sensor_format";
        /// <summary>
        /// Same pattern as the datalog periods: only the "_2" key ends in "_ms".
        /// </summary>
        public const string KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS = "sensor_measurement_period_2_ms";
        public const string KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS = "sensor_measurement_period";
        public const string KEY_TAG_SENSOR_THRESHOLD_01 = "sensor_threshold_01";
        public const string KEY_TAG_SENSOR_THRESHOLD_02 = "sensor_threshold_02";
        public const string KEY_TAG_SIMULTANEOUS_SENSOR_CFG = "simultaneous_sensor_config";
        public const string KEY_TAG_TD_RANGE_MODE = "td_range_mode";
        /// <summary>
        /// Here the keys end in "_ms" even though the constant names do not.
        /// </summary>
        public const string KEY_TAG_TX_EMIT_PERIOD_1 = "tx_emit_period_1_ms";
        public const string KEY_TAG_TX_EMIT_PERIOD_2 = "tx_emit_period_2_ms";
        public const string KEY_TAG_VIRTUAL_MAC_ADD = "virtual_mac_address";
        /// <summary>
        /// These keys have no "wp" prefix even though their constant names do.
        /// </summary>
        public const string KEY_TAG_WP_NETWORK_ADDR = "network_address";
        public const string KEY_TAG_WP_NETWORK_CHANNEL = "network_channel";
        public const string KEY_TAG_WP_NETWORK_CLASS = "network_class";
        public const string KEY_TAG_WP_ROLE = "tag_wp_role";
        public const string KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD = "wp_battvoltage_period";
    }
}

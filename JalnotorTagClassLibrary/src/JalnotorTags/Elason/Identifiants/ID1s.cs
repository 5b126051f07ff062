using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants
{
    /// <summary>
    /// The ID1 identifiers of the Elason binary configuration: one per parameter of the JSON
    /// configuration (section and name), and the root block that holds them all.
    /// </summary>
    public class ID1s
    {
        /// <summary>
        /// The root ID is not in the definition table. getIdDescription handles it separately, and
        /// getDefinition returns null for it.
        /// </summary>
        public const int ID1_CONFIGURATION = 0x0011;
        public const string STR_CONFIGURATION = "configuration";

        public class ID1Definition
        {
            public int Id;
            public string Section;
            public string Name;

            public ID1Definition(int id, string section, string name)
            {
                Id = id;
                Section = section;
                Name = name;
            }
        }

        /// <summary>
        /// The instance is created on the first getInstance call and shared after that.
        /// </summary>
        private static ID1s m_oInstance;

        /// <summary>
        /// The high byte of each ID names the section: 0x01 for properties, 0x02 for production,
        /// 0x03 for security, and 0x04 for top-level fields with an empty section. Names must match
        /// the JSON keys of TagElasonBase and its parts. IDs must stay unique, because
        /// getDefinition returns the first match. getAvailableIds keeps the order of this table.
        /// </summary>
        private readonly List<ID1Definition> m_lDefinitions = new List<ID1Definition>()
        {
            new ID1Definition(0x0101, "properties", "name"),
            new ID1Definition(0x0102, "properties", "enable"),
            new ID1Definition(0x0103, "properties", "main_tx_power"),
            new ID1Definition(0x0104, "properties", "tx_emit_period_1_ms"),
            new ID1Definition(0x0105, "properties", "tx_emit_period_2_ms"),
            new ID1Definition(0x0106, "properties", "ble_frame_type"),
            new ID1Definition(0x0107, "properties", "sensor_format"),
            new ID1Definition(0x0108, "properties", "sensor_measurement_period"),
            new ID1Definition(0x0109, "properties", "sensor_measurement_period_2_ms"),
            new ID1Definition(0x010A, "properties", "sensor_threshold_01"),
            new ID1Definition(0x010B, "properties", "sensor_threshold_02"),
            new ID1Definition(0x010C, "properties", "acc_latency"),
            new ID1Definition(0x010D, "properties", "mag_latency"),
            new ID1Definition(0x010E, "properties", "pir_sensivity_level"),
            new ID1Definition(0x010F, "properties", "td_range_mode"),
            new ID1Definition(0x0110, "properties", "dot_rssi_level"),
            new ID1Definition(0x0111, "properties", "dot_activation_delay"),
            new ID1Definition(0x0112, "properties", "dot_disable_delay"),
            new ID1Definition(0x0113, "properties", "dot_reset_time"),
            new ID1Definition(0x0114, "properties", "binary_sensor_hold_enable"),
            new ID1Definition(0x0115, "properties", "binary_sensor_hold_duration_ms"),
            new ID1Definition(0x0116, "properties", "binary_sensor_min_signal_enable"),
            new ID1Definition(0x0117, "properties", "binary_sensor_min_signal_duration_ms"),
            new ID1Definition(0x0118, "properties", "sensor_average_depth"),
            new ID1Definition(0x0119, "properties", "manufacturer_data_enable"),
            new ID1Definition(0x011A, "properties", "manufacturer_data_number"),
            new ID1Definition(0x011B, "properties", "ble_tx_channels"),
            new ID1Definition(0x011C, "properties", "sensor_datalog_enable"),
            new ID1Definition(0x011D, "properties", "sensor_datalog_period"),
            new ID1Definition(0x011E, "properties", "sensor_datalog_period_2_ms"),
            new ID1Definition(0x011F, "properties", "data_transmit_mode"),
            new ID1Definition(0x0120, "properties", "event_tx_ms"),
            new ID1Definition(0x0121, "properties", "sensor_edge_detect_01"),
            new ID1Definition(0x0122, "properties", "sensor_edge_detect_02"),
            new ID1Definition(0x0123, "properties", "dt_sensor_info_detect"),
            new ID1Definition(0x0124, "properties", "null_payload_frames"),
            new ID1Definition(0x0125, "properties", "battvoltage_in_sr"),
            new ID1Definition(0x0126, "properties", "led_alarm_blink_period"),
            new ID1Definition(0x0127, "properties", "led_alarm_timeout"),
            new ID1Definition(0x0128, "properties", "led_alarm_total_time"),
            new ID1Definition(0x0129, "properties", "ibeacon_uuid"),
            new ID1Definition(0x012A, "properties", "ibeacon_major"),
            new ID1Definition(0x012B, "properties", "ibeacon_minor"),
            new ID1Definition(0x012C, "properties", "eddystone_nid"),
            new ID1Definition(0x012D, "properties", "eddystone_bid"),
            new ID1Definition(0x012E, "properties", "emulated_ble_enable"),
            new ID1Definition(0x012F, "properties", "emul_ble_frame_type"),
            new ID1Definition(0x0130, "properties", "emulated_ble_period"),
            new ID1Definition(0x0131, "properties", "wp_battvoltage_period"),
            new ID1Definition(0x0132, "properties", "qp_storage_longsleep"),
            new ID1Definition(0x0133, "properties", "qp_enable_acc"),
            new ID1Definition(0x0134, "properties", "lora_deveui"),
            new ID1Definition(0x0135, "properties", "lora_appeui"),
            new ID1Definition(0x0136, "properties", "lora_appkey"),
            new ID1Definition(0x0137, "properties", "lora_class"),
            new ID1Definition(0x0138, "properties", "lora_dr_mode"),
            new ID1Definition(0x0139, "properties", "lora_tx_ack"),
            new ID1Definition(0x013A, "properties", "number_used_sensor"),
            new ID1Definition(0x013B, "properties", "simultaneous_sensor_config"),
            new ID1Definition(0x013C, "properties", "indentifiant_wp"),
            new ID1Definition(0x013D, "properties", "network_address"),
            new ID1Definition(0x013E, "properties", "network_channel"),
            new ID1Definition(0x013F, "properties", "network_class"),
            new ID1Definition(0x0140, "properties", "tag_wp_role"),
            new ID1Definition(0x0141, "properties", "virtual_mac_address"),
            new ID1Definition(0x0142, "properties", "mac_address_type"),
            new ID1Definition(0x0201, "production", "production_cold_chain_mode"),
            new ID1Definition(0x0202, "production", "production_manufacturing_date"),
            new ID1Definition(0x0203, "production", "production_password"),
            new ID1Definition(0x0301, "security", "password_authenticate_ro"),
            new ID1Definition(0x0302, "security", "pack_authenticate_ro"),
            new ID1Definition(0x0401, "", "custom_frame"),
            new ID1Definition(0x0402, "", "info_app"),
            new ID1Definition(0x0403, "", "version_firm"),
            new ID1Definition(0x0404, "", "version_elason"),
            new ID1Definition(0x0405, "", "release_state"),
        };

        private ID1s()
        {
        }

        public static ID1s getInstance()
        {
            if (m_oInstance == null) m_oInstance = new ID1s();
            return m_oInstance;
        }

        public List<int> getAvailableIds()
        {
            // Each call builds a new list.
            return m_lDefinitions.ConvertAll(d => d.Id);
        }

        /// <summary>
        /// The parameter an ID1 stands for ("section.name", or the name for a top-level field);
        /// an empty string for an unknown ID1.
        /// </summary>
        public string getIdDescription(int id)
        {
            if (id == ID1_CONFIGURATION) return STR_CONFIGURATION;
            ID1Definition d = getDefinition(id);
            // An unknown ID gives an empty string rather than an error, so parsing a block with an
            // unknown ID1 still succeeds. For example, 0x0201 gives
            // "production.production_cold_chain_mode", and 0x0401 gives "custom_frame".
            if (d == null) return string.Empty;
            return string.IsNullOrEmpty(d.Section) ? d.Name : d.Section + "." + d.Name;
        }

        public ID1Definition getDefinition(int id)
        {
            return m_lDefinitions.Find(d => d.Id == id);
        }

        public List<ID1Definition> getDefinitions()
        {
            // The list is new, so callers can change it without touching the table. The definition
            // objects in it are the same ones the table holds.
            return new List<ID1Definition>(m_lDefinitions);
        }
    }
}

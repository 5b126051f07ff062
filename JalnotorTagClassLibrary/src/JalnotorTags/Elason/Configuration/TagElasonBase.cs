using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration
{
    /// <summary>
    /// The JSON configuration of an Elason tag: its parameters, production and security data,
    /// custom frame and firmware identification.
    /// </summary>
    public class TagElasonBase
    {
        /// <summary>
        /// Each value must equal a field name in ElasonGenericProperties, because the lookup goes
        /// by member name. A property without an entry here resolves to a null name.
        /// </summary>
        private static readonly Dictionary<EnuElasonProperties, string> m_dicPropertyNames = new Dictionary<EnuElasonProperties, string>()
        {
            { EnuElasonProperties.KEY_TAG_ACC_LATENCY, "acc_latency" },
            { EnuElasonProperties.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP, "battvoltage_in_sr" },
            { EnuElasonProperties.KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS, "binary_sensor_hold_duration_ms" },
            { EnuElasonProperties.KEY_TAG_BINARYSENSOR_HOLD_ENABLE, "binary_sensor_hold_enable" },
            { EnuElasonProperties.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS, "binary_sensor_min_signal_duration_ms" },
            { EnuElasonProperties.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE, "binary_sensor_min_signal_enable" },
            { EnuElasonProperties.KEY_TAG_BLE_FRAME_TYPE, "ble_frame_type" },
            { EnuElasonProperties.KEY_TAG_BLE_TX_CHANNELS, "ble_tx_channels" },
            { EnuElasonProperties.KEY_TAG_DATA_TRANSMIT_MODE, "data_transmit_mode" },
            { EnuElasonProperties.KEY_TAG_DOT_ACTIVATION_DELAY, "dot_activation_delay" },
            { EnuElasonProperties.KEY_TAG_DOT_DISABLE_DELAY, "dot_disable_delay" },
            { EnuElasonProperties.KEY_TAG_DOT_RESET_TIME, "dot_reset_time" },
            { EnuElasonProperties.KEY_TAG_DOT_RSSI_LEVEL, "dot_rssi_level" },
            { EnuElasonProperties.KEY_TAG_DT_SENSOR_INFO_DETECT, "dt_sensor_info_detect" },
            { EnuElasonProperties.KEY_TAG_EDDYSTONE_BID, "eddystone_bid" },
            { EnuElasonProperties.KEY_TAG_EDDYSTONE_NID, "eddystone_nid" },
            { EnuElasonProperties.KEY_TAG_EMULATED_BLE_ENABLE, "emulated_ble_enable" },
            { EnuElasonProperties.KEY_TAG_EMULATED_BLE_PERIOD, "emulated_ble_period" },
            { EnuElasonProperties.KEY_TAG_EMUL_BLE_FRAME_TYPE, "emul_ble_frame_type" },
            { EnuElasonProperties.KEY_TAG_ENABLE_TAG, "enable" },
            { EnuElasonProperties.KEY_TAG_EVENT_TX, "event_tx_ms" },
            { EnuElasonProperties.KEY_TAG_IBEACON_MAJOR, "ibeacon_major" },
            { EnuElasonProperties.KEY_TAG_IBEACON_MINOR, "ibeacon_minor" },
            { EnuElasonProperties.KEY_TAG_IBEACON_UUID, "ibeacon_uuid" },
            { EnuElasonProperties.KEY_TAG_ID_WIREPAS, "indentifiant_wp" },
            { EnuElasonProperties.KEY_TAG_LORACLASS, "lora_class" },
            { EnuElasonProperties.KEY_TAG_LORA_APPEUI, "lora_appeui" },
            { EnuElasonProperties.KEY_TAG_LORA_APPKEY, "lora_appkey" },
            { EnuElasonProperties.KEY_TAG_LORA_DEVEUI, "lora_deveui" },
            { EnuElasonProperties.KEY_TAG_LORA_DR_MODE, "lora_dr_mode" },
            { EnuElasonProperties.KEY_TAG_LORA_TX_ACQ, "lora_tx_ack" },
            { EnuElasonProperties.KEY_TAG_MAG_LATENCY, "mag_latency" },
            { EnuElasonProperties.KEY_TAG_MAIN_TX_POWER, "main_tx_power" },
            { EnuElasonProperties.KEY_TAG_MANUFACTURER_DATA_ENABLE, "manufacturer_data_enable" },
            { EnuElasonProperties.KEY_TAG_MANUFACTURER_DATA_NUM, "manufacturer_data_number" },
            { EnuElasonProperties.KEY_TAG_NAME, "name" },
            { EnuElasonProperties.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER, "null_payload_frames" },
            { EnuElasonProperties.KEY_TAG_NUM_USED_SENSOR, "number_used_sensor" },
            { EnuElasonProperties.KEY_TAG_PIR_SENSITIVITY_LEVEL, "pir_sensivity_level" },
            { EnuElasonProperties.KEY_TAG_QP_ENABLE_ACC, "qp_enable_acc" },
            { EnuElasonProperties.KEY_TAG_QP_STORAGE_LONGSLEEP, "qp_storage_longsleep" },
            { EnuElasonProperties.KEY_TAG_SENSEOR_EDGE_DETECT_01, "sensor_edge_detect_01" },
            { EnuElasonProperties.KEY_TAG_SENSOR_AVERAGE_DEPTH, "sensor_average_depth" },
            { EnuElasonProperties.KEY_TAG_SENSOR_DATALOG_ENABLE, "sensor_datalog_enable" },
            { EnuElasonProperties.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS, "sensor_datalog_period_2_ms" },
            { EnuElasonProperties.KEY_TAG_SENSOR_DATALOG_PERIOD_MS, "sensor_datalog_period" },
            { EnuElasonProperties.KEY_TAG_SENSOR_EDGE_DETECT_02, "sensor_edge_detect_02" },
            { EnuElasonProperties.KEY_TAG_SENSOR_FORMAT, "sensor_format" },
            { EnuElasonProperties.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS, "sensor_measurement_period_2_ms" },
            { EnuElasonProperties.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS, "sensor_measurement_period" },
            { EnuElasonProperties.KEY_TAG_SENSOR_THRESHOLD_01, "sensor_threshold_01" },
            { EnuElasonProperties.KEY_TAG_SENSOR_THRESHOLD_02, "sensor_threshold_02" },
            { EnuElasonProperties.KEY_TAG_SIMULTANEOUS_SENSOR_CFG, "simultaneous_sensor_config" },
            { EnuElasonProperties.KEY_TAG_TD_RANGE_MODE, "td_range_mode" },
            { EnuElasonProperties.KEY_TAG_TX_EMIT_PERIOD, "tx_emit_period_1_ms" },
            { EnuElasonProperties.KEY_TAG_TX_EMIT_PERIOD_2, "tx_emit_period_2_ms" },
            { EnuElasonProperties.KEY_TAG_VIRTUAL_MAC_ADD, "virtual_mac_address" },
            { EnuElasonProperties.KEY_TAG_WP_NETWORK_ADDR, "network_address" },
            { EnuElasonProperties.KEY_TAG_WP_NETWORK_CHANNEL, "network_channel" },
            { EnuElasonProperties.KEY_TAG_WP_NETWORK_CLASS, "network_class" },
            { EnuElasonProperties.KEY_TAG_WP_ROLE, "tag_wp_role" },
            { EnuElasonProperties.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD, "wp_battvoltage_period" },
        };

        /// <summary>
        /// These member names are the JSON keys of the configuration's top-level object.
        /// </summary>
        public ElasonGenericProperties properties;
        public ElasonProductionProperties production;
        public ElasonSecurityProperties security;
        public JsonField custom_frame;
        public JsonField info_app;
        public JsonField release_state;
        public JsonField version_elason;
        public JsonField version_firm;

        /// <summary>
        /// Copies every part of the source configuration into this one (deep copy).
        /// </summary>
        public void copy(TagElasonBase source)
        {
            // A null source leaves this configuration unchanged.
            if (source == null) return;
            // The parts are taken from a copy of the source, which gives the deep copy the summary
            // promises: this configuration shares no field objects with the source.
            TagElasonBase c = JsonTools.copy(source);
            properties = c.properties;
            production = c.production;
            security = c.security;
            custom_frame = c.custom_frame;
            info_app = c.info_app;
            release_state = c.release_state;
            version_elason = c.version_elason;
            version_firm = c.version_firm;
        }

        public string toJson()
        {
            return JsonTools.toJson(this);
        }

        public bool fromJson(string json)
        {
            // Only JSON errors are caught, so any other exception reaches the caller.
            try
            {
                TagElasonBase t = JsonTools.fromJson<TagElasonBase>(json);
                // A null result returns false and leaves this configuration untouched.
                if (t == null) return false;
                // Parts absent from the JSON come back null, so they replace and clear what this
                // configuration held.
                copy(t);
                return true;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// The technology the configuration targets, as its info_app names it; Elason when it names
        /// none that is known.
        /// </summary>
        public JalnotorTagTechno getTechno()
        {
            JalnotorTagTechno techno = AvailableTechnoTagsTranslator.fromTranslation(info_app?.value?.ToString());
            // UNKNOW falls back to Elason, so this never returns UNKNOW.
            return techno == JalnotorTagTechno.UNKNOW ? JalnotorTagTechno.Elason : techno;
        }

        public static string getPropertyName(EnuElasonProperties property)
        {
            // A property with no entry in the map gives null.
            return m_dicPropertyNames.TryGetValue(property, out string name) ? name : null;
        }

        public JsonField getProperty(EnuElasonProperties property)
        {
            return JsonTools.getField(properties, getPropertyName(property));
        }

        public void setProperty(JsonField field, EnuElasonProperties property)
        {
            // The properties object is created on demand, so setting a value also works on an
            // empty configuration.
            if (properties == null) properties = new ElasonGenericProperties();
            JsonTools.setMember(properties, getPropertyName(property), field);
        }

        /// <summary>
        /// The parameters this configuration holds a field for.
        /// </summary>
        public List<EnuElasonProperties> getNonNullProperties()
        {
            List<EnuElasonProperties> list = new List<EnuElasonProperties>();
            foreach (EnuElasonProperties p in m_dicPropertyNames.Keys)
            {
                // Properties are compared by name, so two enum values that share a name are listed
                // once, as the first one met.
                if (getProperty(p) != null && !list.Exists(x => getPropertyName(x).Equals(getPropertyName(p)))) list.Add(p);
            }
            return list;
        }

        /// <summary>
        /// True when every value this configuration sets is the same in the other one; parts left
        /// null here are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The comparison is one-way, because parts null here are skipped. As a result,
            // a.Equals(b) can be true while b.Equals(a) is false.
            return obj is TagElasonBase && JsonTools.matches(this, obj);
        }

        public override int GetHashCode()
        {
            return toJson().GetHashCode();
        }

        public class TagElasonBase_properties : ElasonGenericProperties
        {
            public enum EnuBleFrameType
            {
                /// <summary>
                /// These values are the ones that ble_frame_type takes.
                /// </summary>
                standard = 0,
                custom = 1
            }
        }

        public class TagElasonBase_production : ElasonProductionProperties
        {
            public enum EnuProductionColdChainMode
            {
                /// <summary>
                /// These values are the ones that production_cold_chain_mode takes.
                /// </summary>
                none = 0,
                cold_chain = 1
            }
        }
    }
}

using System.Collections.Generic;

using JalnotorTagClassLibrary.JalnotorTags.Elason;

namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// Sections of an Elason tag's configuration, by which its settings are grouped on screen
    /// and in the display preferences (TagFactoryWrapperUserPreferences).
    /// </summary>
    public class TagFactoryElasonWrapper
    {
        /// <summary>
        /// These texts also become the SectionKey and the default display text in the saved
        /// preferences. Changing one means preferences saved under the old text no longer match it.
        /// </summary>
        public const string KEY_SECTION_GENERAL = "General";
        public const string KEY_SECTION_NAMING = "Naming";
        public const string KEY_SECTION_PRODUCTION = "Production";
        public const string KEY_SECTION_MESH = "Mesh";
        public const string KEY_SECTION_SENSOR = "Sensor";
        /// <summary>
        /// No setting of s_dicSections maps to this section, and getSection never returns it.
        /// </summary>
        public const string KEY_SECTION_INTELLIGENT_MODE = "Intelligent mode";
        public const string KEY_SECTION_DATA_LOGGER = "Data logger";
        public const string KEY_SECTION_EMULATED_BLE = "Emulated BLE";
        public const string KEY_SECTION_BLE_ADVANCED_PARAMS = "BLE advanced parameters";
        public const string KEY_SECTION_JALNOTOR_LORA = "LoRa";
        public const string KEY_SECTION_JALNOTOR_QUUPPA = "Quuppa";

        /// <summary>
        /// Section of each setting, by setting key; a setting not listed here goes to
        /// KEY_SECTION_GENERAL.
        /// </summary>
        private static readonly Dictionary<string, string> s_dicSections = new Dictionary<string, string>
        {
            { TagElasonConstants.KEY_TAG_ID_WIREPAS, KEY_SECTION_GENERAL },
            { TagElasonConstants.KEY_TAG_WP_NETWORK_ADDR, KEY_SECTION_MESH },
            { TagElasonConstants.KEY_TAG_WP_NETWORK_CHANNEL, KEY_SECTION_MESH },
            { TagElasonConstants.KEY_TAG_WP_NETWORK_CLASS, KEY_SECTION_MESH },
            { TagElasonConstants.KEY_TAG_WP_ROLE, KEY_SECTION_MESH },
            { TagElasonConstants.KEY_TAG_NAME, KEY_SECTION_GENERAL },
            { TagElasonConstants.KEY_TAG_VIRTUAL_MAC_ADD, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_ENABLE_TAG, KEY_SECTION_GENERAL },
            { TagElasonConstants.KEY_TAG_MAIN_TX_POWER, KEY_SECTION_GENERAL },
            { TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_1, KEY_SECTION_GENERAL },
            { TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2, KEY_SECTION_GENERAL },
            { TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_FORMAT, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_ACC_LATENCY, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_MAG_LATENCY, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL, KEY_SECTION_SENSOR },
            { TagElasonConstants.KEY_TAG_TD_RANGE_MODE, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_DOT_RSSI_LEVEL, KEY_SECTION_SENSOR },
            { TagElasonConstants.KEY_TAG_DOT_ACTIVATION_DELAY, KEY_SECTION_SENSOR },
            { TagElasonConstants.KEY_TAG_DOT_DISABLE_DELAY, KEY_SECTION_SENSOR },
            { TagElasonConstants.KEY_TAG_DOT_RESET_TIME, KEY_SECTION_SENSOR },
            { TagElasonConstants.KEY_TAG_BINARYSENSOR_HOLD_ENABLE, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_AVERAGE_DEPTH, KEY_SECTION_SENSOR },
            { TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE, KEY_SECTION_BLE_ADVANCED_PARAMS },
            { TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_NUM, KEY_SECTION_BLE_ADVANCED_PARAMS },
            { TagElasonConstants.KEY_TAG_BLE_TX_CHANNELS, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_DATALOG_ENABLE, KEY_SECTION_DATA_LOGGER },
            { TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS, KEY_SECTION_DATA_LOGGER },
            { TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS, KEY_SECTION_DATA_LOGGER },
            { TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_EVENT_TX, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_DT_SENSOR_INFO_DETECT, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER, KEY_SECTION_PRODUCTION },
            { TagElasonConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP, KEY_SECTION_BLE_ADVANCED_PARAMS },
            { TagElasonConstants.KEY_TAG_LED_ALARM_BLINK_PERIOD, KEY_SECTION_BLE_ADVANCED_PARAMS },
            { TagElasonConstants.KEY_TAG_LED_ALARM_TIMEOUT, KEY_SECTION_BLE_ADVANCED_PARAMS },
            { TagElasonConstants.KEY_TAG_LED_ALARM_TOTAL_TIME, KEY_SECTION_BLE_ADVANCED_PARAMS },
            { TagElasonConstants.KEY_TAG_IBEACON_UUID, KEY_SECTION_NAMING },
            { TagElasonConstants.KEY_TAG_IBEACON_MAJOR, KEY_SECTION_NAMING },
            { TagElasonConstants.KEY_TAG_IBEACON_MINOR, KEY_SECTION_NAMING },
            { TagElasonConstants.KEY_TAG_EDDYSTONE_NID, KEY_SECTION_NAMING },
            { TagElasonConstants.KEY_TAG_EDDYSTONE_BID, KEY_SECTION_NAMING },
            { TagElasonConstants.KEY_TAG_EMULATED_BLE_ENABLE, KEY_SECTION_EMULATED_BLE },
            { TagElasonConstants.KEY_TAG_EMUL_BLE_FRAME_TYPE, KEY_SECTION_EMULATED_BLE },
            { TagElasonConstants.KEY_TAG_EMULATED_BLE_PERIOD, KEY_SECTION_EMULATED_BLE },
            { TagElasonConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD, KEY_SECTION_MESH },
            { TagElasonConstants.KEY_TAG_QP_STORAGE_LONGSLEEP, KEY_SECTION_JALNOTOR_QUUPPA },
            { TagElasonConstants.KEY_TAG_QP_ENABLE_ACC, KEY_SECTION_JALNOTOR_QUUPPA },
            { TagElasonConstants.KEY_TAG_LORA_DEVEUI, KEY_SECTION_JALNOTOR_LORA },
            { TagElasonConstants.KEY_TAG_LORA_APPEUI, KEY_SECTION_JALNOTOR_LORA },
            { TagElasonConstants.KEY_TAG_LORA_APPKEY, KEY_SECTION_JALNOTOR_LORA },
            { TagElasonConstants.KEY_TAG_LORACLASS, KEY_SECTION_JALNOTOR_LORA },
            { TagElasonConstants.KEY_TAG_LORA_DR_MODE, KEY_SECTION_JALNOTOR_LORA },
            { TagElasonConstants.KEY_TAG_LORA_TX_ACQ, KEY_SECTION_JALNOTOR_LORA },
            { TagElasonConstants.KEY_TAG_NUM_USED_SENSOR, KEY_SECTION_JALNOTOR_LORA },
            { TagElasonConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG, KEY_SECTION_JALNOTOR_LORA },
        };

        /// <summary>
        /// strKey must not be null, because the lookup throws on a null key. Every key in
        /// s_dicSections must appear only once; a duplicate throws when the type initializes, and
        /// every member then fails.
        /// </summary>
        public static string getSection(string strKey)
        {
            // The lookup is case-sensitive. A key that is unmapped, or differs only by case, falls
            // back to General.
            return s_dicSections.TryGetValue(strKey, out string strSection) ? strSection : KEY_SECTION_GENERAL;
        }

        /// <summary>
        /// Every section, in display order.
        /// </summary>
        public static List<string> getSections()
        {
            // A new list is returned on each call, so callers may change it. The order is also the
            // section order of the default Elason preferences.
            return new List<string>
            {
                KEY_SECTION_GENERAL, KEY_SECTION_NAMING, KEY_SECTION_PRODUCTION, KEY_SECTION_MESH,
                KEY_SECTION_SENSOR, KEY_SECTION_INTELLIGENT_MODE, KEY_SECTION_DATA_LOGGER,
                KEY_SECTION_EMULATED_BLE, KEY_SECTION_BLE_ADVANCED_PARAMS, KEY_SECTION_JALNOTOR_LORA,
                KEY_SECTION_JALNOTOR_QUUPPA
            };
        }
    }
}

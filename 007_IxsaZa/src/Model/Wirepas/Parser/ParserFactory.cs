using System;

namespace IxsaZa.Model.Wirepas.Parser
{
    /// <summary>
    /// Gives the byte layout of each payload kind as a ParserBlock: the items in payload order,
    /// each with its name and size. Every call returns a new block, so results never carry over
    /// from one decode to the next.
    /// </summary>
    public class ParserFactory
    {
        /** NorneZa sensor payload: type, length, sensor data, then the battery block */
        public const string KEY_SENSOR_TYPE = "sensor_type";
        /// <summary>
        /// Only the string values end up in the built blocks. Changing a value renames that item in
        /// every block that uses it.
        /// </summary>
        public const string KEY_SENSOR_LENGTH = "sensor_length";
        public const string KEY_SENSOR_ANG_X = "sensor_ang_x";
        public const string KEY_SENSOR_ANG_Y = "sensor_ang_y";
        public const string KEY_SENSOR_ANG_Z = "sensor_ang_z";
        public const string KEY_SENSOR_ANALOG_IN = "sensor_analog_in";
        public const string KEY_SENSOR_EVENT_STATUS = "sensor_event_status";
        public const string KEY_SENSOR_EVENT_COUNTER = "sensor_event_counter";
        public const string KEY_SENSOR_BATT_TYPE = "sensor_batt_type";
        public const string KEY_SENSOR_BATT_LENGTH = "sensor_batt_length";
        public const string KEY_SENSOR_BATT_VAL = "sensor_batt_val";

        /** Battery voltage payload */
        public const string KEY_VOLTBAT_TYPE = "voltbat_type";
        public const string KEY_VOLTBAT_LENGTH = "voltbat_length";
        public const string KEY_VOLTBAT_VBAT = "voltbat_vbat";

        /** Location measurement record (destination endpoint 238) */
        public const string KEY_LOCATION_NODE_ADDRESS = "location_node_address";
        public const string KEY_LOCATION_RSSI = "location_rssi";

        /** Traffic diagnostic (source endpoint 251) */
        public const string KEY_TRAFFIC_ACCESS_CYCLE = "traffic_access_cycle";
        public const string KEY_TRAFFIC_CLUSTER_CHANNEL = "traffic_cluster_channel";
        public const string KEY_TRAFFIC_CHANNEL_RELIABILITY = "traffic_channel_reliability";
        public const string KEY_TRAFFIC_RX_AMOUNT = "traffic_rx_amount";
        public const string KEY_TRAFFIC_TX_AMOUNT = "traffic_tx_amount";
        public const string KEY_TRAFFIC_ALOHA_RX_RATIO = "traffic_aloha_rx_ratio";
        public const string KEY_TRAFFIC_RESERVED_RX_SUCCESS_RATIO = "traffic_reserved_rx_success_ratio";
        public const string KEY_TRAFFIC_DATA_RX_RATIO = "traffic_data_rx_ratio";
        public const string KEY_TRAFFIC_RX_DUPLICATE_RATIO = "traffic_rx_duplicate_ratio";
        public const string KEY_TRAFFIC_CCA_SUCCESS_RATIO = "traffic_cca_success_ratio";
        public const string KEY_TRAFFIC_CB_MAC_LOAD = "traffic_cb_mac_load";
        public const string KEY_TRAFFIC_FAILED_UNICAST_RATIO = "traffic_failed_unicast_ratio";
        public const string KEY_TRAFFIC_MAX_RESERVED_SLOT_USAGE = "traffic_max_reserved_slot_usage";
        public const string KEY_TRAFFIC_AVERAGE_RESERVED_SLOT_USAGE = "traffic_average_reserved_slot_usage";
        public const string KEY_TRAFFIC_MAX_ALOHA_SLOT_USAGE = "traffic_max_aloha_slot_usage";

        /** Neighbour diagnostic (source endpoint 252) */
        public const string KEY_NEIGHBOUR_ADDRESS = "neighbour_address";
        public const string KEY_NEIGHBOUR_CLUSTERCHANNEL = "neighbour_cluster_channel";
        public const string KEY_NEIGHBOUR_RATIO_POWER = "neighbour_radio_power";
        public const string KEY_NEIGHBOUR_NODE_INFO = "neighbour_node_info";
        public const string KEY_NEIGHBOUR_RSSI = "neighbour_rssi";

        /** Node diagnostic (source endpoint 253) */
        public const string KEY_NODE_ACCESS_CYCLE = "node_access_cycle";
        public const string KEY_NODE_ROLE = "node_role";
        public const string KEY_NODE_VOLTAGE = "node_voltage";
        public const string KEY_NODE_MAX_BUFFER_USAGE = "node_max_buffer_usage";
        public const string KEY_NODE_AVERAGE_BUFFER_USAGE = "node_average_buffer_usage";
        public const string KEY_NODE_MEM_ALLOC_FAILS = "node_mem_alloc_fails";
        public const string KEY_NODE_NORMAL_PRIORITY_BUF_DELAY = "node_normal_priority_buf_delay";
        public const string KEY_NODE_ROUTER_IN_NEIGHBOURGOOD = "node_routers_in_neighborhood";
        public const string KEY_NODE_SCANS = "node_scans";
        public const string KEY_NODE_AVERAGE_DELAY_FROM_SINK_1 = "node_average_delay_from_sink_1";
        public const string KEY_NODE_MAXIMUM_DELAY_FROM_SINC_1 = "node_maximum_delay_from_sink_1";
        public const string KEY_NODE_MINIMUM_DELAY_FROM_SINC_1 = "node_minimum_delay_from_sink_1";
        public const string KEY_NODE_SAMPLES_RECEIVED_1 = "node_samples_received_1";
        public const string KEY_NODE_AVERAGE_DELAY_FROM_SINC_2 = "node_average_delay_from_sink_2";
        public const string KEY_NODE_MAXIMUM_DELAY_FROM_SINC_2 = "node_maximum_delay_from_sink_2";
        public const string KEY_NODE_MINIMUM_DELAY_FROM_SINC_2 = "node_minimum_delay_from_sink_2";
        public const string KEY_NODE_SAMPLES_RECEIVED_2 = "node_samples_received_2";
        public const string KEY_NODE_DROPPED_PACKETS = "node_dropped_packets";
        public const string KEY_NODE_NEXT_HOP_ADDRESS_1 = "node_next_hop_address_1";
        public const string KEY_NODE_SINC_ADDRESS = "node_sink_address";
        public const string KEY_NODE_COST_1 = "node_cost_1";
        public const string KEY_NODE_LINK_QUALITY_1 = "node_link_quality_1";
        public const string KEY_NODE_NEXT_HOP_ADDRESS_2 = "node_next_hop_address_2";
        public const string KEY_NODE_COST_2 = "node_cost_2";
        public const string KEY_NODE_LINK_QUALITY_2 = "node_link_quality_2";
        public const string KEY_NODE_EVENTS = "node_events";
        public const string KEY_NODE_DUTY_CYCLE = "node_duty_cycle";
        public const string KEY_NODE_ANTENNA = "node_antenna";

        /** Boot diagnostic (source endpoint 254) */
        public const string KEY_BOOT_BOOT_COUNT = "boot_boot_count";
        public const string KEY_BOOT_NODE_ROLE = "boot_node_role";
        public const string KEY_BOOT_SW_DEV_VERSION = "boot_sw_dev_version";
        public const string KEY_BOOT_SW_MAIN_VERSION = "boot_sw_main_version";
        public const string KEY_BOOT_SW_MINOR_VERSION = "boot_sw_minor_version";
        public const string KEY_BOOT_SW_MAJOR_VERSION = "boot_sw_major_version";
        public const string KEY_BOOT_SCRATCHPAD_SEQUENCE = "boot_scratchpad_sequence";
        public const string KEY_BOOT_HW_MAGIC = "boot_hw_magic";
        public const string KEY_BOOT_STACK_PROFILES = "boot_stack_profile";
        public const string KEY_BOOT_OTAP_ENABLED = "boot_otap_enabled";
        public const string KEY_BOOT_BOOT_LINE_NUMBER = "boot_boot_line_number";
        public const string KEY_BOOT_FILE_HASH = "boot_file_hash";
        public const string KEY_BOOT_STACK_TRACE = "boot_stack_trace";

        /// <summary>
        /// The first use is not locked, so concurrent first calls may each create an instance. The
        /// factory keeps no per-instance state, so which instance a caller gets makes no
        /// difference.
        /// </summary>
        private static ParserFactory m_oInstance;

        private ParserFactory() { }

        public static ParserFactory getInstance()
        {
            if (null == m_oInstance)
            {
                m_oInstance = new ParserFactory();
            }
            return m_oInstance;
        }

        /// <summary>
        /// Builds a block from (name, size) pairs; every item is read as a number.
        /// </summary>
        private ParserBlock build(string name, params object[] items)
        {
            ParserBlock block = new ParserBlock();
            block.parserName = name;
            // Items come in (name, size) pairs. An odd count throws on items[i + 1], and a name
            // that is not a string or a size that is not a boxed int throws InvalidCastException.
            for (int i = 0; i < items.Length; i += 2)
            {
                block.Items.Add(new ParserItem((string)items[i], (int)items[i + 1], typeof(int)));
            }
            return block;
        }

        /// <summary>
        /// Sensor header, the sensor data items, then the battery block.
        /// </summary>
        private ParserBlock buildSensor(string name, params object[] data)
        {
            // The array holds 4 header slots (two pairs), then the data, then 6 battery slots
            // (three pairs). Angular data has 6 slots, giving 16 slots and 8 items.
            object[] items = new object[4 + data.Length + 6];
            items[0] = KEY_SENSOR_TYPE; items[1] = 1;
            items[2] = KEY_SENSOR_LENGTH; items[3] = 1;
            Array.Copy(data, 0, items, 4, data.Length);
            int i = 4 + data.Length;
            items[i] = KEY_SENSOR_BATT_TYPE; items[i + 1] = 1;
            items[i + 2] = KEY_SENSOR_BATT_LENGTH; items[i + 3] = 1;
            items[i + 4] = KEY_SENSOR_BATT_VAL; items[i + 5] = 2;
            return build(name, items);
        }

        /// <summary>
        /// Angles are 16-bit big-endian two's complement values.
        /// </summary>
        public ParserBlock getAngular()
        {
            // Sizes 1 + 1 + 2 + 2 + 2 + 1 + 1 + 2 give a 12-byte payload.
            return buildSensor("angular", KEY_SENSOR_ANG_X, 2, KEY_SENSOR_ANG_Y, 2, KEY_SENSOR_ANG_Z, 2);
        }

        public ParserBlock getAnalogInput()
        {
            // Sizes 1 + 1 + 2 + 1 + 1 + 2 give an 8-byte payload.
            return buildSensor("analog_input", KEY_SENSOR_ANALOG_IN, 2);
        }

        public ParserBlock getEventCounter()
        {
            // Sizes 1 + 1 + 1 + 2 + 1 + 1 + 2 give a 9-byte payload.
            return buildSensor("event_counter", KEY_SENSOR_EVENT_STATUS, 1, KEY_SENSOR_EVENT_COUNTER, 2);
        }

        public ParserBlock getBatteryVoltage()
        {
            // Sizes 1 + 1 + 2 give a 4-byte payload.
            return build("battery_voltage", KEY_VOLTBAT_TYPE, 1, KEY_VOLTBAT_LENGTH, 1, KEY_VOLTBAT_VBAT, 2);
        }

        /// <summary>
        /// One measurement record; a location payload holds these back to back.
        /// </summary>
        public ParserBlock getLocation()
        {
            // Each record is 4 + 1 = 5 bytes, so a 15-byte payload holds 3 records.
            return build("location", KEY_LOCATION_NODE_ADDRESS, 4, KEY_LOCATION_RSSI, 1);
        }

        public ParserBlock getTrafficDiagnostics()
        {
            // Five leading items of 2, 1, 1, 2 and 2 bytes followed by ten 1-byte ratios and loads
            // give 18 bytes in all.
            return build("traffic_diagnostics",
                KEY_TRAFFIC_ACCESS_CYCLE, 2,
                KEY_TRAFFIC_CLUSTER_CHANNEL, 1,
                KEY_TRAFFIC_CHANNEL_RELIABILITY, 1,
                KEY_TRAFFIC_RX_AMOUNT, 2,
                KEY_TRAFFIC_TX_AMOUNT, 2,
                KEY_TRAFFIC_ALOHA_RX_RATIO, 1,
                KEY_TRAFFIC_RESERVED_RX_SUCCESS_RATIO, 1,
                KEY_TRAFFIC_DATA_RX_RATIO, 1,
                KEY_TRAFFIC_RX_DUPLICATE_RATIO, 1,
                KEY_TRAFFIC_CCA_SUCCESS_RATIO, 1,
                KEY_TRAFFIC_CB_MAC_LOAD, 1,
                KEY_TRAFFIC_FAILED_UNICAST_RATIO, 1,
                KEY_TRAFFIC_MAX_RESERVED_SLOT_USAGE, 1,
                KEY_TRAFFIC_AVERAGE_RESERVED_SLOT_USAGE, 1,
                KEY_TRAFFIC_MAX_ALOHA_SLOT_USAGE, 1);
        }

        public ParserBlock getNeighbourDiagnostics()
        {
            // Sizes 4 + 1 + 1 + 1 + 1 give 8 bytes.
            return build("neighbour_diagnostics",
                KEY_NEIGHBOUR_ADDRESS, 4,
                KEY_NEIGHBOUR_CLUSTERCHANNEL, 1,
                KEY_NEIGHBOUR_RATIO_POWER, 1,
                KEY_NEIGHBOUR_NODE_INFO, 1,
                KEY_NEIGHBOUR_RSSI, 1);
        }

        public ParserBlock getNodeDiagnostics()
        {
            // The first nine items take 12 bytes and the eight delay and sample items take 16,
            // making 46 bytes in all across 28 items. The two next-hop addresses differ in size (4
            // and 2 bytes).
            return build("node_diagnostics",
                KEY_NODE_ACCESS_CYCLE, 2,
                KEY_NODE_ROLE, 1,
                KEY_NODE_VOLTAGE, 2,
                KEY_NODE_MAX_BUFFER_USAGE, 1,
                KEY_NODE_AVERAGE_BUFFER_USAGE, 1,
                KEY_NODE_MEM_ALLOC_FAILS, 1,
                KEY_NODE_NORMAL_PRIORITY_BUF_DELAY, 2,
                KEY_NODE_ROUTER_IN_NEIGHBOURGOOD, 1,
                KEY_NODE_SCANS, 1,
                KEY_NODE_AVERAGE_DELAY_FROM_SINK_1, 2,
                KEY_NODE_MAXIMUM_DELAY_FROM_SINC_1, 2,
                KEY_NODE_MINIMUM_DELAY_FROM_SINC_1, 2,
                KEY_NODE_SAMPLES_RECEIVED_1, 2,
                KEY_NODE_AVERAGE_DELAY_FROM_SINC_2, 2,
                KEY_NODE_MAXIMUM_DELAY_FROM_SINC_2, 2,
                KEY_NODE_MINIMUM_DELAY_FROM_SINC_2, 2,
                KEY_NODE_SAMPLES_RECEIVED_2, 2,
                KEY_NODE_DROPPED_PACKETS, 2,
                KEY_NODE_NEXT_HOP_ADDRESS_1, 4,
                KEY_NODE_SINC_ADDRESS, 2,
                KEY_NODE_COST_1, 1,
                KEY_NODE_LINK_QUALITY_1, 1,
                KEY_NODE_NEXT_HOP_ADDRESS_2, 2,
                KEY_NODE_COST_2, 1,
                KEY_NODE_LINK_QUALITY_2, 1,
                KEY_NODE_EVENTS, 1,
                KEY_NODE_DUTY_CYCLE, 2,
                KEY_NODE_ANTENNA, 1);
        }

        public ParserBlock getBootDiagnostics()
        {
            // Seven 1-byte items, then 2 + 2 + 1 + 2 + 4 + 2, give 20 bytes in all.
            return build("boot_diagnostics",
                KEY_BOOT_BOOT_COUNT, 1,
                KEY_BOOT_NODE_ROLE, 1,
                KEY_BOOT_SW_DEV_VERSION, 1,
                KEY_BOOT_SW_MAIN_VERSION, 1,
                KEY_BOOT_SW_MINOR_VERSION, 1,
                KEY_BOOT_SW_MAJOR_VERSION, 1,
                KEY_BOOT_SCRATCHPAD_SEQUENCE, 1,
                KEY_BOOT_HW_MAGIC, 2,
                KEY_BOOT_STACK_PROFILES, 2,
                KEY_BOOT_OTAP_ENABLED, 1,
                KEY_BOOT_BOOT_LINE_NUMBER, 2,
                KEY_BOOT_FILE_HASH, 4,
                KEY_BOOT_STACK_TRACE, 2);
        }
    }
}

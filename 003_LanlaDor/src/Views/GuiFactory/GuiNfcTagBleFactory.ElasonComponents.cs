/*
 * Turns the configuration read from one tag into a dictionary of WPF user controls, keyed by
 * setting name, for a configuration view. Two disabled identity fields, application info and
 * firmware version, are built by getComponent with a control type chosen through getType. Every
 * other property that is present is built by the TagFactoryWrapper singleton's getDisplayItem with
 * an explicit display type. Each of those keys is also recorded against a section name in a second
 * dictionary. A final pass uses that section map to look up saved user preferences under
 * KEY_ELASON, applies any it finds, sets each control to its short display and applies the current
 * theme, so the map must be complete before that pass runs.
 */
using BraviRen.Components.Hardware.Configuration;
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


using static JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants;
using TagFactoryElasonWrapper = BraviRen.Components.Hardware.Configuration.NfcAdapter.TagFactoryElasonWrapper;
using TagFactoryWrapper = BraviRen.Components.Hardware.Configuration.NfcAdapter.TagFactoryWrapper;
using TagFactoryWrapperUserPreferences = BraviRen.Components.Hardware.Configuration.NfcAdapter.TagFactoryWrapperUserPreferences;



namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        /// Returns an empty dictionary when tag or tag.properties is null, because every insertion
        /// sits inside that guard and the final loop then has nothing to visit. A null property is
        /// skipped, so the result holds only the settings the tag reported. Dictionary.Add throws
        /// ArgumentException on a repeated key, so every key used below must be distinct, and that
        /// includes the two resource strings used as keys for the disabled fields.
        /// </summary>
        public static Dictionary<string, UserControl> getComponents(TagElasonBase tag)
        {
            // This is never assigned, so every getDisplayItem call below receives a null window
            // argument.
            Window window = null;
            Dictionary<string, UserControl> ucs = new Dictionary<string, UserControl>(); // Dictionary qui contiendra les UC renvoyés par la méthode
            // Maps each setting key to the section name it is filed under; the final loop needs it
            // to find saved preferences. Only getDisplayItem keys are added here, so the two
            // getComponent entries never reach the preference pass.
            Dictionary<string, string> dicoClé = new Dictionary<string, string>();

            //connaître le type du produit utilisé
            if (tag != null && tag.properties != null)
            {
                // info_app is only read inside the properties guard, so a tag that has info_app
                // but null properties gets no controls at all.
                if (tag.info_app != null)
                {

                    // The same resource string is passed to getComponent and then used as this
                    // control's key in ucs, so changing the resource text changes the dictionary
                    // key that callers look up.
                    System.Windows.Controls.UserControl userControlInfoApp = getComponent(getType(tag.info_app.value), LanlaDor.Properties.Resources.UcTagBleConfigureNfc_ltbTechno, tag.info_app);
                    // getComponent can return null. That case is checked here so the entry is left
                    // out rather than stored as a null value.
                    if (userControlInfoApp != null)
                    {
                        (userControlInfoApp as BraviRen.Components.Basics.LabelizedTextbox).setEnable(false);
                        // The control is added only after setEnable(false), so callers receive it
                        // already disabled. No dicoClé entry is made for it, so the final loop
                        // does not apply preferences or the theme to it.
                        ucs.Add(LanlaDor.Properties.Resources.UcTagBleConfigureNfc_ltbTechno, userControlInfoApp);
                    }
                }

                // The type comes from version_firm.value, the same way the info field above takes
                // its type from its own value.
                if (tag.version_firm != null)
                {
                    // Passes version_firm as the value, and the control type is chosen from it.
                    System.Windows.Controls.UserControl userControlVFirm = getComponent(getType(tag.version_firm.value), LanlaDor.Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, tag.version_firm);
                    // As with the info field, a null control from getComponent is skipped, not
                    // added.
                    if (userControlVFirm != null)
                    {
                        (userControlVFirm as BraviRen.Components.Basics.LabelizedTextbox).setEnable(false);
                        // Keyed by the firmware-version resource string. Like the info entry it
                        // stays out of dicoClé, which keeps it out of the preference pass.
                        ucs.Add(LanlaDor.Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, userControlVFirm);
                    }
                }

                // From here on every block follows one pattern: a null property is skipped;
                // otherwise the control goes into ucs and the same key is mapped to a section in
                // dicoClé. The two Adds must stay paired. A control with no section is skipped by
                // the final loop, and a section with no control is never visited. Every call
                // passes false as the fourth argument.
                if (tag.properties.indentifiant_wp != null)
                {
                    // The explicit (UserControl) cast throws InvalidCastException if
                    // getDisplayItem returns an object that is not a UserControl. A null return
                    // passes the cast and is stored as a null value, which the final loop then
                    // ignores.
                    ucs.Add(KEY_TAG_ID_WIREPAS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_ID_WIREPAS, EnuDisplayType.type_int, tag.properties.indentifiant_wp, false, window));
                    // indentifiant_wp is filed under the general section, while the network fields
                    // that follow go under the mesh section.
                    dicoClé.Add(KEY_TAG_ID_WIREPAS, TagFactoryElasonWrapper.KEY_SECTION_GENERAL);
                }
                if (tag.properties.network_address != null)
                {
                    // network_address, network_channel and network_class are all shown as plain
                    // type_int values.
                    ucs.Add(KEY_TAG_WP_NETWORK_ADDR, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_WP_NETWORK_ADDR, EnuDisplayType.type_int, tag.properties.network_address, false, window));
                    // Mesh section. The preference lookup uses this name as its middle level, so
                    // moving a key to another section changes which saved entry it finds.
                    dicoClé.Add(KEY_TAG_WP_NETWORK_ADDR, TagFactoryElasonWrapper.KEY_SECTION_MESH);
                }
                if (tag.properties.network_channel != null)
                {
                    ucs.Add(KEY_TAG_WP_NETWORK_CHANNEL, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_WP_NETWORK_CHANNEL, EnuDisplayType.type_int, tag.properties.network_channel, false, window));
                    dicoClé.Add(KEY_TAG_WP_NETWORK_CHANNEL, TagFactoryElasonWrapper.KEY_SECTION_MESH);
                }
                if (tag.properties.network_class != null)
                {
                    ucs.Add(KEY_TAG_WP_NETWORK_CLASS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_WP_NETWORK_CLASS, EnuDisplayType.type_int, tag.properties.network_class, false, window));
                    dicoClé.Add(KEY_TAG_WP_NETWORK_CLASS, TagFactoryElasonWrapper.KEY_SECTION_MESH);
                }
                if (tag.properties.tag_wp_role != null)
                {
                    // tag_wp_role uses type_int_array, the enumerated form, unlike the three
                    // numeric network fields above, though it shares their mesh section.
                    ucs.Add(KEY_TAG_WP_ROLE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_WP_ROLE, EnuDisplayType.type_int_array, tag.properties.tag_wp_role, false, window));
                    dicoClé.Add(KEY_TAG_WP_ROLE, TagFactoryElasonWrapper.KEY_SECTION_MESH);
                }
                if (tag.properties.name != null)
                {
                    // The name is shown through type_string and filed under general.
                    ucs.Add(KEY_TAG_NAME, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_NAME, EnuDisplayType.type_string, tag.properties.name, false, window));
                    dicoClé.Add(KEY_TAG_NAME, TagFactoryElasonWrapper.KEY_SECTION_GENERAL);
                }
                if (tag.properties.virtual_mac_address != null)
                {
                    // virtual_mac_address is also a string, but it is filed under the production
                    // section rather than general.
                    ucs.Add(KEY_TAG_VIRTUAL_MAC_ADD, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_VIRTUAL_MAC_ADD, EnuDisplayType.type_string, tag.properties.virtual_mac_address, false, window));
                    dicoClé.Add(KEY_TAG_VIRTUAL_MAC_ADD, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                // Boolean settings use type_bool. Enumerated settings use type_int_array, and
                // numeric ones use type_int.
                if (tag.properties.enable != null)
                {
                    // The enable flag goes under general, with the name, transmit power and emit
                    // periods that follow.
                    ucs.Add(KEY_TAG_ENABLE_TAG, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_ENABLE_TAG, EnuDisplayType.type_bool, tag.properties.enable, false, window));
                    dicoClé.Add(KEY_TAG_ENABLE_TAG, TagFactoryElasonWrapper.KEY_SECTION_GENERAL);
                }
                if (tag.properties.main_tx_power != null)
                {
                    // main_tx_power is treated as an enumerated choice (type_int_array), not as a
                    // free number.
                    ucs.Add(KEY_TAG_MAIN_TX_POWER, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_MAIN_TX_POWER, EnuDisplayType.type_int_array, tag.properties.main_tx_power, false, window));
                    dicoClé.Add(KEY_TAG_MAIN_TX_POWER, TagFactoryElasonWrapper.KEY_SECTION_GENERAL);
                }
                if (tag.properties.tx_emit_period_1_ms != null)
                {
                    // The property object is passed as it is. No unit conversion happens here,
                    // even though the property names end in _ms.
                    ucs.Add(KEY_TAG_TX_EMIT_PERIOD_1, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_TX_EMIT_PERIOD_1, EnuDisplayType.type_int, tag.properties.tx_emit_period_1_ms, false, window));
                    dicoClé.Add(KEY_TAG_TX_EMIT_PERIOD_1, TagFactoryElasonWrapper.KEY_SECTION_GENERAL);
                }
                if (tag.properties.tx_emit_period_2_ms != null)
                {
                    // The second emit period mirrors the first, with the same type and section.
                    ucs.Add(KEY_TAG_TX_EMIT_PERIOD_2, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_TX_EMIT_PERIOD_2, EnuDisplayType.type_int, tag.properties.tx_emit_period_2_ms, false, window));
                    dicoClé.Add(KEY_TAG_TX_EMIT_PERIOD_2, TagFactoryElasonWrapper.KEY_SECTION_GENERAL);
                }
                if (tag.properties.ble_frame_type != null)
                {
                    // ble_frame_type is an enumerated choice filed under production, like most of
                    // the sensor and transmit settings below.
                    ucs.Add(KEY_TAG_BLE_FRAME_TYPE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_BLE_FRAME_TYPE, EnuDisplayType.type_int_array, tag.properties.ble_frame_type, false, window));
                    dicoClé.Add(KEY_TAG_BLE_FRAME_TYPE, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_format != null)
                {
                    // sensor_format is enumerated and filed under production.
                    ucs.Add(KEY_TAG_SENSOR_FORMAT, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_FORMAT, EnuDisplayType.type_int_array, tag.properties.sensor_format, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_FORMAT, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_measurement_period != null)
                {
                    // The property is named sensor_measurement_period, while its key constant ends
                    // in PERIOD_MS. Preferences are looked up by the key, not by the property
                    // name.
                    ucs.Add(KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS, EnuDisplayType.type_int, tag.properties.sensor_measurement_period, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_measurement_period_2_ms != null)
                {
                    // The second measurement period uses the _2_ms property name and a matching
                    // key, with the same type and section as the first.
                    ucs.Add(KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS, EnuDisplayType.type_int, tag.properties.sensor_measurement_period_2_ms, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_threshold_01 != null)
                {
                    // Both thresholds are plain integers under production.
                    ucs.Add(KEY_TAG_SENSOR_THRESHOLD_01, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_THRESHOLD_01, EnuDisplayType.type_int, tag.properties.sensor_threshold_01, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_THRESHOLD_01, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_threshold_02 != null)
                {
                    ucs.Add(KEY_TAG_SENSOR_THRESHOLD_02, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_THRESHOLD_02, EnuDisplayType.type_int, tag.properties.sensor_threshold_02, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_THRESHOLD_02, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.acc_latency != null)
                {
                    // acc_latency and mag_latency are both enumerated choices under production.
                    ucs.Add(KEY_TAG_ACC_LATENCY, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_ACC_LATENCY, EnuDisplayType.type_int_array, tag.properties.acc_latency, false, window));
                    dicoClé.Add(KEY_TAG_ACC_LATENCY, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.mag_latency != null)
                {
                    ucs.Add(KEY_TAG_MAG_LATENCY, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_MAG_LATENCY, EnuDisplayType.type_int_array, tag.properties.mag_latency, false, window));
                    dicoClé.Add(KEY_TAG_MAG_LATENCY, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.pir_sensivity_level != null)
                {
                    // pir_sensivity_level is the first setting filed under the sensor section.
                    // Keep the property spelling as it stands, since it must match the tag's
                    // properties member.
                    ucs.Add(KEY_TAG_PIR_SENSITIVITY_LEVEL, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_PIR_SENSITIVITY_LEVEL, EnuDisplayType.type_int_array, tag.properties.pir_sensivity_level, false, window));
                    dicoClé.Add(KEY_TAG_PIR_SENSITIVITY_LEVEL, TagFactoryElasonWrapper.KEY_SECTION_SENSOR);
                }
                if (tag.properties.td_range_mode != null)
                {
                    // td_range_mode lies among the sensor-section fields but is filed under
                    // production, so its saved preference is looked up in that section.
                    ucs.Add(KEY_TAG_TD_RANGE_MODE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_TD_RANGE_MODE, EnuDisplayType.type_int_array, tag.properties.td_range_mode, false, window));
                    dicoClé.Add(KEY_TAG_TD_RANGE_MODE, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.dot_rssi_level != null)
                {
                    // The four dot_ settings are plain integers filed under the sensor section.
                    ucs.Add(KEY_TAG_DOT_RSSI_LEVEL, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_DOT_RSSI_LEVEL, EnuDisplayType.type_int, tag.properties.dot_rssi_level, false, window));
                    dicoClé.Add(KEY_TAG_DOT_RSSI_LEVEL, TagFactoryElasonWrapper.KEY_SECTION_SENSOR);
                }
                if (tag.properties.dot_activation_delay != null)
                {
                    // The activation delay is type_int, in the same section as the RSSI level.
                    ucs.Add(KEY_TAG_DOT_ACTIVATION_DELAY, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_DOT_ACTIVATION_DELAY, EnuDisplayType.type_int, tag.properties.dot_activation_delay, false, window));
                    dicoClé.Add(KEY_TAG_DOT_ACTIVATION_DELAY, TagFactoryElasonWrapper.KEY_SECTION_SENSOR);
                }
                if (tag.properties.dot_disable_delay != null)
                {
                    // The disable delay is type_int, also under sensor.
                    ucs.Add(KEY_TAG_DOT_DISABLE_DELAY, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_DOT_DISABLE_DELAY, EnuDisplayType.type_int, tag.properties.dot_disable_delay, false, window));
                    dicoClé.Add(KEY_TAG_DOT_DISABLE_DELAY, TagFactoryElasonWrapper.KEY_SECTION_SENSOR);
                }
                if (tag.properties.dot_reset_time != null)
                {
                    // The reset time is type_int, under sensor.
                    ucs.Add(KEY_TAG_DOT_RESET_TIME, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_DOT_RESET_TIME, EnuDisplayType.type_int, tag.properties.dot_reset_time, false, window));
                    dicoClé.Add(KEY_TAG_DOT_RESET_TIME, TagFactoryElasonWrapper.KEY_SECTION_SENSOR);
                }
                if (tag.properties.binary_sensor_hold_enable != null)
                {
                    // The binary-sensor settings come in pairs: the enable flag as type_bool and
                    // its duration as type_int, all under production. Nothing here links a flag to
                    // its duration; each is an independent control.
                    ucs.Add(KEY_TAG_BINARYSENSOR_HOLD_ENABLE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_BINARYSENSOR_HOLD_ENABLE, EnuDisplayType.type_bool, tag.properties.binary_sensor_hold_enable, false, window));
                    dicoClé.Add(KEY_TAG_BINARYSENSOR_HOLD_ENABLE, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.binary_sensor_hold_duration_ms != null)
                {
                    // The hold duration pairs with the hold enable flag above.
                    ucs.Add(KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS, EnuDisplayType.type_int, tag.properties.binary_sensor_hold_duration_ms, false, window));
                    dicoClé.Add(KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.binary_sensor_min_signal_enable != null)
                {
                    // The minimum-signal flag is type_bool, under production.
                    ucs.Add(KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE, EnuDisplayType.type_bool, tag.properties.binary_sensor_min_signal_enable, false, window));
                    dicoClé.Add(KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.binary_sensor_min_signal_duration_ms != null)
                {
                    // The minimum-signal duration pairs with the flag above.
                    ucs.Add(KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS, EnuDisplayType.type_int, tag.properties.binary_sensor_min_signal_duration_ms, false, window));
                    dicoClé.Add(KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_average_depth != null)
                {
                    // sensor_average_depth is filed under the sensor section, not production.
                    ucs.Add(KEY_TAG_SENSOR_AVERAGE_DEPTH, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_AVERAGE_DEPTH, EnuDisplayType.type_int, tag.properties.sensor_average_depth, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_AVERAGE_DEPTH, TagFactoryElasonWrapper.KEY_SECTION_SENSOR);
                }
                if (tag.properties.manufacturer_data_enable != null)
                {
                    // The manufacturer-data settings and the battery, LED and scan-response
                    // settings that follow share the BLE advanced parameters section.
                    ucs.Add(KEY_TAG_MANUFACTURER_DATA_ENABLE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_MANUFACTURER_DATA_ENABLE, EnuDisplayType.type_bool, tag.properties.manufacturer_data_enable, false, window));
                    dicoClé.Add(KEY_TAG_MANUFACTURER_DATA_ENABLE, TagFactoryElasonWrapper.KEY_SECTION_BLE_ADVANCED_PARAMS);
                }
                if (tag.properties.manufacturer_data_number != null)
                {
                    // manufacturer_data_number goes through type_string, not type_int, so its
                    // value is handled by the string display type.
                    ucs.Add(KEY_TAG_MANUFACTURER_DATA_NUM, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_MANUFACTURER_DATA_NUM, EnuDisplayType.type_string, tag.properties.manufacturer_data_number, false, window));
                    dicoClé.Add(KEY_TAG_MANUFACTURER_DATA_NUM, TagFactoryElasonWrapper.KEY_SECTION_BLE_ADVANCED_PARAMS);
                }
                if (tag.properties.ble_tx_channels != null)
                {
                    // ble_tx_channels is an enumerated choice under production.
                    ucs.Add(KEY_TAG_BLE_TX_CHANNELS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_BLE_TX_CHANNELS, EnuDisplayType.type_int_array, tag.properties.ble_tx_channels, false, window));
                    dicoClé.Add(KEY_TAG_BLE_TX_CHANNELS, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_datalog_enable != null)
                {
                    // The three datalog settings form the data logger section: an enable flag and
                    // two integer periods.
                    ucs.Add(KEY_TAG_SENSOR_DATALOG_ENABLE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_DATALOG_ENABLE, EnuDisplayType.type_bool, tag.properties.sensor_datalog_enable, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_DATALOG_ENABLE, TagFactoryElasonWrapper.KEY_SECTION_DATA_LOGGER);
                }
                if (tag.properties.sensor_datalog_period != null)
                {
                    // The property name has no _ms suffix, but its key constant does.
                    ucs.Add(KEY_TAG_SENSOR_DATALOG_PERIOD_MS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_DATALOG_PERIOD_MS, EnuDisplayType.type_int, tag.properties.sensor_datalog_period, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_DATALOG_PERIOD_MS, TagFactoryElasonWrapper.KEY_SECTION_DATA_LOGGER);
                }
                if (tag.properties.sensor_datalog_period_2_ms != null)
                {
                    // The second datalog period is type_int, in the same section.
                    ucs.Add(KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS, EnuDisplayType.type_int, tag.properties.sensor_datalog_period_2_ms, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS, TagFactoryElasonWrapper.KEY_SECTION_DATA_LOGGER);
                }
                if (tag.properties.data_transmit_mode != null)
                {
                    // data_transmit_mode is enumerated and filed under production.
                    ucs.Add(KEY_TAG_DATA_TRANSMIT_MODE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_DATA_TRANSMIT_MODE, EnuDisplayType.type_int_array, tag.properties.data_transmit_mode, false, window));
                    dicoClé.Add(KEY_TAG_DATA_TRANSMIT_MODE, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.event_tx_ms != null)
                {
                    // event_tx_ms is a plain integer under production.
                    ucs.Add(KEY_TAG_EVENT_TX, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_EVENT_TX, EnuDisplayType.type_int, tag.properties.event_tx_ms, false, window));
                    dicoClé.Add(KEY_TAG_EVENT_TX, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_edge_detect_01 != null)
                {
                    // The key constant is spelled KEY_TAG_SENSEOR_EDGE_DETECT_01, while the second
                    // edge setting uses KEY_TAG_SENSOR_EDGE_DETECT_02. Any code that looks up
                    // these entries must use the constants exactly as they stand.
                    ucs.Add(KEY_TAG_SENSEOR_EDGE_DETECT_01, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSEOR_EDGE_DETECT_01, EnuDisplayType.type_int_array, tag.properties.sensor_edge_detect_01, false, window));
                    dicoClé.Add(KEY_TAG_SENSEOR_EDGE_DETECT_01, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.sensor_edge_detect_02 != null)
                {
                    // The second edge-detect setting is enumerated, like the first.
                    ucs.Add(KEY_TAG_SENSOR_EDGE_DETECT_02, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SENSOR_EDGE_DETECT_02, EnuDisplayType.type_int_array, tag.properties.sensor_edge_detect_02, false, window));
                    dicoClé.Add(KEY_TAG_SENSOR_EDGE_DETECT_02, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.dt_sensor_info_detect != null)
                {
                    // dt_sensor_info_detect is enumerated and filed under production.
                    ucs.Add(KEY_TAG_DT_SENSOR_INFO_DETECT, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_DT_SENSOR_INFO_DETECT, EnuDisplayType.type_int_array, tag.properties.dt_sensor_info_detect, false, window));
                    dicoClé.Add(KEY_TAG_DT_SENSOR_INFO_DETECT, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.null_payload_frames != null)
                {
                    // null_payload_frames is a count shown as type_int.
                    ucs.Add(KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER, EnuDisplayType.type_int, tag.properties.null_payload_frames, false, window));
                    dicoClé.Add(KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER, TagFactoryElasonWrapper.KEY_SECTION_PRODUCTION);
                }
                if (tag.properties.battvoltage_in_sr != null)
                {
                    // battvoltage_in_sr is a boolean flag filed under the advanced section.
                    ucs.Add(KEY_TAG_BATT_VOLTAGE_IN_SCANRESP, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_BATT_VOLTAGE_IN_SCANRESP, EnuDisplayType.type_bool, tag.properties.battvoltage_in_sr, false, window));
                    dicoClé.Add(KEY_TAG_BATT_VOLTAGE_IN_SCANRESP, TagFactoryElasonWrapper.KEY_SECTION_BLE_ADVANCED_PARAMS);
                }
                if (tag.properties.led_alarm_blink_period != null)
                {
                    // The three LED alarm timings are plain integers under the advanced section.
                    ucs.Add(KEY_TAG_LED_ALARM_BLINK_PERIOD, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LED_ALARM_BLINK_PERIOD, EnuDisplayType.type_int, tag.properties.led_alarm_blink_period, false, window));
                    dicoClé.Add(KEY_TAG_LED_ALARM_BLINK_PERIOD, TagFactoryElasonWrapper.KEY_SECTION_BLE_ADVANCED_PARAMS);
                }
                if (tag.properties.led_alarm_timeout != null)
                {
                    // The alarm timeout uses the same type and section as the blink period.
                    ucs.Add(KEY_TAG_LED_ALARM_TIMEOUT, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LED_ALARM_TIMEOUT, EnuDisplayType.type_int, tag.properties.led_alarm_timeout, false, window));
                    dicoClé.Add(KEY_TAG_LED_ALARM_TIMEOUT, TagFactoryElasonWrapper.KEY_SECTION_BLE_ADVANCED_PARAMS);
                }
                if (tag.properties.led_alarm_total_time != null)
                {
                    // The total alarm time is the last advanced-section setting here.
                    ucs.Add(KEY_TAG_LED_ALARM_TOTAL_TIME, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LED_ALARM_TOTAL_TIME, EnuDisplayType.type_int, tag.properties.led_alarm_total_time, false, window));
                    dicoClé.Add(KEY_TAG_LED_ALARM_TOTAL_TIME, TagFactoryElasonWrapper.KEY_SECTION_BLE_ADVANCED_PARAMS);
                }
                if (tag.properties.ibeacon_uuid != null)
                {
                    // The iBeacon and Eddystone identifiers are all strings under the naming
                    // section. Major and minor are strings here too, not integers.
                    ucs.Add(KEY_TAG_IBEACON_UUID, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_IBEACON_UUID, EnuDisplayType.type_string, tag.properties.ibeacon_uuid, false, window));
                    dicoClé.Add(KEY_TAG_IBEACON_UUID, TagFactoryElasonWrapper.KEY_SECTION_NAMING);
                }
                if (tag.properties.ibeacon_major != null)
                {
                    // ibeacon_major is shown as a string.
                    ucs.Add(KEY_TAG_IBEACON_MAJOR, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_IBEACON_MAJOR, EnuDisplayType.type_string, tag.properties.ibeacon_major, false, window));
                    dicoClé.Add(KEY_TAG_IBEACON_MAJOR, TagFactoryElasonWrapper.KEY_SECTION_NAMING);
                }
                if (tag.properties.ibeacon_minor != null)
                {
                    // ibeacon_minor is shown as a string.
                    ucs.Add(KEY_TAG_IBEACON_MINOR, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_IBEACON_MINOR, EnuDisplayType.type_string, tag.properties.ibeacon_minor, false, window));
                    dicoClé.Add(KEY_TAG_IBEACON_MINOR, TagFactoryElasonWrapper.KEY_SECTION_NAMING);
                }
                if (tag.properties.eddystone_nid != null)
                {
                    // eddystone_nid is a string under naming.
                    ucs.Add(KEY_TAG_EDDYSTONE_NID, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_EDDYSTONE_NID, EnuDisplayType.type_string, tag.properties.eddystone_nid, false, window));
                    dicoClé.Add(KEY_TAG_EDDYSTONE_NID, TagFactoryElasonWrapper.KEY_SECTION_NAMING);
                }
                if (tag.properties.eddystone_bid != null)
                {
                    // eddystone_bid is a string under naming.
                    ucs.Add(KEY_TAG_EDDYSTONE_BID, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_EDDYSTONE_BID, EnuDisplayType.type_string, tag.properties.eddystone_bid, false, window));
                    dicoClé.Add(KEY_TAG_EDDYSTONE_BID, TagFactoryElasonWrapper.KEY_SECTION_NAMING);
                }
                if (tag.properties.emulated_ble_enable != null)
                {
                    // emulated_ble_enable is shown as type_int_array, not type_bool, so despite
                    // its name it takes the enumerated path.
                    ucs.Add(KEY_TAG_EMULATED_BLE_ENABLE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_EMULATED_BLE_ENABLE, EnuDisplayType.type_int_array, tag.properties.emulated_ble_enable, false, window));
                    dicoClé.Add(KEY_TAG_EMULATED_BLE_ENABLE, TagFactoryElasonWrapper.KEY_SECTION_EMULATED_BLE);
                }
                if (tag.properties.emul_ble_frame_type != null)
                {
                    // emul_ble_frame_type uses a shorter prefix than its neighbours but the same
                    // emulated BLE section.
                    ucs.Add(KEY_TAG_EMUL_BLE_FRAME_TYPE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_EMUL_BLE_FRAME_TYPE, EnuDisplayType.type_int_array, tag.properties.emul_ble_frame_type, false, window));
                    dicoClé.Add(KEY_TAG_EMUL_BLE_FRAME_TYPE, TagFactoryElasonWrapper.KEY_SECTION_EMULATED_BLE);
                }
                if (tag.properties.emulated_ble_period != null)
                {
                    // The emulated period is a plain integer in that section.
                    ucs.Add(KEY_TAG_EMULATED_BLE_PERIOD, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_EMULATED_BLE_PERIOD, EnuDisplayType.type_int, tag.properties.emulated_ble_period, false, window));
                    dicoClé.Add(KEY_TAG_EMULATED_BLE_PERIOD, TagFactoryElasonWrapper.KEY_SECTION_EMULATED_BLE);
                }
                if (tag.properties.wp_battvoltage_period != null)
                {
                    // wp_battvoltage_period is filed under mesh, with the network settings at the
                    // top, even though it is built this late.
                    ucs.Add(KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD, EnuDisplayType.type_int, tag.properties.wp_battvoltage_period, false, window));
                    dicoClé.Add(KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD, TagFactoryElasonWrapper.KEY_SECTION_MESH);
                }
                if (tag.properties.qp_storage_longsleep != null)
                {
                    // The qp_ settings share their own section: a long-sleep value as type_int and
                    // an accelerometer flag as type_bool.
                    ucs.Add(KEY_TAG_QP_STORAGE_LONGSLEEP, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_QP_STORAGE_LONGSLEEP, EnuDisplayType.type_int, tag.properties.qp_storage_longsleep, false, window));
                    dicoClé.Add(KEY_TAG_QP_STORAGE_LONGSLEEP, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_QUUPPA);
                }
                if (tag.properties.qp_enable_acc != null)
                {
                    // qp_enable_acc is the boolean half of that pair.
                    ucs.Add(KEY_TAG_QP_ENABLE_ACC, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_QP_ENABLE_ACC, EnuDisplayType.type_bool, tag.properties.qp_enable_acc, false, window));
                    dicoClé.Add(KEY_TAG_QP_ENABLE_ACC, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_QUUPPA);
                }
                if (tag.properties.lora_deveui != null)
                {
                    // The three lora identifiers go through type_string under the lora section.
                    ucs.Add(KEY_TAG_LORA_DEVEUI, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LORA_DEVEUI, EnuDisplayType.type_string, tag.properties.lora_deveui, false, window));
                    dicoClé.Add(KEY_TAG_LORA_DEVEUI, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }
                if (tag.properties.lora_appeui != null)
                {
                    // lora_appeui is a string in the lora section.
                    ucs.Add(KEY_TAG_LORA_APPEUI, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LORA_APPEUI, EnuDisplayType.type_string, tag.properties.lora_appeui, false, window));
                    dicoClé.Add(KEY_TAG_LORA_APPEUI, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }
                if (tag.properties.lora_appkey != null)
                {
                    // lora_appkey is a string in the lora section.
                    ucs.Add(KEY_TAG_LORA_APPKEY, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LORA_APPKEY, EnuDisplayType.type_string, tag.properties.lora_appkey, false, window));
                    dicoClé.Add(KEY_TAG_LORA_APPKEY, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }
                if (tag.properties.lora_class != null)
                {
                    // lora_class and lora_dr_mode are enumerated choices.
                    ucs.Add(KEY_TAG_LORACLASS, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LORACLASS, EnuDisplayType.type_int_array, tag.properties.lora_class, false, window));
                    dicoClé.Add(KEY_TAG_LORACLASS, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }
                if (tag.properties.lora_dr_mode != null)
                {
                    // The data-rate mode uses the same enumerated type and section.
                    ucs.Add(KEY_TAG_LORA_DR_MODE, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LORA_DR_MODE, EnuDisplayType.type_int_array, tag.properties.lora_dr_mode, false, window));
                    dicoClé.Add(KEY_TAG_LORA_DR_MODE, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }
                if (tag.properties.lora_tx_ack != null)
                {
                    // lora_tx_ack is a plain integer, and its key constant is spelled with ACQ.
                    ucs.Add(KEY_TAG_LORA_TX_ACQ, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_LORA_TX_ACQ, EnuDisplayType.type_int, tag.properties.lora_tx_ack, false, window));
                    dicoClé.Add(KEY_TAG_LORA_TX_ACQ, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }
                if (tag.properties.number_used_sensor != null)
                {
                    // number_used_sensor is filed under the lora section, not the sensor section.
                    ucs.Add(KEY_TAG_NUM_USED_SENSOR, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_NUM_USED_SENSOR, EnuDisplayType.type_int, tag.properties.number_used_sensor, false, window));
                    dicoClé.Add(KEY_TAG_NUM_USED_SENSOR, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }
                if (tag.properties.simultaneous_sensor_config != null)
                {
                    // simultaneous_sensor_config is the last setting built. It is enumerated and
                    // filed under lora.
                    ucs.Add(KEY_TAG_SIMULTANEOUS_SENSOR_CFG, (UserControl)TagFactoryWrapper.getInstance().getDisplayItem(KEY_TAG_SIMULTANEOUS_SENSOR_CFG, EnuDisplayType.type_int_array, tag.properties.simultaneous_sensor_config, false, window));
                    dicoClé.Add(KEY_TAG_SIMULTANEOUS_SENSOR_CFG, TagFactoryElasonWrapper.KEY_SECTION_JALNOTOR_LORA);
                }

            }

            // Runs after every Add above, so dicoClé is complete. The two disabled entries fail
            // the ContainsKey test and null values fail the type test, so both are left as built.
            foreach (KeyValuePair<string, UserControl> kvp in ucs)
            {
                // The is test rejects null values and controls of any other type. ContainsKey
                // guards the dicoClé indexer below, which would throw KeyNotFoundException for a
                // key that has no section.
                if (kvp.Value is NfcConfigurationDisplayItem && dicoClé.ContainsKey(kvp.Key))
                {
                    // Saved preferences are looked up on three levels: the tag family
                    // (KEY_ELASON), then the section, then the setting key. For example, the
                    // control under KEY_TAG_LORACLASS is looked up with section
                    // KEY_SECTION_JALNOTOR_LORA and key KEY_TAG_LORACLASS.
                    EntrySettings retour = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON, dicoClé[kvp.Key], kvp.Key);
                    // A null entry means no saved preference, so the control keeps the values
                    // getDisplayItem gave it. Either way, displayFullConfig(false) and then
                    // updateUserTheme(CurrentTheme) run next, so every qualifying control ends in
                    // short display with the theme applied.
                    if (retour != null)
                    {
                        (kvp.Value as NfcConfigurationDisplayItem).updateUI(retour);
                    }
                    (kvp.Value as NfcConfigurationDisplayItem).displayFullConfig(false);
                    (kvp.Value as NfcConfigurationDisplayItem).updateUserTheme(CurrentTheme);
                }
            }
            // Holds only non-null properties, keyed by the KEY_TAG_ constants plus the two
            // resource strings. dicoClé is local, so callers get no section map and must not
            // expect one.
            return ucs;
        }
    }
}

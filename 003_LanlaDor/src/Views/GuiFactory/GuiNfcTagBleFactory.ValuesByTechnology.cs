/*
 * Turns the values shown in a configuration form into a tag configuration object for one of three
 * radio technologies: Bluetooth, Wirepas or LoRa. Each method takes a map of named UI controls and
 * resolves a firmware version, either from the version control or, when that control is absent,
 * from the matching singleton factory's latest firmware version. It then asks that factory for an
 * instance built for that version. Each field's control is looked up by a resource-string key and
 * its value copied in, and a field whose control is not in the map keeps whatever the created
 * instance holds. Integer and Boolean fields go through TryParse, so text that does not parse
 * becomes 0 or false.
 */
using BraviRen.Components.Basics;
using LanlaDor.Tools;
using SyvoMex.Tools;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Lora;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using System;
using System.Collections.Generic;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        // Init value
        private static string KEY_INIT = "Init";

        // Max value
        private static string KEY_MAX = "Max";

        // Min value
        private static string KEY_MIN = "Min";

        // Not a Number value
        private static string KEY_NOT_A_NUMBER = "N/A";

        // Current UI theme
        private static SyvoMex.Model.Themes.UITheme CurrentTheme = new SyvoMex.Model.Themes.UITheme(
            new SyvoMex.Model.Themes.UserTheme().component
            );

        /// <summary>
        /// Reads Bluetooth settings from the form. The returned object is whatever TagBleFactory
        /// created. Its fields are filled from the controls only when it is a TagBleValues;
        /// otherwise it comes back untouched, so callers must type-test the result.
        /// </summary>
        public static Object getTagValuesBluetooth(Dictionary<string, System.Windows.Controls.UserControl> components)
        {
            // Get version
            string version = "";

            // The version is resolved first because it chooses which tag class createInstance
            // builds, and so which fields exist to fill.
            LabelizedTextbox lbFirmwareVersion = getVersionComponent(components);
            if (lbFirmwareVersion != null)
            {
                // The typed version string is passed on to createInstance exactly as entered in
                // the form.
                version = lbFirmwareVersion.getValue();
            }
            else
            {
                // With no version control on the form, the newest firmware known to the factory is
                // assumed.
                version = TagBleFactory.getInstance().getLastFirmwareVersion();
            }

            // This is built before any field is read, and the runtime type of the object decides
            // whether the block below runs.
            Object tag = TagBleFactory.getInstance().createInstance(version);

            //
            // Ble Tag
            //
            if (tag is TagBleValues)
            {
                // The as-cast cannot yield null here because the is-test above has just passed.
                TagBleValues bleTag = tag as TagBleValues;

                LabelizedTextbox ltbAdInterval = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbAdInterval, components);
                if (ltbAdInterval != null)
                {
                    // The same text feeds two fields: Int32.TryParse gives the integer
                    // advertising_interval and CultureToolbox.getDouble gives
                    // d_advertising_interval. For text such as 12.5 the integer parse fails and
                    // leaves value at 0, so advertising_interval becomes 0, while the double field
                    // gets whatever getDouble makes of 12.5.
                    Int32 value = 0;
                    Int32.TryParse(ltbAdInterval.getValue(), out value);
                    bleTag.advertising_interval = value;
                    double m_value = CultureToolbox.getDouble(ltbAdInterval.getValue());
                    bleTag.d_advertising_interval = m_value;
                }
                LabelizedTextbox ltbLogInterval = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbLogInterval, components);
                if (ltbLogInterval != null)
                {
                    // Empty or non-integer text stores 0 instead of keeping the log interval the
                    // instance was created with.
                    Int32 value = 0;
                    Int32.TryParse(ltbLogInterval.getValue(), out value);
                    bleTag.log_interval = value;
                }
                LabelizedTextbox ltbName = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbName, components);
                if (ltbName != null)
                {
                    // The name is copied as typed, with no length or character check here.
                    bleTag.name = ltbName.getValue();
                }
                // Power comes from the combo box's selected value, not from typed text, and a
                // selection that is not an integer yields 0.
                LabelizedCombobox ltbPower = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbPower, components);
                if (ltbPower != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbPower.getSelectedValue(), out value);
                    bleTag.power = value;
                }
                LabelizedCombobox ltbFormat = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbFormat, components);
                if (ltbFormat != null)
                {
                    // Format is copied as the selected string without any parsing.
                    bleTag.format = ltbFormat.getSelectedValue();
                }
                LabelizedCombobox ltbEnable = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbEnable, components);
                if (ltbEnable != null)
                {
                    // Boolean.TryParse accepts only true or false, ignoring letter case and
                    // surrounding white space. Any other selection, such as 1 or yes, sets enable
                    // to false.
                    Boolean value = false;
                    Boolean.TryParse(ltbEnable.getSelectedValue(), out value);
                    bleTag.enable = value;
                }
                LabelizedTextbox ltbUuid = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbUUID, components);
                if (ltbUuid != null)
                {
                    // The identifier fields uuid, major, minor, nid and bid are all copied as raw
                    // strings, and no format or range is checked here.
                    bleTag.uuid = ltbUuid.getValue();
                }
                LabelizedTextbox ltbMajor = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbMajor, components);
                if (ltbMajor != null)
                {
                    bleTag.major = ltbMajor.getValue();
                }
                LabelizedTextbox ltbMinor = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbMinor, components);
                if (ltbMinor != null)
                {
                    bleTag.minor = ltbMinor.getValue();
                }
                LabelizedTextbox ltbNid = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbNid, components);
                if (ltbNid != null)
                {
                    bleTag.nid = ltbNid.getValue();
                }
                LabelizedTextbox ltbBid = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbBid, components);
                if (ltbBid != null)
                {
                    bleTag.bid = ltbBid.getValue();
                }
                LabelizedCombobox ltbLoggerEnable = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbLoggerEnable, components);
                if (ltbLoggerEnable != null)
                {
                    Boolean value = false;
                    // This follows the same Boolean rule as enable: anything but true or false
                    // turns log_enable off.
                    Boolean.TryParse(ltbLoggerEnable.getSelectedValue(), out value);
                    bleTag.log_enable = value;
                }
                LabelizedTextbox ltbAccelerationThreshold = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, components);
                if (ltbAccelerationThreshold != null)
                {
                    // The threshold is stored as the raw text, unparsed.
                    bleTag.acceleartionThreshold = ltbAccelerationThreshold.getValue();
                }
            }

            // The tag is returned even when the type test failed, in which case no field was set.
            return tag;
        }

        /// <summary>
        /// Reads Wirepas settings the same way as the Bluetooth method, through TagWleFactory and
        /// TagWleValues. Several controls share their resource keys with the Bluetooth fields:
        /// name, enable, power, format, advertising interval and acceleration threshold. An
        /// instance that is not a TagWleValues comes back unfilled.
        /// </summary>
        public static Object getTagValuesWirepas(Dictionary<string, System.Windows.Controls.UserControl> components)
        {
            // Get version
            string version = "";

            LabelizedTextbox lbFirmwareVersion = getVersionComponent(components);
            if (lbFirmwareVersion != null)
            {
                version = lbFirmwareVersion.getValue();
            }
            else
            {
                // Falls back to the newest Wirepas firmware known to TagWleFactory when the form
                // shows no version.
                version = TagWleFactory.getInstance().getLastFirmwareVersion();
            }

            Object tag = TagWleFactory.getInstance().createInstance(version);

            //
            // Wirepas Tag
            //
            if (tag is TagWleValues)
            {
                TagWleValues wleTag = tag as TagWleValues;

                LabelizedTextbox ltbName = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbName, components);
                if (ltbName != null)
                {
                    wleTag.name = ltbName.getValue();
                }
                LabelizedTextbox ltbV100WleId = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleId, components);
                if (ltbV100WleId != null)
                {
                    wleTag.v100_id = ltbV100WleId.getValue();
                }
                LabelizedCombobox ltbEnable = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbEnable, components);
                if (ltbEnable != null)
                {
                    Boolean value = false;
                    Boolean.TryParse(ltbEnable.getSelectedValue(), out value);
                    wleTag.enable = value;
                }
                LabelizedTextbox ltbNodeRole = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbNodeRole, components);
                if (ltbNodeRole != null)
                {
                    // node_role, network_channel and network_id are copied as text with no numeric
                    // parsing.
                    wleTag.node_role = ltbNodeRole.getValue();
                }
                LabelizedTextbox ltbNetworkChannel = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbNetworkChannel, components);
                if (ltbNetworkChannel != null)
                {
                    wleTag.network_channel = ltbNetworkChannel.getValue();
                }
                LabelizedTextbox ltbNetworkID = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbNetworkID, components);
                if (ltbNetworkID != null)
                {
                    wleTag.network_id = ltbNetworkID.getValue();
                }
                // rtls here and enableRtls further down come from different controls and are set
                // independently of each other.
                LabelizedCombobox ltbRtls = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbRtls, components);
                if (ltbRtls != null)
                {
                    Boolean value = false;
                    Boolean.TryParse(ltbRtls.getSelectedValue(), out value);
                    wleTag.rtls = value;
                }
                LabelizedTextbox ltbPeriod = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbPeriod, components);
                if (ltbPeriod != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbPeriod.getValue(), out value);
                    // period and longSleepPeriod are integers, and empty or non-numeric text
                    // writes 0.
                    wleTag.period = value;
                }
                LabelizedCombobox ltbLongSleepEN = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbLongSleepEN, components);
                if (ltbLongSleepEN != null)
                {
                    Boolean value = false;
                    Boolean.TryParse(ltbLongSleepEN.getSelectedValue(), out value);
                    wleTag.longSleepEN = value;
                }
                LabelizedTextbox ltbLongSleepPeriod = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbLongSleepPeriod, components);
                if (ltbLongSleepPeriod != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbLongSleepPeriod.getValue(), out value);
                    wleTag.longSleepPeriod = value;
                }
                LabelizedCombobox ltbBleAdv = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbBleAdv, components);
                if (ltbBleAdv != null)
                {
                    Boolean value = false;
                    Boolean.TryParse(ltbBleAdv.getSelectedValue(), out value);
                    wleTag.bleAdv = value;
                }
                LabelizedTextbox ltbBleName = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbBleName, components);
                if (ltbBleName != null)
                {
                    wleTag.bleName = ltbBleName.getValue();
                }
                LabelizedCombobox ltbPower = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbPower, components);
                if (ltbPower != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbPower.getSelectedValue(), out value);
                    wleTag.power = value;
                }
                // This shares the Bluetooth advertising-interval key but fills only the integer
                // advRec, with no double counterpart, so text like 12.5 gives 0.
                LabelizedTextbox ltbAdInterval = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbAdInterval, components);
                if (ltbAdInterval != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbAdInterval.getValue(), out value);
                    wleTag.advRec = value;
                }
                LabelizedCombobox ltbFormat = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbFormat, components);
                if (ltbFormat != null)
                {
                    wleTag.format = ltbFormat.getSelectedValue();
                }
                LabelizedTextbox ltbAccelerationThreshold = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, components);
                if (ltbAccelerationThreshold != null)
                {
                    // accThres keeps the raw threshold text, as in the Bluetooth method.
                    wleTag.accThres = ltbAccelerationThreshold.getValue();
                }
                LabelizedTextbox ltbNodeRoleFlag = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbNodeRoleFlag, components);
                if (ltbNodeRoleFlag != null)
                {
                    wleTag.node_role_flag = ltbNodeRoleFlag.getValue();
                }
                // mode is read from a text box and parsed as an integer, giving 0 on failure.
                LabelizedTextbox ltbMode = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbMode, components);
                if (ltbMode != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbMode.getValue(), out value);
                    wleTag.mode = value;
                }
                // The v100 class is an integer parsed from a text box, while the v101 class near
                // the end is the combo box's selected string.
                LabelizedTextbox ltb100WleClass = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleClass, components);
                if (ltb100WleClass != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltb100WleClass.getValue(), out value);
                    wleTag.v100_class = value;
                }
                LabelizedTextbox ltb100WleRole = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleRole, components);
                if (ltb100WleRole != null)
                {
                    wleTag.v100_role = ltb100WleRole.getValue();
                }
                LabelizedTextbox ltb100WleChannel = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleChan, components);
                if (ltb100WleChannel != null)
                {
                    wleTag.v100_chan = ltb100WleChannel.getValue();
                }
                LabelizedTextbox ltb100WleAddress = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleAdd, components);
                if (ltb100WleAddress != null)
                {
                    wleTag.v100_add = ltb100WleAddress.getValue();
                }
                LabelizedTextbox ltb100WlePmin = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WlePmin, components);
                if (ltb100WlePmin != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltb100WlePmin.getValue(), out value);
                    wleTag.v100_pmin = value;
                }
                LabelizedTextbox ltb100WlePmax = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WlePmax, components);
                if (ltb100WlePmax != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltb100WlePmax.getValue(), out value);
                    wleTag.v100_pmax = value;
                }
                LabelizedTextbox ltb100WleThreshold = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleThreshold, components);
                if (ltb100WleThreshold != null)
                {
                    wleTag.v100_threshold = ltb100WleThreshold.getValue();
                }
                // v100_ble_enabe is stored as an integer from a text box, not as a Boolean like
                // the other enable flags, so it takes whatever number is typed, or 0.
                LabelizedTextbox ltb100WleBleEn = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleBleEn, components);
                if (ltb100WleBleEn != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltb100WleBleEn.getValue(), out value);
                    wleTag.v100_ble_enabe = value;
                }
                LabelizedTextbox ltb100WleBleName = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltb100WleBleName, components);
                if (ltb100WleBleName != null)
                {
                    wleTag.v100_ble_name = ltb100WleBleName.getValue();
                }
                LabelizedTextbox ltb100WleBleAdvertising = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltb100WleBleAdv, components);
                if (ltb100WleBleAdvertising != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltb100WleBleAdvertising.getValue(), out value);
                    wleTag.v100_ble_adverting_interval = value;
                }
                // v100_ble_power uses its own power key, separate from the shared power control
                // that was read into power above.
                LabelizedCombobox ltb100WlePower = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltb100WlePower, components);
                if (ltb100WlePower != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltb100WlePower.getSelectedValue(), out value);
                    wleTag.v100_ble_power = value;
                }
                LabelizedCombobox ltb101EnableRtls = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltb101EnableRtls, components);
                if (ltb101EnableRtls != null)
                {
                    Boolean value = false;
                    Boolean.TryParse(ltb101EnableRtls.getSelectedValue(), out value);
                    wleTag.enableRtls = value;
                }
                // v101_class is stored as the selected string without parsing.
                LabelizedCombobox ltb101WleClass = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbV101WleClass, components);
                if (ltb101WleClass != null)
                {
                    wleTag.v101_class = ltb101WleClass.getSelectedValue();
                }
                // This combo box lookup uses the same resource key as the v100 role text box
                // above. Because it runs later, whenever it finds a control its selected value
                // replaces the v100_role set earlier.
                LabelizedCombobox ltb101WleRole = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbV100WleRole, components);
                if (ltb101WleRole != null)
                {
                    wleTag.v100_role = ltb101WleRole.getSelectedValue();
                }
            }

            // As in the Bluetooth method, the instance is returned even if it was not a
            // TagWleValues and nothing was filled.
            return tag;
        }

        /// <summary>
        /// Reads LoRa settings. Unlike the other two methods, this is an instance method and
        /// returns a typed TagLoraValues. That value stays null unless the factory's instance
        /// passes the TagLora test, so callers must handle a null result rather than an unfilled
        /// object.
        /// </summary>
        public TagLoraValues getTagValuesLoRa(Dictionary<string, System.Windows.Controls.UserControl> components)
        {
            // Get version
            string version = "";

            LabelizedTextbox lbFirmwareVersion = getVersionComponent(components);
            if (lbFirmwareVersion != null)
            {
                version = lbFirmwareVersion.getValue();
            }
            else
            {
                // Uses the newest LoRa firmware known to TagLoraFactory when no version control is
                // present.
                version = TagLoraFactory.getInstance().getLastFirmwareVersion();
            }

            // This starts null and only becomes the created instance inside the type-checked block
            // below.
            TagLoraValues loraTag = null;
            Object tag = TagLoraFactory.getInstance().createInstance(version);

            //
            // Lora Tag
            //
            if (tag != null && tag is TagLora)
            {
                loraTag = tag as TagLoraValues;

                LabelizedTextbox ltbName = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbName, components);
                if (ltbName != null)
                {
                    loraTag.name = ltbName.getValue();
                }
                LabelizedCombobox ltbPower = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbPower, components);
                if (ltbPower != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbPower.getSelectedValue(), out value);
                    loraTag.power = value;
                }
                LabelizedCombobox ltbEnable = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbEnable, components);
                if (ltbEnable != null)
                {
                    Boolean value = false;
                    Boolean.TryParse(ltbEnable.getSelectedValue(), out value);
                    loraTag.enable = value;
                }
                // lora_dr_mode is the selected combo value parsed as an integer, or 0 when it does
                // not parse.
                LabelizedCombobox ltbLoRaDrMode = getLabelizedCombobox(Properties.Resources.UcTagBleConfigureNfc_ltbLoraDrMode, components);
                if (ltbLoRaDrMode != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbLoRaDrMode.getSelectedValue(), out value);
                    loraTag.lora_dr_mode = value;
                }
                // lora_ack is typed into a text box and parsed as an integer, so empty text gives
                // 0.
                LabelizedTextbox ltbLoRaAck = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbLoraAck, components);
                if (ltbLoRaAck != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbLoRaAck.getValue(), out value);
                    loraTag.lora_ack = value;
                }
                LabelizedTextbox ltbTagAddress = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbTagAddress, components);
                if (ltbTagAddress != null)
                {
                    // tag_address is copied as raw text.
                    loraTag.tag_address = ltbTagAddress.getValue();
                }
                // The three sensor periods follow the same integer rule. Each is overwritten with
                // 0 when its text does not parse, rather than keeping the value the instance was
                // created with.
                LabelizedTextbox ltbMovSensorPeriodic = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbMovSensorPeriodic, components);
                if (ltbMovSensorPeriodic != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbMovSensorPeriodic.getValue(), out value);
                    loraTag.mov_sensor_periodic = value;
                }
                LabelizedTextbox ltbAccSensorPeriodic = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbAccSensorPeriodic, components);
                if (ltbAccSensorPeriodic != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbAccSensorPeriodic.getValue(), out value);
                    loraTag.acc_sensor_periodic = value;
                }
                LabelizedTextbox ltbTempSensorPeriodic = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbTempSensorPeriodic, components);
                if (ltbTempSensorPeriodic != null)
                {
                    Int32 value = 0;
                    Int32.TryParse(ltbTempSensorPeriodic.getValue(), out value);
                    loraTag.temp_sensor_periodic = value;
                }
            }

            // This is null when no TagLora instance was created, and otherwise the filled object.
            return loraTag;
        }
    }
}

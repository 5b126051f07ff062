/*
 * Copies values the user entered in the WPF configuration controls back into tag model objects;
 * every method here is static and receives the controls as a dictionary of UserControl.
 * getTagElasonBaseValues reads two labelled text boxes into the tag's info_app and version_firm
 * fields. It then walks every NfcConfigurationDisplayItem and uses the string in its Tag to pick
 * the EnuElasonProperties member under which the item's JsonField is stored. The two
 * manageJsonField overloads create or update one slot (init, maximum or minimum) of a JsonField,
 * skipping the KEY_NOT_A_NUMBER marker. The update* wrappers only choose that slot and pass the
 * call on to updateTagAddditionnalValues.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        ///  Read all elements from components and store state and values in baseTag.
        /// </summary>
        /// <param name="components"></param>
        /// <param name="baseTag"></param>
        public static object getTagElasonBaseValues(Dictionary<string, UserControl> components, TagElasonBase baseTag)
        {

            // The text box is found by its localized resource label, so changing that resource
            // string changes which control is read. Both null checks must pass before anything is
            // written: a missing text box, or a tag whose info_app is null, leaves the field as it
            // is instead of throwing. The tag's info_app is never created here.
            LabelizedTextbox Tb_TechNo = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbTechno, components);
            if (Tb_TechNo != null && baseTag.info_app != null)
            {
                baseTag.info_app.value = Tb_TechNo.getValue();
            }

            // Works the same way as the technical number above, but for the firmware version. The
            // text box value is written to version_firm.value only when both the control and
            // version_firm already exist.
            LabelizedTextbox Tb_softVersion = getLabelizedTextbox(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, components);
            if (Tb_softVersion != null && baseTag.version_firm != null)
            {
                baseTag.version_firm.value = Tb_softVersion.getValue();
            }

            // When the tag has no properties container, the whole mapping loop is skipped. The tag
            // is then returned with at most the two text-box fields changed, and no
            // NfcConfigurationDisplayItem is read.
            if (baseTag.properties != null)
            {
                // Every entry in the dictionary is examined, but the dictionary key is never used.
                // The match is made on the control's own Tag. Controls of any other type, such as
                // the labelled text boxes read above, are ignored here.
                foreach (KeyValuePair<string, UserControl> kvp in components)
                {
                    // The type test followed by an as cast means item is never null inside this
                    // block.
                    if (kvp.Value is NfcConfigurationDisplayItem)
                    {

                        NfcConfigurationDisplayItem item = kvp.Value as NfcConfigurationDisplayItem;

                        // item.Tag is the WPF FrameworkElement.Tag object. Only string tags take
                        // part, and string.Equals compares them ordinally and case-sensitively. A
                        // null tag, a tag that is not a string, or a string that matches none of
                        // the constants falls through every branch, and that item is skipped
                        // without error. The else-if chain stops at the first constant that
                        // matches. To add a setting, add a branch that pairs its
                        // TagElasonConstants key with its EnuElasonProperties member.
                        if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_NAME))
                        {
                            // setProperty receives the item's JsonField and the enum member that
                            // says where it goes in the tag. Each TagElasonConstants key must be
                            // paired with the EnuElasonProperties member of the same setting.
                            // Giving a branch the wrong member stores the value under a different
                            // property.
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_NAME);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_VIRTUAL_MAC_ADD))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_VIRTUAL_MAC_ADD);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_ENABLE_TAG))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_ENABLE_TAG);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_MAIN_TX_POWER))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_MAIN_TX_POWER);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_1))
                        {
                            // The pairing here does not follow the names: the constant ending in
                            // _1 maps to the enum member with no suffix, while the _2 constant
                            // below maps to the member ending in _2. Keep this pairing when
                            // editing.
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_TX_EMIT_PERIOD);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_TX_EMIT_PERIOD_2);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_BLE_FRAME_TYPE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_FORMAT))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_FORMAT);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_THRESHOLD_01);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_THRESHOLD_02);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_ACC_LATENCY))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_ACC_LATENCY);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_MAG_LATENCY))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_MAG_LATENCY);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_PIR_SENSITIVITY_LEVEL);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_TD_RANGE_MODE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_TD_RANGE_MODE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_DOT_RSSI_LEVEL))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_DOT_RSSI_LEVEL);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_DOT_ACTIVATION_DELAY))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_DOT_ACTIVATION_DELAY);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_DOT_DISABLE_DELAY))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_DOT_DISABLE_DELAY);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_DOT_RESET_TIME))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_DOT_RESET_TIME);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_BINARYSENSOR_HOLD_ENABLE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_BINARYSENSOR_HOLD_ENABLE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_AVERAGE_DEPTH))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_AVERAGE_DEPTH);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_MANUFACTURER_DATA_ENABLE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_NUM))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_MANUFACTURER_DATA_NUM);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_BLE_TX_CHANNELS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_BLE_TX_CHANNELS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_ENABLE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_DATALOG_ENABLE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_DATALOG_PERIOD_MS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_DATA_TRANSMIT_MODE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_EVENT_TX))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_EVENT_TX);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01))
                        {
                            // The constant and the enum member are both spelled SENSEOR for edge
                            // detect 01, unlike the 02 pair below. A rename must change both names
                            // together, or this branch stops compiling.
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSEOR_EDGE_DETECT_01);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SENSOR_EDGE_DETECT_02);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_DT_SENSOR_INFO_DETECT))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_DT_SENSOR_INFO_DETECT);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_IBEACON_UUID))
                        {
                            // The iBeacon UUID, major and minor are handed over as JsonFields like
                            // every other setting. Any format checking is left to setProperty or
                            // to the display item.
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_IBEACON_UUID);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_IBEACON_MAJOR))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_IBEACON_MAJOR);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_IBEACON_MINOR))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_IBEACON_MINOR);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_EDDYSTONE_NID))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_EDDYSTONE_NID);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_EDDYSTONE_BID))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_EDDYSTONE_BID);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_ID_WIREPAS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_ID_WIREPAS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_WP_NETWORK_ADDR))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_WP_NETWORK_ADDR);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_WP_NETWORK_CHANNEL))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_WP_NETWORK_CHANNEL);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_WP_NETWORK_CLASS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_WP_NETWORK_CLASS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_WP_ROLE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_WP_ROLE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_EMULATED_BLE_ENABLE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_EMULATED_BLE_ENABLE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_EMUL_BLE_FRAME_TYPE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_EMUL_BLE_FRAME_TYPE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_EMULATED_BLE_PERIOD))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_EMULATED_BLE_PERIOD);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_QP_ENABLE_ACC))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_QP_ENABLE_ACC);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_QP_STORAGE_LONGSLEEP))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_QP_STORAGE_LONGSLEEP);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_LORA_DEVEUI))
                        {
                            // The LoRa identifiers and the key go through the same generic path as
                            // every other setting, and no special handling is applied here.
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_LORA_DEVEUI);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_LORA_APPEUI))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_LORA_APPEUI);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_LORA_APPKEY))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_LORA_APPKEY);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_LORACLASS))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_LORACLASS);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_LORA_DR_MODE))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_LORA_DR_MODE);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_LORA_TX_ACQ))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_LORA_TX_ACQ);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_NUM_USED_SENSOR))
                        {
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_NUM_USED_SENSOR);
                        }
                        else if (item.Tag is string && (item.Tag as string).Equals(TagElasonConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG))
                        {
                            // This is the last branch of the chain. An item whose tag string comes
                            // after all the tests above is simply not mapped.
                            baseTag.setProperty(item.getJsonfield(), EnuElasonProperties.KEY_TAG_SIMULTANEOUS_SENSOR_CFG);
                        }
                    }
                }
            }
            // The same instance that was passed in is returned after being changed in place, typed
            // as object. Callers get back their own tag reference and can cast it.
            return baseTag;

        }

        /// <summary>
        /// Set values from the Graphic view used for QP
        /// </summary>
        /// <param name="components"></param>
        /// <param name="currentTag"></param>
        /// <returns></returns>
        public static Object getTagQpValues(Dictionary<string, UserControl> components, TagQp currentTag)
        {
            // Only the components are passed on. The one-argument overload builds the result, and
            // the as cast returns null instead of throwing if that result is not a TagQp.
            var oResult = getTagQpValues(components);
            return oResult as TagQp;
        }

        /// <summary>
        /// Sets exactly one slot of a JsonField, chosen by property, and returns the field. The
        /// value is stored as the object it is, with no type conversion, so a string from a text
        /// box stays a string. For example, (maximum, null, 50) returns a new JsonField whose
        /// maximum is 50 and whose init and minimum are unset.
        /// </summary>
        private static JsonField manageJsonField(EnuJsonProperty property, JsonField field, Object value)
        {

            // KEY_NOT_A_NUMBER marks an input that should not be stored. The field is returned
            // untouched, which is still null if the caller passed null, so callers must allow for
            // a null result.
            if (value is string && value.Equals(KEY_NOT_A_NUMBER))
            {
                return field;
            }

            if (field == null)
            {
                // The field is created only once the value is known to be usable. A call with the
                // marker therefore never creates an empty JsonField.
                field = new JsonField();
            }

            // Only init, maximum and minimum are handled. For any other EnuJsonProperty the field
            // is returned with no slot set, but it may still be a newly created JsonField.
            if (property.Equals(EnuJsonProperty.init))
            {
                field.init = value;

            }
            else if (property.Equals(EnuJsonProperty.maximum))
            {
                field.maximum = value;

            }
            else if (property.Equals(EnuJsonProperty.minimum))
            {
                field.minimum = value;
            }
            return field;
        }

        /// <summary>
        /// Same as the overload above, except that a string value is first converted when
        /// objectType is int or double. For any other objectType, or when the value is already a
        /// boxed number, the value is stored as given.
        /// </summary>
        private static JsonField manageJsonField(EnuJsonProperty property, JsonField field, Object value, Type objectType)
        {

            // The marker check runs before any parsing, so the marker is never turned into 0 and
            // stored.
            if (value is string && value.Equals(KEY_NOT_A_NUMBER))
            {
                return field;
            }

            if (objectType.Equals(typeof(int)) && value is string)
            {
                int nValue = 0;
                // int.TryParse sets nValue to 0 when parsing fails, and the result of TryParse is
                // not checked. Input such as "12" stores 12, while "abc", an empty string or an
                // out-of-range number such as "99999999999" all store 0, not the previous value.
                // Parsing uses the current culture.
                int.TryParse(value as string, out nValue);
                value = nValue;
            }

            // The int and double checks run one after the other. Once the int branch has replaced
            // value with an int, value is no longer a string, so this branch cannot run on it
            // again.
            if (objectType.Equals(typeof(double)) && value is string)
            {
                double nValue = 0.0;
                // As with int, a failed parse stores 0.0. double.TryParse uses the current
                // culture, so "1.5" parses as 1.5 only where '.' is the decimal separator; the
                // same text can give a different result under another culture.
                double.TryParse(value as string, out nValue);
                value = nValue;
            }

            if (field == null)
            {
                field = new JsonField();
            }

            // This slot selection is the same as in the untyped overload. An unsupported property
            // leaves every slot unchanged.
            if (property.Equals(EnuJsonProperty.init))
            {
                field.init = value;

            }
            else if (property.Equals(EnuJsonProperty.maximum))
            {
                field.maximum = value;

            }
            else if (property.Equals(EnuJsonProperty.minimum))
            {
                field.minimum = value;
            }
            return field;
        }


        /// <summary>
        /// Thin wrapper that writes the controls' values into the init slot of the tag's fields by
        /// way of updateTagAddditionnalValues, and returns whatever that method returns.
        /// </summary>
        public static Object updateTagInitValues(Dictionary<string, UserControl> components, TagBle currentTag)
        {
            return updateTagAddditionnalValues(components, EnuJsonProperty.init, currentTag);
        }

        /// <summary>
        /// Same as updateTagInitValues, but for a TagQp. The tag is passed on unchanged together
        /// with the init slot.
        /// </summary>
        public static Object updateTagQpInitValues(Dictionary<string, UserControl> components, TagQp currentTag)
        {
            return updateTagAddditionnalValues(components, EnuJsonProperty.init, currentTag);
        }

        /// <summary>
        /// Same route as the init wrapper, but the controls' values go into the maximum slot.
        /// </summary>
        public static Object updateTagMaxValues(Dictionary<string, UserControl> components, TagBle currentTag)
        {
            return updateTagAddditionnalValues(components, EnuJsonProperty.maximum, currentTag);
        }

        
    }
}

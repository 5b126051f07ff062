/*
 * Builds the input fields for a tag's configuration screen as a dictionary. Each entry maps a
 * field's label text, taken from the Resources strings, to a UserControl made by getComponent. One
 * getComponents overload handles a LoRa configuration: it pairs each property definition from
 * TagLoraConfig with its current value from TagLoraValues, and keeps a property only when its
 * definition carries a default value. The other overload handles a TagWle: it keeps each property
 * item that is non-null and picks the control kind from the runtime type of the item's value
 * through getType. In both, the firmware version or title comes first as a disabled text box, and
 * a null tag gives an empty dictionary.
 */
using BraviRen.Components.Basics;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Items;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.GuiFactory
{
    /// <summary>
    /// GuiFactory para TagNfc
    /// </summary>
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        /// Returns an empty dictionary for a null tag. Otherwise values must be non-null too,
        /// because each property block reads a field of values with no check. Keys are Resources
        /// label strings passed to Dictionary.Add, which throws ArgumentException on a duplicate,
        /// so two fields whose label resources hold the same text cannot both be added.
        /// </summary>
        public static Dictionary<string, UserControl> getComponents(TagLoraConfig tag, TagLoraValues values)
        {
            Dictionary<string, UserControl> componets = new Dictionary<string, UserControl>();
            if (tag != null)
            {
                {
                    // The extra braces keep this component local to the firmware block, separate
                    // from the locals of the same name declared in the blocks below.
                    UserControl component = null;
                    // Firmware version is shown only when it is neither null nor empty; an empty
                    // string adds no field at all.
                    if (tag.FirmwareVersion != null && !tag.FirmwareVersion.Equals(string.Empty))
                    {
                        // Firmware version is a plain string rather than a property definition, so
                        // it is built with the fixed KEY_TYPE_STRING type and a null definition.
                        component = getComponent(KEY_TYPE_STRING, Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, null, tag.FirmwareVersion);
                        // The control is cast to LabelizedTextbox and disabled before it is added,
                        // so it only displays the firmware version; the cast expects getComponent
                        // to return a LabelizedTextbox for KEY_TYPE_STRING.
                        if (component != null)
                        {
                            (component as LabelizedTextbox).setEnable(false);
                            componets.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, component);
                        }
                    }
                }
                // Name
                {
                    // A setting is shown only when its default_value is present; a null default is
                    // how an unsupported setting is skipped. Reading default_value throws if
                    // name is null.
                    if (tag.properties.name.default_value != null)
                    {
                        // The control type comes from the definition's own type field, and
                        // getComponent gets both the definition and the matching current value
                        // from values.
                        UserControl component = getComponent(tag.properties.name.type, Resources.UcTagBleConfigureNfc_ltbName, tag.properties.name, values.name);
                        if (component != null)
                        {
                            componets.Add(Resources.UcTagBleConfigureNfc_ltbName, component);
                        }
                    }
                }
                // ENABLE
                if (tag.properties.enable.default_value?.Equals(string.Empty) == false)
                {
                    // Unlike the other settings, enable is also skipped when its default is the
                    // empty string. A null default makes the ?. expression null, and null == false
                    // is false. An empty default gives true == false, also false. Only a non-empty
                    // default passes.
                    UserControl component = getComponent(tag.properties.enable.type, Resources.UcTagBleConfigureNfc_ltbEnable, tag.properties.enable, values.enable);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbEnable, component);
                    }
                }
                // POWER
                if (tag.properties.power.default_value != null)
                {
                    // Power and every block after it follow the pattern of name: skip on a null
                    // default, otherwise build from the definition's type, the definition and the
                    // matching field of values.
                    UserControl component = getComponent(tag.properties.power.type, Resources.UcTagBleConfigureNfc_ltbPower, tag.properties.power, values.power);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbPower, component);
                    }
                }
                // DR MODE
                if (tag.properties.lora_dr_mode.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.lora_dr_mode.type, Resources.UcTagBleConfigureNfc_ltbLoraDrMode, tag.properties.lora_dr_mode, values.lora_dr_mode);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbLoraDrMode, component);
                    }
                }
                // ACK MODE
                if (tag.properties.lora_ack.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.lora_ack.type, Resources.UcTagBleConfigureNfc_ltbLoraAck, tag.properties.lora_ack, values.lora_ack);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbLoraAck, component);
                    }
                }
                // TAG ADDRESS
                if (tag.properties.tag_address.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.tag_address.type, Resources.UcTagBleConfigureNfc_ltbTagAddress, tag.properties.tag_address, values.tag_address);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbTagAddress, component);
                    }
                }
                // mov_sensor_periodic
                if (tag.properties.mov_sensor_periodic.default_value != null)
                {
                    // The three sensor-period settings each have their own label key, so any mix
                    // of them can appear together.
                    UserControl component = getComponent(tag.properties.mov_sensor_periodic.type, Resources.UcTagBleConfigureNfc_ltbMovSensorPeriodic, tag.properties.mov_sensor_periodic, values.mov_sensor_periodic);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbMovSensorPeriodic, component);
                    }
                }
                // acc_sensor_periodic
                if (tag.properties.acc_sensor_periodic.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.acc_sensor_periodic.type, Resources.UcTagBleConfigureNfc_ltbAccSensorPeriodic, tag.properties.acc_sensor_periodic, values.acc_sensor_periodic);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbAccSensorPeriodic, component);
                    }
                }
                // temp_sensor_periodic
                if (tag.properties.temp_sensor_periodic.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.temp_sensor_periodic.type, Resources.UcTagBleConfigureNfc_ltbTempSensorPeriodic, tag.properties.temp_sensor_periodic, values.temp_sensor_periodic);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbTempSensorPeriodic, component);
                    }
                }
            }
            // The result can hold any subset of the settings. It is empty when the firmware
            // version is null or empty and every default is null, or when getComponent returns
            // null for every field.
            return componets;
        }


        /// <summary>
        /// Maps the runtime type of a boxed setting value to one of the KEY_TYPE constants that
        /// getComponent takes. For example a boxed 5 gives KEY_TYPE_INT, 2.5f gives KEY_TYPE_FLOAT
        /// and true gives KEY_TYPE_BOOL. Anything unmatched, including null, byte, uint and
        /// decimal, falls back to KEY_TYPE_STRING.
        /// </summary>
        private static string getType(object o)
        {
            if (o is string) {
                return KEY_TYPE_STRING;
            }
            if (o is bool || o is bool) {
                return KEY_TYPE_BOOL;
            }
            // int, short and long all map to the integer type; unsigned and byte types are not
            // listed and reach the string fallback.
            if (o is int || o is short || o is int || o is long || o is short || o is long) {
                return KEY_TYPE_INT;
            }
            // double and float both map to the float type, so a value of either width gets the
            // same kind of control.
            if (o is double || o is double || o is float) {
                return KEY_TYPE_FLOAT;
            }
            // The fallback also covers null, since every is test is false for a null reference, so
            // an item with no value is edited as text.
            return KEY_TYPE_STRING;
        }
        /// <summary>
        /// Returns an empty dictionary when the tag or its properties are null. There are no
        /// separate current values here: each property item is passed whole to getComponent. An
        /// item is shown whenever it is non-null, whatever its value.
        /// </summary>
        public static Dictionary<string, UserControl> getComponents(TagWle tag)
        {
            Dictionary<string, UserControl> componets = new Dictionary<string, UserControl>();
            if (tag != null && tag.properties != null)
            {
                // Name
                {
                    // Title is shown only when it is neither null nor empty, mirroring the
                    // firmware check in the LoRa overload.
                    if (tag.title != null && !tag.title.Equals(string.Empty))
                    {
                        // The title is stored under the firmware-version label key, so in this
                        // dictionary that key holds the title text, not a firmware version.
                        UserControl component = getComponent(KEY_TYPE_STRING, Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, null, tag.title);
                        // Marks the control with TagBle.TAG_TITLE; no other control built in this
                        // file is given a Tag.
                        component.Tag = TagBle.TAG_TITLE;
                        if (component != null)
                        {
                            (component as LabelizedTextbox).setEnable(false);
                            // The title control is disabled before it is added, as in the LoRa
                            // overload, so it cannot be edited.
                            componets.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, component);
                        }
                    }
                }
                // ID
                if (tag.properties.Id != null)
                {
                    // The control kind follows the runtime type of Id.value. For example an int
                    // value gives KEY_TYPE_INT, and a null value falls back to KEY_TYPE_STRING.
                    UserControl component = getComponent(getType(tag.properties.Id.value), Resources.UcTagBleConfigureNfc_ltbV100WleId, tag.properties.Id);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV100WleId, component);
                    }
                }
                // ADD
                if (tag.properties.Add != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Add.value), Resources.UcTagBleConfigureNfc_ltbV100WleAdd, tag.properties.Add);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV100WleAdd, component);
                    }
                }
                // CHAN
                if (tag.properties.Chan != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Chan.value), Resources.UcTagBleConfigureNfc_ltbV100WleChan, tag.properties.Chan);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV100WleChan, component);
                    }
                }
                //CLASS
                if (tag.properties.Class != null)
                {
                    // Class uses a V101 label resource while most items here use V100 ones and
                    // Thres uses a V200 one; only the label key differs, the construction is the
                    // same.
                    UserControl component = getComponent(getType(tag.properties.Class.value), Resources.UcTagBleConfigureNfc_ltbV101WleClass, tag.properties.Class);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV101WleClass, component);
                    }
                }
                // ENABLE
                if (tag.properties.EN != null)
                {
                    // EN reuses the Enable label key of the LoRa overload; this causes no clash
                    // because each call builds its own dictionary.
                    UserControl component = getComponent(getType(tag.properties.EN.value), Resources.UcTagBleConfigureNfc_ltbEnable, tag.properties.EN);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbEnable, component);
                    }
                }
                // ROLE
                if (tag.properties.Role != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Role.value), Resources.UcTagBleConfigureNfc_ltbV100WleRole, tag.properties.Role);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV100WleRole, component);
                    }
                }
                // PMIN
                if (tag.properties.Pmin != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Pmin.value), Resources.UcTagBleConfigureNfc_ltbV100WlePmin, tag.properties.Pmin);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV100WlePmin, component);
                    }
                }
                // PMAX
                if (tag.properties.Pmax != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Pmax.value), Resources.UcTagBleConfigureNfc_ltbV100WlePmax, tag.properties.Pmax);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV100WlePmax, component);
                    }
                }
                // FORMAT
                if (tag.properties.Format != null)
                {
                    // Format and the later BleFormat are separate items with separate label keys,
                    // so both can appear in the same result.
                    UserControl component = getComponent(getType(tag.properties.Format.value), Resources.UcTagBleConfigureNfc_ltbFormat, tag.properties.Format);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbFormat, component);
                    }
                }
                // Threshold
                if (tag.properties.Thres != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Thres.value), Resources.UcTagBleConfigureNfc_ltbV200WleThreshold, tag.properties.Thres);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV200WleThreshold, component);
                    }
                }
                // LEVEL
                if (tag.properties.Level != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Level.value), Resources.UcTagBleConfigureNfc_ltbLevel, tag.properties.Level);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbLevel, component);
                    }
                }
                // EB
                if (tag.properties.EB != null)
                {
                    // EB is shown under the BleEn label key.
                    UserControl component = getComponent(getType(tag.properties.EB.value), Resources.UcTagBleConfigureNfc_ltbV100WleBleEn, tag.properties.EB);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbV100WleBleEn, component);
                    }
                }
                // FORMAT
                if (tag.properties.BleFormat != null)
                {
                    UserControl component = getComponent(getType(tag.properties.BleFormat.value), Resources.UcTagBleConfigureNfc_ltbBleFormat, tag.properties.BleFormat);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbBleFormat, component);
                    }
                }
                // REC
                if (tag.properties.Rec != null)
                {
                    // Rec is shown under the BleAdv label key rather than a key named after Rec.
                    UserControl component = getComponent(getType(tag.properties.Rec.value), Resources.UcTagBleConfigureNfc_ltb100WleBleAdv, tag.properties.Rec);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltb100WleBleAdv, component);
                    }
                }
                // NAME
                if (tag.properties.Name != null)
                {
                    // Name here is a property item under the BleName label key, apart from the
                    // title shown at the top.
                    UserControl component = getComponent(getType(tag.properties.Name.value), Resources.UcTagBleConfigureNfc_ltb100WleBleName, tag.properties.Name);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltb100WleBleName, component);
                    }
                }
                // UUID
                if (tag.properties.UUID != null)
                {
                    // UUID, Major and Minor each get their own label key and control, chosen by
                    // the runtime type of their values.
                    UserControl component = getComponent(getType(tag.properties.UUID.value), Resources.UcTagBleConfigureNfc_ltbUUID, tag.properties.UUID);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbUUID, component);
                    }
                }
                // MAJOR
                if (tag.properties.Major != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Major.value), Resources.UcTagBleConfigureNfc_ltbMajor, tag.properties.Major);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbMajor, component);
                    }
                }
                // MINOR
                if (tag.properties.Minor != null)
                {
                    UserControl component = getComponent(getType(tag.properties.Minor.value), Resources.UcTagBleConfigureNfc_ltbMinor, tag.properties.Minor);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltbMinor, component);
                    }
                }
                // POWER
                if (tag.properties.Pwr != null)
                {
                    // Pwr uses a WLE-specific power label, distinct from the Power key used by the
                    // LoRa overload.
                    UserControl component = getComponent(getType(tag.properties.Pwr.value), Resources.UcTagBleConfigureNfc_ltb100WlePower, tag.properties.Pwr);
                    if (component != null)
                    {
                        componets.Add(Resources.UcTagBleConfigureNfc_ltb100WlePower, component);
                    }
                }

            }
            // As in the LoRa overload, the result holds only the items that were present and for
            // which getComponent returned a control. With an empty title and every item null it is
            // empty.
            return componets;
        }
    }
}

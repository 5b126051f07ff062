using System;
using System.Collections;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability
{
    /// <summary>
    /// Moves between a tag configuration of any technology and its interoperable view.
    /// </summary>
    public static class InteroperableTagFactory
    {
        /// <summary>
        /// The interoperable view of a configuration (a model or its JSON); null for an unknown
        /// one.
        /// </summary>
        public static JalnotorBaseTag GetBaseTag(object tag)
        {
            // A JSON string is turned into its model first, so both kinds of input take the same
            // mapping below.
            if (tag is string json) tag = TagFactory.getInstance().getConfig(json);
            // An interoperable view is returned as it is, and null input gives null.
            if (tag == null || tag is JalnotorBaseTag) return tag as JalnotorBaseTag;

            // The view keeps the whole configuration as JSON, which GetFromBaseTag reads back. The
            // fields set below expose only part of it.
            JalnotorBaseTag b = new JalnotorBaseTag { configuration = TagFactory.getInstance().getJson(tag) };
            b.properties.isEnable = TagFactory.getInstance().getEnableState(tag, null);
            switch (tag)
            {
                case TagElasonBase t:
                    // Missing properties are read as empty, so each naming field below comes out
                    // null rather than failing.
                    ElasonGenericProperties p = t.properties ?? new ElasonGenericProperties();
                    b.properties.naming.name = property("name", p.name);
                    b.properties.naming.wirepasIdentifiant = property("indentifiant_wp", p.indentifiant_wp);
                    b.properties.naming.virtualMacAddress = property("virtual_mac_address", p.virtual_mac_address);
                    b.networkAddress = property(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkAddress.Value, p.network_address);
                    b.networkChannel = property(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkChannel.Value, p.network_channel);
                    if (t.security != null)
                    {
                        b.nfcInfos = new JalnotorNfcInfos
                        {
                            NfcPassword = t.security.password_authenticate_ro?.value?.ToString(),
                            NfcPack = t.security.pack_authenticate_ro?.value?.ToString()
                        };
                    }
                    // For an Elason tag the custom frame is always set, even when the
                    // configuration has no frame; its members are then null.
                    b.customFrame = new JalnotorCustomFrameInfos { Buffer = t.custom_frame?.value?.ToString(), BleFrameType = property("ble_frame_type", p.ble_frame_type) };
                    if (t.production?.production_cold_chain_mode?.value != null)
                    {
                        // Only the text "1" counts as cold chain on, so "1" gives true and "0",
                        // "true" or "2" give false.
                        b.production = new JalnotorProductionInfos { ColdChainMode = t.production.production_cold_chain_mode.value.ToString().Equals("1") };
                    }
                    readSensors(b, p.simultaneous_sensor_config?.value);
                    break;
                // TagBleBase300 derives from TagBleBase200 and so also lands here.
                case TagBleBase200 t:
                    b.properties.naming.name = property("Name", t.properties?.Name);
                    break;
                case TagWle t:
                    b.properties.naming.name = property("Name", t.properties?.Name);
                    b.properties.naming.wirepasIdentifiant = property("Id", t.properties?.Id);
                    b.networkAddress = property(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkAddress.Value, t.properties?.Add);
                    b.networkChannel = property(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkChannel.Value, t.properties?.Chan);
                    break;
                case TagQp t:
                    b.properties.naming.name = property("Name", t.properties?.Name);
                    b.properties.naming.virtualMacAddress = property("MacAddr", t.properties?.MacAddr);
                    break;
                case TagLora t:
                    b.properties.naming.name = property("Name", t.properties?.Name);
                    break;
                // No other configuration type has an interoperable view.
                default:
                    return null;
            }
            return b;
        }

        /// <summary>
        /// The configuration an interoperable view was read from, with the view's enable state,
        /// naming, NFC protection, custom frame and production data written into it; null when
        /// the view holds no configuration.
        /// </summary>
        public static object GetFromBaseTag(JalnotorBaseTag b)
        {
            if (b?.configuration == null) return null;
            object tag = TagFactory.getInstance().getConfig(b.configuration);
            if (tag == null) return null;
            // The enable state is written only when the view sets it. A null keeps the
            // configuration's own state.
            if (b.properties?.isEnable != null) TagFactory.getInstance().setTagEnableState(tag, null, b.properties.isEnable.Value);
            JalnotorNamingProperties naming = b.properties?.naming;

            // Each write below keeps the configuration's field when the view's property is null or
            // holds null, so a partial view changes only what it sets.
            switch (tag)
            {
                case TagElasonBase t:
                    // The properties object is created first so the writes below have somewhere to
                    // go.
                    if (t.properties == null) t.properties = new ElasonGenericProperties();
                    t.properties.name = write(t.properties.name, naming?.name);
                    t.properties.indentifiant_wp = write(t.properties.indentifiant_wp, naming?.wirepasIdentifiant);
                    t.properties.virtual_mac_address = write(t.properties.virtual_mac_address, naming?.virtualMacAddress);
                    t.properties.network_address = write(t.properties.network_address, b.networkAddress);
                    t.properties.network_channel = write(t.properties.network_channel, b.networkChannel);
                    if (b.nfcInfos != null)
                    {
                        if (t.security == null) t.security = new ElasonSecurityProperties();
                        // A null password or pack leaves the stored one in place; the security
                        // object is still created.
                        t.security.password_authenticate_ro = write(t.security.password_authenticate_ro, new JalnotorPropertyObject(null, b.nfcInfos.NfcPassword));
                        t.security.pack_authenticate_ro = write(t.security.pack_authenticate_ro, new JalnotorPropertyObject(null, b.nfcInfos.NfcPack));
                    }
                    if (b.customFrame != null)
                    {
                        t.custom_frame = write(t.custom_frame, new JalnotorPropertyObject(null, b.customFrame.Buffer));
                        t.properties.ble_frame_type = write(t.properties.ble_frame_type, b.customFrame.BleFrameType);
                    }
                    if (b.production?.ColdChainMode != null)
                    {
                        if (t.production == null) t.production = new ElasonProductionProperties();
                        // Cold chain is stored as 1 or 0, and GetBaseTag reads this back through
                        // its "1" test.
                        t.production.production_cold_chain_mode = write(t.production.production_cold_chain_mode, new JalnotorPropertyObject(null, b.production.ColdChainMode.Value ? 1 : 0));
                    }
                    break;
                case TagBleBase200 t:
                    // A missing properties object is created with the tag's own type, the derived
                    // one for TagBleBase300.
                    if (t.properties == null) t.properties = t is TagBleBase300 ? new TagBleBase300.TagBleBase300_properties() : new GenericProperties();
                    t.properties.Name = write(t.properties.Name, naming?.name);
                    break;
                case TagWle t:
                    if (t.properties == null) t.properties = new TagWle.TagWle_properties();
                    t.properties.Name = write(t.properties.Name, naming?.name);
                    t.properties.Id = write(t.properties.Id, naming?.wirepasIdentifiant);
                    t.properties.Add = write(t.properties.Add, b.networkAddress);
                    t.properties.Chan = write(t.properties.Chan, b.networkChannel);
                    break;
                case TagQp t:
                    if (t.properties == null) t.properties = new TagQp.Properties();
                    t.properties.Name = write(t.properties.Name, naming?.name);
                    t.properties.MacAddr = write(t.properties.MacAddr, naming?.virtualMacAddress);
                    break;
                case TagLora t:
                    if (t.properties == null) t.properties = new TagLora.TagLora_properties();
                    t.properties.Name = write(t.properties.Name, naming?.name);
                    break;
            }
            // A configuration of any other type comes back with only its enable state applied.
            return tag;
        }

        /// <summary>
        /// The key names the field in the view. An absent field gives no property at all, and a
        /// field holding null gives a property with a null value.
        /// </summary>
        private static JalnotorPropertyObject property(string key, JsonField field)
        {
            return field == null ? null : new JalnotorPropertyObject(key, field.value);
        }

        /// <summary>
        /// The field with the property's value; the field as it was when the property is not set.
        /// </summary>
        private static JsonField write(JsonField field, JalnotorPropertyObject property)
        {
            // A null value counts as not set, so a view cannot clear a configuration field.
            if (property?.value == null) return field;
            if (field == null) field = new JsonField();
            field.value = property.value;
            return field;
        }

        /// <summary>
        /// The sensor formats a simultaneous sensor configuration names (list of format names, the
        /// first one active).
        /// </summary>
        private static void readSensors(JalnotorBaseTag b, object config)
        {
            // Anything but a list, null included, leaves the sensor list empty.
            if (!(config is IList list)) return;
            foreach (object o in list)
            {
                // Names match without regard to case. Null items and names that are no format are
                // skipped and never take the active place. With an unknown name followed by two
                // formats, the first of those two formats is active.
                if (o != null && Enum.TryParse(o.ToString(), true, out SensorFormats format))
                {
                    b.sensor.SimultSensorConfig.Add(new JalnotorSimultSensor { sensor = format, isActive = b.sensor.SimultSensorConfig.Count == 0 });
                }
            }
        }
    }
}

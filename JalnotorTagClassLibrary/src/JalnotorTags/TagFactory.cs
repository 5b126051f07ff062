using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common;
using JalnotorTagClassLibrary.JalnotorTags.Lora;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V200;
using Newtonsoft.Json.Linq;

namespace JalnotorTagClassLibrary.JalnotorTags
{
    /// <summary>
    /// Reads a tag's JSON configuration (and values) into its model and writes it back, and the
    /// operations the programs run on any tag: version and technology, enable state, production
    /// password, value checks.
    ///
    /// A configuration is one of:
    /// - an Elason configuration (TagElasonBase): it has "version_firm" or "version_elason";
    /// - a titled configuration: "title" is the firmware version and "info" the firmware key
    ///   (BLE_x.y.z, WLE_x.y.z, LORA_x.y.z, or the Quuppa target key), parameters are JsonFields;
    /// - a schema configuration (TagBleConfig, TagWleConfig, TagLoraConfig) whose values come
    ///   apart in the values JSON.
    /// </summary>
    public class TagFactory
    {
        private static TagFactory m_oInstance;

        private TagFactory()
        {
        }

        public static TagFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new TagFactory();
            return m_oInstance;
        }

        #region JSON

        /// <summary>
        /// The JSON form of a configuration (a string is returned as it is).
        /// </summary>
        public string getJson(object o)
        {
            if (o == null) return string.Empty;
            if (o is string s) return s;
            return JsonTools.toJson(o);
        }

        /// <summary>
        /// True when the JSON is an Elason configuration.
        /// </summary>
        public bool isElason(string json)
        {
            JObject o = parse(json);
            return o != null && (o["version_firm"] != null || o["version_elason"] != null);
        }

        /// <summary>
        /// The models of a configuration and of its values; (null, null) when the configuration is
        /// not one this library knows. Titled and Elason configurations hold their values: Item2 is
        /// then the values JSON read with the same model, or null when there is none.
        /// </summary>
        public Tuple<object, object> getTagProperties(string config, string values)
        {
            object oConfig = getConfig(config);
            object oValues = null;
            if (oConfig != null && !string.IsNullOrWhiteSpace(values))
            {
                if (oConfig is TagBleConfig) oValues = read(values, typeof(TagBleValues));
                else if (oConfig is TagWleConfig wleConfig) oValues = read(values, getWleValuesType(wleConfig));
                else if (oConfig is TagLoraConfig) oValues = read(values, typeof(TagLoraValues));
                else if (parse(values) != null) oValues = read(values, oConfig.GetType());
            }
            return new Tuple<object, object>(oConfig, oValues);
        }

        /// <summary>
        /// The values model of a Wirepas schema: V006 when it describes the node settings
        /// (noderole, networkID), V101 when it has v101_class, else V100.
        /// </summary>
        private static Type getWleValuesType(TagWleConfig config)
        {
            TagWleConfig.TagWleConfig_properties p = config.properties;
            if (p?.noderole != null || p?.networkID != null) return typeof(TagWleValuesV006);
            if (p?.v101_class != null) return typeof(TagWleValuesV101);
            return typeof(TagWleValuesV100);
        }

        /// <summary>
        /// The model of a configuration JSON; null when it is not one this library knows.
        /// </summary>
        public object getConfig(string config)
        {
            JObject o = parse(config);
            if (o == null) return null;
            if (o["version_firm"] != null || o["version_elason"] != null) return read<TagElasonBase>(config);

            string info = o["info"]?.Type == JTokenType.String ? (string)o["info"] : null;
            string title = o["title"]?.Type == JTokenType.String ? (string)o["title"] : null;
            if (info != null)
            {
                if (info.Equals(TagQpFactory.KEY_TARGET_FIRMWARE) || info.StartsWith("QP_")) return read<TagQp>(config);
                if (TagBleFactory.getInstance().getVersionFromKey(info) != null)
                {
                    string version = TagBleFactory.getInstance().getVersionFromKey(info);
                    return TagVersionFactory.compareVersions(version, TagBleFactory.KEY_VERSION_3_0_0) >= 0 ? (object)read<TagBleBase300>(config) : read<TagBle>(config);
                }
                if (TagWleFactory.getInstance().getVersionFromKey(info) != null)
                {
                    string version = TagWleFactory.getInstance().getVersionFromKey(info);
                    return TagVersionFactory.compareVersions(version, TagWleFactory.KEY_VERSION_2_1_0) >= 0 ? (object)read<TagWleV210>(config) : read<TagWle>(config);
                }
                if (TagLoraFactory.getInstance().getVersionFromKey(info) != null) return read<TagLora>(config);
            }

            if (o["properties"] is JObject props)
            {
                if (props["networkID"] != null || props["noderole"] != null) return read<TagWleConfigV006>(config);
                if (props["v100_id"] != null) return read<TagWleConfig>(config);
                if (props["lora_dr_mode"] != null || props["tag_address"] != null) return read<TagLoraConfig>(config);
                if (title == null && info == null) return read<TagBleConfig>(config);
            }
            return null;
        }

        private static T read<T>(string json)
        {
            return (T)read(json, typeof(T));
        }

        /// <summary>
        /// The JSON read with the model; null when it does not fit it.
        /// </summary>
        private static object read(string json, Type type)
        {
            try
            {
                return JsonTools.fromJson(json, type);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        private static JObject parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            try
            {
                return JToken.Parse(json) as JObject;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        #endregion

        #region Identification

        /// <summary>
        /// The firmware version a configuration was written for; an empty string when unknown.
        /// </summary>
        public string getTagVersion(object tag)
        {
            switch (tag)
            {
                case TagElasonBase t: return t.version_firm?.value?.ToString() ?? string.Empty;
                case TagJsonBase t: return t.title ?? string.Empty;
                case TagBleConfig t: return t.FirmwareVersion ?? string.Empty;
                case TagWleConfig t: return t.FirmwareVersion ?? t.Title ?? string.Empty;
                case TagLoraConfig t: return t.FirmwareVersion ?? string.Empty;
                case string s: return getTagVersion(getConfig(s));
                default: return string.Empty;
            }
        }

        public JalnotorTagTechno getTagTechno(object tag)
        {
            switch (tag)
            {
                case TagElasonBase t: return t.getTechno();
                case TagBleBase200 _: return JalnotorTagTechno.Ble;
                case TagBleConfig _: return JalnotorTagTechno.Ble;
                case TagWle _: return JalnotorTagTechno.Wirepas;
                case TagWleConfig _: return JalnotorTagTechno.Wirepas;
                case TagLora _: return JalnotorTagTechno.LORA;
                case TagLoraConfig _: return JalnotorTagTechno.LORA;
                case TagQp _: return JalnotorTagTechno.Quuppa;
                case string s: return getTagTechno(getConfig(s));
                default: return JalnotorTagTechno.UNKNOW;
            }
        }

        /// <summary>
        /// The firmware release (FW_RS) a configuration carries; an empty string when none.
        /// </summary>
        public string getTagFwRs(object tag)
        {
            switch (tag)
            {
                case TagBleBase300 t: return t.FW_RS ?? string.Empty;
                case TagWle t: return t.FW_RS ?? string.Empty;
                case TagQp t: return t.FW_RS ?? string.Empty;
                case TagElasonBase t: return t.release_state?.value?.ToString() ?? string.Empty;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// A configuration with the default values of a firmware version; null for an unknown one.
        /// </summary>
        public object createInstance(JalnotorTagTechno techno, string version)
        {
            switch (techno)
            {
                case JalnotorTagTechno.Ble: return TagBleFactory.getInstance().createInstance(version);
                case JalnotorTagTechno.Wirepas: return TagWleFactory.getInstance().createInstance(version);
                case JalnotorTagTechno.LORA: return TagLoraFactory.getInstance().createInstance(version);
                case JalnotorTagTechno.Quuppa: return TagQpFactory.getInstance().createInstance(version);
                default: return null;
            }
        }

        /// <summary>
        /// The values a list parameter can take (key as in the configuration forms): LoRa
        /// sensors, BLE advertising channels, Elason sensor formats and Wirepas roles; none for
        /// another key.
        /// </summary>
        public List<object> getAvailableParameters(string key)
        {
            if (TagLoraConstants.KEY_TAG_LORA_SENSORS.Equals(key)) return new List<object>(TagLoraConstants.AVAILABLE_SENSORS);
            if (Elason.TagElasonConstants.KEY_TAG_BLE_TX_CHANNELS.Equals(key)) return new List<object> { 37, 38, 39 };
            if (Elason.TagElasonConstants.KEY_TAG_SENSOR_FORMAT.Equals(key))
            {
                List<object> formats = new List<object>();
                foreach (System.Reflection.FieldInfo f in typeof(Elason.Identifiants.ID2s.Formats).GetFields()) formats.Add(f.GetValue(null));
                return formats;
            }
            if (Elason.TagElasonConstants.KEY_TAG_WP_ROLE.Equals(key))
            {
                List<object> roles = new List<object>();
                foreach (EnuTagRole role in Enum.GetValues(typeof(EnuTagRole))) if (role != EnuTagRole.Unknown) roles.Add(TagRoleTranslate.getTranslated(role));
                return roles;
            }
            return new List<object>();
        }

        #endregion

        #region Enable state

        /// <summary>
        /// Whether the tag is enabled: its enable parameter is 1 (or true); null when the
        /// configuration has no enable parameter.
        /// </summary>
        public bool? getEnableState(object config, object values)
        {
            switch (config)
            {
                case TagElasonBase t: return toBool(t.properties?.enable?.value);
                case TagBleBase200 t: return toBool(t.properties?.EN?.value);
                case TagWle t: return toBool(t.properties?.EN?.value);
                case TagLora t: return toBool(t.properties?.EN?.value);
                case TagQp t: return toBool(t.properties?.EN?.value);
                case TagBleConfig _: return (values as TagBleValues)?.enable;
                case TagWleConfig _: return (values as TagWleValues)?.enable;
                case TagLoraConfig _: return (values as TagLoraValues)?.enable;
                default: return null;
            }
        }

        /// <summary>
        /// The configuration and values with the enable parameter set to the state (1 or 0 in a
        /// JsonField, true or false in values). The objects given are changed and returned; a
        /// configuration given as JSON is first read into its models.
        /// </summary>
        public Tuple<object, object> setTagEnableState(object config, object values, bool state)
        {
            if (config is string json)
            {
                Tuple<object, object> pair = getTagProperties(json, values as string);
                config = pair.Item1;
                values = pair.Item2;
            }
            int iState = state ? 1 : 0;
            switch (config)
            {
                case TagElasonBase t:
                    if (t.properties == null) t.properties = new ElasonGenericProperties();
                    if (t.properties.enable == null) t.properties.enable = new JsonField();
                    t.properties.enable.value = iState;
                    break;
                case TagBle t:
                    t.setProperty(EnuTagFields.Enable, EnuJsonProperty.VALUE, iState);
                    break;
                case TagBleBase200 t:
                    if (t.properties == null) t.properties = new GenericProperties();
                    if (t.properties.EN == null) t.properties.EN = new JsonField();
                    t.properties.EN.value = iState;
                    break;
                case TagWle t:
                    t.setProperty(EnuTagFields.Enable, EnuJsonProperty.VALUE, iState);
                    break;
                case TagLora t:
                    t.setProperty(EnuTagFields.Enable, EnuJsonProperty.VALUE, iState);
                    break;
                case TagQp t:
                    t.setProperty(EnuTagQpFields.Enable, EnuJsonProperty.VALUE, iState);
                    break;
            }
            if (values is TagBleValues bv) bv.enable = state;
            if (values is TagWleValues wv) wv.enable = state;
            if (values is TagLoraValues lv) lv.enable = state;
            return new Tuple<object, object>(config, values);
        }

        private static bool? toBool(object value)
        {
            if (value == null) return null;
            if (value is bool b) return b;
            string s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d == 1;
            return false;
        }

        #endregion

        #region Production password

        /// <summary>
        /// Prepares the production password for writing: a configuration whose production
        /// password is set (in clear) gets it replaced by its hash (SHA-256, hexadecimal), which
        /// the tag checks at its first write; an already hashed password is kept.
        /// </summary>
        public Tuple<object, object> manageProductionPassword(Tuple<object, object> pair)
        {
            if (pair == null) return null;
            if (pair.Item1 is TagBleBase300 ble && ble.production != null && mustHash(ble.production.PWD))
            {
                ble.production.PWD = hashPassword(ble.production.PWD.ToString());
            }
            else if (pair.Item1 is TagQp qp && qp.production != null && mustHash(qp.production.PWD))
            {
                qp.production.PWD = hashPassword(qp.production.PWD.ToString());
            }
            else if (pair.Item1 is TagElasonBase elason && elason.production?.production_password != null && mustHash(elason.production.production_password.value))
            {
                elason.production.production_password.value = hashPassword(elason.production.production_password.value.ToString());
            }
            return pair;
        }

        public static string hashPassword(string password)
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(password));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }

        private static bool mustHash(object password)
        {
            string s = password?.ToString();
            return !string.IsNullOrEmpty(s) && !isPasswordHash(s);
        }

        private static bool isPasswordHash(string s)
        {
            if (s.Length != 64) return false;
            foreach (char c in s)
            {
                if (!Uri.IsHexDigit(c)) return false;
            }
            return true;
        }

        #endregion

        #region Value check

        /// <summary>
        /// Checks a parameter value against its field: with items, the value (each element of a
        /// list value) must be one of them; with bounds, a number must lie within them and a text
        /// must have a length within them. A null value never matches.
        /// </summary>
        public bool matchValue(string tag, object value, object min = null, object max = null, object items = null)
        {
            if (value == null) return false;
            if (value is string sv && string.IsNullOrEmpty(sv)) return false;

            List<object> elements = new List<object>();
            if (value is IList list && !(value is string)) foreach (object o in list) elements.Add(o);
            else elements.Add(value);

            List<string> allowed = null;
            if (items is IEnumerable enumerable && !(items is string))
            {
                allowed = new List<string>();
                foreach (object o in enumerable) allowed.Add(toText(o));
                if (allowed.Count == 0) allowed = null;
            }

            double? dMin = toNumber(min);
            double? dMax = toNumber(max);
            foreach (object element in elements)
            {
                if (allowed != null && !allowed.Contains(toText(element))) return false;
                if (dMin == null && dMax == null) continue;

                double? number = toNumber(element);
                double measure;
                if (number != null) measure = number.Value;
                else if (element is string s) measure = s.Length;
                else return false;

                if (dMin != null && measure < dMin.Value) return false;
                if (dMax != null && measure > dMax.Value) return false;
            }
            return true;
        }

        private static string toText(object o)
        {
            if (o is bool b) return b ? "1" : "0";
            return Convert.ToString(o, CultureInfo.InvariantCulture)?.Trim();
        }

        private static double? toNumber(object o)
        {
            if (o == null) return null;
            if (o is bool b) return b ? 1 : 0;
            if (o is IConvertible && !(o is string))
            {
                try { return Convert.ToDouble(o, CultureInfo.InvariantCulture); } catch (FormatException) { return null; }
            }
            string s = o.ToString().Trim();
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            return null;
        }

        #endregion
    }
}

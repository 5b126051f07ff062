using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Common.Items;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;

using Newtonsoft.Json;

namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// Builds the configuration panels of a tag from its configuration object, and writes the
    /// panels' values back into it. Each parameter the configuration holds (directly or in a
    /// nested object), as a JsonField or as a schema entry (ObjectValue) whose value sits in the
    /// values object, becomes one NfcConfigurationDisplayItem, keyed by its JSON name,
    /// grouped in sections: the security, production, data logger and calibration groups of a
    /// configuration form their own panels (getSecurityUI, getProuctionUI, getDataLoggerUI,
    /// getCalibrationUI), every other field goes to the main panel (getUI), in the Elason section
    /// of its key for an Elason tag and in the general section otherwise.
    /// </summary>
    public class TagFactoryWrapper
    {
        private enum EnuGroup { main, security, production, datalogger, calibration }

        /// <summary>
        /// A nested object whose member name contains one of these words belongs to that group.
        /// </summary>
        private static readonly Dictionary<EnuGroup, string[]> s_dicGroupWords = new Dictionary<EnuGroup, string[]>
        {
            { EnuGroup.security, new[] { "security" } },
            { EnuGroup.production, new[] { "production" } },
            { EnuGroup.datalogger, new[] { "datalogger", "data_logger", "logger" } },
            { EnuGroup.calibration, new[] { "calibration", "calib" } },
        };

        /// <summary>
        /// Section of each additional panel.
        /// </summary>
        private static readonly Dictionary<EnuGroup, string> s_dicGroupSections = new Dictionary<EnuGroup, string>
        {
            { EnuGroup.security, TagFactoryBluetoothWrapper.KEY_SECTION_SECURITY },
            { EnuGroup.production, TagFactoryBluetoothWrapper.KEY_SECTION_PRODUCTION },
            { EnuGroup.datalogger, TagFactoryBluetoothWrapper.KEY_SECTION_DATA_LOGGER },
            { EnuGroup.calibration, TagFactoryBluetoothWrapper.KEY_SECTION_CALIBRATION },
        };

        /// <summary>
        /// One JsonField found in a configuration.
        /// </summary>
        private class FieldEntry
        {
            public string Key;
            public JsonField Field;
            public EnuGroup Group;
            /// <summary>
            /// Stores an edited value where the tag's data keeps it.
            /// </summary>
            public Action<object> Apply;
        }

        private static readonly object s_oLock = new object();
        private static TagFactoryWrapper s_instance;

        /// <summary>
        /// Values object handed with each configuration to getUI, given back by getFromUI.
        /// </summary>
        private readonly ConditionalWeakTableValues m_values = new ConditionalWeakTableValues();

        private TagFactoryWrapper()
        {
        }

        public static TagFactoryWrapper getInstance()
        {
            lock (s_oLock)
            {
                if (s_instance == null)
                {
                    s_instance = new TagFactoryWrapper();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// One configuration row for the field, named after its key, showing the field's value,
        /// bounds and items with the editor of the given type; bLocked makes it read only.
        /// </summary>
        public object getDisplayItem(string key, EnuDisplayType type, JsonField field, bool bLocked, Window owner)
        {
            NfcConfigurationDisplayItem item = new NfcConfigurationDisplayItem(owner);
            item.updateKey(key);
            item.setDisplayName(TagBleConstants.getLocalizedParameterName(key));
            // The values are shown first: updateType builds its editor from them.
            item.updateUI(field);
            item.updateType(type);
            if (bLocked)
            {
                item.lockConfigurationItem();
            }
            return item;
        }

        /// <summary>
        /// Display type of a field, from its value: a list of allowed values gives a choice, a
        /// boolean a switch, a list value an array editor, numbers and texts their text editors.
        /// </summary>
        public static EnuDisplayType getDisplayType(JsonField field)
        {
            object value = field?.value;
            if (value is bool)
            {
                return EnuDisplayType.type_bool;
            }
            if (field?.items != null && field.items.Count > 0)
            {
                return field.items.All(item => isInteger(item)) ? EnuDisplayType.type_int_array : EnuDisplayType.type_string_array;
            }
            if (value is IList)
            {
                return EnuDisplayType.type_elason_array;
            }
            if (isInteger(value))
            {
                return EnuDisplayType.type_int;
            }
            if (value is double || value is float || value is decimal)
            {
                return EnuDisplayType.type_double;
            }
            return EnuDisplayType.type_string;
        }

        private static bool isInteger(object value)
        {
            return value is long || value is int || value is short || value is byte || value is uint || value is ulong || value is ushort || value is sbyte;
        }

        public Dictionary<string, List<NfcConfigurationDisplayItem>> getUI(object config, object values, Window owner)
        {
            m_values.set(config, values);
            return getUI(config, EnuGroup.main, owner);
        }

        public Dictionary<string, List<NfcConfigurationDisplayItem>> getSecurityUI(object config, object values, Window owner)
        {
            m_values.set(config, values);
            return getUI(config, EnuGroup.security, owner);
        }

        public Dictionary<string, List<NfcConfigurationDisplayItem>> getProuctionUI(object config, object values, Window owner)
        {
            m_values.set(config, values);
            return getUI(config, EnuGroup.production, owner);
        }

        public Dictionary<string, List<NfcConfigurationDisplayItem>> getDataLoggerUI(object config, object values, Window owner)
        {
            m_values.set(config, values);
            return getUI(config, EnuGroup.datalogger, owner);
        }

        public Dictionary<string, List<NfcConfigurationDisplayItem>> getCalibrationUI(object config, object values, Window owner)
        {
            m_values.set(config, values);
            return getUI(config, EnuGroup.calibration, owner);
        }

        /// <summary>
        /// Writes the value of each row into the field of the same key in the configuration (and
        /// in its values object when it holds that key); a row whose value cannot be read keeps
        /// the field as it was. Gives the configuration and its values object.
        /// </summary>
        public Tuple<object, object> getFromUI(object config, Dictionary<string, List<NfcConfigurationDisplayItem>> components)
        {
            object values = m_values.get(config);
            if (config != null && components != null)
            {
                List<FieldEntry> fields = getFields(config, values);
                foreach (List<NfcConfigurationDisplayItem> section in components.Values)
                {
                    foreach (NfcConfigurationDisplayItem item in section)
                    {
                        string strKey = item.Tag?.ToString();
                        JsonField edited = item.getJsonfield();
                        if (strKey == null || edited == null || edited.value == null)
                        {
                            continue;
                        }
                        foreach (FieldEntry entry in fields.Where(e => e.Key.Equals(strKey)))
                        {
                            entry.Apply(edited.value);
                        }
                    }
                }
            }
            return new Tuple<object, object>(config, values);
        }

        private Dictionary<string, List<NfcConfigurationDisplayItem>> getUI(object config, EnuGroup group, Window owner)
        {
            Dictionary<string, List<NfcConfigurationDisplayItem>> sections = new Dictionary<string, List<NfcConfigurationDisplayItem>>();
            bool bElason = config is TagElasonBase;
            foreach (FieldEntry entry in getFields(config, m_values.get(config)).Where(e => e.Group.Equals(group)))
            {
                string strSection;
                if (!group.Equals(EnuGroup.main))
                {
                    strSection = s_dicGroupSections[group];
                }
                else if (bElason)
                {
                    strSection = TagFactoryElasonWrapper.getSection(entry.Key);
                }
                else
                {
                    strSection = TagFactoryElasonWrapper.KEY_SECTION_GENERAL;
                }

                if (!sections.ContainsKey(strSection))
                {
                    sections.Add(strSection, new List<NfcConfigurationDisplayItem>());
                }
                sections[strSection].Add((NfcConfigurationDisplayItem)getDisplayItem(entry.Key, getDisplayType(entry.Field), entry.Field, false, owner));
            }
            return sections;
        }

        /// <summary>
        /// Every parameter of the configuration and of the objects it holds, in declaration order:
        /// a JsonField holds its value itself (as does the same key's JsonField in the values
        /// object); a schema entry (ObjectValue) takes its value from the values object's member of
        /// the same name, or its default value when there is none.
        /// </summary>
        private static List<FieldEntry> getFields(object config, object values)
        {
            List<FieldEntry> fields = new List<FieldEntry>();
            collect(config, EnuGroup.main, fields, 0, values);
            List<FieldEntry> valueFields = new List<FieldEntry>();
            collect(values, EnuGroup.main, valueFields, 0, null);
            foreach (FieldEntry field in fields)
            {
                List<FieldEntry> sameKey = valueFields.Where(v => v.Key.Equals(field.Key)).ToList();
                if (sameKey.Count > 0)
                {
                    Action<object> apply = field.Apply;
                    field.Apply = value => { apply(value); sameKey.ForEach(v => v.Apply(value)); };
                }
            }
            return fields;
        }

        /// <summary>
        /// Row of a schema entry: value from the values object when it holds the member, bounds,
        /// default and allowed values from the schema. An edited value is stored back in the
        /// values object's member, converted to its type.
        /// </summary>
        private static FieldEntry getSchemaEntry(string strKey, ObjectValue schema, EnuGroup group, object values)
        {
            JsonField field = new JsonField
            {
                value = schema.default_value,
                init = schema.default_value,
                minimum = schema.minimum,
                maximum = schema.maximum,
                items = (schema.enumeration != null && schema.enumeration.Count > 0) ? new List<object>(schema.enumeration) : null,
            };
            FieldEntry entry = new FieldEntry { Key = strKey, Field = field, Group = group, Apply = value => field.value = value };

            MemberInfo member = values?.GetType().GetMember(strKey, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
            if (member is FieldInfo valueField)
            {
                field.value = valueField.GetValue(values);
                entry.Apply = value => { field.value = value; valueField.SetValue(values, convert(value, valueField.FieldType)); };
            }
            else if (member is PropertyInfo valueProperty && valueProperty.CanRead && valueProperty.CanWrite)
            {
                field.value = valueProperty.GetValue(values);
                entry.Apply = value => { field.value = value; valueProperty.SetValue(values, convert(value, valueProperty.PropertyType)); };
            }
            return entry;
        }

        private static object convert(object value, Type target)
        {
            if (value == null || target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target == typeof(bool) && value is string strBool && long.TryParse(strBool, out long lBool))
            {
                return lBool != 0;
            }
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        private const int I_MAX_DEPTH = 4;

        private static void collect(object source, EnuGroup group, List<FieldEntry> fields, int iDepth, object values)
        {
            if (source == null || iDepth > I_MAX_DEPTH)
            {
                return;
            }
            foreach (MemberInfo member in source.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                if (member is FieldInfo field)
                {
                    value = field.GetValue(source);
                }
                else if (member is PropertyInfo property && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    value = property.GetValue(source);
                }
                else
                {
                    continue;
                }
                if (value == null || member.GetCustomAttribute<JsonIgnoreAttribute>() != null)
                {
                    continue;
                }

                string strKey = member.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? member.Name;
                if (value is JsonField jsonField)
                {
                    fields.Add(new FieldEntry { Key = strKey, Field = jsonField, Group = group, Apply = edited => jsonField.value = edited });
                }
                else if (value is ObjectValue schema)
                {
                    fields.Add(getSchemaEntry(strKey, schema, group, values));
                }
                else if (isModel(value))
                {
                    EnuGroup childGroup = group;
                    if (group.Equals(EnuGroup.main))
                    {
                        foreach (KeyValuePair<EnuGroup, string[]> words in s_dicGroupWords)
                        {
                            if (words.Value.Any(word => strKey.ToLowerInvariant().Contains(word)))
                            {
                                childGroup = words.Key;
                                break;
                            }
                        }
                    }
                    collect(value, childGroup, fields, iDepth + 1, values);
                }
            }
        }

        /// <summary>
        /// Objects of the tag model library (not texts, numbers or collections) are searched for
        /// fields.
        /// </summary>
        private static bool isModel(object value)
        {
            Type type = value.GetType();
            return type.IsClass && !(value is string) && !(value is IEnumerable) &&
                type.Namespace != null && type.Namespace.StartsWith("JalnotorTagClassLibrary");
        }

        /// <summary>
        /// Values object of each configuration object, held no longer than the configuration.
        /// </summary>
        private class ConditionalWeakTableValues
        {
            private readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object[]> m_table =
                new System.Runtime.CompilerServices.ConditionalWeakTable<object, object[]>();

            public void set(object config, object values)
            {
                if (config == null)
                {
                    return;
                }
                m_table.Remove(config);
                m_table.Add(config, new[] { values });
            }

            public object get(object config)
            {
                if (config != null && m_table.TryGetValue(config, out object[] values))
                {
                    return values[0];
                }
                return null;
            }
        }
    }
}

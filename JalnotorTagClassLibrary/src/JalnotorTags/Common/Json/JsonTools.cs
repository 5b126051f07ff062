using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Json
{
    /// <summary>
    /// JSON reading and writing shared by the tag models, and access to their JsonField members
    /// by JSON name.
    /// </summary>
    public static class JsonTools
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Converters = { new StringEnumConverter() }
        };

        public static string toJson(object o)
        {
            return JsonConvert.SerializeObject(o, Formatting.None, Settings);
        }

        public static T fromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public static object fromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, Settings);
        }

        /// <summary>
        /// A deep copy made through the JSON form.
        /// </summary>
        public static T copy<T>(T o)
        {
            if (o == null) return default(T);
            return (T)JsonConvert.DeserializeObject(toJson(o), o.GetType(), Settings);
        }

        /// <summary>
        /// The member of o written under the given JSON name (field or property), or null.
        /// </summary>
        public static MemberInfo findMember(object o, string jsonName)
        {
            if (o == null || jsonName == null) return null;
            foreach (MemberInfo m in o.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!(m is FieldInfo) && !(m is PropertyInfo)) continue;
                JsonPropertyAttribute attr = m.GetCustomAttribute<JsonPropertyAttribute>();
                string name = attr?.PropertyName ?? m.Name;
                if (name.Equals(jsonName)) return m;
            }
            return null;
        }

        public static object getMember(object o, string jsonName)
        {
            MemberInfo m = findMember(o, jsonName);
            if (m is FieldInfo f) return f.GetValue(o);
            if (m is PropertyInfo p) return p.GetValue(o);
            return null;
        }

        public static bool setMember(object o, string jsonName, object value)
        {
            MemberInfo m = findMember(o, jsonName);
            if (m is FieldInfo f) { f.SetValue(o, value); return true; }
            if (m is PropertyInfo p && p.CanWrite) { p.SetValue(o, value); return true; }
            return false;
        }

        /// <summary>
        /// Sets one property of the JsonField that properties holds under jsonName, creating the
        /// field when it is missing. Returns false when properties has no such member.
        /// </summary>
        public static bool setField(object properties, string jsonName, EnuJsonProperty property, object value)
        {
            MemberInfo m = findMember(properties, jsonName);
            if (m == null) return false;
            JsonField field = getMember(properties, jsonName) as JsonField;
            if (field == null)
            {
                field = new JsonField();
                setMember(properties, jsonName, field);
            }
            field.set(property, value);
            return true;
        }

        public static JsonField getField(object properties, string jsonName)
        {
            return getMember(properties, jsonName) as JsonField;
        }
            /// <summary>
        /// True when every value set in expected (nulls left out) is found, equal, in actual.
        /// </summary>
        public static bool matches(object expected, object actual)
        {
            if (expected == null || actual == null) return expected == actual;
            JToken e = JToken.Parse(toJson(expected));
            JToken a = JToken.Parse(toJson(actual));
            return contains(e, a);
        }

        private static bool contains(JToken expected, JToken actual)
        {
            if (expected is JObject eo)
            {
                if (!(actual is JObject ao)) return false;
                foreach (JProperty p in eo.Properties())
                {
                    if (p.Value.Type == JTokenType.Null) continue;
                    if (!ao.TryGetValue(p.Name, out JToken v) || !contains(p.Value, v)) return false;
                }
                return true;
            }
            if (expected is JValue ev && actual is JValue av)
            {
                // 1 and 1.0 are the same value, as are "5" and 5
                return string.Equals(System.Convert.ToString(ev.Value, System.Globalization.CultureInfo.InvariantCulture),
                    System.Convert.ToString(av.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            return JToken.DeepEquals(expected, actual);
        }
            /// <summary>
        /// The merge of the sources: each value comes from the first source that sets it.
        /// </summary>
        public static T merge<T>(params T[] sources)
        {
            JObject result = new JObject();
            foreach (T source in sources)
            {
                if (source == null) continue;
                mergeInto(result, JObject.Parse(toJson(source)));
            }
            return (T)JsonConvert.DeserializeObject(result.ToString(Formatting.None), typeof(T), Settings);
        }

        private static void mergeInto(JObject target, JObject source)
        {
            foreach (JProperty p in source.Properties())
            {
                JToken existing = target[p.Name];
                if (existing == null || existing.Type == JTokenType.Null)
                {
                    target[p.Name] = p.Value.DeepClone();
                }
                else if (existing is JObject eo && p.Value is JObject so)
                {
                    mergeInto(eo, so);
                }
            }
        }
    }
}

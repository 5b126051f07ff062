using System;
using System.Collections.Generic;
using System.Linq;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Configuration
{
    /// <summary>
    /// Maps the members of an enumeration to the keys written in the configurations and back.
    /// A member without an explicit key is written under its lower-case name.
    /// </summary>
    public class EnumKeyTranslator<T> where T : struct
    {
        private readonly Dictionary<T, string> m_dicKeys;
        private readonly T m_default;

        public EnumKeyTranslator(Dictionary<T, string> keys, T defaultValue)
        {
            m_dicKeys = keys ?? new Dictionary<T, string>();
            m_default = defaultValue;
        }

        public string getKey(T value)
        {
            return m_dicKeys.TryGetValue(value, out string key) ? key : value.ToString().ToLower();
        }

        public List<string> getKeys()
        {
            return getValues().Select(getKey).ToList();
        }

        public List<T> getValues()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Where(v => !v.Equals(m_default)).ToList();
        }

        /// <summary>
        /// The member of a key (or of a member name, in any case); the default member when none.
        /// </summary>
        public T getValue(string key)
        {
            if (string.IsNullOrWhiteSpace(key)) return m_default;
            string k = key.Trim();
            foreach (T v in Enum.GetValues(typeof(T)))
            {
                if (getKey(v).Equals(k, StringComparison.OrdinalIgnoreCase)) return v;
            }
            foreach (T v in Enum.GetValues(typeof(T)))
            {
                if (v.ToString().Equals(k, StringComparison.OrdinalIgnoreCase)) return v;
            }
            return m_default;
        }

        /// <summary>
        /// The member an object stands for: a member itself, its key or name, or its number.
        /// </summary>
        public T fromObject(object o)
        {
            if (o is T t) return t;
            if (o == null) return m_default;
            if (o is int || o is long || o is short || o is byte)
            {
                int i = Convert.ToInt32(o);
                return Enum.IsDefined(typeof(T), i) ? (T)Enum.ToObject(typeof(T), i) : m_default;
            }
            return getValue(o.ToString());
        }
    }
}

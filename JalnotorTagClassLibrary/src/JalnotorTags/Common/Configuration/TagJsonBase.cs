using System.Reflection;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Configuration
{
    /// <summary>
    /// What the Bluetooth, Wirepas, LoRa and Quuppa tag configurations share: the firmware title
    /// and key they were written for, and their JSON form.
    /// </summary>
    public abstract class TagJsonBase
    {
        public const string TAG_TITLE = "title";

        public string title;
        public string info;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }

        public bool fromJson(string json)
        {
            try
            {
                object o = JsonTools.fromJson(json, GetType());
                if (o == null) return false;
                copyFrom(o);
                return true;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies every member of source (deep copy) into this configuration.
        /// </summary>
        protected void copyFrom(object source)
        {
            if (source == null) return;
            object c = JsonTools.fromJson(JsonTools.toJson(source), source.GetType());
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo sf = c.GetType().GetField(f.Name, BindingFlags.Public | BindingFlags.Instance);
                if (sf != null && f.FieldType.IsAssignableFrom(sf.FieldType)) f.SetValue(this, sf.GetValue(c));
            }
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo sp = c.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                if (p.CanWrite && sp != null && sp.CanRead && p.PropertyType.IsAssignableFrom(sp.PropertyType)) p.SetValue(this, sp.GetValue(c));
            }
        }

        /// <summary>
        /// True when every value this configuration sets is the same in the other one; members left
        /// null here are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && GetType().IsAssignableFrom(obj.GetType()) && JsonTools.matches(this, obj);
        }

        public override int GetHashCode()
        {
            return toJson().GetHashCode();
        }
    }
}

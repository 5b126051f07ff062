using System.Reflection;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth
{
    public static class TagBleTools
    {
        /// <summary>
        /// Merges Bluetooth configurations: each value comes from the first one that sets it.
        /// </summary>
        public static TagBleBase300 merge(params TagBleBase300[] sources)
        {
            return JsonTools.merge(sources);
        }

        /// <summary>
        /// Removes from the new configuration the parameters the current one (the firmware on the
        /// tag) does not hold, so that only parameters the tag knows are written.
        /// </summary>
        public static void substract(TagBle current, TagBle target)
        {
            if (current?.properties == null || target?.properties == null) return;
            foreach (FieldInfo f in target.properties.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType != typeof(JsonField)) continue;
                FieldInfo cf = current.properties.GetType().GetField(f.Name, BindingFlags.Public | BindingFlags.Instance);
                if (cf == null || cf.GetValue(current.properties) == null) f.SetValue(target.properties, null);
            }
        }
    }
}

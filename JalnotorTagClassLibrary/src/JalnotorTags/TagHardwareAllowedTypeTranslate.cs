using System;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

namespace JalnotorTagClassLibrary.JalnotorTags
{
    /// <summary>
    /// The keys of the hardware types a production allows.
    /// </summary>
    public static class TagHardwareAllowedTypeTranslate
    {
        public static string getHardwareKey(EnuTagHardwareType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// The hardware type a product name stands for; eReserved when it names none.
        /// </summary>
        public static EnuTagHardwareType match(string name)
        {
            if (!string.IsNullOrWhiteSpace(name) && Enum.TryParse(name.Trim(), true, out EnuTagHardwareType type)) return type;
            return EnuTagHardwareType.eReserved;
        }
    }
}

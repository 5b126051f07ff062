using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// Lists and converts EnuDisplayType values, using the member names as their text form.
    /// </summary>
    public class EnuDisplayTypeTranslate
    {
        /// <summary>
        /// Returns the list of data type values.
        /// </summary>
        /// <returns>Type values list.</returns>
        public static List<EnuDisplayType> getEnumerationValues()
        {
            return (Enum.GetValues(typeof(EnuDisplayType)).Cast<EnuDisplayType>().ToList());
        }

        /// <summary>
        /// Returns the list of enumeration value from string
        /// </summary>
        /// <returns>String value list</returns>
        public static List<string> getStringValues()
        {
            // The order matches getEnumerationValues, so an index in one list picks the same entry
            // in the other.
            return (Enum.GetValues(typeof(EnuDisplayType)).Cast<EnuDisplayType>().Select(v => v.ToString()).ToList());
        }

        public static string ToString(EnuDisplayType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// Matching is case-sensitive; null, empty or unknown text gives type_unknown and never
        /// throws.
        /// </summary>
        public static EnuDisplayType FromString(string enu)
        {
            EnuDisplayType result = EnuDisplayType.type_unknown;
            // TryParse also accepts a numeric string, even one that matches no named member.
            if (Enum.TryParse(enu, out result))
            {
                return result;
            }
            return EnuDisplayType.type_unknown;
        }
    }
}

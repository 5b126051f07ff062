using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags
{
    /// <summary>
    /// Turns a technology into the name shown to the user and back.
    /// </summary>
    public static class AvailableTechnoTagsTranslator
    {
        private static readonly Dictionary<JalnotorTagTechno, string> m_dicTranslations = new Dictionary<JalnotorTagTechno, string>()
        {
            { JalnotorTagTechno.UNKNOW, "Unknown" },
            { JalnotorTagTechno.Ble, "Bluetooth" },
            { JalnotorTagTechno.Wirepas, "Wirepas" },
            { JalnotorTagTechno.Quuppa, "Quuppa" },
            { JalnotorTagTechno.LORA, "LoRa" },
            { JalnotorTagTechno.Elason, "Elason" }
        };

        /// <summary>
        /// Other names a technology is known by (enumeration names and short forms).
        /// </summary>
        private static readonly Dictionary<string, JalnotorTagTechno> m_dicAliases = new Dictionary<string, JalnotorTagTechno>()
        {
            { "ble", JalnotorTagTechno.Ble },
            { "wle", JalnotorTagTechno.Wirepas },
            { "qp", JalnotorTagTechno.Quuppa },
            { "lora", JalnotorTagTechno.LORA }
        };

        public static string getTranslation(JalnotorTagTechno techno)
        {
            return m_dicTranslations.TryGetValue(techno, out string s) ? s : m_dicTranslations[JalnotorTagTechno.UNKNOW];
        }

        /// <summary>
        /// The technology a translation (or an enumeration name, in any case) stands for; UNKNOW
        /// when none.
        /// </summary>
        public static JalnotorTagTechno getEnumeration(string translation)
        {
            if (string.IsNullOrWhiteSpace(translation)) return JalnotorTagTechno.UNKNOW;
            string key = translation.Trim().ToLower();
            foreach (KeyValuePair<JalnotorTagTechno, string> pair in m_dicTranslations)
            {
                if (pair.Value.ToLower().Equals(key) || pair.Key.ToString().ToLower().Equals(key)) return pair.Key;
            }
            return m_dicAliases.TryGetValue(key, out JalnotorTagTechno techno) ? techno : JalnotorTagTechno.UNKNOW;
        }

        public static JalnotorTagTechno fromTranslation(string translation)
        {
            return getEnumeration(translation);
        }
    }
}

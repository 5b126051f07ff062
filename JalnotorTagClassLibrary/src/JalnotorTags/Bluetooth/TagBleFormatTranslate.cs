using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth
{
    /// <summary>
    /// The firmware keys of the Bluetooth formats (the value of a configuration's Format).
    /// </summary>
    public static class TagBleFormatTranslate
    {
        public const string STR_OFFICIAL_FIRM_KEY_ID = "id";
        public const string STR_OFFICIAL_FIRM_KEY_IBEACON = "ibeacon";
        public const string STR_OFFICIAL_FIRM_KEY_EDDYSTONE = "eddystone";
        public const string STR_OFFICIAL_FIRM_KEY_MOV = "mov";
        public const string STR_OFFICIAL_FIRM_KEY_MAG = "mag";
        public const string STR_OFFICIAL_FIRM_KEY_IN_DI = "in_di";
        public const string STR_OFFICIAL_FIRM_KEY_IN_TOR = "in_tor";
        public const string STR_OFFICIAL_FIRM_KEY_OUT_DO = "out_do";
        public const string STR_OFFICIAL_FIRM_KEY_OUT_TOR = "out_tor";

        /// <summary>
        /// Each format maps to one key, so keys must stay unique for a key to translate back to a
        /// single format. UNDEFINED is the fallback value the translator is given.
        /// </summary>
        private static readonly EnumKeyTranslator<EnuTagBleFormat> m_oTranslator = new EnumKeyTranslator<EnuTagBleFormat>(
            new Dictionary<EnuTagBleFormat, string>()
            {
                { EnuTagBleFormat.battery, STR_OFFICIAL_FIRM_KEY_ID },
                { EnuTagBleFormat.i_BEACON_FRAME, STR_OFFICIAL_FIRM_KEY_IBEACON },
                { EnuTagBleFormat.EDDYSTONE_EUID, STR_OFFICIAL_FIRM_KEY_EDDYSTONE },
                { EnuTagBleFormat.MOTION, STR_OFFICIAL_FIRM_KEY_MOV },
                { EnuTagBleFormat.magnetic, STR_OFFICIAL_FIRM_KEY_MAG },
                { EnuTagBleFormat.io, STR_OFFICIAL_FIRM_KEY_IN_DI },
                { EnuTagBleFormat.loop, STR_OFFICIAL_FIRM_KEY_IN_TOR },
                { EnuTagBleFormat.ioOut, STR_OFFICIAL_FIRM_KEY_OUT_DO },
                { EnuTagBleFormat.PULL, STR_OFFICIAL_FIRM_KEY_OUT_TOR },
            },
            EnuTagBleFormat.UNDEFINED);

        public static string getFirmwareKey(EnuTagBleFormat format)
        {
            return m_oTranslator.getKey(format);
        }

        /// <summary>
        /// The keys of every known format.
        /// </summary>
        public static List<string> getFirmwareKey()
        {
            // This overload shares its name with getFirmwareKey(format) but returns all keys
            // rather than translating one.
            return m_oTranslator.getKeys();
        }

        public static EnuTagBleFormat getEnuFromKey(string key)
        {
            return m_oTranslator.getValue(key);
        }

        public static EnuTagBleFormat getFromObject(object o)
        {
            return m_oTranslator.fromObject(o);
        }

        /// <summary>
        /// These are the formats in the map above, so UNDEFINED is not among them.
        /// </summary>
        public static List<EnuTagBleFormat> getAvailableBleTags()
        {
            return m_oTranslator.getValues();
        }
    }
}

using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;

namespace JalnotorTagClassLibrary.JalnotorTags.Lora
{
    /// <summary>
    /// The LoRa firmware versions and their configurations (TagLora).
    /// </summary>
    public class TagLoraFactory : TagVersionFactory
    {
        public const string KEY_VERSION_1_0_0 = "1.0.0";
        public const string KEY_VERSION_1_1_0 = "1.1.0";

        /// <summary>
        /// Handed to the base factory as KeyPrefix.
        /// </summary>
        public const string KEY_PREFIX = "LORA_";

        private static TagLoraFactory m_oInstance;

        private static readonly List<string> m_lVersions = new List<string>() { KEY_VERSION_1_0_0, KEY_VERSION_1_1_0 };

        protected override List<string> Versions => m_lVersions;

        protected override string KeyPrefix => KEY_PREFIX;

        private TagLoraFactory()
        {
        }

        public static TagLoraFactory getInstance()
        {
            // The instance is created on the first call and shared afterwards.
            if (m_oInstance == null) m_oInstance = new TagLoraFactory();
            return m_oInstance;
        }

        public override object createInstance(string version)
        {
            // A null or unlisted version gives null rather than a default configuration.
            if (version == null || !m_lVersions.Contains(version)) return null;
            TagLora tag = new TagLora { title = version, info = getFirmwareKey(version) };
            // A new tag starts with a default name and disabled (0).
            tag.setProperty(EnuTagFields.Name, EnuJsonProperty.VALUE, "JALNOTOR");
            tag.setProperty(EnuTagFields.Enable, EnuJsonProperty.VALUE, 0);
            // Each tag gets its own copy of the available sensors, so editing it leaves the shared
            // constant unchanged.
            tag.properties.Sensors = new TagLora.SensorsProperties { items = new List<object>(TagLoraConstants.AVAILABLE_SENSORS) };
            return tag;
        }
    }
}

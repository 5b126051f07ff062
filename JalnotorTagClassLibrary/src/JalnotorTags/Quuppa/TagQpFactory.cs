using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;

namespace JalnotorTagClassLibrary.JalnotorTags.Quuppa
{
    /// <summary>
    /// The Quuppa firmware versions and their configurations (TagQp). All of them carry the one
    /// firmware key KEY_TARGET_FIRMWARE.
    /// </summary>
    public class TagQpFactory : TagVersionFactory
    {
        public const string KEY_TARGET_FIRMWARE = "QP_TARGET";
        public const string KEY_VERSION_1_0_0 = "1.0.0";
        public const string KEY_VERSION_1_1_0 = "1.1.0";

        private static TagQpFactory m_oInstance;

        private static readonly List<string> m_lVersions = new List<string>() { KEY_VERSION_1_0_0, KEY_VERSION_1_1_0 };

        protected override List<string> Versions => m_lVersions;

        /// <summary>
        /// Handed to the base factory as KeyPrefix.
        /// </summary>
        protected override string KeyPrefix => "QP_";

        private TagQpFactory()
        {
        }

        public static TagQpFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new TagQpFactory();
            return m_oInstance;
        }

        public override object createInstance(string version)
        {
            if (version == null || !m_lVersions.Contains(version)) return null;
            // Every version gets the same info, KEY_TARGET_FIRMWARE, whatever the version. FW_RS
            // starts empty rather than null.
            TagQp tag = new TagQp { title = version, info = KEY_TARGET_FIRMWARE, FW_RS = string.Empty };
            tag.setProperty(EnuTagQpFields.Name, EnuJsonProperty.VALUE, "JALNOTOR");
            tag.setProperty(EnuTagQpFields.Enable, EnuJsonProperty.VALUE, 0);
            // The default MAC address is twelve zero digits.
            tag.setProperty(EnuTagQpFields.MacAddr, EnuJsonProperty.VALUE, "000000000000");
            // The production block starts empty rather than null.
            tag.production = new TagQp.Production();
            return tag;
        }
    }
}

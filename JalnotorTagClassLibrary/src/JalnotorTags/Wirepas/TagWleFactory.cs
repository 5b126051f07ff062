using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V200;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas
{
    /// <summary>
    /// The Wirepas firmware versions and their configurations: TagWle, TagWleV210 from 2.1.0.
    /// </summary>
    public class TagWleFactory : TagVersionFactory
    {
        public const string KEY_VERSION_1_1_0 = "1.1.0";
        public const string KEY_VERSION_2_0_0 = "2.0.0";
        public const string KEY_VERSION_2_1_0 = "2.1.0";
        public const string KEY_VERSION_3_0_0 = "3.0.0";
        public const string KEY_VERSION_3_1_0 = "3.1.0";

        public const string KEY_PREFIX = "WLE_";

        private static TagWleFactory m_oInstance;

        /// <summary>
        /// Only these keys are accepted by createInstance; any other string, or null, gives null
        /// instead of a tag.
        /// </summary>
        private static readonly List<string> m_lVersions = new List<string>()
        {
            KEY_VERSION_1_1_0, KEY_VERSION_2_0_0, KEY_VERSION_2_1_0, KEY_VERSION_3_0_0, KEY_VERSION_3_1_0
        };

        protected override List<string> Versions => m_lVersions;

        protected override string KeyPrefix => KEY_PREFIX;

        private TagWleFactory()
        {
        }

        /// <summary>
        /// The factory is made on the first call, and every later call returns that same instance.
        /// </summary>
        public static TagWleFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new TagWleFactory();
            return m_oInstance;
        }

        /// <summary>
        /// Builds a new tag with default field values for a listed version. The tag's title holds
        /// the version key.
        /// </summary>
        public override object createInstance(string version)
        {
            if (version == null || !m_lVersions.Contains(version)) return null;
            // A version comparing at or above 2.1.0 gets a TagWleV210. That type is still a
            // TagWle, so the setup below applies to both.
            TagWle tag = compareVersions(version, KEY_VERSION_2_1_0) >= 0 ? new TagWleV210() : new TagWle();
            tag.title = version;
            tag.info = getFirmwareKey(version);
            tag.FW_RS = string.Empty;
            tag.setProperty(EnuTagFields.Name, EnuJsonProperty.VALUE, "JALNOTOR");
            tag.setProperty(EnuTagFields.Enable, EnuJsonProperty.VALUE, 0);
            tag.setProperty(EnuTagFields.Netaddress, EnuJsonProperty.VALUE, 1);
            tag.setProperty(EnuTagFields.Ch1, EnuJsonProperty.VALUE, 1);
            tag.setProperty(EnuTagFields.Ch0, EnuJsonProperty.VALUE, 1);
            tag.setProperty(EnuTagFields.Networkclass, EnuJsonProperty.VALUE, 0);
            return tag;
        }
    }
}

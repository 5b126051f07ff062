using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth
{
    /// <summary>
    /// The Bluetooth firmware versions and their configurations: 2.x firmwares use TagBle,
    /// 3.0.0 and later TagBleBase300.
    /// </summary>
    public class TagBleFactory : TagVersionFactory
    {
        /// <summary>
        /// The version keys are compared as versions, and createInstance picks the configuration
        /// class by comparing against KEY_VERSION_3_0_0.
        /// </summary>
        public const string KEY_VERSION_2_0_0 = "2.0.0";
        public const string KEY_VERSION_2_1_0 = "2.1.0";
        public const string KEY_VERSION_2_1_1 = "2.1.1";
        public const string KEY_VERSION_2_1_2 = "2.1.2";
        public const string KEY_VERSION_2_2_0 = "2.2.0";
        public const string KEY_VERSION_2_3_0 = "2.3.0";
        public const string KEY_VERSION_3_0_0 = "3.0.0";
        public const string KEY_VERSION_3_0_3 = "3.0.3";
        public const string KEY_VERSION_4_0_0 = "4.0.0";
        public const string KEY_VERSION_4_1_0 = "4.1.0";
        public const string KEY_VERSION_4_2_0 = "4.2.0";
        public const string KEY_VERSION_4_3_0 = "4.3.0";

        public const string KEY_PREFIX = "BLE_";

        private static TagBleFactory m_oInstance;

        /// <summary>
        /// Only versions in this list are accepted by createInstance. A version missing here yields
        /// null even when it compares above 3.0.0.
        /// </summary>
        private static readonly List<string> m_lVersions = new List<string>()
        {
            KEY_VERSION_2_0_0, KEY_VERSION_2_1_0, KEY_VERSION_2_1_1, KEY_VERSION_2_1_2, KEY_VERSION_2_2_0, KEY_VERSION_2_3_0,
            KEY_VERSION_3_0_0, KEY_VERSION_3_0_3, KEY_VERSION_4_0_0, KEY_VERSION_4_1_0, KEY_VERSION_4_2_0, KEY_VERSION_4_3_0
        };

        protected override List<string> Versions => m_lVersions;

        protected override string KeyPrefix => KEY_PREFIX;

        private TagBleFactory()
        {
        }

        /// <summary>
        /// The instance is created on the first call, and every later call returns that same
        /// instance.
        /// </summary>
        public static TagBleFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new TagBleFactory();
            return m_oInstance;
        }

        public override object createInstance(string version)
        {
            // A null or unlisted version gives null instead of throwing.
            if (version == null || !m_lVersions.Contains(version)) return null;
            // For example, "2.3.0" gets a TagBle, while "3.0.0" and "4.3.0" get a TagBleBase300.
            TagBle tag = compareVersions(version, KEY_VERSION_3_0_0) >= 0 ? new TagBleBase300() : new TagBle();
            tag.title = version;
            tag.info = getFirmwareKey(version);
            tag.setProperty(EnuTagFields.Name, EnuJsonProperty.VALUE, "JALNOTOR");
            tag.setProperty(EnuTagFields.Enable, EnuJsonProperty.VALUE, 0);
            tag.setProperty(EnuTagFields.Power, EnuJsonProperty.VALUE, 0);
            tag.setProperty(EnuTagFields.Format, EnuJsonProperty.VALUE, TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID);
            tag.setProperty(EnuTagFields.BLE_ADVERTISEMENT_INTERVAL, EnuJsonProperty.VALUE, 1000);
            // The default of 1000 has to stay within these bounds of 100 to 10000.
            tag.setProperty(EnuTagFields.BLE_ADVERTISEMENT_INTERVAL, EnuJsonProperty.minimum, 100);
            tag.setProperty(EnuTagFields.BLE_ADVERTISEMENT_INTERVAL, EnuJsonProperty.maximum, 10000);
            if (tag is TagBleBase300 tag300)
            {
                // Only 3.0.0 and later configurations carry FW_RS and a password, and both start
                // empty.
                tag300.FW_RS = string.Empty;
                tag300.setProperty(EnuTagFields.BLE_PASSWORD, EnuJsonProperty.VALUE, string.Empty);
            }
            return tag;
        }

        /// <summary>
        /// True when the firmware can take the EN12830 production option (4.1.0 and later).
        /// </summary>
        public bool isProductionEN12830OptionAllowed(string version)
        {
            // The version is not checked against the version list, so any version that compares at
            // or above 4.1.0 passes.
            return compareVersions(version, KEY_VERSION_4_1_0) >= 0;
        }
    }
}

using System;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// Incremental entry of a Bluetooth production: the tag format and hardware to produce.
    /// </summary>
    [Serializable]
    public class TagIncrementalEntry : TagIncrementalEntryBase
    {
        private EnuTagBleFormat m_eTagTargetType;
        private EnuTagHardwareType m_eHardwareType;
        private string m_strHardwareType = string.Empty;

        public TagIncrementalEntry() : base()
        {
        }

        public TagIncrementalEntry(TagIncrementalEntryBase entry) : base(entry)
        {
            if (entry is TagIncrementalEntry ble)
            {
                m_eTagTargetType = ble.ETagTargetType;
                m_eHardwareType = ble.EHardwareType;
                m_strHardwareType = ble.StrHardwareType;
            }
        }

        public EnuTagBleFormat ETagTargetType { get => m_eTagTargetType; set => m_eTagTargetType = value; }

        /// <summary>
        /// Setting the hardware also sets its name, StrHardwareType.
        /// </summary>
        public EnuTagHardwareType EHardwareType
        {
            get => m_eHardwareType;
            set
            {
                m_eHardwareType = value;
                m_strHardwareType = TagHardwareAllowedTypeTranslate.getHardwareKey(value);
            }
        }

        public string StrHardwareType { get => m_strHardwareType; set => m_strHardwareType = value; }
    }
}

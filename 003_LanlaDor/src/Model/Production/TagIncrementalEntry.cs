using System;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// Incremental entry of a Bluetooth production: the tag format and hardware to produce.
    /// </summary>
    [Serializable]
    public class TagIncrementalEntry : TagIncrementalEntryBase
    {
        private EnuTagBleFormat m_eTagTargetType;

        public TagIncrementalEntry() : base()
        {
        }

        public TagIncrementalEntry(TagIncrementalEntryBase entry) : base(entry)
        {
            if (entry is TagIncrementalEntry ble)
            {
                m_eTagTargetType = ble.ETagTargetType;
            }
        }

        public EnuTagBleFormat ETagTargetType { get => m_eTagTargetType; set => m_eTagTargetType = value; }
    }
}

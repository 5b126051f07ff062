using System;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// Incremental entry of a Wirepas production: tag format, hardware, role and the network the
    /// tags join.
    /// </summary>
    [Serializable]
    public class TagWirepasEntry : TagIncrementalEntryBase
    {
        private EnuTagWleFormat m_eTagTargetType;
        private EnuTagRole m_eRole;
        private bool m_bDecimalId = false;
        private bool m_bEnableRtls = false;
        private bool m_bCustomEntries = false;
        private string m_strClass = string.Empty;
        /// <summary>
        /// Channel and network id are kept as text and start empty. Nothing here checks them as
        /// numbers.
        /// </summary>
        private string m_strNetworkChannel = string.Empty;
        private string m_strNetworkId = string.Empty;

        public TagWirepasEntry() : base()
        {
        }

        /// <summary>
        /// The base part is copied from any entry. The Wirepas fields are copied only when entry is
        /// a TagWirepasEntry. Any other kind leaves them at their defaults: the zero enum values,
        /// false flags and empty strings.
        /// </summary>
        public TagWirepasEntry(TagIncrementalEntryBase entry) : base(entry)
        {
            if (entry is TagWirepasEntry wle)
            {
                m_eTagTargetType = wle.ETagTargetType;
                m_eRole = wle.ERole;
                m_bDecimalId = wle.BDecimalId;
                m_bEnableRtls = wle.BEnableRtls;
                m_bCustomEntries = wle.BCustomEntries;
                m_strClass = wle.StrClass;
                m_strNetworkChannel = wle.StrNetworkChannel;
                m_strNetworkId = wle.StrNetworkId;
            }
        }

        public EnuTagWleFormat ETagTargetType { get => m_eTagTargetType; set => m_eTagTargetType = value; }
        public EnuTagRole ERole { get => m_eRole; set => m_eRole = value; }
        public bool BDecimalId { get => m_bDecimalId; set => m_bDecimalId = value; }
        public bool BEnableRtls { get => m_bEnableRtls; set => m_bEnableRtls = value; }
        public bool BCustomEntries { get => m_bCustomEntries; set => m_bCustomEntries = value; }
        public string StrClass { get => m_strClass; set => m_strClass = value; }
        public string StrNetworkChannel { get => m_strNetworkChannel; set => m_strNetworkChannel = value; }
        public string StrNetworkId { get => m_strNetworkId; set => m_strNetworkId = value; }
    }
}

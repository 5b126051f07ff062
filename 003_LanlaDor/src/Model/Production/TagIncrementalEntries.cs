using System;
using System.Collections.Generic;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// The incremental entries a sequence offers.
    /// </summary>
    [Serializable]
    public class TagIncrementalEntries
    {
        private List<TagIncrementalEntryBase> m_lEntries = new List<TagIncrementalEntryBase>();

        public TagIncrementalEntries()
        {
        }

        /// <summary>
        /// A new list holding the same entries.
        /// </summary>
        public TagIncrementalEntries(TagIncrementalEntries entries)
        {
            if (entries != null)
            {
                m_lEntries = new List<TagIncrementalEntryBase>(entries.Entries);
            }
        }

        public List<TagIncrementalEntryBase> Entries { get => m_lEntries; set => m_lEntries = value; }
    }
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// A named set of incremental variables that a sequence offers for its tags; the
    /// technology-specific entries add what the production of that technology needs.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TagIncrementalEntry))]
    [XmlInclude(typeof(TagWirepasEntry))]
    [XmlInclude(typeof(TagQuuppaEntry))]
    public class TagIncrementalEntryBase
    {
        private string m_strUserDisplayName = string.Empty;
        private List<IncrementalVariableSpecific> m_lVariableSpecific = new List<IncrementalVariableSpecific>();

        public TagIncrementalEntryBase()
        {
        }

        /// <summary>
        /// Copies the name and a copy of each variable.
        /// </summary>
        public TagIncrementalEntryBase(TagIncrementalEntryBase entry)
        {
            if (entry == null)
                return;
            m_strUserDisplayName = entry.StrUserDisplayName;
            foreach (IncrementalVariableSpecific variable in entry.LVariableSpecific)
            {
                m_lVariableSpecific.Add(new IncrementalVariableSpecific(variable));
            }
        }

        public string StrUserDisplayName { get => m_strUserDisplayName; set => m_strUserDisplayName = value; }

        public List<IncrementalVariableSpecific> LVariableSpecific { get => m_lVariableSpecific; set => m_lVariableSpecific = value; }

        public override string ToString()
        {
            return m_strUserDisplayName;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// A named set of incremental variables that a sequence offers for its tags, and the
    /// hardware they are; the technology-specific entries add what the production of that
    /// technology needs.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TagIncrementalEntry))]
    [XmlInclude(typeof(TagWirepasEntry))]
    [XmlInclude(typeof(TagQuuppaEntry))]
    public class TagIncrementalEntryBase
    {
        private string m_strUserDisplayName = string.Empty;
        private List<IncrementalVariableSpecific> m_lVariableSpecific = new List<IncrementalVariableSpecific>();
        private EnuTagHardwareType m_eHardwareType;
        private string m_strHardwareType = string.Empty;

        public TagIncrementalEntryBase()
        {
        }

        /// <summary>
        /// Copies the name, the hardware and a copy of each variable.
        /// </summary>
        public TagIncrementalEntryBase(TagIncrementalEntryBase entry)
        {
            if (entry == null)
                return;
            m_strUserDisplayName = entry.StrUserDisplayName;
            m_eHardwareType = entry.EHardwareType;
            m_strHardwareType = entry.StrHardwareType;
            foreach (IncrementalVariableSpecific variable in entry.LVariableSpecific)
            {
                m_lVariableSpecific.Add(new IncrementalVariableSpecific(variable));
            }
        }

        public string StrUserDisplayName { get => m_strUserDisplayName; set => m_strUserDisplayName = value; }

        public List<IncrementalVariableSpecific> LVariableSpecific { get => m_lVariableSpecific; set => m_lVariableSpecific = value; }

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

        public override string ToString()
        {
            return m_strUserDisplayName;
        }
    }
}

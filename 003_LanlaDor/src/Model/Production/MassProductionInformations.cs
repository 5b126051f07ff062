using System;
using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags;
using LanlaDor.Model.Production.Groups;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// What the operator gave for a production in the wizard: customer, order, number of tags,
    /// the sequence and the incremental entry of the technology, groups, lock, hardware and the
    /// fields of the output file.
    /// </summary>
    [Serializable]
    public class MassProductionInformations
    {
        private string m_strCustomerName = string.Empty;
        private string m_strOrderNumber = string.Empty;
        private uint m_uiNumberTagToProduce = 0;
        private JalnotorTagTechno m_eTargetTechno;
        private string m_strTargetStateMachine = string.Empty;
        /// <summary>
        /// These entries start non-null, but clone copies a null entry as null, so readers of these
        /// properties cannot rely on them being set.
        /// </summary>
        private TagIncrementalEntry m_tagBluetoothEntry = new TagIncrementalEntry();
        private TagWirepasEntry m_tagWirepasEntry = new TagWirepasEntry();
        private TagQuuppaEntry m_tagQuuppaEntry = new TagQuuppaEntry();
        private List<GroupInfo> m_lGroupsInfos = new List<GroupInfo>();
        private List<string> m_lstrGroupTagNotUsed = new List<string>();
        private string m_strPassword = string.Empty;
        private string m_strPack = string.Empty;
        private HardwareInformations m_hardwareInformations = new HardwareInformations();
        private List<string> m_lstrOutputFileFields = new List<string>();

        public MassProductionInformations()
        {
        }

        /// <summary>
        /// Runs the same copy as clone. A null source gives a default object.
        /// </summary>
        public MassProductionInformations(MassProductionInformations infos)
        {
            clone(infos);
        }

        public string StrCustomerName { get => m_strCustomerName; set => m_strCustomerName = value; }
        public string StrOrderNumber { get => m_strOrderNumber; set => m_strOrderNumber = value; }
        public uint UiNumberTagToProduce { get => m_uiNumberTagToProduce; set => m_uiNumberTagToProduce = value; }
        public JalnotorTagTechno ETargetTechno { get => m_eTargetTechno; set => m_eTargetTechno = value; }
        public string StrTargetStateMachine { get => m_strTargetStateMachine; set => m_strTargetStateMachine = value; }
        public TagIncrementalEntry TagBluetoothEntry { get => m_tagBluetoothEntry; set => m_tagBluetoothEntry = value; }
        public TagWirepasEntry TagWirepasEntry { get => m_tagWirepasEntry; set => m_tagWirepasEntry = value; }
        public TagQuuppaEntry TagQuuppaEntry { get => m_tagQuuppaEntry; set => m_tagQuuppaEntry = value; }
        public List<GroupInfo> GroupsInfos { get => m_lGroupsInfos; set => m_lGroupsInfos = value; }
        public List<string> GroupTagNotUsed { get => m_lstrGroupTagNotUsed; set => m_lstrGroupTagNotUsed = value; }
        public string StrPassword { get => m_strPassword; set => m_strPassword = value; }
        public string StrPack { get => m_strPack; set => m_strPack = value; }
        public HardwareInformations HardwareInformations { get => m_hardwareInformations; set => m_hardwareInformations = value; }
        public List<string> OutputFileFields { get => m_lstrOutputFileFields; set => m_lstrOutputFileFields = value; }

        /// <summary>
        /// Takes a copy of every field of infos; null leaves this unchanged.
        /// </summary>
        public void clone(MassProductionInformations infos)
        {
            if (infos == null)
                return;
            m_strCustomerName = infos.StrCustomerName;
            m_strOrderNumber = infos.StrOrderNumber;
            m_uiNumberTagToProduce = infos.UiNumberTagToProduce;
            m_eTargetTechno = infos.ETargetTechno;
            m_strTargetStateMachine = infos.StrTargetStateMachine;
            // Each entry is rebuilt through its own copy constructor rather than shared, so
            // editing the copy's entries does not change the source's. A null entry stays null.
            m_tagBluetoothEntry = infos.TagBluetoothEntry == null ? null : new TagIncrementalEntry(infos.TagBluetoothEntry);
            m_tagWirepasEntry = infos.TagWirepasEntry == null ? null : new TagWirepasEntry(infos.TagWirepasEntry);
            m_tagQuuppaEntry = infos.TagQuuppaEntry == null ? null : new TagQuuppaEntry(infos.TagQuuppaEntry);
            // Groups are copied one by one into a new list. A null GroupsInfos in the source
            // throws here and leaves this object partly copied.
            m_lGroupsInfos = new List<GroupInfo>();
            foreach (GroupInfo group in infos.GroupsInfos)
            {
                m_lGroupsInfos.Add(new GroupInfo(group));
            }
            // The List constructor throws on a null source list, again after the fields above are
            // already overwritten.
            m_lstrGroupTagNotUsed = new List<string>(infos.GroupTagNotUsed);
            m_strPassword = infos.StrPassword;
            m_strPack = infos.StrPack;
            // A null HardwareInformations in the source becomes default hardware here, never null.
            m_hardwareInformations = new HardwareInformations(infos.HardwareInformations);
            m_lstrOutputFileFields = new List<string>(infos.OutputFileFields);
        }

        /// <summary>
        /// Puts the incremental variables of the entries back to their start, so the first tag
        /// of the production takes the start values.
        /// </summary>
        public void updateIncrementalVariables()
        {
            // The three entries are walked through their common base type. Entries that clone left
            // null are skipped.
            foreach (TagIncrementalEntryBase entry in new TagIncrementalEntryBase[] { m_tagBluetoothEntry, m_tagWirepasEntry, m_tagQuuppaEntry })
            {
                if (entry == null)
                    continue;
                foreach (IncrementalVariableSpecific variable in entry.LVariableSpecific)
                {
                    variable.ResetIdValue();
                }
            }
        }
    }
}

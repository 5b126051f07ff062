using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;

namespace LanlaDor.Controller.Production
{
    /// <summary>
    /// Content of a sequence file (<c>key.xml</c> in the state machine folder): the header, the
    /// record files, the tag settings and every step of the sequence, containers included.
    /// Written and read by ProductionController.save/open through XmlSerializer; the controller
    /// holds the header and tag settings of its sequence in one.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "StateMachine")]
    public class ProductionStateMachineFile
    {
        private StateMachineHeader m_header = new StateMachineHeader();
        private List<string> m_lstrRecords = new List<string>();
        private JalnotorTagTechno m_eTechno;
        private TagIncrementalEntries m_tagIncrementalEntries = new TagIncrementalEntries();
        private string m_strVersionFirmware = string.Empty;
        private List<EnuTagBleFormat> m_tagFormat = new List<EnuTagBleFormat>();
        private List<EnuTagWleFormat> m_tagWleFormat = new List<EnuTagWleFormat>();
        private List<EnuTagRole> m_tagRoles = new List<EnuTagRole>();
        private List<StateMachineStep> m_lSteps = new List<StateMachineStep>();

        [XmlElement(ElementName = "Header")]
        public StateMachineHeader Header { get => m_header; set => m_header = value; }

        [XmlElement(ElementName = "Record")]
        public List<string> LstrRecords { get => m_lstrRecords; set => m_lstrRecords = value; }

        [XmlElement(ElementName = "Techno")]
        public JalnotorTagTechno ETechno { get => m_eTechno; set => m_eTechno = value; }

        [XmlElement(ElementName = "IncrementalEntries")]
        public TagIncrementalEntries TagIncrementalEntries { get => m_tagIncrementalEntries; set => m_tagIncrementalEntries = value; }

        [XmlElement(ElementName = "Firmware")]
        public string StrVersionFirmware { get => m_strVersionFirmware; set => m_strVersionFirmware = value; }

        [XmlElement(ElementName = "TagFormat")]
        public List<EnuTagBleFormat> TagFormat { get => m_tagFormat; set => m_tagFormat = value; }

        [XmlElement(ElementName = "TagWleFormat")]
        public List<EnuTagWleFormat> TagWleFormat { get => m_tagWleFormat; set => m_tagWleFormat = value; }

        [XmlElement(ElementName = "TagRole")]
        public List<EnuTagRole> TagRoles { get => m_tagRoles; set => m_tagRoles = value; }

        [XmlArray(ElementName = "Steps")]
        [XmlArrayItem(ElementName = "Step")]
        public List<StateMachineStep> Steps { get => m_lSteps; set => m_lSteps = value; }
    }
}

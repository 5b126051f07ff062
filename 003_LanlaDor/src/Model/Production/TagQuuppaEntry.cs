using System;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// Incremental entry of a Quuppa production: the hardware, and the Quuppa entry file read and
    /// output file written (ProductionFileProcessQuuppa).
    /// </summary>
    [Serializable]
    public class TagQuuppaEntry : TagIncrementalEntryBase
    {
        private string m_strQspEntryFile = string.Empty;
        private string m_strQspOutputFile = string.Empty;

        public TagQuuppaEntry() : base()
        {
        }

        public TagQuuppaEntry(TagIncrementalEntryBase entry) : base(entry)
        {
            if (entry is TagQuuppaEntry qp)
            {
                m_strQspEntryFile = qp.StrQspEntryFile;
                m_strQspOutputFile = qp.StrQspOutputFile;
            }
        }

        public string StrQspEntryFile { get => m_strQspEntryFile; set => m_strQspEntryFile = value; }
        public string StrQspOutputFile { get => m_strQspOutputFile; set => m_strQspOutputFile = value; }
    }
}

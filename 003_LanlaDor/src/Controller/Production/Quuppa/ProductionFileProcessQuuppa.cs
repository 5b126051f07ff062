using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LanlaDor.Model.Production.Quuppa;

namespace LanlaDor.Controller.Production.Quuppa
{
    /// <summary>
    /// Quuppa production files: the input file lists the tags the engine knows (read into
    /// tagEntryDic by id, lower case); each tag recorded (flush) is written with the others
    /// recorded so far to the result file, a Quuppa tag file too.
    /// </summary>
    public class ProductionFileProcessQuuppa : ProductionFileProcess
    {
        private static ProductionFileProcessQuuppa m_oInstance = null;

        public Dictionary<string, TagEntryState> tagEntryDic = new Dictionary<string, TagEntryState>();

        private readonly List<TagEntry> m_lResultEntries = new List<TagEntry>();

        private ProductionFileProcessQuuppa() : base()
        {
        }

        public static ProductionFileProcessQuuppa getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ProductionFileProcessQuuppa();
            }
            return m_oInstance;
        }

        public override bool openInput()
        {
            try
            {
                m_fsFileInput = new FileStream(m_strInputFile, FileMode.Open, FileAccess.Read);
                return true;
            }
            catch
            {
                m_fsFileInput = null;
                return false;
            }
        }

        public override bool closeInput()
        {
            if (m_fsFileInput == null)
                return false;
            m_fsFileInput.Close();
            m_fsFileInput = null;
            return true;
        }

        public override bool openResult()
        {
            try
            {
                m_fsFileResult = new FileStream(m_strResultFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                return true;
            }
            catch
            {
                m_fsFileResult = null;
                return false;
            }
        }

        public override bool closeResult()
        {
            if (m_fsFileResult == null)
                return false;
            m_fsFileResult.Close();
            m_fsFileResult = null;
            return true;
        }

        /// <summary>
        /// Fills tagEntryDic from the input file; the tags already in the result file count as
        /// done.
        /// </summary>
        public override bool read()
        {
            tagEntryDic.Clear();
            m_lResultEntries.Clear();

            TagQpEntry input = new TagQpEntry();
            if (!File.Exists(m_strInputFile) || !input.fromJson(File.ReadAllText(m_strInputFile)))
                return false;

            foreach (TagEntry entry in input.tagEntries.tags)
            {
                tagEntryDic[entry.id.ToLower()] = new TagEntryState(entry);
            }

            TagQpEntry result = new TagQpEntry();
            if (File.Exists(m_strResultFile) && result.fromJson(File.ReadAllText(m_strResultFile)))
            {
                foreach (TagEntry entry in result.tagEntries.tags)
                {
                    m_lResultEntries.Add(entry);
                    if (tagEntryDic.ContainsKey(entry.id.ToLower()))
                        tagEntryDic[entry.id.ToLower()].isDone = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the tag entry to those recorded (replacing one of the same id).
        /// </summary>
        public override bool write(object taginfo)
        {
            if (!(taginfo is TagEntry entry))
                return false;
            m_lResultEntries.RemoveAll(x => x.id.Equals(entry.id, StringComparison.OrdinalIgnoreCase));
            m_lResultEntries.Add(entry);
            return true;
        }

        /// <summary>
        /// Records the tag entry and writes the result file again.
        /// </summary>
        public override bool flush(object taginfo)
        {
            if (!write(taginfo))
                return false;
            try
            {
                TagQpEntry result = new TagQpEntry();
                result.tagEntries.tags.AddRange(m_lResultEntries);
                File.WriteAllText(m_strResultFile, result.toJson(), Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                return false;
            }
        }
    }
}

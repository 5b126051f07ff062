using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Model.Production;

namespace LanlaDor.Controller.Production
{
    /// <summary>
    /// Time statistics of a production run, in path + ".stat": a header line (sequence, versions,
    /// tags, start), then one line a step left (its SmiTimeStatistics in JSON), then at the end a
    /// summary line with the tags done and the time the run took. read() takes a file back and
    /// works out the summary per step and for the whole run.
    /// </summary>
    public class ProductionTimeStatistics
    {
        public const string STR_TIME_STAT_FILE_PREFIX = "TimeStatistics";
        public const string FILE_EXTENTION = "stat";

        private const string KEY_HEADER = "HEADER";
        private const string KEY_STEP = "STEP";
        private const string KEY_SUMMARY = "SUMMARY";
        private const char CHAR_SEPARATOR = '\t';
        private const string STR_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        private static ProductionTimeStatistics m_oInstance = null;

        private readonly object m_oLock = new object();
        private string m_strFilePath = string.Empty;

        private string m_strSMName = string.Empty;
        private int m_iSMVersion = 0;
        private string m_strDMVersion = string.Empty;
        private uint m_uiTags = 0;
        private string m_strDateStart = string.Empty;
        private List<SmiTimeStatistics> m_lSteps = new List<SmiTimeStatistics>();
        private Dictionary<string, SmiTimeStatistics> m_dicStepSummary = new Dictionary<string, SmiTimeStatistics>();
        private uint m_uiGlobalTags = 0;
        private TimeSpan m_globalTimeSpan = TimeSpan.Zero;
        private int m_iGlobalRepeat = 0;
        private int m_iGlobalReject = 0;

        private ProductionTimeStatistics()
        {
        }

        public static ProductionTimeStatistics getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ProductionTimeStatistics();
            }
            return m_oInstance;
        }

        public string StrSMName { get => m_strSMName; }
        public int ISMVersion { get => m_iSMVersion; }
        public string StrDMVersion { get => m_strDMVersion; }
        public uint UiTags { get => m_uiTags; }
        public string StrDateStart { get => m_strDateStart; }
        public List<SmiTimeStatistics> LSteps { get => m_lSteps; }
        public Dictionary<string, SmiTimeStatistics> DicStepSummary { get => m_dicStepSummary; }
        public uint UiGlobalTags { get => m_uiGlobalTags; }
        public TimeSpan GlobalTimeSpan { get => m_globalTimeSpan; }
        public int IGlobalRepeat { get => m_iGlobalRepeat; }
        public int IGlobalReject { get => m_iGlobalReject; }

        public void setLogfilePath(string strPath)
        {
            lock (m_oLock)
            {
                m_strFilePath = ProductionLogger.withExtension(strPath, FILE_EXTENTION);
            }
        }

        /// <summary>
        /// Starts the statistics of a run.
        /// </summary>
        public void addHeader(StateMachineHeader header, string strDmVersion, uint uiTags)
        {
            lock (m_oLock)
            {
                clear();
                m_strSMName = header?.StrStateMachineName ?? string.Empty;
                m_iSMVersion = header?.IVersion ?? 0;
                m_strDMVersion = strDmVersion ?? string.Empty;
                m_uiTags = uiTags;
                m_strDateStart = DateTime.Now.ToString(STR_DATE_FORMAT);
                write(string.Join(CHAR_SEPARATOR.ToString(), KEY_HEADER, m_strSMName, m_iSMVersion.ToString(), m_strDMVersion, m_uiTags.ToString(), m_strDateStart));
            }
        }

        /// <summary>
        /// A step left: kept and written as one line.
        /// </summary>
        public void addSmiStatistics(SmiTimeStatistics sts)
        {
            if (sts == null)
                return;
            lock (m_oLock)
            {
                SmiTimeStatistics copy = new SmiTimeStatistics(sts);
                m_lSteps.Add(copy);
                write(KEY_STEP + CHAR_SEPARATOR + copy.toJson());
            }
        }

        /// <summary>
        /// Works out the summary and writes the run's tags done and duration.
        /// </summary>
        public void addSummary()
        {
            lock (m_oLock)
            {
                DateTime start;
                TimeSpan duration = DateTime.TryParseExact(m_strDateStart, STR_DATE_FORMAT, null, System.Globalization.DateTimeStyles.None, out start)
                    ? DateTime.Now.Subtract(start) : TimeSpan.Zero;
                uint uiTagsDone = (uint)Enumerable.Range(0, TagProductionController.getInstance().getTagNumber())
                    .Count(key => TagProductionController.getInstance().isTagExisting(key));
                write(string.Join(CHAR_SEPARATOR.ToString(), KEY_SUMMARY, uiTagsDone.ToString(), ((long)duration.TotalSeconds).ToString()));
                computeSummary(uiTagsDone, duration);
            }
        }

        private void computeSummary(uint uiTagsDone, TimeSpan duration)
        {
            m_dicStepSummary = new Dictionary<string, SmiTimeStatistics>();
            foreach (SmiTimeStatistics sts in m_lSteps)
            {
                if (sts.StrKey == null)
                    continue;
                if (!m_dicStepSummary.ContainsKey(sts.StrKey))
                {
                    m_dicStepSummary[sts.StrKey] = new SmiTimeStatistics { StrKey = sts.StrKey, StrName = sts.StrName, ITags = sts.ITags };
                }
                m_dicStepSummary[sts.StrKey].addStep(sts);
            }
            m_uiGlobalTags = uiTagsDone;
            m_globalTimeSpan = duration;
            m_iGlobalRepeat = m_dicStepSummary.Values.Sum(sts => sts.IRepeat);
            m_iGlobalReject = m_dicStepSummary.Values.Sum(sts => sts.IReject);
        }

        /// <summary>
        /// Reads the file of the path set back.
        /// </summary>
        public bool read()
        {
            lock (m_oLock)
            {
                clear();
                if (!File.Exists(m_strFilePath))
                    return false;

                uint uiTagsDone = 0;
                TimeSpan duration = TimeSpan.Zero;
                foreach (string strLine in File.ReadAllLines(m_strFilePath))
                {
                    string[] fields = strLine.Split(new[] { CHAR_SEPARATOR }, 2);
                    if (fields.Length < 2)
                        continue;
                    if (fields[0].Equals(KEY_HEADER))
                    {
                        string[] header = fields[1].Split(CHAR_SEPARATOR);
                        if (header.Length >= 5)
                        {
                            m_strSMName = header[0];
                            int.TryParse(header[1], out m_iSMVersion);
                            m_strDMVersion = header[2];
                            uint.TryParse(header[3], out m_uiTags);
                            m_strDateStart = header[4];
                        }
                    }
                    else if (fields[0].Equals(KEY_STEP))
                    {
                        SmiTimeStatistics sts = new SmiTimeStatistics();
                        if (sts.fromJson(fields[1]))
                            m_lSteps.Add(sts);
                    }
                    else if (fields[0].Equals(KEY_SUMMARY))
                    {
                        string[] summary = fields[1].Split(CHAR_SEPARATOR);
                        long lSeconds = 0;
                        if (summary.Length >= 2 && uint.TryParse(summary[0], out uiTagsDone) && long.TryParse(summary[1], out lSeconds))
                            duration = TimeSpan.FromSeconds(lSeconds);
                    }
                }
                computeSummary(uiTagsDone, duration);
                return true;
            }
        }

        private void write(string strLine)
        {
            if (m_strFilePath.Equals(string.Empty))
                return;
            try
            {
                File.AppendAllText(m_strFilePath, strLine + Environment.NewLine);
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
            }
        }

        private void clear()
        {
            m_strSMName = string.Empty;
            m_iSMVersion = 0;
            m_strDMVersion = string.Empty;
            m_uiTags = 0;
            m_strDateStart = string.Empty;
            m_lSteps = new List<SmiTimeStatistics>();
            m_dicStepSummary = new Dictionary<string, SmiTimeStatistics>();
            m_uiGlobalTags = 0;
            m_globalTimeSpan = TimeSpan.Zero;
            m_iGlobalRepeat = 0;
            m_iGlobalReject = 0;
        }

        /// <summary>
        /// Ends the file: later lines wait for a new path.
        /// </summary>
        public void closeLogger()
        {
            lock (m_oLock)
            {
                m_strFilePath = string.Empty;
            }
        }
    }
}

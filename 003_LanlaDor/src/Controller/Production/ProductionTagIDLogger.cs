using System;
using System.Collections.Generic;
using System.IO;

namespace LanlaDor.Controller.Production
{
    /// <summary>
    /// The output file of a production run: one line a tag with the fields the operator chose,
    /// separated by ';', the first line giving the field names. Written to path + ".csv".
    /// </summary>
    public class ProductionTagIDLogger
    {
        public const string STR_TAG_ID_FILE_PREFIX = "TagIds";
        public const string FILE_EXTENTION = "csv";
        public const char CHAR_SEPARATOR = ';';

        private static ProductionTagIDLogger m_oInstance = null;

        private readonly object m_oLock = new object();
        private readonly List<string> m_lstrLines = new List<string>();
        private string m_strFilePath = string.Empty;
        private int m_iWritten = 0;

        private ProductionTagIDLogger()
        {
        }

        public static ProductionTagIDLogger getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ProductionTagIDLogger();
            }
            return m_oInstance;
        }

        public void setLogfilePath(string strPath)
        {
            lock (m_oLock)
            {
                m_strFilePath = ProductionLogger.withExtension(strPath, FILE_EXTENTION);
                flush();
            }
        }

        public string getFileName()
        {
            return m_strFilePath;
        }

        public void addTagId(List<string> lstrFields)
        {
            if (lstrFields == null)
                return;
            lock (m_oLock)
            {
                m_lstrLines.Add(string.Join(CHAR_SEPARATOR.ToString(), lstrFields));
                flush();
            }
        }

        private void flush()
        {
            if (m_strFilePath.Equals(string.Empty) || m_iWritten >= m_lstrLines.Count)
                return;
            try
            {
                using (StreamWriter writer = new StreamWriter(m_strFilePath, true))
                {
                    for (; m_iWritten < m_lstrLines.Count; m_iWritten++)
                    {
                        writer.WriteLine(m_lstrLines[m_iWritten]);
                    }
                }
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
            }
        }

        public void clearTagId()
        {
            lock (m_oLock)
            {
                m_lstrLines.Clear();
                m_iWritten = 0;
            }
        }

        public void closeLogger()
        {
            lock (m_oLock)
            {
                flush();
                m_lstrLines.Clear();
                m_iWritten = 0;
                m_strFilePath = string.Empty;
            }
        }
    }
}

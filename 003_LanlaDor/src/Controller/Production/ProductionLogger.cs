using System;
using System.Collections.Generic;
using System.IO;

namespace LanlaDor.Controller.Production
{
    /// <summary>
    /// The log of a production run: each event is appended as one formatted line
    /// (date, type, message separated by tabs) to path + ".log". Events added before the path is
    /// set are written when it is.
    /// </summary>
    public class ProductionLogger
    {
        public const string FILE_EXTENTION = "log";

        private static ProductionLogger m_oInstance = null;

        private readonly object m_oLock = new object();
        private readonly List<ProductionLogEvent> m_lEvents = new List<ProductionLogEvent>();
        private string m_strFilePath = string.Empty;
        private int m_iWritten = 0;

        private ProductionLogger()
        {
        }

        public static ProductionLogger getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ProductionLogger();
            }
            return m_oInstance;
        }

        /// <summary>
        /// The file becomes path + ".log" (unless the path already ends so).
        /// </summary>
        public void setLogfilePath(string strPath)
        {
            lock (m_oLock)
            {
                m_strFilePath = withExtension(strPath, FILE_EXTENTION);
                flush();
            }
        }

        internal static string withExtension(string strPath, string strExtension)
        {
            if (string.IsNullOrEmpty(strPath))
                return string.Empty;
            return strPath.EndsWith("." + strExtension, StringComparison.OrdinalIgnoreCase) ? strPath : strPath + "." + strExtension;
        }

        /// <summary>
        /// Full path of the log file, empty when none is set.
        /// </summary>
        public string getFileName()
        {
            return m_strFilePath;
        }

        public void addLogEvent(ProductionLogEvent logEvent)
        {
            if (logEvent == null)
                return;
            lock (m_oLock)
            {
                m_lEvents.Add(logEvent);
                flush();
            }
        }

        public void addLogEvent(List<ProductionLogEvent> lLogEvents)
        {
            if (lLogEvents == null)
                return;
            lock (m_oLock)
            {
                m_lEvents.AddRange(lLogEvents);
                flush();
            }
        }

        public List<ProductionLogEvent> getLogEvents()
        {
            lock (m_oLock)
            {
                return new List<ProductionLogEvent>(m_lEvents);
            }
        }

        /// <summary>
        /// Appends the events not yet written.
        /// </summary>
        private void flush()
        {
            if (m_strFilePath.Equals(string.Empty) || m_iWritten >= m_lEvents.Count)
                return;
            try
            {
                using (StreamWriter writer = new StreamWriter(m_strFilePath, true))
                {
                    for (; m_iWritten < m_lEvents.Count; m_iWritten++)
                    {
                        writer.Write(m_lEvents[m_iWritten].getFormattedMessage());
                    }
                }
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
            }
        }

        public void clearLogEvents()
        {
            lock (m_oLock)
            {
                m_lEvents.Clear();
                m_iWritten = 0;
            }
        }

        /// <summary>
        /// Writes what is left and ends the file: later events wait for a new path.
        /// </summary>
        public void closeLogger()
        {
            lock (m_oLock)
            {
                flush();
                m_lEvents.Clear();
                m_iWritten = 0;
                m_strFilePath = string.Empty;
            }
        }
    }
}

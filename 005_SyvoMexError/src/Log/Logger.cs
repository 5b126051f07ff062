using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace SyvoMex.Log
{
    /// <summary>
    /// Writes log items into the log file set by setAutoFlush, or into the trace listeners while no file is set
    /// </summary>
    public class Logger
    {
        private readonly object m_oLock = new object();
        private StreamWriter m_oWriter = null;

        /// <summary>
        /// Set the log file : following items are appended to it
        /// </summary>
        /// <param name="bAutoFlush">true to write each item into the file as soon as it is added</param>
        /// <param name="strPath">path of the log file</param>
        public void setAutoFlush(bool bAutoFlush, string strPath)
        {
            lock (m_oLock)
            {
                m_oWriter?.Dispose();
                m_oWriter = null;

                string strDirectory = Path.GetDirectoryName(Path.GetFullPath(strPath));
                Directory.CreateDirectory(strDirectory);
                FileStream oStream = new FileStream(strPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                m_oWriter = new StreamWriter(oStream, new UTF8Encoding(false));
                m_oWriter.AutoFlush = bAutoFlush;
            }
        }

        /// <summary>
        /// Add an item to the log
        /// </summary>
        /// <param name="item">item to log</param>
        public void add(LogItem item)
        {
            string strLine = item.ToString();
            lock (m_oLock)
            {
                if (m_oWriter != null)
                {
                    m_oWriter.WriteLine(strLine);
                }
                else
                {
                    Trace.WriteLine(strLine);
                }
            }
        }
    }
}

using System;

namespace SyvoMex.Log
{
    /// <summary>
    /// One line of log : a message with its level, its origin and the time it was created
    /// </summary>
    public class LogItem
    {
        private readonly DateTime m_dtDate;
        private readonly string m_strMessage;
        private readonly EnuLogLevel m_eLevel;
        private readonly EnuLogOrigin m_eOrigin;

        /// <summary>
        /// Log item from a message
        /// </summary>
        /// <param name="strMessage">message to log</param>
        /// <param name="eLevel">level of the message</param>
        /// <param name="eOrigin">origin of the message</param>
        public LogItem(string strMessage, EnuLogLevel eLevel = EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin eOrigin = EnuLogOrigin.APPLICATION)
        {
            m_dtDate = DateTime.Now;
            m_strMessage = strMessage;
            m_eLevel = eLevel;
            m_eOrigin = eOrigin;
        }

        /// <summary>
        /// Log item from an exception : the exception type, message and stack trace are logged as error
        /// </summary>
        /// <param name="ex">exception to log</param>
        /// <param name="eOrigin">origin of the exception</param>
        public LogItem(Exception ex, EnuLogOrigin eOrigin = EnuLogOrigin.APPLICATION)
            : this(ex?.ToString(), EnuLogLevel.Error, eOrigin)
        {
        }

        /// <summary>
        /// Date of creation
        /// </summary>
        public DateTime Date => m_dtDate;

        /// <summary>
        /// Message
        /// </summary>
        public string Message => m_strMessage;

        /// <summary>
        /// Level
        /// </summary>
        public EnuLogLevel Level => m_eLevel;

        /// <summary>
        /// Origin
        /// </summary>
        public EnuLogOrigin Origin => m_eOrigin;

        /// <summary>
        /// Line written in the log file
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}", m_dtDate, m_eLevel, m_eOrigin, m_strMessage);
        }
    }
}

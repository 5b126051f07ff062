using System.Collections.Generic;

namespace LanlaDor.Controller.Production
{
    /// <summary>
    /// Type of a production log line; StrValue is the text written in the log file's type field.
    /// </summary>
    public sealed class LogEventType
    {
        public static readonly LogEventType Info    = new LogEventType("INFO");
        public static readonly LogEventType Warning = new LogEventType("WARNING");
        public static readonly LogEventType Error   = new LogEventType("ERROR");
        public static readonly LogEventType Class   = new LogEventType("CLASS");

        private static readonly List<LogEventType> m_lAll = new List<LogEventType> { Info, Warning, Error, Class };

        public string StrValue { get; }

        private LogEventType(string value)
        {
            StrValue = value;
        }

        /// <summary>
        /// The type whose text is the given one; Info when none matches.
        /// </summary>
        public static LogEventType get(string strValue)
        {
            foreach (LogEventType type in m_lAll)
            {
                if (type.StrValue.Equals(strValue))
                    return type;
            }
            return Info;
        }

        public override string ToString()
        {
            return StrValue;
        }
    }
}

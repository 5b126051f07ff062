/*
 * Holds one production log entry (timestamp, type and message) and turns it into a single
 * tab-separated text line and back. getFormattedMessage writes the date as day/month/year
 * hour:minute:second, a tab, the type's string value, a tab and the message, ending with CRLF.
 * updateFromFormattedMessage reads such a line field by field, so the two form a round trip for
 * log files that are read again. A default event is stamped at construction with type Info and an
 * empty message, and fields missing from a parsed line keep those values.
 */
using LanlaDor.Error;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views;
using SyvoMex.Log;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace LanlaDor.Controller.Production
{
    public class ProductionLogEvent
    {
        /// <summary>
        /// Separator used both when writing and when parsing. Changing it stops files written with
        /// the old separator from being read back.
        /// </summary>
        private const char STR_FORMATED_SEP = '\t';

        /// <summary>
        /// Set when the object is created. Only updateFromFormattedMessage replaces it, so an
        /// event's time is its construction time unless it was parsed from a line.
        /// </summary>
        private DateTime m_dateEvent = DateTime.Now;
        private string m_strMessage = string.Empty;
        private LogEventType m_type = LogEventType.Info;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ProductionLogEvent()
        {
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="message"></param>
        public ProductionLogEvent(string message)
        {
            m_strMessage = message;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="message"></param>
        public ProductionLogEvent(string message, LogEventType type)
        {
            m_strMessage = message;

            m_type = type;
        }

        /// <summary>
        /// Update from a formatted message
        /// </summary>
        /// <param name="message"></param>
        public void updateFromFormattedMessage(string message)
        {
            // Fields in order are date, type and message. Only the third field becomes the
            // message, so any text after a further tab is not kept.
            string[] splitted = message.Split(STR_FORMATED_SEP);
            if (splitted.Length > 0)
            {
                try
                {
                    // An unreadable date falls back to the current time instead of rejecting the
                    // whole line.
                    m_dateEvent = getFromFormatted(splitted[0]);
                }
                catch
                {
                    m_dateEvent = DateTime.Now;
                }
                if (splitted.Length > 1)
                {
                    m_type = LogEventType.get(splitted[1]);
                }

                if (splitted.Length > 2)
                {
                    m_strMessage = splitted[2];
                }
            }
        }

        #region Properties

        /// <summary>
        /// Type of Event
        /// </summary>
        public LogEventType Type
        {
            set => m_type = value;
            get => m_type;
        }

        /// <summary>
        /// String representation of log type
        /// </summary>
        public string StrType
        {
            get => m_type.StrValue;
        }

        /// <summary>
        /// Message of event
        /// </summary>
        public string StrMessage
        {
            get => m_strMessage;
        }

        /// <summary>
        /// Date d'evenement
        /// </summary>
        public System.DateTime DateEvent
        {
            get => m_dateEvent;
        }

        #endregion Properties

        /// <summary>
        /// Message formaté
        /// </summary>
        /// <returns></returns>
        public string getFormattedMessage()
        {
            // The output has the layout that updateFromFormattedMessage and readLogfile expect:
            // date, tab, type string, tab, message, CRLF.
            return string.Format("{0}{1}{2}{3}{4}\r\n", formatDate(DateEvent), STR_FORMATED_SEP, m_type.StrValue, STR_FORMATED_SEP, m_strMessage);
        }

        /// <summary>
        /// format la date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private string formatDate(DateTime date)
        {
            // Each field is zero-padded. Day 5 and month 3 give "05/03", and hour 9 with minute 7
            // gives "09:07". getFromFormatted parses exactly this layout.
            return String.Format("{0}/{1}/{2} {3}:{4}:{5}",
                                                    date.Day.ToString("00"), date.Month.ToString("00"), date.Year.ToString("0000"),
                                                    date.Hour.ToString("00"), date.Minute.ToString("00"), date.Second.ToString("00"));
        }

        /// <summary>
        /// Get la date
        /// </summary>
        /// <param name="formattedDate"></param>
        /// <returns></returns>
        private DateTime getFromFormatted(String formattedDate)
        {
            DateTime dateTime = DateTime.Now;
            // The date part is separated from the time part at a space. With fewer than two
            // groups, as for an empty line, the current time is returned unchanged.
            string[] groups = formattedDate.Split(' ');

            if (groups.Count() >= 2)
            {
                string[] splittedDate = groups[0].Split('/');
                string[] splittedTime = groups[1].Split(':');

                int iDay = 0;
                int iMonth = 0;
                int iYear = 0;

                int iHour = 0;
                int iMinute = 0;
                int iSecond = 0;

                // A part that is missing or fails to parse stays 0, while the parts parsed before
                // it keep their values.
                try
                {
                    iDay = int.Parse(splittedDate[0]);
                    iMonth = int.Parse(splittedDate[1]);
                    iYear = int.Parse(splittedDate[2]);
                }
                catch
                {
                }

                try
                {
                    iHour = int.Parse(splittedTime[0]);
                    iMinute = int.Parse(splittedTime[1]);
                    iSecond = int.Parse(splittedTime[2]);
                }
                catch
                {
                }

                // A zero day, month or year makes this constructor throw.
                // updateFromFormattedMessage catches that and uses the current time. A failed time
                // part only zeroes the remaining hour, minute or second.
                dateTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
            }

            return dateTime;
        }
    }
}

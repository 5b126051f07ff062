using System;
using System.Collections.Generic;
using System.Linq;
using LanlaDor.Model.Production.ProductionLog;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// What a production log tells once read: the operator, the production informations, the
    /// incremental entry, the configuration written to each tag and the address of each tag
    /// heard. Objects are logged as a "&lt;Type&gt;" line, "Property:value" lines and a
    /// "&lt;/Type&gt;" line (ProductionLogEventFactory); parse reads those blocks back.
    /// </summary>
    public class QuickLogProduction
    {
        private readonly List<LogBase> m_lLogs = new List<LogBase>();

        public QuickLogProduction()
        {
        }

        public List<LogBase> Logs { get => m_lLogs; }

        /// <summary>
        /// The first log of the type, or null.
        /// </summary>
        public LogBase get(Type type)
        {
            return m_lLogs.FirstOrDefault(log => log.GetType().Equals(type));
        }

        /// <summary>
        /// Reads the lines of a production log file.
        /// </summary>
        public void parse(string[] lines)
        {
            m_lLogs.Clear();

            LogMacAddress macAddresses = new LogMacAddress();
            LogListNewIds newIds = new LogListNewIds();

            int iIndex = 0;
            while (iIndex < lines.Length)
            {
                string strMessage = getMessage(lines[iIndex]);
                if (strMessage.StartsWith("<") && !strMessage.StartsWith("</") && strMessage.EndsWith(">"))
                {
                    string strType = strMessage.Substring(1, strMessage.Length - 2);
                    int iEnd = Array.FindIndex(lines, iIndex + 1, line => getMessage(line).Equals("</" + strType + ">"));
                    if (iEnd > iIndex)
                    {
                        string[] block = lines.Skip(iIndex + 1).Take(iEnd - iIndex - 1).ToArray();
                        LogBase log = getLog(strType);
                        if (log is LogMacAddress)
                        {
                            macAddresses.parse(block);
                        }
                        else if (log != null && log.parse(block))
                        {
                            m_lLogs.Add(log);
                        }
                        iIndex = iEnd + 1;
                        continue;
                    }
                }
                iIndex++;
            }

            if (newIds.parse(lines))
                m_lLogs.Add(newIds);
            if (macAddresses.values.Count > 0)
                m_lLogs.Add(macAddresses);
        }

        /// <summary>
        /// The message of a log line (after the date and the type).
        /// </summary>
        private static string getMessage(string strLine)
        {
            return strLine.Substring(strLine.LastIndexOf('\t') + 1).Trim();
        }

        private static LogBase getLog(string strType)
        {
            if (strType.Equals(typeof(SyvoMex.Model.Users.UserBase).ToString()))
                return new LogUserInformations();
            if (strType.Equals(typeof(MassProductionInformations).ToString()))
                return new LogMassProdInformations();
            if (strType.Equals(typeof(TagIncrementalEntryBase).ToString()) || strType.Equals(typeof(TagIncrementalEntry).ToString()))
                return new LogTagIncrementalEntryBle();
            if (strType.Equals(typeof(DmCommonClassLibrary.Model.Bluetooth.BleDevice).ToString()))
                return new LogMacAddress();
            return null;
        }
    }
}

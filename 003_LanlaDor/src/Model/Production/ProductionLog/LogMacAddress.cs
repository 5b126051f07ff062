using System;
using SyvoMex.Log;

namespace LanlaDor.Model.Production.ProductionLog
{
    /// <summary>
    /// Bluetooth address of each tag heard during the production, by tag name: read from the
    /// device blocks of the log ("Name:..." then "Ble Adress:...").
    /// </summary>
    public class LogMacAddress : LogBase
    {
        public static readonly string STR_NAME = "Name:";
        public static readonly string STR_ADDRESS = "Ble Adress:";

        public LogMacAddress()
        {
        }

        /// <summary>
        /// Adds the name and address of a device block; true when both are found. A name heard
        /// again keeps its last address.
        /// </summary>
        public override bool parse(string[] content)
        {
            try
            {
                string strName = null;
                string strAddress = null;
                foreach (string s in content)
                {
                    string strMessage = s.Substring(s.LastIndexOf('\t') + 1).Trim();
                    if (strMessage.StartsWith(STR_ADDRESS))
                    {
                        strAddress = strMessage.Substring(STR_ADDRESS.Length).Trim();
                    }
                    else if (strMessage.StartsWith(STR_NAME))
                    {
                        strName = strMessage.Substring(STR_NAME.Length).Trim();
                    }
                }
                if (string.IsNullOrEmpty(strName) || string.IsNullOrEmpty(strAddress))
                    return false;
                values[strName] = strAddress;
                return true;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            return false;
        }
    }
}

using System;
using Newtonsoft.Json.Linq;
using SyvoMex.Log;

namespace LanlaDor.Model.Production.ProductionLog
{
    /// <summary>
    /// The configuration written to each tag during the production, by tag name: the lines of the
    /// log whose message is a tag configuration in JSON with a name.
    /// </summary>
    public class LogListNewIds : LogBase
    {
        public LogListNewIds()
        {
        }

        /// <summary>
        /// Adds each configuration line; true when at least one is found. A name written again
        /// keeps its last configuration.
        /// </summary>
        public override bool parse(string[] content)
        {
            bool bFound = false;
            foreach (string s in content)
            {
                string strMessage = s.Substring(s.LastIndexOf('\t') + 1).Trim();
                if (!strMessage.StartsWith("{"))
                    continue;
                try
                {
                    JObject json = JObject.Parse(strMessage);
                    JToken name = json["properties"]?["Name"]?["value"] ?? json["properties"]?["name"]?["value"];
                    if (name != null && name.Type != JTokenType.Null && !name.ToString().Equals(string.Empty))
                    {
                        values[name.ToString()] = strMessage;
                        bFound = true;
                    }
                }
                catch (Exception ex)
                {
                    SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                }
            }
            return bFound;
        }
    }
}

/*
 * Scans the lines of a log entry for six keys, from Techno to EHardwateType, and stores the text
 * after each key in the inherited values collection through LogProdTool.extract. parse succeeds
 * only when all six keys were seen. Scanning stops as soon as they have all been found, and any
 * exception is logged and turned into a false result.
 */
using SyvoMex.Log;
using System;

namespace LanlaDor.Model.Production.ProductionLog
{
    public class LogTagIncrementalEntryBle : LogBase
    {
        public static readonly string STR_TECHNO = "Techno";
        public static readonly string STR_PREFIX = "StrPrefix";
        public static readonly string STR_START_ID = "StrStartId";
        public static readonly string STR_USER_DISPLAY_NAME = "StrUserDisplayName";
        public static readonly string STR_TAG_TYPE = "ETagType";
        /// <summary>
        /// Keys are matched as literal text, so log lines must contain exactly this spelling for
        /// the hardware type to be found.
        /// </summary>
        public static readonly string STR_HW_TYPE = "EHardwateType";

        public LogTagIncrementalEntryBle()
        {
        }

        public override bool parse(string[] content)
        {
            try
            {
                // Clearing first means a reused instance holds only what the current parse finds.
                values.Clear();
                bool foundTechno = false;
                bool foundPrefix = false;
                bool foundStartid = false;
                bool foundUserDisplayName = false;
                bool foundTagType = false;
                bool foundHwType = false;

                foreach (string s in content)
                {
                    // Every line is tested against all six keys, so one line can supply several
                    // values. If a line holds two keys, the first key's value is the whole rest of
                    // the line, including the second key and its value.
                    Tuple<bool, string> techno = LogProdTool.extract(s, STR_TECHNO);
                    Tuple<bool, string> prefix = LogProdTool.extract(s, STR_PREFIX);
                    Tuple<bool, string> startid = LogProdTool.extract(s, STR_START_ID);
                    Tuple<bool, string> userDisplayName = LogProdTool.extract(s, STR_USER_DISPLAY_NAME);
                    Tuple<bool, string> tagType = LogProdTool.extract(s, STR_TAG_TYPE);
                    Tuple<bool, string> hwType = LogProdTool.extract(s, STR_HW_TYPE);

                    // The found flags only ever go from false to true, so a key seen on an earlier
                    // line stays counted even if later lines lack it.
                    if (techno.Item1)
                    {
                        foundTechno = techno.Item1;
                        values.Add(STR_TECHNO, techno.Item2);
                    }
                    if (prefix.Item1)
                    {
                        foundPrefix = prefix.Item1;
                        values.Add(STR_PREFIX, prefix.Item2);
                    }
                    if (startid.Item1)
                    {
                        foundStartid = startid.Item1;
                        values.Add(STR_START_ID, startid.Item2);
                    }
                    if (userDisplayName.Item1)
                    {
                        foundUserDisplayName = userDisplayName.Item1;
                        values.Add(STR_USER_DISPLAY_NAME, userDisplayName.Item2);
                    }
                    if (tagType.Item1)
                    {
                        foundTagType = tagType.Item1;
                        values.Add(STR_TAG_TYPE, tagType.Item2);
                    }
                    if (hwType.Item1)
                    {
                        foundHwType = hwType.Item1;
                        values.Add(STR_HW_TYPE, hwType.Item2);
                    }

                    // Stopping here keeps later lines from adding the same keys a second time.
                    if (foundTechno && foundPrefix && foundStartid && foundUserDisplayName && foundTagType && foundHwType)
                    {
                        break;
                    }
                }

                // A false result can still leave the keys that were found stored in values.
                return foundTechno && foundPrefix && foundStartid && foundUserDisplayName && foundTagType && foundHwType;
            }
            catch (Exception ex)
            {
                // The exception is logged here instead of being rethrown, and control falls
                // through to return false.
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            return false;
        }
    }
}

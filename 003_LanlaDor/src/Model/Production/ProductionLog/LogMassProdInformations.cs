using System;
using SyvoMex.Log;

namespace LanlaDor.Model.Production.ProductionLog
{
    /// <summary>
    /// The informations of a production as the log holds them (the MassProductionInformations
    /// block, one "Property:value" line each): customer, order, number of tags, sequence and
    /// techno.
    /// </summary>
    public class LogMassProdInformations : LogBase
    {
        public static readonly string STR_CUSTOMER = "StrCustomerName";
        public static readonly string STR_ORDER = "StrOrderNumber";
        public static readonly string STR_NUM_TAGS = "UiNumberTagToProduce";
        public static readonly string STR_TARGET_STATE_MACHINE = "StrTargetStateMachine";
        public static readonly string STR_TARGET_TECHNO = "ETargetTechno";

        private static readonly string[] KEYS = { STR_CUSTOMER, STR_ORDER, STR_NUM_TAGS, STR_TARGET_STATE_MACHINE, STR_TARGET_TECHNO };

        public LogMassProdInformations()
        {
        }

        /// <summary>
        /// True when the five values are found; each takes its first line.
        /// </summary>
        public override bool parse(string[] content)
        {
            try
            {
                values.Clear();
                foreach (string s in content)
                {
                    foreach (string key in KEYS)
                    {
                        if (values.ContainsKey(key))
                            continue;
                        Tuple<bool, string> found = LogProdTool.extract(s, key + ":");
                        if (found.Item1)
                        {
                            values.Add(key, found.Item2);
                        }
                    }
                }
                return values.Count == KEYS.Length;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            return false;
        }
    }
}

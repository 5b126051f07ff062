using System;
using Newtonsoft.Json;

namespace LanlaDor.Model.Production.Quuppa
{
    /// <summary>
    /// A Quuppa tag file (.quuppatagjson): {"tagEntries":{"tags":[{"id":..,"fwVersion":..,"name":..}]}}.
    /// Written by the merge of production files and by the Quuppa production result file.
    /// </summary>
    public class TagQpEntry
    {
        public TagEntries tagEntries = new TagEntries();

        public string toJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.None);
        }

        /// <summary>
        /// False, leaving the entries as they were, when the text is no tag file.
        /// </summary>
        public bool fromJson(string strJson)
        {
            try
            {
                TagQpEntry entry = JsonConvert.DeserializeObject<TagQpEntry>(strJson);
                if (entry?.tagEntries?.tags == null)
                    return false;
                tagEntries = entry.tagEntries;
                return true;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                return false;
            }
        }
    }
}

using SyvoMex.Log;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaDor.Views.GuiFactory.Adapter
{
    /// <summary>
    /// Named set of item lists keyed by string, saved to and restored from JSON.
    /// </summary>
    public class GuiAdapter
    {
        /// <summary>
        /// Gui adapter's name
        /// </summary>
        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// List of gui adapter's items
        /// </summary>
        public Dictionary<string, List<GuiAdapterItem>> items
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GuiAdapter()
        {
            this.items = new  Dictionary<string, List<GuiAdapterItem>>();
        }

        /// <summary>
        /// Copy another instance
        /// </summary>
        /// <param name="guiadapter"></param>
        public void copy(GuiAdapter guiadapter)
        {
            // Replaces this instance's content with that of the source. The lists are new, but the
            // items in them are the same GuiAdapterItem references, not copies.
            this.name = guiadapter.name;
            // Clearing first lets copy be called again on the same instance without duplicate-key
            // errors.
            this.items.Clear();
            foreach (KeyValuePair<string, List<GuiAdapterItem>> item in guiadapter.items)
            {
                this.items.Add(item.Key, new List<GuiAdapterItem>());
                foreach (var adapteritem in item.Value)
                {
                    this.items[item.Key].Add(adapteritem);
                }
            }
        }

        /// <summary>
        /// Add a gui adapter's item
        /// </summary>
        /// <param name="adapter"></param>
        public void add(string key, List<GuiAdapterItem> adapters)
        {
            // Dictionary.Add throws ArgumentException when the key is already present. The list
            // passed in is stored as is, not copied.
            this.items.Add(key, adapters);
        }

        /// <summary>
        /// Create instance from json object
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public bool fromJson(string json)
        {
            try
            {
                // A null or empty json string deserializes to null, so copy throws on the null
                // source and false is returned. Because name is assigned before the items are
                // read, a source whose items is null can leave this instance with the new name and
                // an emptied items dictionary.
                copy(JsonConvert.DeserializeObject<GuiAdapter>(json));
                return true;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return false;
            }
        }

        /// <summary>
        /// Convert current object into json format
        /// </summary>
        /// <returns></returns>
        public string toJson()
        {
            // Null properties are left out of the output. A missing name therefore round-trips as
            // null.
            return JsonConvert.SerializeObject(this, Formatting.None,
                                            new JsonSerializerSettings
                                            {
                                                NullValueHandling = NullValueHandling.Ignore
                                            });
        }
    }
}

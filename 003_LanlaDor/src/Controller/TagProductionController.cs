using System;
using System.Collections.Generic;
using System.Linq;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;

namespace LanlaDor.Controller
{
    /// <summary>
    /// The tags of the running production, by key (0, 1, 2... in the order they are handed out):
    /// each with its production record (TagProduction) and the identifier it was given (MAC
    /// address, Wirepas id...). Tags come from the production file (addNewTag) or, without one,
    /// from the tag configuration of the sequence, up to the number of tags to produce.
    /// </summary>
    public class TagProductionController
    {
        private static TagProductionController m_oInstance = null;

        private readonly object m_oLock = new object();
        private readonly Dictionary<int, TagProduction> m_dicTags = new Dictionary<int, TagProduction>();
        private readonly Dictionary<int, string> m_dicIdentifiers = new Dictionary<int, string>();
        private readonly List<int> m_liRemoved = new List<int>();
        private readonly List<int> m_liRedo = new List<int>();
        private readonly List<object> m_lLoadedTags = new List<object>();
        private List<string> m_lstrAvailableRc = new List<string>();
        private int m_iNextKey = 0;
        private int m_iNextLoadedTag = 0;
        private int m_iCurrentKey = -1;
        private bool m_bNoMoreTag = false;

        private TagProductionController()
        {
        }

        public static TagProductionController getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new TagProductionController();
            }
            return m_oInstance;
        }

        /// <summary>
        /// Set when the operator has no tag left: no new key is handed out.
        /// </summary>
        public bool BNoMoreTag { get => m_bNoMoreTag; set => m_bNoMoreTag = value; }

        /// <summary>
        /// A tag of the production file, handed out in the order added.
        /// </summary>
        public void addNewTag(object tagConfig)
        {
            lock (m_oLock)
            {
                m_lLoadedTags.Add(tagConfig);
            }
        }

        /// <summary>
        /// Release codes (firmware RC) a tag must carry, from the production file's list (separated
        /// by ';' or ','). Empty when any is allowed.
        /// </summary>
        public void SetAvailableRc(string strRcList)
        {
            m_lstrAvailableRc = string.IsNullOrEmpty(strRcList)
                ? new List<string>()
                : strRcList.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(rc => rc.Trim()).ToList();
        }

        public List<string> GetAvailableRc()
        {
            return m_lstrAvailableRc;
        }

        /// <summary>
        /// The key of the next tag to produce: a tag given back to redo first, else a new tag; its
        /// name becomes the production's title. -1 when the operator has no tag left or the
        /// production has all its tags.
        /// </summary>
        public int getNextTagKey()
        {
            lock (m_oLock)
            {
                if (m_liRedo.Count > 0)
                {
                    m_iCurrentKey = m_liRedo[0];
                    m_liRedo.RemoveAt(0);
                    ProductionController.getInstance().updateTitle(getTagName(m_iCurrentKey));
                    return m_iCurrentKey;
                }

                if (!isTagLeft())
                    return -1;

                TagProduction tag = new TagProduction();
                if (m_lLoadedTags.Count > 0)
                {
                    tag.config = m_lLoadedTags[m_iNextLoadedTag++];
                }
                else
                {
                    Tuple<object, object> tagConfig = copyConfiguration(ProductionController.getInstance().getSavedTagConfig());
                    tag.config = tagConfig.Item1;
                    tag.value = tagConfig.Item2;
                    // the tag takes the values the wizard's incremental entry gives the n-th tag
                    foreach (IncrementalVariableSpecific variable in ProductionController.getInstance().CurrentInfo.Informations.TagBluetoothEntry?.LVariableSpecific ?? new List<IncrementalVariableSpecific>())
                    {
                        JsonField field = getIncrementField(tag.config, variable.EIncrementalVar);
                        if (field != null)
                            field.value = variable.getValue((ulong)m_iNextKey);
                    }
                }
                tag.password = ProductionController.getInstance().CurrentInfo.Informations.StrPassword;
                tag.pack = ProductionController.getInstance().CurrentInfo.Informations.StrPack;

                m_iCurrentKey = m_iNextKey++;
                m_dicTags[m_iCurrentKey] = tag;
                ProductionController.getInstance().updateTitle(tag.getTagName());
                return m_iCurrentKey;
            }
        }

        /// <summary>
        /// True while getNextTagKey has a key to hand out.
        /// </summary>
        public bool isTagLeft()
        {
            lock (m_oLock)
            {
                int iTarget = (m_lLoadedTags.Count > 0) ? m_lLoadedTags.Count : (int)ProductionController.getInstance().CurrentInfo.Informations.UiNumberTagToProduce;
                int iInProduction = m_dicTags.Keys.Count(key => !m_liRemoved.Contains(key));
                return m_liRedo.Count > 0 || (!m_bNoMoreTag && iInProduction < iTarget && !(m_lLoadedTags.Count > 0 && m_iNextLoadedTag >= m_lLoadedTags.Count));
            }
        }

        /// <summary>
        /// Each tag gets its own copy of the configuration, as the steps write into it.
        /// </summary>
        private static Tuple<object, object> copyConfiguration(Tuple<object, object> config)
        {
            if (config == null || config.Item1 == null)
                return new Tuple<object, object>(null, null);
            try
            {
                string strConfig = TagFactory.getInstance().getJson(config.Item1);
                string strValues = config.Item2 == null ? string.Empty : TagFactory.getInstance().getJson(config.Item2);
                return TagFactory.getInstance().getTagProperties(strConfig, strValues) ?? new Tuple<object, object>(null, null);
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                return new Tuple<object, object>(null, null);
            }
        }

        public int getCurrentTagKey()
        {
            return m_iCurrentKey;
        }

        /// <summary>
        /// The tag of the key, or null for a key never handed out.
        /// </summary>
        public TagProduction getTagFromKey(int iKey)
        {
            lock (m_oLock)
            {
                return m_dicTags.ContainsKey(iKey) ? m_dicTags[iKey] : null;
            }
        }

        /// <summary>
        /// Number of keys handed out, removed tags included (keys run from 0 to this - 1).
        /// </summary>
        public int getTagNumber()
        {
            lock (m_oLock)
            {
                return m_dicTags.Count;
            }
        }

        /// <summary>
        /// True for a key handed out and still in the production.
        /// </summary>
        public bool isTagExisting(int iKey)
        {
            lock (m_oLock)
            {
                return m_dicTags.ContainsKey(iKey) && !m_liRemoved.Contains(iKey);
            }
        }

        /// <summary>
        /// The tag leaves the production (a tag rejected while being configured); it no longer
        /// counts among the tags produced, so another takes its place.
        /// </summary>
        public void removeTagFromProduction(int iKey)
        {
            lock (m_oLock)
            {
                if (m_dicTags.ContainsKey(iKey) && !m_liRemoved.Contains(iKey))
                {
                    m_liRemoved.Add(iKey);
                    m_dicIdentifiers.Remove(iKey);
                    m_liRedo.Remove(iKey);
                }
            }
        }

        /// <summary>
        /// The tags are handed out again, before any new tag.
        /// </summary>
        public void addTagsToRedo(List<int> liKeys)
        {
            lock (m_oLock)
            {
                foreach (int iKey in liKeys)
                {
                    if (isTagExisting(iKey) && !m_liRedo.Contains(iKey))
                        m_liRedo.Add(iKey);
                }
            }
        }

        public void AssociateIdentifier(int iKey, string strIdentifier)
        {
            lock (m_oLock)
            {
                m_dicIdentifiers[iKey] = strIdentifier;
                if (m_dicTags.ContainsKey(iKey))
                {
                    m_dicTags[iKey].tagId = strIdentifier;
                }
            }
        }

        /// <summary>
        /// The identifier of the tag, empty when it has none yet.
        /// </summary>
        public string getIdentifierFromKey(int iKey)
        {
            lock (m_oLock)
            {
                return m_dicIdentifiers.ContainsKey(iKey) ? m_dicIdentifiers[iKey] : string.Empty;
            }
        }

        /// <summary>
        /// The key of the tag with the identifier (case ignored), -1 when none has it.
        /// </summary>
        public int getKeyFromIdentifier(string strIdentifier)
        {
            lock (m_oLock)
            {
                foreach (KeyValuePair<int, string> pair in m_dicIdentifiers)
                {
                    if (pair.Value != null && strIdentifier != null && pair.Value.Equals(strIdentifier, StringComparison.OrdinalIgnoreCase))
                        return pair.Key;
                }
                return -1;
            }
        }

        public string getTagName(int iKey)
        {
            TagProduction tag = getTagFromKey(iKey);
            return tag == null ? string.Empty : tag.getTagName();
        }

        /// <summary>
        /// The value of the production's main incremental variable for the tag, as its
        /// configuration carries it (name, UUID, major...); without one, the value the
        /// incremental entry gives the n-th tag.
        /// </summary>
        public string getMainBleIncrement(int iKey)
        {
            EnuIncrementalVariable eVariable = ProductionController.getInstance().getMainIncrementalVariable();
            JsonField field = getIncrementField(getTagFromKey(iKey)?.config, eVariable);
            if (field?.value != null)
                return field.value.ToString();

            TagIncrementalEntry entry = ProductionController.getInstance().CurrentInfo.Informations.TagBluetoothEntry;
            IncrementalVariableSpecific variable = entry?.LVariableSpecific.FirstOrDefault(x => x.EIncrementalVar.Equals(eVariable));
            if (variable != null && iKey >= 0)
                return variable.getValue((ulong)iKey);

            return getTagName(iKey);
        }

        /// <summary>
        /// The field of a BLE configuration that the incremental variable fills; null for another
        /// configuration or variable.
        /// </summary>
        private static JsonField getIncrementField(object config, EnuIncrementalVariable eVariable)
        {
            if (!(config is TagBleBase300 ble) || ble.properties == null)
                return null;
            switch (eVariable)
            {
                case EnuIncrementalVariable.name_ble: return ble.properties.Name;
                case EnuIncrementalVariable.uuid: return ble.properties.UUID;
                case EnuIncrementalVariable.major: return ble.properties.Major;
                case EnuIncrementalVariable.minor: return ble.properties.Minor;
                case EnuIncrementalVariable.nid: return ble.properties.NID;
                case EnuIncrementalVariable.bid: return ble.properties.BID;
                case EnuIncrementalVariable.mfr_id: return ble.properties.MfrID;
                default: return null;
            }
        }

        /// <summary>
        /// Forgets every tag of the production.
        /// </summary>
        public void clearTags()
        {
            lock (m_oLock)
            {
                m_dicTags.Clear();
                m_dicIdentifiers.Clear();
                m_liRemoved.Clear();
                m_liRedo.Clear();
                m_lLoadedTags.Clear();
                m_lstrAvailableRc = new List<string>();
                m_iNextKey = 0;
                m_iNextLoadedTag = 0;
                m_iCurrentKey = -1;
                m_bNoMoreTag = false;
            }
        }
    }
}

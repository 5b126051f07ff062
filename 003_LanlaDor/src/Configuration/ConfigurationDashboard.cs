using LanlaDor.Model;
using LanlaDor.Model.Settings;
using SyvoMex.Log;
using SyvoMex.Model.Users;
using SyvoMex.Tools.Files.Ini;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanlaDor.Configuration
{
    /// <summary>
    /// Builds the ordered list of dashboard menu items and, for each item, the sub-functions with
    /// their aliases from the INI file.
    /// </summary>
    public class ConfigurationDashboard
    {
        #region Constants
        public static readonly string SECTION_DASHBOARD = "dashboard";
        public static readonly string KEY_NUM_SECTION = "numsection";
        public static readonly string KEY_SECTION = "section";
        #endregion

        private string m_strPathInifile = "";
        private UserBase m_currUser = new UserBase();

        //! Session view allow to wich item is activate and on which order
        private List<EnuGuiAllowedFunction> m_lstrAvailableItems = new List<EnuGuiAllowedFunction>();

        //! All function available
        private Dictionary<string, Tuple<string, string>> m_dicAvailableFunctions = new Dictionary<string, Tuple<string, string>>();

        #region Getters
        /// <summary>
        /// Return items that are active
        /// Order in this list is the order of apparition in menu left manager
        /// </summary>
        public List<EnuGuiAllowedFunction> LstrAvailableItems
        {
            get { return m_lstrAvailableItems; }
            set { this.m_lstrAvailableItems = value; }
        }

        #endregion

        #region Constructor_Destructor
        /// <summary>
        /// Create configuration manager
        /// initialized with default value
        /// this.initializeDefaultConfiguration()
        /// </summary>
        public ConfigurationDashboard(string _strPathInifile)
        {
            this.m_strPathInifile = _strPathInifile;

            // The defaults must come first because reading the INI file replaces them;
            // sub-functions are read last because they loop over the final list.
            this.initializeDefaultConfiguration();
            this.getConfigurationFromIni();
            this.getFunctionnalitiesFromIni();
        }
        #endregion

        #region Private_Function
        /// <summary>
        /// Initialize default configuration for current session
        /// </summary>
        private void initializeDefaultConfiguration()
        {
            // Initialize the default available items
            m_lstrAvailableItems.Clear();

            // The order here is the default display order of the left menu.
            m_lstrAvailableItems.Add(EnuGuiAllowedFunction.Programmers);
            m_lstrAvailableItems.Add(EnuGuiAllowedFunction.Readers);
            m_lstrAvailableItems.Add(EnuGuiAllowedFunction.Tags);
            m_lstrAvailableItems.Add(EnuGuiAllowedFunction.Tools);
            m_lstrAvailableItems.Add(EnuGuiAllowedFunction.Production);
        }

        /// <summary>
        /// Get from ini file current session allowances
        /// If unknown
        /// the default configuration is kept
        /// </summary>
        private bool getConfigurationFromIni()
        {
            // Default behavior
            if (m_strPathInifile.Length <= 0)
            {
                return false;
            }

            if (!System.IO.File.Exists(m_strPathInifile))
            {
                return false;
            }

            InifileParser parser = new InifileParser(m_strPathInifile);

            int nNumberSection = parser.getInteger(ConfigurationDashboard.SECTION_DASHBOARD, ConfigurationDashboard.KEY_NUM_SECTION).Value;
            // Zero is accepted and clears the menu to an empty list; only a negative count keeps
            // the defaults and logs a warning.
            if (nNumberSection >= 0)
            {
                m_lstrAvailableItems.Clear();
                for (int i = 0; i < nNumberSection; i++)
                {
                    string nameSessionItem = parser.get(ConfigurationDashboard.SECTION_DASHBOARD, ConfigurationDashboard.KEY_SECTION + i.ToString());
                    // Names that are not recognised are still added, as whatever value getFromKey
                    // returns for them.
                    m_lstrAvailableItems.Add(EnuGuiAllowedFunction.getFromKey(nameSessionItem));
                }
            }
            else
            {
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Number of section read in configuration file is empty from configuration : " + m_strPathInifile, EnuLogLevel.LOG_LEVEL_WARN, EnuLogOrigin.INTERNAL_ORIGIN));
                return false;
            }

            return true;
        }

        /// <summary>
        /// For each item selected on configuration file,
        /// Load all sections contained for each item,
        /// If numsection is not found, the functionnality won't
        /// be display
        /// </summary>
        private bool getFunctionnalitiesFromIni()
        {
            // Default behavior
            if (m_strPathInifile.Length <= 0)
            {
                return false;
            }

            if (!System.IO.File.Exists(m_strPathInifile))
            {
                return false;
            }

            // initialize functionnalities
            m_dicAvailableFunctions.Clear();

            InifileParser parser = new InifileParser(m_strPathInifile);

            // loop on all item allowed with key menu
            foreach (EnuGuiAllowedFunction itemSelected in m_lstrAvailableItems)
            {
                string currentname = itemSelected.Value.ToLower();

                // found list of tabulation
                int nNumberSection = parser.getInteger(currentname, DmConfiguration.KEY_FUNCTION_NUM_ITEMS).Value;

                // The dictionary key is the lower-case item name plus the index, for example
                // "tools0"; an alias is read from the name, the alias key and the index.
                for (int i = 0; i < nNumberSection; i++)
                {
                    string nameSessionItem = parser.get(currentname, currentname + i.ToString());
                    string aliasSessionItem = parser.get(currentname, currentname + DmConfiguration.KEY_ITEM_ALIAS + i.ToString());

                    // Add throws if the same menu item appears twice in the list, because the same
                    // key would be built again.
                    m_dicAvailableFunctions.Add(currentname + i.ToString(), new Tuple<string, string>(nameSessionItem, aliasSessionItem));
                }
            }

            return true;
        }

        /// <summary>
        /// Return number of items found regarding
        /// a specific key (ex:"tools")
        /// </summary>
        public int getNumberItemsPerKey(string _strTargetKey)
        {
            return this.getItemsPrKey(_strTargetKey).Count;
        }

        /// <summary>
        /// Return items found regarding
        /// a specific key (ex:"tools")
        /// </summary>
        /// <returns>Tuple with [0] = Function value [1] = Function alias </returns>
        public List<Tuple<string, string>> getItemsPrKey(string _strTargetKey)
        {
            List<Tuple<string, string>> items = new List<Tuple<string, string>>();

            foreach (KeyValuePair<string, Tuple<string, string>> entry in m_dicAvailableFunctions)
            {
                // Matching is by substring, so a search key that appears inside another item name
                // also returns that item's entries.
                string lkey = _strTargetKey.ToLower();
                // Found item who are in the key search
                if (entry.Key.Contains(lkey))
                {
                    items.Add(new Tuple<string, string>(entry.Value.Item1, entry.Value.Item2));
                }
            }

            return items;
        }

        /// <summary>
        /// Return true if Reader is available
        /// </summary>
        public bool isReaderAvailable()
        {
            foreach (EnuGuiAllowedFunction item in this.LstrAvailableItems)
            {
                if (item.Equals(EnuGuiAllowedFunction.Readers))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Return true if Programmer is available
        /// </summary>
        public bool isProgrammerAvailable()
        {
            foreach (EnuGuiAllowedFunction item in this.LstrAvailableItems)
            {
                if (item.Equals(EnuGuiAllowedFunction.Programmers))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Return true if Tags is available
        /// </summary>
        public bool isTagsAvailable()
        {
            foreach (EnuGuiAllowedFunction item in this.LstrAvailableItems)
            {
                if (item.Equals(EnuGuiAllowedFunction.Tags))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Return true if production is available
        /// </summary>
        public bool isProductionAvailable()
        {
            foreach (EnuGuiAllowedFunction item in this.LstrAvailableItems)
            {
                if (item.Equals(EnuGuiAllowedFunction.Production))
                {
                    // Production appears only when it is configured and the current user is a
                    // Developer, Production or Manufacturer user.
                    if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Developer) || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Production) || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Manufacturer))
                    {
                        return true;
                    }
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Return true if tools is available
        /// </summary>
        public bool isToolsAvailable()
        {
            foreach (EnuGuiAllowedFunction item in this.LstrAvailableItems)
            {
                if (item.Equals(EnuGuiAllowedFunction.Tools))
                {
                    // Tools appears only when it is configured and the current user is a Developer
                    // or Admin user.
                    if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Developer) || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Administrator))
                    {
                        return true;
                    }
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Feed current user item with missing items properties and visible state
        /// </summary>
        public void feedWithHiddenAvailableItems()
        {
            // Determine max index
            int posMax = 0;
            // Scans the user's saved dashboard settings for the highest display index.
            foreach (KeyValuePair<string, UserSettingItem> entryItem in DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard)
            {
                posMax = Math.Max(posMax, entryItem.Value.IndexDisplay);
            }

            foreach (EnuGuiAllowedFunction entryAvailableItem in DmConfiguration.getInstance().CfgDashboard.LstrAvailableItems)
            {
                // Configured items the user has no setting for are added hidden, so they can be
                // shown later without losing the saved order.
                if (!DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard.ContainsKey(entryAvailableItem.Value))
                {
                    UserSettingItem settingItem = new UserSettingItem();
                    {
                        settingItem.BVisibleState = false;
                        // The first added item shares the current highest index; for example, with
                        // a maximum of 3, two new items get 3 and 4.
                        settingItem.IndexDisplay = posMax;
                        settingItem.PropertyName = entryAvailableItem.Value;
                    }

                    DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard.Add(entryAvailableItem.Value, settingItem);
                    posMax++;
                }
            }
        }
        #endregion
    }
}

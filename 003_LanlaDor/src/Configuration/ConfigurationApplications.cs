/*
 * Reads from an ini file which applications may connect and the connection settings of each, then
 * answers lookups by application name. The constructor clears the name list and reads the names
 * from the applications section. Only then does it build one ApplicationSettingItem per name, from
 * a section named after that application, so the second step depends on the first having filled
 * the list. Name lookups lower-case both sides, and installation state lives only in memory on the
 * built items.
 */
using LanlaDor.Model;
using LanlaDor.Model.Settings;
using SyvoMex.Log;
using SyvoMex.Tools.Files.Ini;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanlaDor.Configuration
{
    public class ConfigurationApplications
    {
        #region Public_Constants
        public static readonly string STR_APP_NAME_DEVICE_MANAGER_SERVICE = "device manager service";
        public static readonly string STR_APP_NAME_DEVICE_MANAGER_CONNECTOR = "device manager connector";
        #endregion

        #region Private_Members
        /// <summary>
        /// Path given to the constructor; an empty path, or one naming no existing file, leaves
        /// both lists empty.
        /// </summary>
        private string m_strPathInifile = string.Empty;

        private List<string> m_lAllowedApplications = new List<string>(); //!< List of applications allowed for user

        /// <summary>
        /// One settings item per allowed name, in the same order, each holding its name in lower
        /// case; filled only by the constructor and never cleared.
        /// </summary>
        private List<ApplicationSettingItem> m_lAppConfiguration = new List<ApplicationSettingItem>();
        #endregion

        #region Getters
        /// <summary>
        /// Return total list Allowed Applications
        /// A list of Application are allowed..
        /// </summary>
        public List<string> AllowedApplications
        {
            // Returns the live list, so changes made by a caller also change NumberApplications
            // and isApplications.
            get { return m_lAllowedApplications; }
        }

        /// <summary>
        /// Return number of applications to connect
        /// </summary>
        public int NumberApplications
        {
            get { return m_lAllowedApplications.Count; }
        }
        #endregion

        public ConfigurationApplications(string _strConfigurationFile)
        {
            m_strPathInifile = _strConfigurationFile;

            initializeDefaultConfiguration();
            // The return values of both readers are ignored; on failure the object stays usable
            // with no applications.
            getConfigurationFromIni();
            getApplicationConfiguration();
        }

        private void initializeDefaultConfiguration()
        {
            this.m_lAllowedApplications.Clear();
        }

        private bool getConfigurationFromIni()
        {
            // An empty path or a missing file returns false silently, without the warning logged
            // for a bad count.
            if (m_strPathInifile.Length <= 0)
            {
                return false;
            }

            if (!System.IO.File.Exists(m_strPathInifile))
            {
                return false;
            }

            this.m_lAllowedApplications.Clear();
            InifileParser parser = new InifileParser(m_strPathInifile);

            // The section name also serves as the key prefix; with a count of 2, the keys read are
            // that name followed by 0 and then by 1.
            string sectionAppName = EnuGuiAllowedFunction.Applications.Value.ToLower();
            // A count of zero or below is treated as no applications and logged as a warning.
            int numSections = parser.getInteger(sectionAppName, DmConfiguration.KEY_FUNCTION_NUM_ITEMS).Value;
            if (numSections > 0)
            {
                for (int app = 0; app < numSections; app++)
                {
                    string appName = parser.get(sectionAppName, sectionAppName + app.ToString());
                    m_lAllowedApplications.Add(appName);
                }
            }
            else
            {
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Number of section application read in configuration file is empty from configuration : " + m_strPathInifile, EnuLogLevel.LOG_LEVEL_WARN, EnuLogOrigin.INTERNAL_ORIGIN));
                return false;
            }

            return true;
        }

        private bool getApplicationConfiguration()
        {
            // Reached with an empty list whenever the ini read failed, so that failure is logged
            // here as well.
            if (m_lAllowedApplications.Count <= 0)
            {
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("No application configuration detected in : " + m_strPathInifile, EnuLogLevel.LOG_LEVEL_WARN, EnuLogOrigin.INTERNAL_ORIGIN));
                return false;
            }

            InifileParser parser = new InifileParser(m_strPathInifile);

            foreach (string appName in m_lAllowedApplications)
            {
                // Each application name, lower-cased, is the name of its own ini section, so a
                // name listed twice produces two identical items.
                string sectionName = appName.ToLower();

                ApplicationSettingItem appItem = new ApplicationSettingItem();
                appItem.StrApplicationName = sectionName;
                appItem.StrApplicationIpAdress = parser.get(sectionName, ApplicationSettingItem.STR_KEY_APP_IP_ADRESS);
                appItem.IApplicationPort = parser.getInteger(sectionName, ApplicationSettingItem.STR_KEY_APP_ENROLLMENT_PORT).Value;
                // Only the exact value 1 gives true; 0, 2 or any other number gives false.
                appItem.BDebugConnect = parser.getInteger(sectionName, ApplicationSettingItem.STR_KEY_APP_DEBUG_CONNECT).Value == 1; // 0 = false; 1 = true;
                appItem.BAppLoggerEnable = parser.getInteger(sectionName, ApplicationSettingItem.STR_KEY_APP_LOGGER_ENABLE).Value == 1; // 0 = false; 1 = true;


                m_lAppConfiguration.Add(appItem);
            }

            return true;
        }

        /// <summary>
        /// Allow to know if application running are defined
        /// </summary>
        public bool isApplications()
        {
            return (m_lAllowedApplications.Count > 0);
        }

        /// <summary>
        /// Allow to know if application is installed
        /// 
        /// from the given value of name of application
        /// </summary>
        public bool isApplicationInstalled(string _strApplicationName)
        {
            // Unknown names and uninstalled applications both return false, so the result cannot
            // tell them apart.
            foreach (ApplicationSettingItem item in m_lAppConfiguration)
            {
                if (item.StrApplicationName.ToLower().Equals(_strApplicationName.ToLower()))
                {
                    return item.BApplicationIsInstalled;
                }
            }

            return false;
        }

        /// <summary>
        /// Define state of application installed
        /// </summary>
        public bool setApplicationInstallationState(string _strApplicationName, bool _bStateApplication)
        {
            // Returns false when no item has the name; only the first item with that name is
            // changed.
            foreach (ApplicationSettingItem item in m_lAppConfiguration)
            {
                if (item.StrApplicationName.ToLower().Equals(_strApplicationName.ToLower()))
                {
                    item.BApplicationIsInstalled = _bStateApplication;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Return setting based on a key carefully the str is converted in lower case
        /// if nothing is found return null
        /// </summary>
        public ApplicationSettingItem getSettings(string key)
        {
            ApplicationSettingItem itemSetting = null;

            // The first match wins, so with duplicate names the later items are never returned.
            foreach (ApplicationSettingItem item in m_lAppConfiguration)
            {
                if (item.StrApplicationName.ToLower().Equals(key.ToLower()))
                {
                    itemSetting = item;
                    break;
                }
            }

            return itemSetting;
        }
    }
}

/*
 * Loads and saves per-user configuration. An INI file holds the shared "user" section: last login,
 * allowed and selected resolutions, top bar size, short menu and update-window flags, stored
 * software version, login permission and Wirepas broker host. Each user's folder holds a profile
 * XML, a settings XML, an NFC secure element file and a JSON theme. The constructor reads the INI
 * first, then loads that user's settings and theme, then asks the application UI configuration to
 * load the user. All per-user paths come from getCurrentUserPath, so every load and save follows
 * whichever login CurrentUser currently holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using SyvoMex.Model.Users;
using LanlaDor.Model.User;
using SyvoMex.Tools.Files.Ini;
using SyvoMex.Log;

using LanlaDor;
using SyvoMex.Crypto;

using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using SyvoMex.Model.Themes;

using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace LanlaDor.Configuration
{
    public class ConfigurationUser
    {
        /// <summary>
        /// These file names are joined to the user folder with "/" by every per-user load and save
        /// below.
        /// </summary>
        public static readonly string FILE_USER_PROFILE_CONFIG = @"user_profile.xml";
        public static readonly string FILE_USER_SETTINGS_CONFIGURATION = @"user_settings.xml";
        public static readonly string FILE_USER_NFC_SECURE_ELEMENT = @"nfc.se";
        public static readonly string FILE_USER_THEME = @"usertheme.json";
 
        public static readonly string SECTION_USER = "user";
        public static readonly string KEY_LAST_USER = "lastusername";
        public static readonly string KEY_NUM_ALLOWED_RES = "numAllowedStartupResolution";
        /// <summary>
        /// Used as a prefix: with numAllowedStartupResolution=3 the entries read are
        /// allowedResolution0, allowedResolution1 and allowedResolution2.
        /// </summary>
        public static readonly string KEY_ALLOWED_RES = "allowedResolution";
        public static readonly string KEY_SELECTED_RES = "selectedResolution";
        public static readonly string KEY_TOPBAR_DIMENSIONS = "topBarSize";
        public static readonly string KEY_SHORT_MENU_STATE = "shortMenuState";
        public static readonly string KEY_UPDATE_WINDOWS_DISPLAY_STATE = "showUpdateWindows";
        public static readonly string KEY_SOFTWARE_CURRENT_VERSION = "softwareCurrentVersion";
        public static readonly string KEY_ALLOW_USER_LOGIN = "allowUserLogin";
        public static readonly string KEY_WIREPAS_BROKER_HOST = "wirepasBrokerHost";

        /// <summary>
        /// These two strings are the values stored under topBarSize; isTopbarMinimized compares
        /// against "minimum", and a missing or empty value is replaced by "maximum".
        /// </summary>
        public static readonly string KEY_TOP_BAR_PAGE_MIN = "minimum";
        public static readonly string KEY_TOP_BAR_PAGE_MAX = "maximum";

        private string m_strPathInifile = "";
        /// <summary>
        /// Concatenated directly with the login with no separator added, so it must already end
        /// with a path separator for getCurrentUserPath to name a folder.
        /// </summary>
        private string m_strUserFilePath = "";


        private int m_iNumberAllowedResolution = 0;
        /// <summary>
        /// Filled only by getConfigurationFromIni, which appends without clearing;
        /// updateStartupResolution accepts only values found in this list.
        /// </summary>
        private List<string> m_lAllowedResolutions = new List<string>();
        private string m_strSoftwareCurrentVersion = string.Empty;

        private bool m_bShowUpdateWindowsAtStartup = false;

        private string m_strSelctedResolution = string.Empty;
        private string m_strTopBarDimension = string.Empty;


        private bool m_bShortMenuState = false;
        private bool m_bAllowUserLogin = false;
        /// <summary>
        /// Kept when the INI has no wirepasBrokerHost value or an empty one.
        /// </summary>
        private string m_strWirepasBrokerHost = "127.0.0.1";

        /// <summary>
        /// MQTT broker the Wirepas publisher sends its requests to.
        /// </summary>
        public string StrWirepasBrokerHost
        {
            // Read-only; it changes only while the INI is read during construction.
            get { return m_strWirepasBrokerHost; }
        }

        public bool BAllowUserLogin
        {
            get { return m_bAllowUserLogin; }
            set { m_bAllowUserLogin = value; }
        }

        private string m_strPathKeystore = string.Empty;
        /// <summary>
        /// Its StrLogin decides the folder used by every per-user load and save.
        /// </summary>
        private ExtendedUser m_currentUser = new ExtendedUser(); // Current user
        private UserSettings m_currentSettings = new UserSettings(); // Current user settings

        private UserTheme m_userTheme = new UserTheme();

        private UserAnalytics m_userAnalytics = new UserAnalytics();

        private NfcSecurityInfos m_nfcSecureElement = new NfcSecurityInfos();

        public ExtendedUser CurrentUser
        {
            get { return m_currentUser; }
            set { m_currentUser = value; }
        }

        public UserAnalytics UserAnalytics
        {
            get { return m_userAnalytics; }
            set { m_userAnalytics = value; }
        }

        public UserSettings CurrentSettings
        {
            get { return m_currentSettings; }
            set { m_currentSettings = value; }
        }
        public List<string> LAllowedResolutions
        {
            get { return m_lAllowedResolutions; }
        }
        public string StrSelctedResolution
        {
            get { return m_strSelctedResolution; }
            set { m_strSelctedResolution = value; }
        }

        public bool BShowUpdateWindowsAtStartup
        {
            get { return m_bShowUpdateWindowsAtStartup; }
            set { m_bShowUpdateWindowsAtStartup = value; }
        }

        public string StrSoftwareCurrentVersion
        {
            get { return m_strSoftwareCurrentVersion; }
            set { m_strSoftwareCurrentVersion = value; }
        }

        public NfcSecurityInfos NfcSecureElement
        {
            get { return m_nfcSecureElement; }
            set { m_nfcSecureElement = value; }
        }

        public bool BShortMenuState
        {
            get { return m_bShortMenuState; }
            set { m_bShortMenuState = value; }
        }

        public string StrTopBarDimension
        {
            get { return m_strTopBarDimension; }
            set { m_strTopBarDimension = value; }
        }

        public UserTheme UserTheme
        {
            get { return m_userTheme; }
            set { m_userTheme = value; }
        }

        /// <summary>
        /// The order of the three calls matters: the INI step sets the login that the settings,
        /// theme and UI steps use. Their return values are ignored, so a failing step leaves the
        /// defaults or whatever earlier steps already set.
        /// </summary>
        public ConfigurationUser(string _strPathInifile, string _strPathKeystore, string _strUsersFilePath)
        {
            m_strPathInifile = _strPathInifile;
            m_strUserFilePath = _strUsersFilePath;
            m_strPathKeystore = _strPathKeystore;

            // Get configuration from ini
            getConfigurationFromIni();

            // Get configuration for the selected user
            getConfigurationFromSpecificUser();

            // Update ui configuration using user path
            getConfigurationUiWrapper();
        }

        /// <summary>
        /// Returns false without reading anything when the path is empty or the file is missing;
        /// otherwise the result reflects only the folder fallback and the profile load.
        /// </summary>
        private bool getConfigurationFromIni()
        {
            if(m_strPathInifile.Length <= 0)
                return false;

            // Check if the file exists
            if (!File.Exists(m_strPathInifile))
                return false;
            
            // Open File
            InifileParser m_iniParser = new InifileParser(m_strPathInifile);

            // Read the lastusername
            string strLastUserName = m_iniParser.get(SECTION_USER, KEY_LAST_USER);

            // Read allowed resolution
            {
                // A missing count defaults to 0, so no allowed resolutions are read.
                m_iNumberAllowedResolution = m_iniParser.getInteger(SECTION_USER, KEY_NUM_ALLOWED_RES, 0);
                for (int i = 0; i < m_iNumberAllowedResolution; i++)
                {
                   m_lAllowedResolutions.Add(m_iniParser.get(SECTION_USER, KEY_ALLOWED_RES + i.ToString()));
                }
                m_strSelctedResolution = m_iniParser.get(SECTION_USER, KEY_SELECTED_RES);
                // The selected resolution is also copied into the current settings object before
                // that object is deserialized from the user's settings file.
                CurrentSettings.StrUserResolution = m_strSelctedResolution;
            }

            int? updateWindAtStartupVar = m_iniParser.getInteger(SECTION_USER, KEY_UPDATE_WINDOWS_DISPLAY_STATE);
            int? shortMenuState = m_iniParser.getInteger(SECTION_USER, KEY_SHORT_MENU_STATE);

            // Only a stored value of exactly 1 counts as true; a missing key (null) or any other
            // number gives false.
            m_bShowUpdateWindowsAtStartup = updateWindAtStartupVar != null && updateWindAtStartupVar.Value == 1;
            m_bShortMenuState = shortMenuState != null && shortMenuState.Value == 1 ;

            m_strSoftwareCurrentVersion = m_iniParser.get(SECTION_USER, KEY_SOFTWARE_CURRENT_VERSION);

            m_strTopBarDimension = m_iniParser.get(SECTION_USER, KEY_TOPBAR_DIMENSIONS);
            // Null and empty both fall back to "maximum", so the top bar starts expanded unless
            // "minimum" is stored.
            if(m_strTopBarDimension == null)
                m_strTopBarDimension = KEY_TOP_BAR_PAGE_MAX;
            if (m_strTopBarDimension.Equals(string.Empty))
                m_strTopBarDimension = KEY_TOP_BAR_PAGE_MAX;

            // An empty stored version, or one that differs from the running version, forces the
            // update window on whatever the INI flag says. The running version is then written
            // back, so the next start with the same version does not force it again.
            if (m_strSoftwareCurrentVersion.Equals(string.Empty))
            {
                m_bShowUpdateWindowsAtStartup = true;
                m_iniParser.write(SECTION_USER, KEY_SOFTWARE_CURRENT_VERSION, Versions.getSoftwareVersionOnly());
            }
            else
            {
                if(!m_strSoftwareCurrentVersion.Equals(Versions.getSoftwareVersionOnly()))
                {
                    // Update history page we go from an older version
                    m_bShowUpdateWindowsAtStartup = true;
                    m_iniParser.write(SECTION_USER, KEY_SOFTWARE_CURRENT_VERSION, Versions.getSoftwareVersionOnly());
                }
            }

            // Any nonzero value allows login; a missing key reads as 0, so login stays disallowed.
            m_bAllowUserLogin = m_iniParser.getInteger(SECTION_USER, KEY_ALLOW_USER_LOGIN, 0) != 0;

            string strWirepasBrokerHost = m_iniParser.get(SECTION_USER, KEY_WIREPAS_BROKER_HOST);
            if (!string.IsNullOrEmpty(strWirepasBrokerHost))
                m_strWirepasBrokerHost = strWirepasBrokerHost;

            // Update login
            m_currentUser.StrLogin = strLastUserName;

            // Check the last user folder exists
            string currentUserPath = getCurrentUserPath();
            bool bProfileOk = true;
            
            // If the last user's folder is gone, switch to the default user. If that folder is
            // also missing, return false with the login still set to the default user. In this
            // branch the profile, credentials and NFC data are not loaded here.
            if (!Directory.Exists(currentUserPath))
            {
                m_currentUser.StrLogin = DmConfiguration.KEY_DEFAULT_USER;

                currentUserPath = getCurrentUserPath();
                // Default user folder not found
                if (!Directory.Exists(currentUserPath))
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("Cannot create user folder : " + currentUserPath, EnuLogLevel.Error , EnuLogOrigin.CONFIGURATION));
                    return false;
                }
                // Persist the fallback so the next start goes straight to the default user.
                m_iniParser.write(SECTION_USER, KEY_LAST_USER, m_currentUser.StrLogin);
            }
            else
            {
                // Load user profile
                if (!m_currentUser.deserialize(getCurrentUserPath() + "/" + FILE_USER_PROFILE_CONFIG))
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("Cannot update current user : " + currentUserPath, EnuLogLevel.Error , EnuLogOrigin.CONFIGURATION));
                    bProfileOk = false;
                }

                // Get user password and role
                var credential = Keystore.getUserCredentials(m_strPathKeystore, m_currentUser.StrLogin);

                // Credentials are fetched from the keystore by login even when the profile failed
                // to load; Item1 is the password and Item2 the role.
                m_currentUser.StrUserPassword = credential.Item1;
                m_currentUser.ERole           = credential.Item2;

                loadNfcSecureElement();
            }

            // Also true after a successful default-user fallback; false only when a folder is
            // missing or the profile fails to deserialize.
            return bProfileOk;
        }

        /// <summary>
        /// Needs an existing user folder. On first use it writes a default settings file so the
        /// deserialize below has something to read. The result is that of the settings load only; a
        /// theme load failure does not change it.
        /// </summary>
        private bool getConfigurationFromSpecificUser()
        {
            string currentUserPath = getCurrentUserPath();
            if (!Directory.Exists(currentUserPath))
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("Cannot found user folder : " + currentUserPath, EnuLogLevel.Error , EnuLogOrigin.CONFIGURATION));
                return false;
            }
            string currentUserConfiguration = currentUserPath + "/" + FILE_USER_SETTINGS_CONFIGURATION;

            if (!File.Exists(currentUserConfiguration))
            {
                // Create a default settings file
                UserSettings tmp = new UserSettings();
                tmp.serialize(currentUserConfiguration);
            }
                
            // The themes
            loadUserTheme();

            return m_currentSettings.deserialize(currentUserConfiguration);
        }

        /// <summary>
        /// Only checks that the current user's folder exists, then delegates to the
        /// AppConfiguration singleton's loadUser, which relies on the login already being set here.
        /// </summary>
        private bool getConfigurationUiWrapper()
        {
            string strUidPath = getCurrentUserPath();
            if (!Directory.Exists(strUidPath))
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("Cannot found user folder : " + strUidPath, EnuLogLevel.Error , EnuLogOrigin.CONFIGURATION));
                return false;
            }
            return SelsaVio.Configuration.AppConfiguration.getInstance().loadUser();
        }

        public string getCurrentUserPath()
        {
            // Example: users path "D:/data/users/" and login "operator" give
            // "D:/data/users/operator".
            return m_strUserFilePath + m_currentUser.StrLogin;
        }

        public string getCurrentUserLogin()
        {
            return m_currentUser.StrLogin;
        }


        /// <summary>
        /// Loads the profile and settings from the default user's folder. The password is looked up
        /// with Keystore.getPassword and no role is set, unlike the startup path. The keystore
        /// lookup, the INI update and the NFC load use CurrentUser.StrLogin as left by profile
        /// deserialization. Theme and UI are not reloaded here. Any exception returns false.
        /// </summary>
        public bool loadDefaultUser()
        {
            try
            {
                // Check the last user folder exists
                string currentUserPath = m_strUserFilePath + DmConfiguration.KEY_DEFAULT_USER;
                if (!Directory.Exists(currentUserPath))
                {
                    return false;
                }
                string currentUserProfileFilePath = currentUserPath + "/" + FILE_USER_PROFILE_CONFIG;
                string currentUserSettingsFilePath = currentUserPath + "/" + FILE_USER_SETTINGS_CONFIGURATION;

                bool bProfileLoaded = this.CurrentUser.deserialize(currentUserProfileFilePath);
                this.CurrentUser.StrUserPassword = Keystore.getPassword(m_strPathKeystore, this.CurrentUser.StrLogin);

                // Creates default settings on first use, as the startup path does.
                if (!File.Exists(currentUserSettingsFilePath))
                {
                    UserSettings tmp = new UserSettings();
                    tmp.serialize(currentUserSettingsFilePath);
                }
                bool bSettingsLoaded = this.CurrentSettings.deserialize(currentUserSettingsFilePath);

                // Writes the INI only if the user exists; the return value is not used.
                updateLastUserName(DmConfiguration.KEY_DEFAULT_USER);

                loadNfcSecureElement();

                // True only when both the profile and the settings deserialized.
                return bSettingsLoaded && bProfileLoaded;
                
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same steps as loadDefaultUser, but the folder comes from the given login. An empty login
        /// returns false before any file access.
        /// </summary>
        public bool loadCurrentUser(string login)
        {
            if (login.Equals(string.Empty))
                return false;

            try
            {
                // Check the last user folder exists
                string currentUserPath = m_strUserFilePath + login;
                if (!Directory.Exists(currentUserPath))
                {
                    return false;
                }
                string currentUserProfileFilePath = currentUserPath + "/" + FILE_USER_PROFILE_CONFIG;
                string currentUserSettingsFilePath = currentUserPath + "/" + FILE_USER_SETTINGS_CONFIGURATION;

                bool bProfileLoaded = this.CurrentUser.deserialize(currentUserProfileFilePath);
                this.CurrentUser.StrUserPassword = Keystore.getPassword(m_strPathKeystore, this.CurrentUser.StrLogin);

                if (!File.Exists(currentUserSettingsFilePath))
                {
                    UserSettings tmp = new UserSettings();
                    tmp.serialize(currentUserSettingsFilePath);
                }

                bool bSettingsLoaded = this.CurrentSettings.deserialize(currentUserSettingsFilePath);

                updateLastUserName(login);

                loadNfcSecureElement();

                return  bSettingsLoaded && bProfileLoaded;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The selection is written only if it exactly matches an allowed resolution; anything else
        /// is ignored without error. The in-memory StrSelctedResolution is not changed here.
        /// </summary>
        public void updateStartupResolution(string strStartupresolution)
        {
            // Resolution Key
            bool bResFound = false;

            InifileParser m_iniParser = new InifileParser(m_strPathInifile);

            foreach (string  s in m_lAllowedResolutions)
            {
                if(s.Equals(strStartupresolution))
                {
                    bResFound = true;
                    break;
                }
            }
            if(bResFound)
                m_iniParser.write(SECTION_USER, KEY_SELECTED_RES, strStartupresolution);
        }

        /// <summary>
        /// Updates both the INI and the field, so isTopbarMinimized reflects the change
        /// immediately.
        /// </summary>
        public void updateTopBarLookAndfeel(string targetLookAndFeel)
        {
            InifileParser m_iniParser = new InifileParser(m_strPathInifile);
            m_iniParser.write(SECTION_USER, KEY_TOPBAR_DIMENSIONS, targetLookAndFeel);
            m_strTopBarDimension = targetLookAndFeel;
        }

        public bool isTopbarMinimized()
        {
            // Ordinal, case-sensitive match: "Minimum" or "min" count as not minimized.
            if ( (!String.IsNullOrEmpty(m_strTopBarDimension)) && m_strTopBarDimension.Equals(KEY_TOP_BAR_PAGE_MIN))
                return true;
            return false;
        }

        public void updateShortMenuState(bool shortMenuState)
        {
            // Stored as 1 or 0 to match the "== 1" read at startup; the BShortMenuState field is
            // not updated here.
            int iShortState = 1;
                
            if(!shortMenuState)
                iShortState = 0;

            InifileParser m_iniParser = new InifileParser(m_strPathInifile);
            m_iniParser.write(SECTION_USER, KEY_SHORT_MENU_STATE, iShortState);


        }

        public bool updateLastUserName(ExtendedUser user)
        {
            return updateLastUserName(user.StrLogin);
        }

        public bool updateLastUserName(UserBase user)
        {
            return updateLastUserName(user.StrLogin);
        }

        /// <summary>
        /// An empty login is rejected; the INI is written only when UsersToolbox reports that the
        /// user exists.
        /// </summary>
        public bool updateLastUserName(string login)
        {
            if (login.Equals(string.Empty))
                return false;

            if (LanlaDor.Tools.UsersToolbox.existsUser(login))
            {
                InifileParser m_iniParser = new InifileParser(m_strPathInifile);
                m_iniParser.write(SECTION_USER, KEY_LAST_USER, login);
            }
            return false;
        }

        /// <summary>
        /// Stored as 1 or 0 for the startup read; any exception while writing the INI returns
        /// false.
        /// </summary>
        public bool updateShowWindowsAtStartup(bool bShowWindowsAtStartup)
        {
            try
            {
                int showWindows = 0;

                // Update value
                if (bShowWindowsAtStartup)
                    showWindows = 1;

                InifileParser m_iniParser = new InifileParser(m_strPathInifile);
                m_iniParser.write(SECTION_USER, KEY_UPDATE_WINDOWS_DISPLAY_STATE, showWindows);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the file from the current user's folder and parses it through
        /// NfcSecureElementItem.updateFromCypheredItem. It then copies Password and Pack into
        /// m_nfcSecureElement. A missing folder, a missing file or any exception returns false and
        /// leaves the previous values in place.
        /// </summary>
        public bool loadNfcSecureElement()
        {
            string strUid = getCurrentUserPath();
            if(!Directory.Exists(strUid))
                return false;

            string filePath = strUid + "/" + ConfigurationUser.FILE_USER_NFC_SECURE_ELEMENT;

            if (File.Exists(filePath))
            {
                try
                {
                    string strNfcSecureElementContent = File.ReadAllText(filePath);

                    NfcSecureElementItem nfcSecureElementItem = new NfcSecureElementItem();
                    nfcSecureElementItem.updateFromCypheredItem(strNfcSecureElementContent);

                    m_nfcSecureElement.sPassword = nfcSecureElementItem.Password;
                    m_nfcSecureElement.sPack     = nfcSecureElementItem.Pack;

                    return true;
                }
                catch
                {
                    return false;
                }
                
            }

            return false;
        }

        public bool saveNfcSecureElement()
        {
            // When either value is null nothing is written and the method still returns true; a
            // missing user folder or any exception returns false.
            if ( (m_nfcSecureElement.sPassword != null) && (m_nfcSecureElement.sPack != null) )
            {
                try
                {
                    NfcSecureElementItem nfcSecureElementItem = new NfcSecureElementItem(m_nfcSecureElement.sPassword,m_nfcSecureElement.sPack);
                    string strCypheredSecureElement = nfcSecureElementItem.getCypheredEntry();

                    string strUid = getCurrentUserPath();
                    if(!Directory.Exists(strUid))
                        return false;

                    string filePath = strUid + "/" + ConfigurationUser.FILE_USER_NFC_SECURE_ELEMENT;
                    File.WriteAllText(filePath, strCypheredSecureElement);
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the theme as compact JSON into the current user's folder; m_userTheme itself is
        /// not updated.
        /// </summary>
        public bool saveUserTheme(UserTheme theme)
        {
            try
            {
                string strUid = getCurrentUserPath();
                if (!Directory.Exists(strUid))
                    return false;

                string filePath = strUid + "/" + ConfigurationUser.FILE_USER_THEME;

                var serializedThemeString = JsonConvert.SerializeObject(theme, Newtonsoft.Json.Formatting.None,
                            new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            });

                File.WriteAllText(filePath, serializedThemeString);

                return true;
            }
            catch
            {
                return false;
            }            
        }

        /// <summary>
        /// A missing folder returns false and keeps the current theme. A missing or unreadable file
        /// throws inside the try, so the theme is reset to a new default and false is returned.
        /// </summary>
        public bool loadUserTheme()
        {
            try
            {
                UserTheme theme = new UserTheme();

                string strUid = getCurrentUserPath();
                if (!Directory.Exists(strUid))
                    return false;

                string filePath = strUid + "/" + ConfigurationUser.FILE_USER_THEME;

                string themeJson = File.ReadAllText(filePath);

                UserTheme userTheme = new UserTheme();
                userTheme.fromJson(themeJson);

                // A new UserTheme is built from the parsed one with the copy constructor before it
                // is stored.
                m_userTheme = new UserTheme(userTheme);
 
                return true;
            }
            catch
            {
                m_userTheme = new UserTheme();
                return false;
            }
        }

        /// <summary>
        /// Reapplies per-user data for the current login without rereading the INI, the profile or
        /// the keystore; getConfigurationFromSpecificUser loads the theme again before the
        /// settings.
        /// </summary>
        public void reloadUser()
        {
            // Update user theme
            loadUserTheme();
            // Update user settings
            getConfigurationFromSpecificUser();
            // Update ui from user settings
            getConfigurationUiWrapper();
        }
    }
}

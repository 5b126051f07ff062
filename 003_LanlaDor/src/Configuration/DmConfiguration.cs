using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

using SyvoMex.Crypto;
using SyvoMex.Log;
using SyvoMex.Model.Users;
using SyvoMex.Tools.Files.Ini;

namespace LanlaDor.Configuration
{
    /// <summary>
    /// Holds the program's configuration objects, all read from files under one root folder.
    /// The root folder is the setting "DmRootFolder" (application settings), or the environment
    /// variable LANLADOR_ROOT_FOLDER when set; by default the common application data folder
    /// plus "DeviceManager".
    /// Layout under the root: DeviceManager.ini (user, dashboard, applications, shared files and
    /// white mark sections), users.ks (keystore), Users/, Production/, Documentation/, and
    /// Shared/ (the shared sequences when no shared folder is set).
    /// </summary>
    public class DmConfiguration
    {
        public static readonly string KEY_SETTING_ROOT_FOLDER = "DmRootFolder";
        public static readonly string KEY_ENV_ROOT_FOLDER = "LANLADOR_ROOT_FOLDER";

        public static readonly string KEY_DEFAULT_USER = "default";
        public static readonly string KEY_FUNCTION_NUM_ITEMS = "numItems";
        public static readonly string KEY_ITEM_ALIAS = "alias";

        public static readonly string FILE_MAIN_CONFIGURATION = "DeviceManager.ini";
        public static readonly string FILE_KEYSTORE = "users.ks";
        public static readonly string FILE_SERVICE = "DeviceManagerService.exe";
        public static readonly string FOLDER_USERS = "Users/";
        public static readonly string FOLDER_PRODUCTION = "Production/";
        public static readonly string FOLDER_DOCUMENTATION = "Documentation/";
        public static readonly string FOLDER_SHARED = "Shared/";

        private static DmConfiguration m_oInstance = null;
        private static readonly object m_oLock = new object();

        private string m_strRootFolder = string.Empty;
        private bool m_bIsFileSystemInitialized = false;
        private bool m_bNeedToUpdate = false;

        private ConfigurationUser m_cfgUser = null;
        private ConfigurationProduction m_cfgProduction = null;
        private ConfigurationWhiteMark m_cfgWhiteMark = null;
        private ConfigurationApplications m_cfgApplications = null;
        private ConfigurationDashboard m_cfgDashboard = null;
        private ConfigurationSharedFiles m_cfgSharedFiles = null;

        public ConfigurationUser CfgUser                    { get { return m_cfgUser; } }
        public ConfigurationProduction CfgProduction        { get { return m_cfgProduction; } }
        public ConfigurationWhiteMark CfgWhiteMark          { get { return m_cfgWhiteMark; } }
        public ConfigurationApplications CfgApplications    { get { return m_cfgApplications; } }
        public ConfigurationDashboard CfgDashboard          { get { return m_cfgDashboard; } }
        public ConfigurationSharedFiles CfgSharedFiles      { get { return m_cfgSharedFiles; } }

        public string StrRootFolder         { get { return m_strRootFolder; } }
        public string StrUsersFolder        { get { return m_strRootFolder + FOLDER_USERS; } }
        public string StrProductionFolder   { get { return m_strRootFolder + FOLDER_PRODUCTION; } }

        public bool IsFileSystemInitialized { get { return m_bIsFileSystemInitialized; } }

        public bool BNeedToUpdate
        {
            get { return m_bNeedToUpdate; }
            set { m_bNeedToUpdate = value; }
        }

        public static DmConfiguration getInstance()
        {
            lock (m_oLock)
            {
                if (m_oInstance == null)
                    m_oInstance = new DmConfiguration();
                return m_oInstance;
            }
        }

        private DmConfiguration()
        {
            m_strRootFolder = getRootFolder();
            m_bIsFileSystemInitialized = initFileSystem();
            Keystore.StrUserKeystorePath = getUserKeystore();

            string strIni = m_strRootFolder + FILE_MAIN_CONFIGURATION;
            m_cfgWhiteMark = new ConfigurationWhiteMark(strIni);
            m_cfgDashboard = new ConfigurationDashboard(strIni);
            m_cfgApplications = new ConfigurationApplications(strIni);
            m_cfgSharedFiles = new ConfigurationSharedFiles(strIni);
            m_cfgUser = new ConfigurationUser(strIni, getUserKeystore(), StrUsersFolder);
            m_cfgProduction = new ConfigurationProduction(StrProductionFolder, getSharedFolder());
        }

        private static string getRootFolder()
        {
            string strRoot = Environment.GetEnvironmentVariable(KEY_ENV_ROOT_FOLDER);
            if (string.IsNullOrEmpty(strRoot))
                strRoot = ConfigurationManager.AppSettings[KEY_SETTING_ROOT_FOLDER];
            if (string.IsNullOrEmpty(strRoot))
                strRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DeviceManager");

            strRoot = strRoot.Replace('\\', '/');
            if (!strRoot.EndsWith("/"))
                strRoot += "/";
            return strRoot;
        }

        /// <summary>
        /// Creates the root, users (with the default user and its profile), production and
        /// documentation folders when they are missing; a start with no last user takes the default.
        /// </summary>
        private bool initFileSystem()
        {
            try
            {
                Directory.CreateDirectory(m_strRootFolder);
                Directory.CreateDirectory(StrUsersFolder + KEY_DEFAULT_USER);
                Directory.CreateDirectory(StrProductionFolder);
                Directory.CreateDirectory(getDocumentationFolder());
                // The shipped DeviceManager.ini (dashboard, functions and user sections) and
                // production.ini (every key the production reads) seed a new root.
                foreach (string strFile in new[] { FILE_MAIN_CONFIGURATION, FOLDER_PRODUCTION + ConfigurationProduction.STR_FILE_PRODUCTION_CONFIG })
                {
                    string strShippedIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(strFile));
                    if (!File.Exists(m_strRootFolder + strFile) && File.Exists(strShippedIni))
                        File.Copy(strShippedIni, m_strRootFolder + strFile);
                }
                string strDefaultProfile = StrUsersFolder + KEY_DEFAULT_USER + "/" + ConfigurationUser.FILE_USER_PROFILE_CONFIG;
                if (!File.Exists(strDefaultProfile))
                    new ExtendedUser() { StrLogin = KEY_DEFAULT_USER }.serialize(strDefaultProfile);
                InifileParser ini = new InifileParser(m_strRootFolder + FILE_MAIN_CONFIGURATION);
                if (ini.get(ConfigurationUser.SECTION_USER, ConfigurationUser.KEY_LAST_USER).Length == 0)
                    ini.write(ConfigurationUser.SECTION_USER, ConfigurationUser.KEY_LAST_USER, KEY_DEFAULT_USER);
                return true;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }

        /// <summary>
        /// The shared folder of the shared files settings, ending with a separator as the
        /// production configuration joins paths to it; the root's Shared/ folder when none is set.
        /// </summary>
        private string getSharedFolder()
        {
            string strShared = m_cfgSharedFiles.StrSharedFolder;
            if (string.IsNullOrEmpty(strShared))
                return m_strRootFolder + FOLDER_SHARED;
            strShared = strShared.Replace('\\', '/');
            return strShared.EndsWith("/") ? strShared : strShared + "/";
        }

        public string getUserKeystore()
        {
            return m_strRootFolder + FILE_KEYSTORE;
        }

        public string getProductionFolder()
        {
            return StrProductionFolder;
        }

        public string getDocumentationFolder()
        {
            return m_strRootFolder + FOLDER_DOCUMENTATION;
        }

        public string getDeviceManagerAppFolder()
        {
            return m_strRootFolder;
        }

        /// <summary>
        /// File version of the service executable in the program's folder; throws when it is
        /// not there (callers show N/A).
        /// </summary>
        public string getServiceVersion()
        {
            string strService = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILE_SERVICE);
            return FileVersionInfo.GetVersionInfo(strService).FileVersion;
        }

        public bool isAdmin(string login, string password)
        {
            return login != null && password != null
                && login.Equals(Keystore.getAdministratorUserLogin())
                && password.Equals(Keystore.getAdministratorUserPassword());
        }

        /// <summary>
        /// True when the keystore holds the login with this password (the keystore gives an
        /// empty password for a login it does not hold).
        /// </summary>
        public bool isValidUser(string login, string password)
        {
            if (string.IsNullOrEmpty(login) || password == null)
                return false;

            string strStored = Keystore.getPassword(getUserKeystore(), login);
            return !string.IsNullOrEmpty(strStored) && strStored.Equals(password);
        }

        public bool isValidUser(UserBase user)
        {
            if (user == null)
                return false;
            return isAdmin(user.StrLogin, user.StrUserPassword) || isValidUser(user.StrLogin, user.StrUserPassword);
        }

        public EnuUserType getUserRole(string login)
        {
            return Keystore.getUserCredentials(getUserKeystore(), login).Item2;
        }

        /// <summary>
        /// Reloads the signed-in user from its profile and the keystore, after a user was
        /// enrolled or edited.
        /// </summary>
        public bool updateTrustedUser()
        {
            return m_cfgUser.loadCurrentUser(m_cfgUser.getCurrentUserLogin());
        }

        public bool CreateUserDirectory(string login)
        {
            try
            {
                Directory.CreateDirectory(StrUsersFolder + login);
                return true;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }
    }
}

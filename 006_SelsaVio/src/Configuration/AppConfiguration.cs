using System;
using System.IO;
using SyvoMex.Crypto;
using SyvoMex.Model.Users;
using SyvoMex.Tools.Files.Ini;

namespace SelsaVio.Configuration
{
    /*  Settings of the application, read from the ini file next to the executable:
     *  the last user signed in, the white-label branding and the stock server. The users are those
     *  of the user keystore sign-in (SyvoMex UserLogin) reads.
     */
    public class AppConfiguration
    {
        public static readonly string FILE_CONFIGURATION = "SelsaVio.ini";

        public static readonly string SECTION_USER = "user";
        public static readonly string KEY_LAST_USER = "lastusername";
        public static readonly string SECTION_WHITE_MARK = "whitemark";
        public static readonly string KEY_WHITE_MARK_ENABLE = "enable";
        public static readonly string KEY_WHITE_MARK_LOGO = "logo";
        public static readonly string KEY_WHITE_MARK_ICON = "icon";
        public static readonly string KEY_WHITE_MARK_TITLE = "title";
        public static readonly string SECTION_PRODUCTION = "production";
        public static readonly string KEY_STOCK_SERVER_URL = "stockserverurl";

        public static readonly string DEFAULT_USER_LOGIN = "default";
        public static readonly string DEFAULT_STOCK_SERVER_URL = "http://127.0.0.1:80/production/";

        private static AppConfiguration m_oInstance = null;
        private InifileParser m_iniParser;
        private UserBase m_currentUser;

        private AppConfiguration(string strPath)
        {
            m_iniParser = new InifileParser(strPath);
            logDefaultUser();
        }

        public static AppConfiguration getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new AppConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILE_CONFIGURATION));
            }
            return m_oInstance;
        }

        /*  Getters
         */
        public UserBase CurrentUser { get { return m_currentUser; } }
        public bool BIsWhiteMark { get { return m_iniParser.get(SECTION_WHITE_MARK, KEY_WHITE_MARK_ENABLE).Equals("true", StringComparison.OrdinalIgnoreCase); } }
        public string SLogoFilepath { get { return m_iniParser.get(SECTION_WHITE_MARK, KEY_WHITE_MARK_LOGO); } }
        public string SIconFilepath { get { return m_iniParser.get(SECTION_WHITE_MARK, KEY_WHITE_MARK_ICON); } }
        public string SsoftwareTitle { get { return m_iniParser.get(SECTION_WHITE_MARK, KEY_WHITE_MARK_TITLE); } }
        public string SStockServerUrl
        {
            get
            {
                string strUrl = m_iniParser.get(SECTION_PRODUCTION, KEY_STOCK_SERVER_URL);
                return strUrl.Equals(string.Empty) ? DEFAULT_STOCK_SERVER_URL : strUrl;
            }
        }

        /*  Makes the last signed-in user current when it is one of the users; else the current user stays
         */
        public bool loadUser()
        {
            UserBase user = getUser(m_iniParser.get(SECTION_USER, KEY_LAST_USER));
            if (user != null) m_currentUser = user;
            return user != null;
        }

        /*  Makes the default user current: the one of DEFAULT_USER_LOGIN, with no role when sign-in does not know it
         */
        public void logDefaultUser()
        {
            m_currentUser = getUser(DEFAULT_USER_LOGIN) ?? new UserBase() { StrLogin = DEFAULT_USER_LOGIN, ERole = EnuUserType.None };
        }

        public void saveLastUser(string strLogin)
        {
            m_iniParser.write(SECTION_USER, KEY_LAST_USER, strLogin);
        }

        /*  The user of a login as the user keystore of sign-in holds it; null when it holds no such login
         */
        private UserBase getUser(string strLogin)
        {
            if (string.IsNullOrEmpty(strLogin)) return null;
            Tuple<string, EnuUserType> credentials = Keystore.getSignInCredentials(strLogin);
            return string.IsNullOrEmpty(credentials.Item1) ? null : new UserBase() { StrLogin = strLogin, ERole = credentials.Item2 };
        }
    }
}

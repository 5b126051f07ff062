/*
 * Reads optional white-label branding from the "whitemark" section of an INI file: software title,
 * title image, logo, icon and widget image. The constructor sets branding disabled, then overrides
 * it from the file. The text values are read only when the enable key is positive; otherwise they
 * stay empty and a verbose log entry is written.
 */
using System.Collections.Generic;
using SyvoMex.Tools.Files.Ini;
using System.IO;
using SyvoMex.Log;

namespace LanlaDor.Configuration
{
    public class ConfigurationWhiteMark
    {
        static readonly string SECTION_WHITEMARK = "whitemark";

        static readonly string KEY_IS_ENABLE = "enable";

        static readonly string KEY_SOFTWARE_TITLE = "software_title";
        static readonly string KEY_SOFTWARE_TITLE_IMG_PATH = "software_title_image";
        static readonly string KEY_SOFTWARE_LOGO = "software_logo";
        static readonly string KEY_SOFTWARE_ICON = "software_title_icon";
        static readonly string KEY_WIDGET_DEFAULT_IMG = "software_widget_icon";

        /// <summary>
        /// False unless the INI's enable value is exactly 1.
        /// </summary>
        private bool m_bIsEnable;

        private string m_softwareTitle = string.Empty;
        private string m_strPathInifile = string.Empty;
        private string m_titleImagePath = string.Empty;
        private string m_logo = string.Empty;
        private string m_icon = string.Empty;
        private string m_widgetImagePath = string.Empty;

        public bool BIsEnable
        {
            get { return m_bIsEnable; }
            set { m_bIsEnable = value; }
        }

        public string SoftwareTitle
        {
            get { return m_softwareTitle; }
            set { m_softwareTitle = value; }
        }

        public string TitleImagePath
        {
            get { return m_titleImagePath; }
            set { m_titleImagePath = value; }
        }

        public string Logo
        {
            get { return m_logo; }
            set { m_logo = value; }
        }

        public string SoftwareIcon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }

        public string WidgetImagePath
        {
            get { return m_widgetImagePath; }
            set { m_widgetImagePath = value; }
        }

        /// <summary>
        /// Reads the file once; later changes to the file are not picked up by this instance.
        /// </summary>
        public ConfigurationWhiteMark(string config)
        {
            m_strPathInifile = config;
            
            // Initiallizing default parameters
            initializeDefaultConfiguration();

            // Override default value with the configuration ini file
            getConfigurationFromIni();
        }

        private void initializeDefaultConfiguration()
        {
            m_bIsEnable = false;
        }

        private bool getConfigurationFromIni()
        {
            // An empty path or a missing file returns false silently, keeping branding disabled
            // and all strings empty.
            if (m_strPathInifile.Length <= 0)
                return false;

            // Check if the file exists
            if (!File.Exists(m_strPathInifile))
                return false;

            // Open File
            InifileParser m_iniParser = new InifileParser(m_strPathInifile);

            // BIsEnable needs exactly 1, but the strings are read for any positive value. For
            // example, enable=2 loads the title and images while BIsEnable stays false. A missing
            // key gives null, which counts as 0.
            int? iState = m_iniParser.getInteger(SECTION_WHITEMARK, KEY_IS_ENABLE);
            m_bIsEnable = iState == 1;

            if (iState.GetValueOrDefault(0) > 0)
            {
                m_softwareTitle = m_iniParser.get(SECTION_WHITEMARK, KEY_SOFTWARE_TITLE);
                m_titleImagePath = m_iniParser.get(SECTION_WHITEMARK, KEY_SOFTWARE_TITLE_IMG_PATH);
                m_logo = m_iniParser.get(SECTION_WHITEMARK, KEY_SOFTWARE_LOGO);
                m_icon = m_iniParser.get(SECTION_WHITEMARK, KEY_SOFTWARE_ICON);
                m_widgetImagePath = m_iniParser.get(SECTION_WHITEMARK, KEY_WIDGET_DEFAULT_IMG);
            }
            else
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("White mark is not enable : " + m_strPathInifile, EnuLogLevel.VERBOSE, EnuLogOrigin.CONFIGURATION));
                return false;
            }

            return true;
        }

    }
}

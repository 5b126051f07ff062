using System;
using System.Configuration;
using System.IO;

using SyvoMex.Tools.Files.Ini;

namespace DeviceManagerService.Core.Configuration
{
    /// <summary>
    /// The service configuration, read from the INI files of the configuration folder: the
    /// DM_SERVICE_CONFIG_DIR environment variable, else the ConfigurationFolder appSetting, else the
    /// Configuration folder next to the executable.
    /// </summary>
    public class DmServiceConfiguration
    {
        public const string ENV_CONFIGURATION_FOLDER = "DM_SERVICE_CONFIG_DIR";
        public const string SETTING_CONFIGURATION_FOLDER = "ConfigurationFolder";
        private const string DEFAULT_CONFIGURATION_FOLDER = "Configuration";
        private const string STR_SERVER_FILE = "ServerConfiguration.ini";
        private const string STR_MQTT_FILE = "MqttBrokerConfiguration.ini";
        private const string STR_SECTION_SERVICE = "Service";
        private const string STR_KEY_VERSION = "Version";

        private static DmServiceConfiguration m_instance;
        private static readonly object m_lock = new object();

        private readonly string m_strFolder;

        public ServerConfiguration ServerConfiguration { get; private set; } = new ServerConfiguration();
        public MqttBrokerConfiguration MqttBrokerConfiguration { get; private set; } = new MqttBrokerConfiguration();

        private DmServiceConfiguration()
        {
            // The environment variable wins over the appSetting, and both win over the
            // Configuration folder next to the executable. An empty value counts as unset.
            m_strFolder = Environment.GetEnvironmentVariable(ENV_CONFIGURATION_FOLDER);
            if (string.IsNullOrEmpty(m_strFolder))
            {
                m_strFolder = ConfigurationManager.AppSettings[SETTING_CONFIGURATION_FOLDER];
            }
            if (string.IsNullOrEmpty(m_strFolder))
            {
                m_strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DEFAULT_CONFIGURATION_FOLDER);
            }
            // The INI files are read only here, when the single instance is created. Later edits
            // to the files are not seen until the process restarts.
            ServerConfiguration.loadConfigurationFromFile(Path.Combine(m_strFolder, STR_SERVER_FILE));
            MqttBrokerConfiguration.loadConfigurationFromFile(Path.Combine(m_strFolder, STR_MQTT_FILE));
        }

        public static DmServiceConfiguration getInstance()
        {
            lock (m_lock)
            {
                if (m_instance == null)
                {
                    m_instance = new DmServiceConfiguration();
                }
                return m_instance;
            }
        }

        public string getLogFile()
        {
            // The log file lives in the configuration folder, under the name Program.LOGGER_NAME.
            return Path.Combine(m_strFolder, Program.LOGGER_NAME);
        }

        public void updateVersion(string version)
        {
            // This writes only the file. The loaded ServerConfiguration keeps its old Version
            // until the files are read again.
            new InifileParser(Path.Combine(m_strFolder, STR_SERVER_FILE)).write(STR_SECTION_SERVICE, STR_KEY_VERSION, version);
        }

        public bool isBleLoggerEnable()
        {
            // Any nonzero value enables the BLE logger.
            return ServerConfiguration.IBleLoggerEnable != 0;
        }
    }
}

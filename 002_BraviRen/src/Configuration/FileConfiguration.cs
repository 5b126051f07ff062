using System;
using System.IO;

namespace BraviRen.Configuration
{
    /// <summary>
    /// Where the library keeps its files. The folder is the environment variable
    /// BRAVIREN_CONFIGURATION_FOLDER when set, else "BraviRen" in the user's local application
    /// data; a host may set it with setConfigurationFolder.
    /// </summary>
    public class FileConfiguration
    {
        public const string STR_ENV_CONFIGURATION_FOLDER = "BRAVIREN_CONFIGURATION_FOLDER";
        public const string STR_CUSTOM_FRAME_FILE = "CustomFrameFileSystem.json";

        private static readonly object s_oLock = new object();
        private static FileConfiguration s_instance;

        private string m_strConfigurationFolder;

        private FileConfiguration()
        {
            string strFolder = Environment.GetEnvironmentVariable(STR_ENV_CONFIGURATION_FOLDER);
            m_strConfigurationFolder = string.IsNullOrEmpty(strFolder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BraviRen")
                : strFolder;
        }

        public static FileConfiguration getInstance()
        {
            lock (s_oLock)
            {
                if (s_instance == null)
                {
                    s_instance = new FileConfiguration();
                }
                return s_instance;
            }
        }

        public void setConfigurationFolder(string strFolder)
        {
            m_strConfigurationFolder = strFolder;
        }

        public string getConfigurationFolder()
        {
            return m_strConfigurationFolder;
        }

        /// <summary>
        /// Path of the list of registered custom frame files (see CustomFrameFileSystem); the
        /// folder is created when missing so the list can be written there.
        /// </summary>
        public string getCustomFramePath()
        {
            Directory.CreateDirectory(m_strConfigurationFolder);
            return Path.Combine(m_strConfigurationFolder, STR_CUSTOM_FRAME_FILE);
        }
    }
}

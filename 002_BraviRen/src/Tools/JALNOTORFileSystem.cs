using System.IO;

using BraviRen.Configuration;

namespace BraviRen.Tools
{
    /// <summary>
    /// Folders of the application's files, under the configuration folder of FileConfiguration.
    /// </summary>
    public class JALNOTORFileSystem
    {
        /// <summary>
        /// Folder name of the user shown before anyone signs in.
        /// </summary>
        public static readonly string KEY_DEFAULT_USER = "default";

        public static readonly string FOLDER_USERS = "Users/";

        /// <summary>
        /// Folders of the device manager application.
        /// </summary>
        public class ApplicationFileSystem
        {
            /// <summary>
            /// Folder holding one folder per user; ends with a separator so a user name can be
            /// appended to it.
            /// </summary>
            public string AppUsersFolder { get => Path.Combine(FileConfiguration.getInstance().getConfigurationFolder(), FOLDER_USERS); }
        }

        private static readonly object s_oLock = new object();
        private static JALNOTORFileSystem s_instance;

        public ApplicationFileSystem DeviceManagerFileSystem { get; } = new ApplicationFileSystem();

        public static JALNOTORFileSystem getInstance()
        {
            lock (s_oLock)
            {
                if (s_instance == null)
                {
                    s_instance = new JALNOTORFileSystem();
                }
                return s_instance;
            }
        }
    }
}

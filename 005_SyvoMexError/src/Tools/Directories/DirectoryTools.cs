using System.IO;

namespace SyvoMex.Tools.Directories
{
    /// <summary>
    /// Folder paths
    /// </summary>
    public static class DirectoryTools
    {
        /// <summary>
        /// Folder holding a file or a folder, e.g. "C:\a\b.log" gives "C:\a"
        /// </summary>
        public static string getParentFolder(string strPath)
        {
            return Path.GetDirectoryName(strPath);
        }

        /// <summary>
        /// Path written with Windows separators only, e.g. "C:/a/b" gives "C:\a\b"
        /// </summary>
        public static string cleanWindowsFilePath(string strPath)
        {
            return strPath.Replace('/', '\\');
        }
    }
}

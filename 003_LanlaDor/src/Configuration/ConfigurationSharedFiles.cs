/*
 * Reads the shared folder path from the "shared files" section of the given ini file and records
 * whether that folder exists as the network availability flag. checkNetwork repeats the existence
 * check on demand. saveSharedFolder writes the current path, possibly replaced through
 * StrSharedFolder, back to the same file.
 */
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.IO;
using System;
using SyvoMex.Log;
using SyvoMex.Tools.Files.Ini;

namespace LanlaDor.Configuration
{
    public class ConfigurationSharedFiles
    {
        public static readonly string SECTION_SHARED_FILES = "shared files";
        public static readonly string KEY_SHARED_FOLDER = "sharedFolder";

        private bool m_isNetworkAvailable = false;

        public string StrSharedFolder { get => m_strSharedFolder; set => m_strSharedFolder = value; }

        public bool IsNetworkAvailable { get => m_isNetworkAvailable; }

        private string m_strPathInifile = "";
        private string m_strSharedFolder = string.Empty;

        public ConfigurationSharedFiles(string _strPathInifile)
        {
            m_strPathInifile = _strPathInifile;
            // The returned bool is discarded; callers read IsNetworkAvailable instead.
            initFileSystem(m_strPathInifile);
        }

        private bool initFileSystem(string strInifile)
        {
            try
            {
                // An empty path makes DirectoryInfo throw, which is logged here and leaves
                // availability false.
                InifileParser inifileParser = new InifileParser(m_strPathInifile);

                m_strSharedFolder = string.Format(@"{0}", inifileParser.get(SECTION_SHARED_FILES, KEY_SHARED_FOLDER));
                DirectoryInfo dir = new DirectoryInfo(m_strSharedFolder);
                m_isNetworkAvailable = dir.Exists;
                return m_isNetworkAvailable;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }

        public bool checkNetwork() {
            // A blank path returns false without touching the file system.
            if (string.IsNullOrWhiteSpace(m_strSharedFolder)) {
                m_isNetworkAvailable = false;
                return m_isNetworkAvailable;
            }
            DirectoryInfo dir = new DirectoryInfo(m_strSharedFolder);
            m_isNetworkAvailable = dir.Exists;
            return m_isNetworkAvailable;
        }

        public void saveSharedFolder() {
            InifileParser inifileParser = new InifileParser(m_strPathInifile);
            inifileParser.write(SECTION_SHARED_FILES, KEY_SHARED_FOLDER, m_strSharedFolder);
        }

    }
}

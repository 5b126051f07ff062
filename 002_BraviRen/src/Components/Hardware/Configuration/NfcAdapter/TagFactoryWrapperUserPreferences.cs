using System.Collections.Generic;
using System.IO;

using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Configuration;

namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// The user's display preferences of the NFC configuration (per technology, section and
    /// entry), kept in NfcDisplaySettings.json in the configuration folder of FileConfiguration.
    /// Without a readable file, every technology starts with its sections shown, expanded and
    /// without entry settings.
    /// </summary>
    public class TagFactoryWrapperUserPreferences
    {
        /// <summary>
        /// These are stored as TechnologySettings.technology in the preferences file.
        /// </summary>
        public const string KEY_BLUETOOTH = "bluetooth";
        public const string KEY_WIREPAS = "wirepas";
        public const string KEY_QUUPPA = "quuppa";
        public const string KEY_LORA = "lora";
        public const string KEY_ELASON = "elason";

        public const string STR_FILE_VERSION = "1.0.0";
        public const string STR_FILE_NAME = "NfcDisplaySettings.json";

        private static readonly object s_oLock = new object();
        private static TagFactoryWrapperUserPreferences s_instance;

        private readonly NfcDisplaySettings m_userSettings = new NfcDisplaySettings();

        public NfcDisplaySettings UserSettings { get => m_userSettings; }

        private TagFactoryWrapperUserPreferences()
        {
            // The defaults are applied first, so a missing file leaves every technology at its
            // defaults.
            m_userSettings.copy(getDefaultSettings());
            // The file is read only when the single instance is created. quickSave writes it but
            // never reads it back.
            if (File.Exists(getFilePath()))
            {
                // A file that does not parse leaves the default settings.
                m_userSettings.fromJson(File.ReadAllText(getFilePath()));
            }
        }

        public static TagFactoryWrapperUserPreferences getInstance()
        {
            lock (s_oLock)
            {
                if (s_instance == null)
                {
                    s_instance = new TagFactoryWrapperUserPreferences();
                }
                return s_instance;
            }
        }

        public static string getCurrentFileVersion()
        {
            return STR_FILE_VERSION;
        }

        public string getFilePath()
        {
            // The path is resolved on each call, so a change of configuration folder moves later
            // reads and writes.
            return Path.Combine(FileConfiguration.getInstance().getConfigurationFolder(), STR_FILE_NAME);
        }

        /// <summary>
        /// Takes the given settings; a technology missing from them keeps its current settings.
        /// </summary>
        public void apply(NfcDisplaySettings settings)
        {
            // A null argument keeps the current settings.
            if (settings != null)
            {
                m_userSettings.copy(settings);
            }
        }

        /// <summary>
        /// Writes the current settings to the preferences file.
        /// </summary>
        public void quickSave()
        {
            // This creates the folder only if it is missing. The write then replaces the whole
            // file.
            Directory.CreateDirectory(FileConfiguration.getInstance().getConfigurationFolder());
            File.WriteAllText(getFilePath(), m_userSettings.toJson());
        }

        public static NfcDisplaySettings getDefaultSettings()
        {
            // Elason gets every section and Wirepas gets General plus its network section. The
            // other technologies get General only.
            return new NfcDisplaySettings
            {
                version = STR_FILE_VERSION,
                bluetooth = getDefaultTechnology(KEY_BLUETOOTH, new List<string> { TagFactoryElasonWrapper.KEY_SECTION_GENERAL }),
                wirepas = getDefaultTechnology(KEY_WIREPAS, new List<string> { TagFactoryElasonWrapper.KEY_SECTION_GENERAL, TagFactoryWirepasWrapper.KEY_SECTION_WIREPAS_NETWORK }),
                quuppa = getDefaultTechnology(KEY_QUUPPA, new List<string> { TagFactoryElasonWrapper.KEY_SECTION_GENERAL }),
                lora = getDefaultTechnology(KEY_LORA, new List<string> { TagFactoryElasonWrapper.KEY_SECTION_GENERAL }),
                elason = getDefaultTechnology(KEY_ELASON, TagFactoryElasonWrapper.getSections()),
            };
        }

        private static TechnologySettings getDefaultTechnology(string strTechnology, List<string> sections)
        {
            TechnologySettings techno = new TechnologySettings
            {
                technology = strTechnology,
                settings = new List<SectionSettings>(),
            };
            foreach (string strSection in sections)
            {
                // Each section starts shown and expanded, with its key as its display text.
                techno.settings.Add(new SectionSettings
                {
                    SectionKey = strSection,
                    SectionDisplayUserValue = strSection,
                    bDisplaySection = true,
                    bSectionCollapsed = false,
                    EntrySettings = new List<EntrySettings>(),
                });
            }
            return techno;
        }
    }
}

namespace BraviRen
{
    /// <summary>
    /// Single access point to the texts of the controls and dialogs.
    /// </summary>
    public class LibLocalization
    {
        private static readonly object s_oLock = new object();
        private static LibLocalization s_instance;

        private readonly TranslationDictionnary m_oTranslationDictionnary = new TranslationDictionnary();

        /// <summary>
        /// Texts by key for the current locale.
        /// </summary>
        public TranslationDictionnary TranslationDictionnary { get => m_oTranslationDictionnary; }

        private LibLocalization()
        {
        }

        public static LibLocalization getInstance()
        {
            lock (s_oLock)
            {
                if (s_instance == null)
                {
                    s_instance = new LibLocalization();
                }
                return s_instance;
            }
        }
    }
}

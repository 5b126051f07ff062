using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace BraviRen
{
    /// <summary>
    /// Texts by key and locale, read once from the translations file embedded in the library
    /// (Localization/translations.json: locale, then key, then text). A key is looked up in the
    /// current locale ("fr-FR"), then in its language ("fr"), then in English; a key found nowhere
    /// is returned as it is, so a missing text shows its key rather than nothing.
    /// </summary>
    public class TranslationDictionnary
    {
        public const string STR_DEFAULT_LOCALE = "en";

        private const string STR_RESOURCE_NAME = "BraviRen.Localization.translations.json";

        private readonly object m_oLock = new object();

        private Dictionary<string, Dictionary<string, string>> m_dicTranslations;

        private string m_strCurrentLocale = STR_DEFAULT_LOCALE;

        public void setCurrentLocale(string strLocale)
        {
            lock (m_oLock)
            {
                m_strCurrentLocale = string.IsNullOrEmpty(strLocale) ? STR_DEFAULT_LOCALE : strLocale;
            }
        }

        public string getCurrentLocale()
        {
            return m_strCurrentLocale;
        }

        public string get(string strKey)
        {
            lock (m_oLock)
            {
                if (m_dicTranslations == null)
                {
                    m_dicTranslations = load();
                }

                List<string> locales = new List<string> { m_strCurrentLocale };
                int iDash = m_strCurrentLocale.IndexOf('-');
                if (iDash > 0)
                {
                    locales.Add(m_strCurrentLocale.Substring(0, iDash));
                }
                locales.Add(STR_DEFAULT_LOCALE);

                foreach (string locale in locales)
                {
                    if (m_dicTranslations.TryGetValue(locale, out Dictionary<string, string> texts) &&
                        texts.TryGetValue(strKey, out string strText))
                    {
                        return strText;
                    }
                }
                return strKey;
            }
        }

        private static Dictionary<string, Dictionary<string, string>> load()
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(STR_RESOURCE_NAME))
            {
                if (stream == null)
                {
                    return new Dictionary<string, Dictionary<string, string>>();
                }
                using (StreamReader reader = new StreamReader(stream))
                {
                    return JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(reader.ReadToEnd())
                        ?? new Dictionary<string, Dictionary<string, string>>();
                }
            }
        }
    }
}

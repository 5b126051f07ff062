// Stands in for the microservice client of JalnotorCommunicationLibrary: the kinds of microservice
// and the configuration that reaches one.
using System.Collections.Generic;
using System.Linq;

namespace JalnotorCommunicationLibrary.CommunicationLibrary.Communication
{
    /// <summary>
    /// The display text of each kind of microservice, and back.
    /// </summary>
    public static class EnuAllowedMicroServiceTranslate
    {
        private static readonly Dictionary<EnuAllowedMicroService, string> m_dicTexts = new Dictionary<EnuAllowedMicroService, string>()
        {
            { EnuAllowedMicroService.AUTHENTICATION, "Authentication" },
            { EnuAllowedMicroService.BLUETOOTH, "Bluetooth" },
            { EnuAllowedMicroService.WIREPAS, "Wirepas" },
        };

        public static string getTranslatedValue(EnuAllowedMicroService eService)
        {
            return m_dicTexts[eService];
        }

        public static EnuAllowedMicroService getEnumerationFromTranslatedValue(string strValue)
        {
            return m_dicTexts.FirstOrDefault(x => x.Value.Equals(strValue)).Key;
        }
    }
}

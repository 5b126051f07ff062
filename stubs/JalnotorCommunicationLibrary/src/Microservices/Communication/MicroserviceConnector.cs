// Stands in for the microservice client of JalnotorCommunicationLibrary: the microservices found.
// The stand-in finds one Bluetooth and one Wirepas microservice, named as their kinds are shown
// ("Bluetooth", "Wirepas"); both run inside this program, so there is nothing to release.
using System.Collections.Generic;
using JalnotorCommunicationLibrary.CommunicationLibrary.Communication;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MicroserviceConnector
    {
        private static MicroserviceConnector m_oInstance = null;

        private readonly List<MicroserviceBase> m_lMicroservices = new List<MicroserviceBase>()
        {
            new MsBluetoothBase(EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.BLUETOOTH)),
            new MsWirepasBase(EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.WIREPAS)),
        };

        private MicroserviceConnector()
        {
        }

        public static MicroserviceConnector getInstance()
        {
            if (m_oInstance == null) m_oInstance = new MicroserviceConnector();
            return m_oInstance;
        }

        public List<MicroserviceBase> get()
        {
            return new List<MicroserviceBase>(m_lMicroservices);
        }

        public void release()
        {
        }
    }
}

// Stands in for the microservice client of JalnotorCommunicationLibrary: the communication with each
// microservice found, by its name (the Username of its MicroserviceBase in MicroserviceConnector).
using System.Collections.Generic;
using JalnotorCommunicationLibrary.CommunicationLibrary.Communication;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MsCommunicationController
    {
        private static MsCommunicationController m_oInstance = null;

        private readonly Dictionary<string, MsCommunication> m_dicCommunications = new Dictionary<string, MsCommunication>();

        private MsCommunicationController()
        {
            string strBluetooth = EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.BLUETOOTH);
            string strWirepas = EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.WIREPAS);
            m_dicCommunications.Add(strBluetooth, new BluetoothMicroservice(strBluetooth));
            m_dicCommunications.Add(strWirepas, new WirepasMicroservice(strWirepas));
        }

        public static MsCommunicationController getinstance()
        {
            if (m_oInstance == null) m_oInstance = new MsCommunicationController();
            return m_oInstance;
        }

        /// <summary>
        /// The microservice communication registered under this name; null for any other name.
        /// </summary>
        public MsCommunication get(string strName)
        {
            MsCommunication communication;
            return strName != null && m_dicCommunications.TryGetValue(strName, out communication) ? communication : null;
        }
    }
}

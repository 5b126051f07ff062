// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
using System.Collections.Generic;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MicroserviceConnector
    {
        private static MicroserviceConnector m_oInstance = null;

        private MicroserviceConnector()
        {
        }

        public static MicroserviceConnector getInstance()
        {
            if (m_oInstance == null) m_oInstance = new MicroserviceConnector();
            return m_oInstance;
        }

        /// <summary>
        /// The microservices found; none is found here.
        /// </summary>
        public List<MicroserviceBase> get()
        {
            return new List<MicroserviceBase>();
        }

        /// <summary>
        /// Releases the connections to the microservices found; there is none.
        /// </summary>
        public void release()
        {
        }
    }
}

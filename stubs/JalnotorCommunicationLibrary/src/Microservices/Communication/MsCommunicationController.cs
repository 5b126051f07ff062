// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MsCommunicationController
    {
        private static MsCommunicationController m_oInstance = null;

        private MsCommunicationController()
        {
        }

        public static MsCommunicationController getinstance()
        {
            if (m_oInstance == null) m_oInstance = new MsCommunicationController();
            return m_oInstance;
        }

        /// <summary>
        /// The microservice communication registered under this name; none is, so null.
        /// </summary>
        public MsCommunication get(string strName)
        {
            return null;
        }
    }
}

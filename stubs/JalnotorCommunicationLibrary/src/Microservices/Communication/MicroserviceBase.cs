// Stands in for the microservice client of JalnotorCommunicationLibrary: the connection to one
// microservice. The stand-in microservices run inside this program (see MicroserviceConnector), so
// reaching one and logging in always succeed.
using jalnotorMicroservicesGrpc.Constant;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public abstract class MicroserviceBase
    {
        protected MicroserviceBase(string strName)
        {
            Username = strName;
            Hostname = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
        }

        public string Username { get; protected set; } = string.Empty;
        public string Hostname { get; protected set; } = string.Empty;

        public bool connect()
        {
            return true;
        }

        public bool login()
        {
            return true;
        }
    }
}

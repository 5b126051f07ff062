// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public abstract class MicroserviceBase
    {
        public string Username { get; protected set; } = string.Empty;
        public string Hostname { get; protected set; } = string.Empty;

        public abstract bool connect();
        public abstract bool login();
    }
}

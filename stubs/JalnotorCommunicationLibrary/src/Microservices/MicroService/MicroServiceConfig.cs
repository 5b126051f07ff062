// Stands in for the microservice client of JalnotorCommunicationLibrary: the kinds of microservice
// and the configuration that reaches one.
using JalnotorCommunicationLibrary.CommunicationLibrary.Communication;

namespace JalnotorCommunicationLibrary.Microservices.MicroService
{
    public class MicroServiceConfig
    {
        public EnuAllowedMicroService Type { get; set; }
        public string MicroServiceDisplayName { get; set; } = string.Empty;
        public string MicroServiceIpAdress { get; set; } = string.Empty;
        public uint MicroServicePort { get; set; }
    }
}

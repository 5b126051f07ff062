// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public abstract class MsWirepasBase : MicroserviceBase
    {
    }
}

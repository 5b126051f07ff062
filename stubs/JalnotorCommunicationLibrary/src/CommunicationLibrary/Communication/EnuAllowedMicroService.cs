// Stands in for the microservice client of JalnotorCommunicationLibrary: the kinds of microservice
// and the configuration that reaches one.
namespace JalnotorCommunicationLibrary.CommunicationLibrary.Communication
{
    public enum EnuAllowedMicroService
    {
        AUTHENTICATION,
        BLUETOOTH,
        WIREPAS,
    }
}

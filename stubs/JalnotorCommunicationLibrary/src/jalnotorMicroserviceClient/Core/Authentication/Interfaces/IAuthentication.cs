// Stands in for the microservice client's authentication interface: the mark of a microservice
// that authenticates users.
namespace jalnotorMicroserviceClient.Core.Authentication.Interfaces
{
    public interface IAuthentication
    {
    }
}

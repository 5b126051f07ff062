// Stands in for the generated constants of the microservices library: the default ports of the
// microservice remote APIs and the host they run on by default.
namespace jalnotorMicroservicesGrpc.Constant
{
    public static class JalnotorGrpcConstants
    {
        public const int PORT_AUTHENTICATION_REMOTE_API = 50051;
        public const int PORT_BLUETOOTH_REMOTE_API = 50052;
        public const int PORT_WIREPAS_REMOTE_API = 50053;
        public const string DEFAULT_LOCALHOST = "localhost";
    }
}

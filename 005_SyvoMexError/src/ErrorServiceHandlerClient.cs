namespace SyvoMex.Error
{
    /// <summary>
    /// Error codes raised on the client side of the link; they carry the same values as the server's
    /// codes in ErrorServiceHandlerBase so that both sides report one failure with one code
    /// </summary>
    public class ErrorServiceHandlerClient
    {
        /// <summary>
        /// Exception received
        /// </summary>
        public const uint ERR_UNHANDLED_EXCEPTION = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;

        /// <summary>
        /// Not valid host address
        /// </summary>
        public const uint ERR_INVALID_HOST_ADDRESS = ErrorServiceHandlerBase.ERR_INVALID_HOST_ADDRESS;

        /// <summary>
        /// Not valid port
        /// </summary>
        public const uint ERR_INVALID_PORT_VALUE = ErrorServiceHandlerBase.ERR_INVALID_PORT_VALUE;

        /// <summary>
        /// Not valid login
        /// </summary>
        public const uint ERR_INVALID_LOGIN = ErrorServiceHandlerBase.ERR_INVALID_LOGIN;

        /// <summary>
        /// Not valid certificate
        /// </summary>
        public const uint ERR_INVALID_CERTIFICATE = ErrorServiceHandlerBase.ERR_INVALID_CERTIFICATE;

        /// <summary>
        /// Not valid password
        /// </summary>
        public const uint ERR_INVALID_PASSWORD = ErrorServiceHandlerBase.ERR_INVALID_PASSWORD;

        /// <summary>
        /// Client not connected
        /// </summary>
        public const uint ERR_CLIENT_NOT_CONNECTED = ErrorServiceHandlerBase.ERR_CLIENT_NOT_CONNECTED;

        /// <summary>
        /// A streaming thread is already started
        /// </summary>
        public const uint ERR_STREAMING_THREAD_ALREADY_STARTED = ErrorServiceHandlerBase.ERR_STREAMING_THREAD_ALREADY_STARTED;

        /// <summary>
        /// Request denied : the maximum of allowed instances has been reached
        /// </summary>
        public const uint ERR_LICENCE_MAX_INSTANCE_REACHED = ErrorServiceHandlerBase.ERR_LICENCE_MAX_INSTANCE_REACHED;

        /// <summary>
        /// Request failed : the minimum number of instances has been reached
        /// </summary>
        public const uint ERR_LICENCE_MIN_INSTANCE_REACHED = ErrorServiceHandlerBase.ERR_LICENCE_MIN_INSTANCE_REACHED;

        /// <summary>
        /// Process latency exceeded time-out
        /// </summary>
        public const uint ERR_TIME_OUT = ErrorServiceHandlerBase.ERR_TIME_OUT;

        /// <summary>
        /// File path is null or empty
        /// </summary>
        public const uint ERR_ERTLS_INVALID_FILE_PATH = ErrorServiceHandlerBase.ERR_ERTLS_INVALID_FILE_PATH;

        /// <summary>
        /// File does not exist
        /// </summary>
        public const uint ERR_ERTLS_FILE_DOES_NOT_EXIST = ErrorServiceHandlerBase.ERR_ERTLS_FILE_DOES_NOT_EXIST;

        /// <summary>
        /// Wirepas' streaming has not been started
        /// </summary>
        public const uint ERR_WIREPAS_NOT_STREAMING = ErrorServiceHandlerBase.ERR_WIREPAS_NOT_STREAMING;

        /// <summary>
        /// Could not find a cancellation token
        /// </summary>
        public const uint ERR_WIREPAS_NO_CANCELLATION_TOKEN = ErrorServiceHandlerBase.ERR_WIREPAS_NO_CANCELLATION_TOKEN;

        /// <summary>
        /// The microservice is not listening for any MQTT responses on the topic dedicated to commands
        /// </summary>
        public const uint ERR_WIREPAS_SERVICE_NOT_LISTENING = ErrorServiceHandlerBase.ERR_WIREPAS_SERVICE_NOT_LISTENING;
    }
}

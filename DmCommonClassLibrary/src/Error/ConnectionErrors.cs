namespace DmCommonClassLibrary.Error
{
    /// <summary>
    /// Error codes and messages of the service responses; 0 is success.
    /// </summary>
    public static class ConnectionErrors
    {
        /// <summary>
        /// Codes are grouped by tens: 0-3 connection, 10s enrollment, 20s start, 30s stop, 40s
        /// submit and 50s MQTT broker. They travel as plain ints in serialized responses, so
        /// renumbering one changes what an older peer reads.
        /// </summary>
        public const int ERROR_CONNECTION_OK = 0;
        public const int ERROR_CONNECTION_EXCEPTION = 1;
        public const int ERROR_CONNECTION_INVALID_OBJECT = 2;
        public const int ERROR_UNKNOWN_SERVICE_FUNCTION = 3;
        public const int ERROR_ENROLLEMENT_EXCEPTION = 10;
        public const int ERROR_ENROLLEMENT_CLIENT_ALREADY_ENROLLED = 11;
        public const int ERROR_ENROLLEMENT_CLIENT_NOT_ENROLLED = 12;
        public const int ERROR_START_APP_EXCEPTION = 20;
        public const int ERROR_START_APP_UNKNOWN = 21;
        public const int ERROR_START_APP_BLUETOOTH_CANNOT_START = 22;
        public const int ERROR_STOP_APP_EXCEPTION = 30;
        public const int ERROR_STOP_APP_BLUETOOTH_CANNOT_STOP = 31;
        public const int ERROR_SUBMIT_CONFIG_EXCEPTION = 40;
        public const int ERROR_SUBMIT_NOT_AVAILABLE = 41;
        public const int ERROR_MQTT_BROKER_CONNECT_FAILED = 50;
        public const int ERROR_MQTT_BROKER_DISCONNECT_FAILED = 51;

        /// <summary>
        /// The texts match the codes by name. The exception codes have no fixed text here.
        /// </summary>
        public const string STR_ERROR_UNKNOWN_SERVICE_FUNCTION = "Unknown service function";
        public const string STR_ERROR_CLIENT_ALREADY_ENROLLED = "Client already enrolled";
        public const string STR_ERROR_CLIENT_NOT_ENROLLED = "Client not enrolled";
        public const string STR_ERROR_START_APP_UNKNOWN = "Unknown application to start";
        public const string STR_ERROR_START_APP_BLUETOOTH_CANNOT_START = "Bluetooth application cannot start";
        public const string STR_ERROR_START_APP_MULTIPLE_ERROR_MQTT_START = "One or more MQTT connections failed to start";
        public const string STR_ERROR_STOP_APP_BLUETOOTH_CANNOT_STOP = "Application cannot stop";
        public const string STR_ERROR_SUBMIT_NOT_AVAILABLE = "Submit is not available for this application";
    }
}

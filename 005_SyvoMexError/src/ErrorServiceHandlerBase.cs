using System;
using System.Collections.Generic;

namespace SyvoMex.Error
{
    /// <summary>
    /// Class who contained the basic implementation for error handling between server and client
    /// </summary>
    public class ErrorServiceHandlerBase
    {
        #region ------------------- List of GRPC ERROR CODE -------------------
        /// <summary>
        /// Result is ok
        /// </summary>
        public const uint ERR_OK = 0;

        /// <summary>
        /// Result is KO
        /// </summary>
        public const uint ERR_KO = 1;

        /// <summary>
        /// Exception received
        /// </summary>
        public const uint ERR_UNHANDLED_EXCEPTION = 2;

        /// <summary>
        /// Not valid host address
        /// </summary>
        public const uint ERR_INVALID_HOST_ADDRESS = 3;

        /// <summary>
        /// Not valid port
        /// </summary>
        public const uint ERR_INVALID_PORT_VALUE = 4;

        /// <summary>
        /// Not valid credential
        /// </summary>
        public const uint ERR_INVALID_CREDENTIAL = 5;

        /// <summary>
        /// Object is wrond defined
        /// </summary>
        public const uint ERR_INVALID_OBJECT = 6;

        /// <summary>
        /// Not valid login
        /// </summary>
        public const uint ERR_INVALID_LOGIN = 7;

        /// <summary>
        /// Not valid certificate
        /// </summary>
        public const uint ERR_INVALID_CERTIFICATE = 8;

        /// <summary>
        /// Not valid client request
        /// </summary>
        public const uint ERR_INVALID_CLIENT_REQUEST = 9;

        /// <summary>
        /// Invalid wrong sedssion information
        /// </summary>
        public const uint ERR_INVALID_WRONG_SESSION_INFORMATION = 10;

        /// <summary>
        /// Invalid cannot add user
        /// </summary>
        public const uint ERR_CANNOT_ADD_USER = 11;

        /// <summary>
        /// Invalid cannot remove user
        /// </summary>
        public const uint ERR_CANNOT_REMOVE_USER = 12;

        /// <summary>
        /// Invalid cannot update user : with remove action
        /// </summary>
        public const uint ERR_CANNOT_UPDATE_USER_REMOVE = 13;

        /// <summary>
        /// Invalid cannot update user : with add action
        /// </summary>
        public const uint ERR_CANNOT_UPDATE_USER_ADD = 14;

        /// <summary>
        /// Not valid Passord
        /// </summary>
        public const uint ERR_INVALID_PASSWORD = 15;

        /// <summary>
        /// In order to access of this function login is required
        /// </summary>
        public const uint ERR_LOGIN_IS_REQUIRED = 16;

        /// <summary>
        /// Invalid client : already logout
        /// </summary>
        public const uint ERR_ALREADY_LOGOUT = 17;

        /// <summary>
        /// Invalid request object fir specific request
        /// </summary>
        public const uint ERR_INVALID_REQUEST_OBJECT = 18;

        /// <summary>
        /// Invalid client id given by request
        /// </summary>
        public const uint ERR_INVALID_CLIENT_ID = 19;

        /// <summary>
        /// Invalid request id given by request
        /// </summary>
        public const uint ERR_INVALID_REQUEST_ID = 20;

        /// <summary>
        /// Invalid session id given by request
        /// </summary>
        public const uint ERR_INVALID_SESSION_ID = 21;

        /// <summary>
        /// Invalid user given by request
        /// </summary>
        public const uint ERR_INVALID_USER = 22;

        /// <summary>
        /// Client not connected
        /// </summary>
        public const uint ERR_CLIENT_NOT_CONNECTED = 23;

        /// <summary>
        /// In order to access of this function login thought authentication interface 
        /// is required
        /// </summary>
        public const uint ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED = 24;

        /// <summary>
        /// A streaming thread is already started
        /// </summary>
        public const uint ERR_STREAMING_THREAD_ALREADY_STARTED = 25;

        /// <summary>
        /// Invalid client IP
        /// </summary>
        public const uint ERR_INVALID_CLIENT_IP = 26;

        /// <summary>
        /// Invalid licence
        /// </summary>
        public const uint ERR_INVALID_LICENCE = 27;

        /// <summary>
        /// Invalid feature for the associated licence or user
        /// </summary>
        public const uint ERR_INVALID_FEATURE = 28;

        /// <summary>
        /// Invalid atempt to access to the licence store when it was not initialized
        /// </summary>
        public const uint ERR_LICENCE_STORE_UNINITIALIZED = 29;

        /// <summary>
        /// Request denied : the maximum of allowed instances has been reached
        /// </summary>
        public const uint ERR_LICENCE_MAX_INSTANCE_REACHED = 30;

        /// <summary>
        /// Request failed : The minimum number of instances has been reached
        /// </summary>
        public const uint ERR_LICENCE_MIN_INSTANCE_REACHED = 31;

        /// <summary>
        /// Process latency exceeded time-out
        /// </summary>
        public const uint ERR_TIME_OUT = 32;

        /// <summary>
        /// Exception triggered from IO operation
        /// </summary>
        public const uint ERR_IO_EXCEPTION = 33;

        /// <summary>
        /// Connection to GRPC server could not be estalished within a specific timeout
        /// </summary>
        public const uint ERR_GRPC_CONNECT_ERROR_TIMEOUT = 34;

        /// <summary>
        /// Impossible de désérialiser (convertir un objet JSON en objet C#) en raison d'un format incorrect
        /// </summary>
        public const uint ERR_DESERIALIZATION_FAILED = 35;

        #endregion

        #region ------------------- List of Bluetooth ERROR CODE -------------------

        /// <summary>
        /// Result is KO
        /// </summary>
        public const uint ERR_BLUETOOTH_KO = 101;

        /// <summary>
        /// Error for initializing interface
        /// </summary>
        public const uint ERR_BLUETOOTH_INTERFACE_NON_INIT = 102;

        /// <summary>
        /// Error for initializing interface
        /// </summary>
        public const uint ERR_BLUETOOTH_INTERFACE_ALREADY_INIT = 103;

        /// <summary>
        /// Error for initializing interface
        /// </summary>
        public const uint ERR_BLUETOOTH_INTERFACE_AUTHENTICATION_NOT_DEFINED = 104;

        /// <summary>
        /// Invalid user
        /// </summary>
        public const uint ERR_BLUETOOTH_INVALID_USER = 105;

        /// <summary>
        /// Invalid session id
        /// </summary>
        public const uint ERR_BLUETOOTH_WRONG_SESSION_ID = 106;

        /// <summary>
        /// Start scanner failed
        /// </summary>
        public const uint ERR_BLUETOOTH_START_SCANNER_FAILED = 107;

        /// <summary>
        /// Stop scanner failed
        /// </summary>
        public const uint ERR_BLUETOOTH_STOP_SCANNER_FAILED = 108;

        /// <summary>
        /// Start scanner failed while connecting
        /// </summary>
        public const uint ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING = 109;

        /// <summary>
        /// Cannot stop during start scan
        /// </summary>
        public const uint ERR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED = 110;

        /// <summary>
        /// Cannot get device unless in start state
        /// </summary>
        public const uint ERR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE = 111;

        /// <summary>
        /// Cannot stop scanning when in connected state
        /// </summary>
        public const uint ERR_BLUETOOTH_CANNOT_STOP_IN_CONNECTED_MODE = 112;

        /// <summary>
        /// Command is empty
        /// </summary>
        public const uint ERR_BLUETOOTH_EMPTY_COMMAND = 113;

        /// <summary>
        /// Mac Address is empty
        /// </summary>
        public const uint ERR_BLUETOOTH_EMPTY_MAC_ADDRESS = 114;

        /// <summary>
        /// Connect device failed
        /// </summary>
        public const uint ERR_BLUETOOTH_CONNECT_DEVICE_FAILED = 115;

        /// <summary>
        /// Send command to device failed
        /// </summary>
        public const uint ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED = 116;

        /// <summary>
        /// Disconnect device failed
        /// </summary>
        public const uint ERR_BLUETOOTH_DISCONNECT_DEVICE_FAILED = 117;

        /// <summary>
        /// Initialization failed
        /// </summary>
        public const uint ERR_BLUETOOTH_INITIALIZATION_FAILED = 118;

        /// <summary>
        /// Connection has not been etherlished
        /// </summary>
        public const uint ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED = 119;

        /// <summary>
        /// Invalid command object
        /// </summary>
        public const uint ERR_BLUETOOTH_INVALID_COMMAND_OBJECT = 120;

        /// <summary>
        /// Command empty
        /// </summary>
        public const uint ERR_BLUETOOTH_COMMAND_EMPTY = 121;

        /// <summary>
        /// Start scanner failed during streaming
        /// </summary>
        public const uint ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_STREAMING = 122;

        /// <summary>
        /// Start streaming failed while connecting
        /// </summary>
        public const uint ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_CONNECTING = 123;

        /// <summary>
        /// Start streaming failed while scanning
        /// </summary>
        public const uint ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_SCANNING = 124;
       
        /// <summary>
        /// Stop streaming failed because streaming was not started
        /// </summary>
        public const uint ERR_BLUETOOTH_STREAMING_NOT_STARTED = 125;

        /// <summary>
        /// Cannot stop scanning if not scanning already
        /// </summary>
        public const uint ERR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY = 126;

        /// <summary>
        /// Failed to execute command because service state is invalid
        /// </summary>
        public const uint ERR_BLUETOOTH_UNKNOWN_SERVICE_STATE = 127;

        /// <summary>
        /// Error when connecting to target MAC address
        /// </summary>
        public const uint ERR_BLUETOOTH_CONNECT_MAC_NOT_FOUND = 128;

        /// <summary>
        /// Error during command sending
        /// </summary>
        public const uint ERR_BLUETOOTH_SEND_COMMAND_ERROR = 129;
        /// <summary>
        /// Could not find Nordic service.
        /// </summary>
        public const uint ERR_BLUETOOTH_NO_NORDIC_SERVICE = 130;
        /// <summary>
        /// Could not find Nordic Gatt services.
        /// </summary>
        public const uint ERR_BLUETOOTH_NO_NORDIC_GATT_SERVICES = 131;
        /// <summary>
        /// Could not find transmitter characteristic.
        /// </summary>
        public const uint ERR_BLUETOOTH_NO_NORDIC_TX_CHAR = 132;
        /// <summary>
        /// Could not find receiver characteristic.
        /// </summary>
        public const uint ERR_BLUETOOTH_NO_NORDIC_RX_CHAR = 133;

        /// <summary>
        /// No Bluetooth command in request
        /// </summary>
        public const uint ERR_BLUETOOTH_NO_COMMANDS_DESC = 134;

        #endregion

        #region ------------------- LIST OF NRF OTAP SERVICE ERROR CODE -------------------
        /// <summary>
        /// The configuration buffer sent for reconfiguration is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_WRONG_CONFIG_BUFFER = 301;

        /// <summary>
        /// The mac address sent for reconfiguration is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_WRONG_MAC_ADDRESS = 302;

        /// <summary>
        /// This function is not yet implemented but comming soon
        /// </summary>
        public const uint ERR_BLUEOTAP_NOT_YET_IMPLEMENTED = 303;

        /// <summary>
        /// The hostname used for the blue micro-service configuration is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_CONFIG_INVALID_BLUE_HOSTNAME = 304;

        /// <summary>
        /// The hostname used for the authentication micro-service configuration is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_CONFIG_INVALID_AUTH_HOSTNAME = 305;

        /// <summary>
        /// The port used for the blue micro-service configuration is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_CONFIG_INVALID_BLUE_PORT = 306;

        /// <summary>
        /// The port used for the authentication micro-service configuration is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_CONFIG_INVALID_AUTH_PORT = 307;

        /// <summary>
        /// The com port used for the nrf otap tools configuration is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_CONFIG_INVALID_COM_PORT = 308;

        /// <summary>
        /// Invalid configuration object for the blue ota microservice
        /// </summary>
        public const uint ERR_BLUEOTAP_INVALID_CONFIGURATION_OBJECT = 309;

        /// <summary>
        /// Invalid wrong com port for proxying
        /// </summary>
        public const uint ERR_BLUEOTAP_WRONG_PORT_COM = 310;

        /// <summary>
        /// Invalid otap file defined in the service configuration, doesn't match with the microservice;
        /// </summary>
        public const uint ERR_BLUEOTAP_WRONG_OTAP_FILE = 311;


        /// <summary>
        /// An operation error is bappened in the current process
        /// </summary>
        public const uint ERR_BLUEOTAP_IN_PROCESS = 312;

        /// <summary>
        /// This otap failed while flashing
        /// </summary>
        public const uint ERR_BLUEOTAP_FAILED = 313;

        /// <summary>
        /// Unknown otap exception while trying to flash otap
        /// </summary>
        public const uint ERR_BLUEOTAP_EXCEPTION = 314;

        /// <summary>
        /// General unknown error
        /// </summary>
        public const uint ERR_BLUEOTAP_ERR_UNKNOWN = 315;

        /// <summary>
        /// The bluetooth base microservice is offline
        /// </summary>
        public const uint ERR_BLUEOTAP_BLUE_BASE_MS_OFFLINE = 316;

        /// <summary>
        /// The bluetooth tag password is invalid
        /// </summary>
        public const uint ERR_BLUEOTAP_TAG_PASSWORD = 317;

        /// <summary>
        /// The service is already busy by an other process
        /// </summary>
        public const uint ERR_BLUEOTAP_ERR_SERVICE_STATE_BUSY = 318;

      
        #endregion

        #region ------------------- LIST OF BLUETOOTH PROXY LINUX ERROR CODE -------------------

        /// <summary>
        /// An error during the creation of the adapter around Bluez and DBus library return null
        /// </summary>
        public const uint ERR_BLUEZ_WRONG_ADAPTER = 201;

        /// <summary>
        /// An error service is unitialize
        /// </summary>
        public const uint ERR_BLUEZ_ADAPTER_NOT_INITIALIZED = 202;


        /// <summary>
        /// The Bluetooth Mac address target could not be found
        /// </summary>
        public const uint ERR_BLUEZ_CONNECT_MAC_NOT_FOUND = 203;

        /// <summary>
        /// Send Command error
        /// </summary>
        public const uint ERR_BLUEZ_SEND_COMMAND_ERROR = 204;

        #endregion

        #region ------------------- LIST OF WARNING CODE -------------------

        /// <summary>
        /// A function expected by the interface is not yet implemented
        /// </summary>
        public const uint WARNING_NOT_YET_IMPLEMENTED = 401;

        /// <summary>
        /// A function expected by the interface is not available in this microservice version
        /// </summary>
        public const uint WARNING_NOT_AVAILABLE_FOR_THIS_VERSION = 402;

        #endregion

        #region ------------------- LIST OF BLUETOOTH MASTER ERROR CODE -------------------

        /// <summary>
        /// The bluetooth base microservice cannot be added to the master collection
        /// </summary>
        public const uint ERR_BLUEMASTER_ADD_BLE_BASE_FAILED = 501;

        /// <summary>
        /// The bluetooth base microservice cannot be removed from the master collection
        /// </summary>
        public const uint ERR_BLUEMASTER_REMOVE_BLE_BASE_FAILED = 502;

        /// <summary>
        /// Invalid list of target services for the start scanner function
        /// </summary>
        public const uint ERR_BLUEMASTER_STARTSCAN_INVALID_TARGET_SERVICES = 503;

        /// <summary>
        /// Wrong mode for the start listening request
        /// </summary>
        public const uint ERR_BLUEMASTER_WRONG_MODE_START_REQUEST = 504;

        /// <summary>
        /// The target microservice id does not exist
        /// </summary>
        public const uint WARNING_BLUEMASTER_TARGET_MICROSERVICE_ID_NOT_EXIST = 505;

        /// <summary>
        /// Unhandled internal exception while starting / stopping services
        /// </summary>
        public const uint ERR_BLUEMASTER_UNHANDLED_INTERNAL_EXCEPTION = 506;

        /// <summary>
        /// The start request is not in the good mode for the target microservice
        /// </summary>
        public const uint WARNING_BLUEMASTER_SERVICE_START_REQUEST_WRONG_MODE = 507;

        /// <summary>
        /// The stop request is not in the good mode for the target microservice
        /// </summary>
        public const uint WARNING_BLUEMASTER_SERVICE_STOP_REQUEST_WRONG_MODE = 508;

        /// <summary>
        /// Wrong mode for the stop listening request
        /// </summary>
        public const uint ERR_BLUEMASTER_WRONG_MODE_STOP_REQUEST = 509;

        /// <summary>
        /// Connection to the bluetooth base microservice failed
        /// </summary>
        public const uint ERR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_CONNNECT_FAILED = 510;

        /// <summary>
        /// Authentication to the bluetooth base microservice failed
        /// </summary>
        public const uint ERR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_AUTHENT_FAILED = 511;

        /// <summary>
        /// The target id used for authentication could not be found
        /// </summary>
        public const uint ERR_BLUEMASTER_UNFOUND_ID_FOR_AUTHENTICATION = 512;

        /// <summary>
        /// The pool of microservices already contains the target id
        /// </summary>
        public const uint WARNING_BLUEMASTER_THE_POOL_OF_MS_ALREADY_CONTAIN_TARGET_ID = 513;

        /// <summary>
        /// Disconnection from the bluetooth base microservice failed
        /// </summary>
        public const uint ERR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_DISCONNNECT_FAILED = 514;

        /// <summary>
        /// The bluetooth base microservice id could not be found in the collection
        /// </summary>
        public const uint ERR_BLUEMASTER_UNFOUND_MS_BLEBASE_ID = 515;

        /// <summary>
        /// Wrong session id for authentication
        /// </summary>
        public const uint ERR_BLUEMASTER_WRONG_SEESIONID_TO_AUTHENT = 516;

        /// <summary>
        /// No streaming flow is open
        /// </summary>
        public const uint ERR_BLUEMASTER_NO_STREAMING = 517;

        /// <summary>
        /// Not enough scanning services
        /// </summary>
        public const uint ERR_BLUEMASTER_NOT_ENOUGHT_SCANNING_SERVICE = 518;

        /// <summary>
        /// Too many scanning services
        /// </summary>
        public const uint ERR_BLUEMASTER_TOO_MUCH_SCANNING_SERVICE = 519;

        /// <summary>
        /// No bluetooth base services were added
        /// </summary>
        public const uint ERR_BLUEMASTER_NO_BLE_BASE_ADDED = 520;

        #endregion

        #region ------------------- LIST OF MANAGEMENT MICRO-SERVICE ERROR CODE -------------------

        /// <summary>
        /// Invalid host for the microservice to be added
        /// </summary>
        public const uint ERR_MS_MANAGEMENT_INVALID_HOST = 601;

        /// <summary>
        /// Invalid port for the microservice to be added
        /// </summary>
        public const uint ERR_MS_MANAGEMENT_INVALID_PORT = 602;

        /// <summary>
        /// The service to be added was not defined
        /// </summary>
        public const uint ERR_MS_MANAGEMENT_NO_BASE_SERVICE_INFOS = 603;

        #endregion

        #region ------------------- LIST OF ERTLS ERROR CODE -------------------

        /// <summary>
        /// Invalid project configuration in localization request
        /// </summary>
        public const uint ERR_ERTLS_INVALID_PROJECT_CONFIGURATION = 700;

        /// <summary>
        /// Localization process could not be found
        /// </summary>
        public const uint ERR_ERTLS_NO_LOCALIZATION_PROCESS = 701;

        /// <summary>
        /// Localization process could not be stopped
        /// </summary>
        public const uint ERR_ERTLS_LOCALIZATION_STOP_FAIL = 702;

        /// <summary>
        /// A gRPC exception occured
        /// </summary>
        public const uint ERR_ERTLS_GRPC_EXCEPTION = 703;

        /// <summary>
        /// The base request is invalid
        /// </summary>
        public const uint ERR_ERTLS_INVALID_BASE_REQUEST = 704;

        /// <summary>
        /// The configuration request is invalid
        /// </summary>
        public const uint ERR_ERTLS_INVALID_CONFIG_REQUEST = 705;

        /// <summary>
        /// The localization request is invalid
        /// </summary>
        public const uint ERR_ERTLS_INVALID_ERTLS_REQUEST = 706;

        /// <summary>
        /// Failed to stream raw data
        /// </summary>
        public const uint ERR_ERTLS_RAW_DATA_STREAMING_FAIL = 707;

        /// <summary>
        /// Localization error
        /// </summary>
        public const uint ERR_ERTLS_LOCALIZATION_ERROR = 708;

        /// <summary>
        /// Unable to send errors
        /// </summary>
        public const uint ERR_ERTLS_SEND_ERRORS = 709;

        /// <summary>
        /// Unable to send results
        /// </summary>
        public const uint ERR_ERTLS_SEND_RESULTS = 710;

        /// <summary>
        /// Unknown project id
        /// </summary>
        public const uint ERR_ERTLS_UKNOWN_PROJECT_ID = 711;

        /// <summary>
        /// Unable to save project to file
        /// </summary>
        public const uint ERR_ERTLS_FAILED_TO_SAVE_PROJECT = 712;

        /// <summary>
        /// Failed to write file from byte array
        /// </summary>
        public const uint ERR_ERTLS_FILE_WRITE_ERROR = 713;

        /// <summary>
        /// File path is null or empty
        /// </summary>
        public const uint ERR_ERTLS_INVALID_FILE_PATH = 714;

        /// <summary>
        /// File does not exist
        /// </summary>
        public const uint ERR_ERTLS_FILE_DOES_NOT_EXIST = 715;

        /// <summary>
        /// Could not find localization project
        /// </summary>
        public const uint ERR_ERTLS_UNKNOWN_LOCALIZATION_PROJECT = 716;

        /// <summary>
        /// Unable to receive uploaded file size
        /// </summary>
        public const uint ERR_ERTLS_NO_UPLOAD_SIZE = 717;

        /// <summary>
        /// Unable to receive any packet of the uploaded file
        /// </summary>
        public const uint ERR_ERTLS_NO_FILE_UPLOAD_PACKETS = 718;

        /// <summary>
        /// Incomplete file upload
        /// </summary>
        public const uint ERR_ERTLS_PARTIAL_FILE_UPLOAD = 719;

        #endregion

        #region ------------------- LIST OF BASE MICRO-SERVCES ERROR CODE -------------------

        /// <summary>
        /// Microservice has to ability to start the wirepas streaming
        /// </summary>
        public const uint ERR_WIREPAS_NOT_STREAMING = 800;

        /// <summary>
        /// User token to cancel the wirepas stream can't be founded
        /// </summary>
        public const uint ERR_WIREPAS_NO_CANCELLATION_TOKEN = 801;

        /// <summary>
        /// The microservice isn't listening for any MQTT responses on the topic commands
        /// </summary>
        public const uint ERR_WIREPAS_SERVICE_NOT_LISTENING = 802;

        /// <summary>
        /// No active Mqtt client
        /// </summary>
        public const uint ERR_WIREPAS_NO_MQTT_CONTROLLER = 803;

        /// <summary>
        /// Unable to find any active network to send commands to
        /// </summary>
        public const uint ERR_WIREPAS_NO_ACTIVE_NETWORK = 804;

        #endregion

        #region ------------------- LIST OF AUTHENTICATION MICRO-SERVCES ERROR CODE -------------------

        /// <summary>
        /// Authentication features unauthorized path
        /// </summary>
        public const uint ERR_AUTH_UNAUTHORIZED_FEATURE = 900;

        /// <summary>
        /// No feature specified in authentication request; while it is mandatory
        /// </summary>
        public const uint ERR_AUTH_NO_FEATURE_SPECIFIED = 901;

        /// <summary>
        /// Provided feature name could not be found in the authentication table
        /// </summary>
        public const uint ERR_AUTH_NO_FEATURE_FOUND = 902;

        /// <summary>
        /// Feature is expired and cannot be used
        /// </summary>
        public const uint ERR_AUTH_FEATURE_EXPIRED = 903;

        #endregion

        #region ------------------- LIST OF LAYER DATAFOW ERROR CODE ------------------- 
        /// <summary>
        /// Record already started
        /// </summary>
        public const uint ERR_RECORD_ALREADY_STARTED = 1001;

        /// <summary>
        /// NFC exceptions (errors 1002 to 1008)
        /// </summary>
        public const uint ERR_NFC_TEMP_START_SAMPLING_FAILED = 1002;
        public const uint ERR_NFC_INVALID_USER = 1003;
        public const uint ERR_NFC_WRONG_SESSION_ID = 1004;
        public const uint ERR_NFC_CONFIG_FAILED = 1005;
        public const uint ERR_NFC_DISCONNECT_FAIL = 1006;
        public const uint ERR_NFC_CONNECT_FAIL = 1007;
        public const uint ERR_NFC_WRITE = 1008;

        /// <summary>
        /// Reached target microservice does not have any ongoing acquisition session
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_NO_ACQUISITION_SESSION = 1100;

        /// <summary>
        /// Wirepas configuration cannot be empty while sending wirepas commands to target
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_NO_WIREPAS_CONFIG = 1101;

        /// <summary>
        /// Invalid mqtt broker hostname
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_INVALID_MQTT_HOSTNAME = 1102;

        /// <summary>
        /// Invalid mqtt broker port (negative value)
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_INVALID_MQTT_PORT = 1103;

        /// <summary>
        /// Could not find any command response streaming corresponding to this client id
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_NO_COMMAND_RESPONSE_STREAM = 1104;

        /// <summary>
        /// Bluetooth connector is already sending ble commands, cannot send wirepas commands
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_BLE_BUSY_SENDING_COMMANDS = 1105;

        /// <summary>
        /// Failed to receive successful wirepas response
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_WIREPAS_SEND_COMMAND_ERROR = 1106;

        /// <summary>
        /// Provided wirepas command is empty
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_WIREPAS_EMPTY_COMMAND = 1107;

        /// <summary>
        /// Bluetooth connector is busy acquiring data, cannot send commands
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_BLE_BUSY_ACQUIRING_DATA = 1108;

        /// <summary>
        /// Connector availability time-out exception
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_CONNECTOR_AVAILABILITY_TIMEOUT = 1109;

        /// <summary>
        /// No command in command request
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_NO_COMMANDS = 1110;

        /// <summary>
        /// Cannot close command responses streaming : already not listening responses from ble or wirepas
        /// </summary>
        public const uint ERR_DATAFLOW_BASE_ALREADY_NOT_LISTENING_RESPONSES = 1111;

        /// <summary>
        /// Could not find in the pool of microservices the microservice with the provided Id
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_UNFOUND_MS_BASE_ID = 1200;

        /// <summary>
        /// Service id is not defined
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_NO_SERVICE_ID = 1201;

        /// <summary>
        /// No Wirepas microservice in the master pool
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_NO_WIREPAS_SERVICE = 1202;

        /// <summary>
        /// No Bluetooth microservice in the master pool
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_NO_BLE_SERVICE = 1203;

        /// <summary>
        /// No commands could be found in the request
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_NO_COMMANDS = 1204;

        /// <summary>
        /// Wrong target MAC address 
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_EMPTY_TARGET_MAC_ADDRESS = 1205;

        /// <summary>
        /// Invalid commandRequest ID
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_EMPTY_REQUEST_ID = 1206;

        /// <summary>
        /// Wrong command
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_EMPTY_COMMAND = 1207;

        /// <summary>
        /// Target device not detected by base services
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_DEVICE_NOT_DETECTED = 1208;

        /// <summary>
        /// Provided null or empty microservice Id
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_EMPTY_MICROSERVICE_ID = 1209;

        /// <summary>
        /// One item of the microservice base pool was not properly initialized
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_POOL_ITEM_NOT_INITIALIZED = 1210;

        /// <summary>
        /// Command has reached the maximum number of retries
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_COMMAND_MAX_RETRY = 1211;

        /// <summary>
        /// Microservice base type cannot be managed
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_COMMAND_UNSUPPORTED_TECHNOLOGY = 1212;

        /// <summary>
        /// Could not initialize any acquisition on both wirepas and ble bases
        /// </summary>
        public const uint ERR_DATAFLOW_MASTER_FAILED_START_STREAMING = 1213;

        #endregion

        #region ------------------------- LIST OF JALNOTOR BLE/WIREPAS -------------------------
        /// <summary>
        /// Unhandled exception
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_UNHANDLED_EXCEPTION = 1301;

        /// <summary>
        /// Scanner already started
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STARTED = 1302;

        /// <summary>
        /// Scanner already stopped
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STOPPED = 1303;

        /// <summary>
        /// MAC address could not be found
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_CONNECT_MAC_NOT_FOUND = 1304;

        /// <summary>
        /// Error while sending command
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_SEND_COMMAND_ERROR = 1305;

        /// <summary>
        /// Could not find nordic service
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_SERVICE = 1306;

        /// <summary>
        /// Could not find nordic characteristics
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_CHARACTERISTICS = 1307;

        /// <summary>
        /// Unable to write on nordic tx
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_CANNOT_WRITE_ON_NORDIC_TX = 1308;

        /// <summary>
        /// Unitialized Nordic UART
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_NORDIC_UART_UNITIALIZED = 1309;

        /// <summary>
        /// Device is not connected
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_NOT_CONNECTED = 1310;

        /// <summary>
        /// Unable to connect to device
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_CONNECT_ERROR = 1311;

        /// <summary>
        /// Unable to disconnect from device
        /// </summary>
        public const uint ERR_JALNOTOR_BLE_COMMUNICATION_DISCONNECT_ERROR = 1312;
        #endregion

        #region ------------------------- LIST OF GENERATOR TAGSET -------------------------

        /// <summary>
        /// No firmward version is found for these parameters
        /// </summary>
        public const uint ERR_TAGSET_NO_FIRMWARE_VERSION = 1401;

        /// <summary>
        /// No firmward format is found for these parameters
        /// </summary>
        public const uint ERR_TAGSET_NO_FIRMWARE_FORMAT = 1402;

        /// <summary>
        /// No hardward format is found for these parameters
        /// </summary>
        public const uint ERR_TAGSET_NO_HARDWARE_FORMAT = 1403;

        /// <summary>
        /// No default tag configuration is found for these parameters
        /// </summary>
        public const uint ERR_TAGSET_NO_DEFAULT_CONFIGURATION = 1404;

        /// <summary>
        /// Wrong tag configuration is found for these parameters
        /// </summary>
        public const uint ERR_TAGSET_WRONG_TAG_CONFIGURATION = 1405;

        /// <summary>
        /// No default variable is found for these parameters
        /// </summary>
        public const uint ERR_TAGSET_NO_DEFAULT_VARIABLE = 1406;

        /// <summary>
        /// No configuration variables
        /// </summary>
        public const uint ERR_TAGSET_NO_VARIABLES = 1407;

        /// <summary>
        /// Invalid configuration variables
        /// </summary>
        public const uint ERR_TAGSET_INVALID_TAG_VARIABLES = 1408;

        /// <summary>
        /// No output fields are found for these parameters
        /// </summary>
        public const uint ERR_TAGSET_NO_OUTPUT_FIELDS = 1409;

        /// <summary>
        /// Invalid file to create production file with tagset service 
        /// </summary>
        public const uint ERR_TAGSET_INVALID_PRODUCTION_FILE = 1410;
        #endregion

        #region ------------------- LIST OF JALNOTOR CONNECT LAYER BASE ERROR CODE ------------------- 
        
        /// <summary>
        /// Wirepas and Ble request requests cannot be both empty
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_EMPTY_REQUEST = 1500;

        /// <summary>
        ///  Target microservices request request cannot be empty
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_NO_TARGET_MICROSERVICES = 1501;

        /// <summary>
        /// Could not find master dataflow grpc client: try to login again so it can be instianted again
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_NO_MASTER_CLIENT = 1502;

        /// <summary>
        /// The called endpoit cannot be empty
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_EMPTY_ENDPOINT = 1503;

        /// <summary>
        /// No known called API
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_UNKNOWN_API = 1504;

        /// <summary>
        /// Incorrect rest method used in the call
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_INCORRECT_METHOD = 1505;

        /// <summary>
        /// Incorrect rest protocol used in the call (should be http or https)
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_INCORRECT_PROTOCOL = 1506;

        /// <summary>
        /// Invalid authentication, please login again
        /// </summary>
        public const uint ERR_JALNOTOR_CONNECT_LAYER_AUTH_FAILED = 1507;

        #endregion

        /// <summary>
        /// All possible return values description of microservice
        /// </summary>
        private const string STR_INVALID_OBJECT = "Invalid input object";
        /// <summary>
        /// This is the text returned by the final fallback for every code without a dedicated
        /// check.
        /// </summary>
        private const string STR_UNKNOWN_ERROR = "An unknown error occured";
        private const string STR_EXCEPTION_CATCH = "An exception has been caught by the current process";
        private const string STR_INVALID_HOST_ADDRESS = "Invalid Host address";
        private const string STR_INVALID_HOST_PORT = "Invalid Host port";
        private const string STR_INVALID_HOST_CREDENTIALS = "Invalid credentials";
        private const string STR_INVALID_LOGIN = "Invalid login for a Login / Connect action";
        private const string STR_INVALID_CERTIFICATE = "Invalid certificate for a Login action";
        private const string STR_INVALID_CLIENT_REQUEST = "Request provide by client is non valid or null";
        /// <summary>
        /// The two literals are joined at compile time into one constant, so the message reads as a
        /// single sentence. The trailing space on the first part separates the words.
        /// </summary>
        private const string STR_INVALID_WRONG_SESSION_INFORMATION = "Your session informations pointed by the couple sessionId and " +
            "clientId don't match with the trusted users logged";
        private const string STR_CANNOT_ADD_USER = "Cannot add a new user : maybe this one is already existing in the authentication module";
        /// <summary>
        /// The trailing space inside the second part stays in the returned text.
        /// </summary>
        private const string STR_CANNOT_REMOVE_USER = "Cannot remove user : maybe this one is unexisting, you don't have the rights, or " +
            "your authentication failed ";
        private const string STR_CANNOT_UPDATE_USER_REMOVE = "Cannot update user : maybe this one is unexisting, you don't have the rights, or " +
            "your authentication failed";
        private const string STR_CANNOT_UPDATE_USER_ADD = "Cannot update user : maybe this one does not exist";
        private const string STR_INVALID_PASSWORD = "Invalid password for a Login / Connect";
        private const string STR_LOGIN_IS_REQUIRED = "Login is required to access to this function";
        private const string STR_ALREADY_LOGOUT = "The module is already logged out";

        /// <summary>
        /// This message is looked up in the gRPC block of the method, although its code, 118,
        /// belongs to the Bluetooth range.
        /// </summary>
        private const string STR_BLUETOOTH_INITIALIZATION_FAILED = "Initialization bluetooth module failed";
        private const string STR_INVALID_REQUEST_OBJECT = "The request object sent for this function is invalid";
        private const string STR_INVALID_REQUEST_ID = "The request ID is invalid";
        private const string STR_INVALID_CLIENT_ID = "The client ID is invalid";
        private const string STR_INVALID_SESSION_ID = "The session ID is invalid";
        private const string STR_INVALID_USER = "Invalid user";
        private const string STR_CLIENT_NOT_CONNECTED = "The connection has not been established with the service";
        private const string STR_STREAMING_THREAD_ALREADY_STARTED = "A streaming thread is already started";

        private const string STR_INVALID_CLIENT_IP = "The client IP is invalid";
        private const string STR_INVALID_LICENCE = "The licence used is invalid";
        private const string STR_INVALID_FEATURE = "The requested feature for the associated licence or user is invalid";
        /// <summary>
        /// This text ends with a comma as written, and callers receive it unchanged.
        /// </summary>
        private const string STR_LICENCE_STORE_UNINITIALIZED = "The licence store is unitialized,";
        private const string STR_LICENCE_MAX_INSTANCE_REACHED = "The maximum number of instance has been reached";
        private const string STR_LICENCE_MIN_INSTANCE_REACHED = "The minimum number of instance has been reached";
        private const string STR_TIME_OUT = "Time-out was reached before completion";
        private const string STR_IO_EXCEPTION = "IO exception was thrown";
        private const string STR_GRPC_CONNECT_ERROR_TIMEOUT = "Failed to connect to gRPC server: timeout";
        private const string STR_DESERIALIZATION_FAILED = "Failed to deserialize object";

        /// <summary>
        /// All possible return values defined for bluetooth
        /// </summary>
        private const string STR_BLUETOOTH_INTERFACE_NON_INIT = "You're trying to initialize an new instance of bluetooth " +
            "connector which is already initialize";
        private const string STR_BLUETOOTH_INTERFACE_ALREADY_INIT = "You're trying to release an new instance of bluetooth " +
            "connector which is already release";
        private const string STR_BLUETOOTH_INTERFACE_AUTHENTICATION_NOT_DEFINED = "The authentication interface is not defined";
        private const string STR_BLUETOOTH_INVALID_USER = "Invalid user information : your user credentials used to connect to " +
            "the bluetooth micro service are not valid or have expire";
        private const string STR_BLUETOOTH_WRONG_SESSION_ID = "Bad session Id associated to your request according to the core " +
            "authentication";
        private const string STR_BLUETOOTH_START_SCANNER_FAILED = "Bluetooth scanner start function failed";
        private const string STR_BLUETOOTH_STOP_SCANNER_FAILED = "Bluetooth scanner stop function failed";
        private const string STR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING = "Starting Scanner is forbidden while the service is" +
            " in connecting or connected state";
        private const string STR_BLUETOOTH_START_SCANNER_FAILED_WHILE_STREAMING = "Starting Scanner is forbidden while the service is" +
            " streaming";
        private const string STR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED = "Cannot stop the scanner during the start scanner command";
        private const string STR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE = "Cannot provide bluetooth devices if the service is not " +
            "currently scanning";
        private const string STR_BLUETOOTH_CANNOT_STOP_IN_CONNECTED_MODE = "Cannot stop scanning in connected or connecting mode";
        private const string STR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY = "Cannot stop scanning: the service is" +
            " not currently scanning";
        private const string STR_BLUETOOTH_EMPTY_COMMAND = "Empty command is not allowed for connection functions";
        private const string STR_BLUETOOTH_EMPTY_MACADDRESS = "Empty mac address is not allowed for connection functions";
        private const string STR_BLUETOOTH_CONNECT_DEVICE_FAILED = "Failed to connect to Bluetooth device";
        private const string STR_BLUETOOTH_SEND_CMD_DEVICE_FAILED = "Failed to send command to Bluetooth device";
        private const string STR_BLUETOOTH_DISCONNECT_DEVICE_FAILED = "Failed to disconnect from Bluetooth device";
        private const string STR_BLUETOOTH_NO_CONNECTION_ESTABLISHED = "The connection to the device has failed, you cannot send a" +
            " command";
        private const string STR_BLUETOOTH_INVALID_COMMAND_OBJECT = "Your command object is null";
        private const string STR_BLUETOOTH_COMMAND_EMPTY = "Your command is empty";
        private const string STR_BLUETOOTH_START_STREAMING_FAILED_WHILE_CONNECTING = "Cannot start streaming if the service" +
            " is currently connecting or connected";
        private const string STR_BLUETOOTH_START_STREAMING_FAILED_WHILE_SCANNING = "Cannot start streaming if the service is currently scanning";
        private const string STR_BLUETOOTH_UNKNOWN_SERVICE_STATE = "Unknown service state";
        private const string STR_BLUETOOTH_STREAMING_NOT_STARTED = "Failed to stop bluetooth streaming: the service is not currently streaming";
        private const string STR_BLUETOOTH_NO_COMMANDS_DESC = "No bluetooth command in request";

        /// <summary>
        /// All possible return values defined for bluetooth otap
        /// </summary>
        private const string STR_BLUETOOTH_OTAP_WRONG_CONFIG_BUFFER = "Wrong configuration for the tag";
        private const string STR_BLUETOOTH_OTAP_WRONG_MAC_ADDRESS = "Wrong mac address";
        private const string STR_BLUETOOTH_OTAP_NOT_YET_IMPLEMENTED = "This functionnality is not yet implemented, comming soon...";
        private const string STR_BLUETOOTH_OTAP_CONFIG_INVALID_BLUE_HOSTNAME = "The hostname configuration for bluetooth microservice is invalid";
        private const string STR_BLUETOOTH_OTAP_CONFIG_INVALID_AUTH_HOSTNAME = "The hostname configuration for authentication microservice is invalid";
        private const string STR_BLUETOOTH_OTAP_CONFIG_INVALID_BLUE_PORT = "The port configuration for bluetooth microservice is invalid";
        private const string STR_BLUETOOTH_OTAP_CONFIG_INVALID_AUTH_PORT = "The port configuration for authentication microservice is invalid";
        private const string STR_BLUETOOTH_OTAP_CONFIG_INVALID_COM_PORT = "The port com configuration for nrf otap tools is invalid";
        private const string STR_BLUEOTAP_INVALID_CONFIGURATION_OBJECT = "Invalid object used for configuration in the service bluetooth otap reconfiguration";
        private const string STR_BLUEOTAP_WRONG_PORT_COM = "The current port com define in the configuration is not yet available";
        private const string STR_BLUEOTAP_WRONG_OTAP_FILE = "The otap defined in the configuration don't match with the otap file requierement";
        private const string STR_BLUEOTAP_IN_PROCESS = "An error appened in process";
        private const string STR_BLUEOTAP_FAILED = "The current otap failed";
        private const string STR_BLUEOTAP_EXCEPTION = "An unknown exception happend during the otap process";
        private const string STR_BLUEOTAP_ERR_UNKNOWN = "An unknown error happened";
        private const string STR_BLUEOTAP_BLUE_BASE_MS_OFFLINE = "The bluetooth base micorservice is offline, cannot use it ro process commands";
        private const string STR_BLUEOTAP_TAG_PASSWORD = "The bluetooth tag password is invalid";
        private const string STR_BLUEOTAP_ERR_SERVICE_STATE_BUSY = "The service is already busy, processing another operation";

        /// <summary>
        /// All possible value for bluetooth proxy
        /// </summary>
        private const string STR_BLUEZ_WRONG_ADAPTER = "Fail during creation for an adapter around bluez and Dbus serice, object is null";
        private const string STR_BLUEZ_ADAPTER_NOT_INITIALIZED = "The bluetooth adapter is not initialized, you need to invoke initialized() function with a Success return value";
        /// <summary>
        /// This is shared by the Bluetooth code 128. The proxy code 203 has its own constant but is
        /// given no message below.
        /// </summary>
        private const string STR_BLUETOOTH_CONNECT_MAC_NOT_FOUND = "The Bluetooth peripheral with the target mac address not found.";
        private const string STR_BLUETOOTH_SEND_COMMAND_ERROR = "Sending the command failed because of uninitialized objects";

        private const string STR_BLUETOOTH_NO_NORDIC_SERVICE = "Could not find Nordic UART service";

        private const string STR_BLUETOOTH_NO_NORDIC_GATT_SERVICES = "Could not find Nordic Gatt services";

        private const string STR_BLUETOOTH_NO_NORDIC_TX_CHAR = "Could not find transmitter characteristic";

        private const string STR_BLUETOOTH_NO_NORDIC_RX_CHAR = "Could not find receiver characteristic";

        /// <summary>
        /// General warning value defined according to the status microservices implementation
        /// </summary>
        private const string STR_WARNING_NOT_YET_IMPLEMENTED = "This function is not yet implemented";
        private const string STR_WARNING_NOT_AVAILABLE_FOR_THIS_VERSION = "This function is not available for this version of microservice but will be in a future version";

        /// <summary>
        /// All possibles return values defined for bluetooth master
        /// </summary>
        private const string STR_BLUEMASTER_ADD_BLE_BASE_FAILED = "The Bluetooth Base Micro-Service cannot be added to the Bluetooth Master collection ";
        private const string STR_BLUEMASTER_REMOVE_BLE_BASE_FAILED = "The Bluetooth Master Micro-Service cannot be removed to the Bluetooth Master collection ";
        private const string STR_BLUEMASTER_STARTSCAN_INVALID_TARGET_SERVICES = "Invalid list of services in the start scanner function from bluetooth master";
        private const string STR_WRONG_MODE_START_REQUEST = "The mode expected for the startBluetoothListening is not the good one";
        private const string STR_TARGET_MICROSERVICE_ID_NOT_EXIST = "The target micro-service id for starting / stopping bluetooth advertising in bluetooth master doesn't exist";
        private const string STR_UNHANDLED_INTERNAL_EXCEPTION = "An unhandled exception occurs while trying to start / stop stervice by grouped ids";
        private const string STR_SERVICE_START_REQUEST_WRONG_MODE = "The start / stop request cannot do the associated action on the target microservice," +
            " this is not the good mode";
        private const string STR_WRONG_MODE_STOP_REQUEST = "The mode expected for the stopBluetoothListening is not the good one";

        private const string STR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_CONNNECT_FAILED = "The connection to the target microservice (Bluetooth Base) failed";
        private const string STR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_AUTHENT_FAILED = "The authentication to the target microservice (Bluetooth Base) failed";
        private const string STR_BLUEMASTER_UNFOUND_ID_FOR_AUTHENTICATION = "The target id use to found a specific ms blueooth base is unfound";
        private const string STR_BLUEMASTER_THE_POOL_OF_MS_ALREADY_CONTAIN_TARGET_ID = "The pool of microservices already contained the desired microservice";
        private const string STR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_DISCONNNECT_FAILED = "The disconnection to the target microservice (Bluetooth Base) failed";
        private const string STR_BLUEMASTER_UNFOUND_MS_BLEBASE_ID = "The identifier of bluetooth base ms don't match with the ones contained in the collection";
        private const string STR_BLUEMASTER_WRONG_SEESIONID_TO_AUTHENT = "The sessionId for authentication to this microservice is invalid";
        private const string STR_BLUEMASTER_NO_STREAMING = "No streaming flow is open, the status is already pending";
        private const string STR_BLUEMASTER_NOT_ENOUGHT_SCANNING_SERVICE = "Not enough scanning service to release this functionnality";
        private const string STR_BLUEMASTER_TOO_MUCH_SCANNING_SERVICE = "Too much scanning services to release this functionnality";
        private const string STR_BLUEMASTER_NO_BLE_BASE_ADDED = "No Ble Base services were added, cannot launch dataflow";

        /// <summary>
        /// All possible return values for management microservice
        /// </summary>
        private const string STR_MS_MANAGEMENT_INVALID_HOST = "Invalid host definition for the microservice to be added";
        private const string STR_MS_MANAGEMENT_INVALID_PORT = "Invalid port definition for the microservice to be added";
        private const string STR_MS_MANAGEMENT_NO_BASE_SERVICE_INFOS = "The service to be added was not defined";

        /// <summary>
        /// All possible return values for eRTLS microservice
        /// </summary>
        private const string STR_ERTLS_INVALID_PROJECT_CONFIGURATION = "Invalid json project configuration in eRTLS request";
        private const string STR_ERTLS_NO_LOCALIZATION_PROCESS = "Failed to find localization process";
        private const string STR_ERTLS_LOCALIZATION_STOP_FAIL = "Failed to stop localization process";
        private const string STR_ERTLS_GRPC_EXCEPTION = "A GRPC exception occured";
        private const string STR_ERTLS_INVALID_BASE_REQUEST = "The base request is invalid";
        private const string STR_ERTLS_INVALID_CONFIG_REQUEST = "The configuration request is invalid";
        private const string STR_ERTLS_INVALID_ERTLS_REQUEST = "No localization request could be found";
        private const string STR_ERTLS_RAW_DATA_STREAMING_FAIL = "Failed to successfully start streaming raw data";
        private const string STR_ERTLS_LOCALIZATION_ERROR = "Error server side while localizaing";
        private const string STR_ERTLS_SEND_ERRORS = "Unable to send errors back to client";
        private const string STR_ERTLS_SEND_RESULTS = "Unable to send results back to client";
        private const string STR_ERTLS_UKNOWN_PROJECT_ID = "Unable to find project with specified id";
        private const string STR_ERTLS_FAILED_TO_SAVE_PROJECT = "Unable to save project to file";
        private const string STR_ERTLS_FILE_WRITE_ERROR = "Failed to write file from byte array";
        private const string STR_ERTLS_INVALID_FILE_PATH = "File path is null or empty";
        private const string STR_ERTLS_FILE_DOES_NOT_EXIST = "File does not exist";
        private const string STR_ERTLS_UNKNOWN_LOCALIZATION_PROJECT = "Could not find localization project";
        private const string STR_ERTLS_NO_UPLOAD_SIZE = "Unable to receive uploaded file size";
        private const string STR_ERTLS_NO_FILE_UPLOAD_PACKETS = "File upload: unable to receive any data packet";
        private const string STR_ERTLS_PARTIAL_FILE_UPLOAD = "Incomplete file upload";

        /// <summary>
        /// All possible return values defined for Wirepas
        /// </summary>
        private const string STR_WIREPAS_NOT_STREAMING = "Wirepas client is not currently streaming";
        private const string STR_WIREPAS_NO_CANCELLATION_TOKEN = "Could not find a token to cancel streaming";
        private const string STR_WIREPAS_SERVICE_NOT_LISTENING = "Error: service not listening, or session timed out";
        private const string STR_WIREPAS_NO_MQTT_CONTROLLER = "Failed to instantiate MQTT controller";
        private const string STR_WIREPAS_NO_ACTIVE_NETWORK = "Error: no active sinks were found on the MQTT broker";

        /// <summary>
        /// All possible return values defined for Authentification
        /// </summary>
        private const string STR_AUTH_UNAUTHORIZED_FEATURE = "Unauthorized for the requested feature";
        private const string STR_AUTH_NO_FEATURE_SPECIFIED = "Feature to check is unspecified";
        private const string STR_AUTH_NO_FEATURE_FOUND = "Feature to check is unspecified";
        private const string STR_AUTH_FEATURE_EXPIRED = "Feature is expired";
        #region ------------------- LIST OF LAYER DATAFOW ERROR CODE ------------------- 
        /// <summary>
        /// Reached target microservice does not have any ongoing acquisition session
        /// </summary>
        private const string STR_DATAFLOW_BASE_NO_ACQUISITION_SESSION = "No ongoing data acquisition session for this client";

        /// <summary>
        /// Wirepas configuration cannot be empty while sending wirepas commands to target
        /// </summary>
        private const string STR_DATAFLOW_BASE_NO_WIREPAS_CONFIG = "Wirepas configuration cannot be empty";

        /// <summary>
        /// Invalid mqtt broker hostname
        /// </summary>
        private const string STR_DATAFLOW_BASE_INVALID_MQTT_HOSTNAME = "MQTT broker hostname cannot be empty";

        /// <summary>
        /// Invalid mqtt broker port (negative value)
        /// </summary>
        private const string STR_DATAFLOW_BASE_INVALID_MQTT_PORT = "MQTT broker port cannot be negative";

        /// <summary>
        /// Could not find any command response streaming corresponding to this client id
        /// </summary>
        private const string STR_DATAFLOW_BASE_NO_COMMAND_RESPONSE_STREAM = "Could not find command response stream for this client id";

        /// <summary>
        /// Bluetooth connector is already sending ble commands, cannot send wirepas commands
        /// </summary>
        private const string STR_DATAFLOW_BASE_BLE_BUSY_SENDING_COMMANDS = "Bluetooth connector is already currently sending commands";

        /// <summary>
        /// Bluetooth connector is busy acquiring data, cannot send commands
        /// </summary>
        private const string STR_DATAFLOW_BASE_BLE_BUSY_ACQUIRING_DATA = "Bluetooth connector is busy acquiring data";

        /// <summary>
        /// Failed to receive successful wirepas response
        /// </summary>
        private const string STR_DATAFLOW_BASE_WIREPAS_SEND_COMMAND_ERROR = "Failed to send Wirepas command";

        /// <summary>
        /// Provided wirepas command is empty
        /// </summary>
        private const string STR_DATAFLOW_BASE_WIREPAS_EMPTY_COMMAND = "Wirepas command is empty";

        /// <summary>
        /// Connector availability time-out exception
        /// </summary>
        private const string STR_DATAFLOW_BASE_CONNECTOR_AVAILABILITY_TIMEOUT = "Timeout while waiting for connector availability";

        /// <summary>
        /// No command in command request
        /// </summary>
        private const string STR_DATAFLOW_BASE_NO_COMMANDS = "No commands in request";

        /// <summary>
        /// Cannot close command responses streaming : already not listening responses from ble or wirepas
        /// </summary>
        private const string STR_DATAFLOW_BASE_ALREADY_NOT_LISTENING_RESPONSES = "Commands responses stream is already closed";

        /// <summary>
        /// Could not find in the pool of microservices the microservice with the provided Id
        /// </summary>
        private const string STR_DATAFLOW_MASTER_UNFOUND_MS_BASE_ID = "Unable to find in the pool the dataflow base microservice with the provided id. Consider" +
            " adding the base microservice to the master microservice";

        /// <summary>
        /// Service id is not defined
        /// </summary>
        private const string STR_DATAFLOW_MASTER_NO_SERVICE_ID = "The base microservice id is missing";

        /// <summary>
        /// No Wirepas microservice in the master pool
        /// </summary>
        private const string STR_DATAFLOW_MASTER_NO_WIREPAS_SERVICE = "No Wirepas microservice in the master pool";

        /// <summary>
        /// No Bluetooth microservice in the master pool
        /// </summary>
        private const string STR_DATAFLOW_MASTER_NO_BLE_SERVICE = "No Bluetooth microservice in the master pool";

        /// <summary>
        /// No commands could be found in the request
        /// </summary>
        private const string STR_DATAFLOW_MASTER_NO_COMMANDS = "No commands could be found in the request";

        /// <summary>
        /// Wrong target MAC address 
        /// </summary>
        private const string STR_DATAFLOW_MASTER_EMPTY_TARGET_MAC_ADDRESS = "Target MAC address is empty";

        /// <summary>
        /// Invalid commandRequest ID
        /// </summary>
        private const string STR_DATAFLOW_MASTER_EMPTY_REQUEST_ID = "Request id is empty";

        /// <summary>
        /// Wrong command
        /// </summary>
        private const string STR_DATAFLOW_MASTER_EMPTY_COMMAND = "Command line is empty";

        /// <summary>
        /// Target device not detected by base services
        /// </summary>
        private const string STR_DATAFLOW_MASTER_DEVICE_NOT_DETECTED = "Target device was not detected by base microservices";

        /// <summary>
        /// Provided null or empty microservice Id
        /// </summary>
        private const string STR_DATAFLOW_MASTER_EMPTY_MICROSERVICE_ID = "Target microservice id is null or empty";

        /// <summary>
        /// One item of the microservice base pool was not properly initialized
        /// </summary>
        private const string STR_DATAFLOW_MASTER_POOL_ITEM_NOT_INITIALIZED = "Microservice base pool item was not correctly initialized";

        /// <summary>
        /// Command has reached the maximum number of retries
        /// </summary>
        private const string STR_DATAFLOW_MASTER_COMMAND_MAX_RETRY = "Maximum number of retries has been reached";

        /// <summary>
        /// Microservice base type cannot be managed
        /// </summary>
        private const string STR_DATAFLOW_MASTER_COMMAND_UNSUPPORTED_TECHNOLOGY = "Technology is not currently supported";

        /// <summary>
        /// Could not initialize any acquisition on any of the base microservices
        /// </summary>
        private const string STR_DATAFLOW_MASTER_FAILED_START_STREAMING = "Failed to start any of the data acquisitions";
        #endregion

        #region ------------------------- LIST OF DATA FLOW BLE/WIREPAS -------------------------
        /// <summary>
        /// Unhandled exception
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_UNHANDLED_EXCEPTION = "Unhandled exception occured";

        /// <summary>
        /// Scanner already started
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STARTED = "Scanner already started";

        /// <summary>
        /// Scanner already stopped
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STOPPED = "Scanner already stopped";

        /// <summary>
        /// MAC address could not be found
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_CONNECT_MAC_NOT_FOUND = "MAC address of target device could not be found";

        /// <summary>
        /// Error while sending command
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_SEND_COMMAND_ERROR = "Error while sending command";

        /// <summary>
        /// Could not find nordic service
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_SERVICE = "Could not find Nordic service";

        /// <summary>
        /// Could not find nordic characteristics
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_CHARACTERISTICS = "Could not find Nordic characteristics";

        /// <summary>
        /// Unable to write on nordic tx
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_CANNOT_WRITE_ON_NORDIC_TX = "Unable to write on Nordic TX";

        /// <summary>
        /// Unitialized Nordic UART
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_NORDIC_UART_UNITIALIZED = "Unitialized UART";

        /// <summary>
        /// Device is not connected
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_NOT_CONNECTED = "Device is not connected";

        /// <summary>
        /// Unable to connect to device
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_CONNECT_ERROR = "Unable to connect to device";

        /// <summary>
        /// Unable to disconnect from device
        /// </summary>
        private const string STR_JALNOTOR_BLE_COMMUNICATION_DISCONNECT_ERROR = "Unable to disconnect from device";
        #endregion

        #region ------------------------- LIST OF TAGSET GENERATOR -------------------------

        /// <summary>
        /// No firmward version is find for these parameters
        /// </summary>
        private const string STR_TAGSET_NO_FIRMWARE_VERSION = "No firmware version for these parameters";

        /// <summary>
        /// No firmward format is find for these parameters
        /// </summary>
        private const string STR_TAGSET_NO_FIRMWARE_FORMAT = "No firmware format for these parameters";

        /// <summary>
        /// No hardward format is find for these parameters
        /// </summary>
        private const string STR_TAGSET_NO_HARDWARE_FORMAT = "No hardware format for these parameters";

        /// <summary>
        /// No default tag configuration is find for these parameters
        /// </summary>
        private const string STR_TAGSET_NO_DEFAULT_CONFIGURATION = "No default configuration for these parameters";

        /// <summary>
        /// Wrong tag configuration is find for these parameters
        /// </summary>
        private const string STR_TAGSET_WRONG_TAG_CONFIGURATION = "Wrong tag configuration";

        /// <summary>
        /// No default variable is find for these parameters
        /// </summary>
        private const string STR_TAGSET_NO_DEFAULT_VARIABLE = "No default variables for these parameters";

        /// <summary>
        /// No configuration variables
        /// </summary>
        private const string STR_TAGSET_NO_VARIABLES = "No configuration variables";

        /// <summary>
        /// Invalid configuration variables
        /// </summary>
        private const string STR_TAGSET_INVALID_TAG_VARIABLES = "Invalid configuration variables";

        /// <summary>
        /// No output fields for these parameters
        /// </summary>
        private const string STR_TAGSET_NO_OUTPUT_FIELDS = "No output fields for these parameters";

        /// <summary>
        /// Invalid file to create production file with tagset service 
        /// </summary>
        private const string STR_TAGSET_INVALID_PRODUCTION_FILE = "Invalid production file";
        #endregion

        #region ------------------- LIST OF JALNOTOR CONNECT LAYER BASE ERROR CODE ------------------- 
        /// <summary>
        /// Wirepas and Ble request requests cannot be both empty
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_EMPTY_REQUEST = "Request content cannot be empty";

        /// <summary>
        ///  Target microservices request request cannot be empty
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_NO_TARGET_MICROSERVICES = "Acquisition request needs at least one target microservice";

        /// <summary>
        /// Could not find master dataflow grpc client: try to login again so it can be instianted again
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_NO_MASTER_CLIENT = "Failed to connect to JALNOTOR master dataflow. Please login again to refresh connection";

        /// <summary>
        /// The called endpoit cannot be empty
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_EMPTY_ENDPOINT = "Called endpoint cannot be empty";

        /// <summary>
        /// No known called API
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_UNKNOWN_API = "Unknown API";

        /// <summary>
        /// Incorrect rest method used in the call
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_INCORRECT_METHOD = "Incorrect REST method";

        /// <summary>
        /// Incorrect rest protocol used in the call (should be http or https)
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_INCORRECT_PROTOCOL = "Incorrect REST protocol";

        /// <summary>
        /// Invalid authentication, please login again
        /// </summary>
        private const string STR_JALNOTOR_CONNECT_LAYER_AUTH_FAILED = "Authentication failed";
        #endregion
        /// <summary>
        /// Global function returning for a selected error value its associated error.
        /// </summary>
        public static string getErrorMessage(uint uiError)
        {
            //0 param no error return nothing
            if (uiError == ERR_OK)
            {
                // Success maps to an empty string rather than a message, so callers can test the
                // result for emptiness to tell success from failure. Keep this check first so that
                // zero never reaches the generic fallback at the end.
                return string.Empty;
            }

            // Each check compares against a single exact value. No ranges or groups are matched,
            // so the hundreds blocks (1xx Bluetooth, 3xx OTAP, 7xx localisation, and so on) carry
            // no meaning here. For example, 150 is not defined, so it falls through to the
            // unknown-error text.
            if (ERR_INVALID_OBJECT == uiError)
            {
                return STR_INVALID_OBJECT;
            }

            if (ERR_UNHANDLED_EXCEPTION == uiError)
            {
                return STR_EXCEPTION_CATCH;
            }

            // The constant of the same name in ErrorServiceHandlerClient is checked separately, so
            // a code raised under that class also resolves to this text. The checks run top to
            // bottom and the first match returns. If two constants ever share a value, the earlier
            // check decides the message.
            if (ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION == uiError)
            {
                return STR_EXCEPTION_CATCH;
            }

            if (ERR_INVALID_HOST_ADDRESS == uiError)
            {
                return STR_INVALID_HOST_ADDRESS;
            }

            // Both this class's constant and ErrorServiceHandlerClient's are accepted for the same
            // text. Callers on either side of the link get one wording for the same failure.
            if (ErrorServiceHandlerClient.ERR_INVALID_HOST_ADDRESS == uiError)
            {
                return STR_INVALID_HOST_ADDRESS;
            }

            if (ERR_INVALID_PORT_VALUE == uiError)
            {
                return STR_INVALID_HOST_PORT;
            }
            // This is the ErrorServiceHandlerClient variant of the port error. It is paired with
            // the check above so both sources yield the same message.
            if (ErrorServiceHandlerClient.ERR_INVALID_PORT_VALUE == uiError)
            {
                return STR_INVALID_HOST_PORT;
            }

            if (ERR_INVALID_CREDENTIAL == uiError)
            {
                return STR_INVALID_HOST_CREDENTIALS;
            }

            if (ERR_INVALID_LOGIN == uiError)
            {
                return STR_INVALID_LOGIN;
            }

            // This is the ErrorServiceHandlerClient variant of the login error. Its value is not
            // defined in this class, so it is matched on its own.
            if (ErrorServiceHandlerClient.ERR_INVALID_LOGIN == uiError)
            {
                return STR_INVALID_LOGIN;
            }

            if (ERR_INVALID_CERTIFICATE == uiError)
            {
                return STR_INVALID_CERTIFICATE;
            }

            // This is the ErrorServiceHandlerClient variant of the certificate error. It maps to
            // the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_INVALID_CERTIFICATE == uiError)
            {
                return STR_INVALID_CERTIFICATE;
            }

            if (ERR_INVALID_CLIENT_REQUEST == uiError)
            {
                return STR_INVALID_CLIENT_REQUEST;
            }

            if (ERR_INVALID_WRONG_SESSION_INFORMATION == uiError)
            {
                return STR_INVALID_WRONG_SESSION_INFORMATION;
            }

            if (ERR_CANNOT_ADD_USER == uiError)
            {
                return STR_CANNOT_ADD_USER;
            }

            if (ERR_CANNOT_REMOVE_USER == uiError)
            {
                return STR_CANNOT_REMOVE_USER;
            }

            if (ERR_CANNOT_UPDATE_USER_REMOVE == uiError)
            {
                return STR_CANNOT_UPDATE_USER_REMOVE;
            }

            if (ERR_CANNOT_UPDATE_USER_ADD == uiError)
            {
                return STR_CANNOT_UPDATE_USER_ADD;
            }

            if (ERR_INVALID_PASSWORD == uiError)
            {
                return STR_INVALID_PASSWORD;
            }

            // This is the ErrorServiceHandlerClient variant of the password error. It maps to the
            // same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_INVALID_PASSWORD == uiError)
            {
                return STR_INVALID_PASSWORD;
            }

            if (ERR_LOGIN_IS_REQUIRED == uiError)
            {
                return STR_LOGIN_IS_REQUIRED;
            }

            if (ERR_ALREADY_LOGOUT == uiError)
            {
                return STR_ALREADY_LOGOUT;
            }

            #region ERROR FOR BLUETOOTH GRPC
            // Code 118 is tested ahead of the session and request codes. The values are all
            // distinct, so this position does not change which message is returned.
            if (ERR_BLUETOOTH_INITIALIZATION_FAILED == uiError)
            {
                return STR_BLUETOOTH_INITIALIZATION_FAILED;
            }

            if (ERR_INVALID_REQUEST_OBJECT == uiError)
            {
                return STR_INVALID_REQUEST_OBJECT;
            }

            if (ERR_INVALID_REQUEST_ID == uiError)
            {
                return STR_INVALID_REQUEST_ID;
            }

            if (ERR_INVALID_CLIENT_ID == uiError)
            {
                return STR_INVALID_CLIENT_ID;
            }

            if (ERR_INVALID_SESSION_ID == uiError)
            {
                return STR_INVALID_SESSION_ID;
            }

            if (ERR_INVALID_USER == uiError)
            {
                return STR_INVALID_USER;
            }

            if (ERR_CLIENT_NOT_CONNECTED == uiError)
            {
                return STR_CLIENT_NOT_CONNECTED;
            }

            // This is the ErrorServiceHandlerClient variant of the not-connected error. It maps to
            // the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED == uiError)
            {
                return STR_CLIENT_NOT_CONNECTED;
            }

            if (ERR_STREAMING_THREAD_ALREADY_STARTED == uiError)
            {
                return STR_STREAMING_THREAD_ALREADY_STARTED;
            }

            // This is the ErrorServiceHandlerClient variant of the streaming-thread error. It maps
            // to the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_STREAMING_THREAD_ALREADY_STARTED == uiError)
            {
                return STR_STREAMING_THREAD_ALREADY_STARTED;
            }

            if (ERR_INVALID_CLIENT_IP == uiError)
            {
                return STR_INVALID_CLIENT_IP;
            }

            if (ERR_INVALID_LICENCE == uiError)
            {
                return STR_INVALID_LICENCE;
            }

            if (ERR_INVALID_FEATURE == uiError)
            {
                return STR_INVALID_FEATURE;
            }

            if (ERR_LICENCE_STORE_UNINITIALIZED == uiError)
            {
                return STR_LICENCE_STORE_UNINITIALIZED;
            }

            if (ERR_LICENCE_MAX_INSTANCE_REACHED == uiError)
            {
                return STR_LICENCE_MAX_INSTANCE_REACHED;
            }

            // This is the ErrorServiceHandlerClient variant of the maximum-instance error. It maps
            // to the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_LICENCE_MAX_INSTANCE_REACHED == uiError)
            {
                return STR_LICENCE_MAX_INSTANCE_REACHED;
            }

            if (ERR_LICENCE_MIN_INSTANCE_REACHED == uiError)
            {
                return STR_LICENCE_MIN_INSTANCE_REACHED;
            }

            // This is the ErrorServiceHandlerClient variant of the minimum-instance error. It maps
            // to the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_LICENCE_MIN_INSTANCE_REACHED == uiError)
            {
                return STR_LICENCE_MIN_INSTANCE_REACHED;
            }

            if (ERR_TIME_OUT == uiError)
            {
                // Code 32 is the generic time-out. The gRPC connect time-out, 34, is matched
                // separately below with a more specific message.
                return STR_TIME_OUT;
            }

            // This is the ErrorServiceHandlerClient variant of the time-out error. It maps to the
            // same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_TIME_OUT == uiError)
            {
                return STR_TIME_OUT;
            }

            if (ERR_IO_EXCEPTION == uiError)
            {
                return STR_IO_EXCEPTION;
            }

            if (ERR_GRPC_CONNECT_ERROR_TIMEOUT == uiError)
            {
                return STR_GRPC_CONNECT_ERROR_TIMEOUT;
            }

            if (ERR_DESERIALIZATION_FAILED == uiError)
            {
                return STR_DESERIALIZATION_FAILED;
            }
            #endregion

            #region ERRORS FOR BLUETOOTH MICRO SERVICE INTERFACE
            /// <summary>
            /// The microservice for connection with the base ble in charge of scanning, connecting, streaming, sending command is not initialized
            /// and cannot be processed, start scanner or disconnect function failed / succeed
            /// </summary>
            if (ERR_BLUETOOTH_INTERFACE_NON_INIT == uiError)
            {
                return STR_BLUETOOTH_INTERFACE_NON_INIT;
            }

            /// <summary>
            /// The microservice for connection with the base ble is already initialized
            /// and cannot be re-processed again, you must recall the disconnect() function and after that you'll ba able to recall the 
            /// initialize() function
            /// </summary>
            if (ERR_BLUETOOTH_INTERFACE_ALREADY_INIT == uiError)
            {
                return STR_BLUETOOTH_INTERFACE_ALREADY_INIT;
            }

            /// <summary>
            /// The authentication interface request provided to bluetooth microservice avoid the operation
            /// since it requires a non empty authentication interface to be executed
            /// </summary>
            if (ERR_BLUETOOTH_INTERFACE_AUTHENTICATION_NOT_DEFINED == uiError)
            {
                return STR_BLUETOOTH_INTERFACE_AUTHENTICATION_NOT_DEFINED;
            }

            /// <summary>
            /// The request provide to interface use a user which was not currently logged and/or loggued
            /// thought the authentication module to perform operation
            /// </summary>
            if (ERR_BLUETOOTH_INVALID_USER == uiError)
            {
                return STR_BLUETOOTH_INVALID_USER;
            }

            /// <summary>
            /// The sessionId provide by the request don't match with the one logged currently in the authentication module
            /// or the session may have expired
            /// </summary>
            if (ERR_BLUETOOTH_WRONG_SESSION_ID == uiError)
            {
                return STR_BLUETOOTH_WRONG_SESSION_ID;
            }

            /// <summary>
            /// The scanner didn't start since the driver thought the windows closestop ble interface failed to start the scanner
            /// </summary>
            if (ERR_BLUETOOTH_START_SCANNER_FAILED == uiError)
            {
                return STR_BLUETOOTH_START_SCANNER_FAILED;
            }

            /// <summary>
            /// The scanner didn't stop since the driver thought the windows closestop ble interface failed to close the scanner
            /// </summary>
            if (ERR_BLUETOOTH_STOP_SCANNER_FAILED == uiError)
            {
                return STR_BLUETOOTH_STOP_SCANNER_FAILED;
            }

            /// <summary>
            /// The scanner didn't start since the driver thought the windows closestop ble interface failed to start the scanner because the is
            /// already an ongoing connexion, cannot stary the scanning when the service is connecting() or connected()
            /// </summary>
            if (ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING == uiError)
            {
                return STR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING;
            }

            /// <summary>
            /// The scanner didn't start since the driver thought the windows closestop ble interface failed to start the scanner because the is
            /// already an ongoing streaming, cannot stary the scanner when the service is streaming()
            /// </summary>
            if (ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_STREAMING == uiError)
            {
                return STR_BLUETOOTH_START_SCANNER_FAILED_WHILE_STREAMING;
            }

            /// <summary>
            /// The bluetooth service cannot stop the scanning as far as the service is currently busy in scanning list of devices for this 
            /// time restoning the function stop scanner
            /// </summary>
            if (ERR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED == uiError)
            {
                return STR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED;
            }

            /// <summary>
            /// The devices can only be provided while the service is scanning
            /// </summary>
            if (ERR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE == uiError)
            {
                return STR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE;
            }

            /// <summary>
            /// Cannot stop the scanning function of the ble microservice client when the state is connecting or connected since stopping the 
            /// scanner failed windows closestop ble interface
            /// </summary>
            if (ERR_BLUETOOTH_CANNOT_STOP_IN_CONNECTED_MODE == uiError)
            {
                return STR_BLUETOOTH_CANNOT_STOP_IN_CONNECTED_MODE;
            }

            /// <summary>
            /// Cannot scanning if the service was not currently scanning
            /// </summary>
            if (ERR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY == uiError)
            {
                return STR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY;
            }
            /// <summary>
            /// The command of sending function of the ble microservice client is/are empty, sent, closestone of them failed to be processed
            /// </summary>
            if (ERR_BLUETOOTH_EMPTY_COMMAND == uiError)
            {
                return STR_BLUETOOTH_EMPTY_COMMAND;
            }

            /// <summary>
            /// The macAddress of connecting function of the ble microservice client is / are empty, sent, closestone of them failed to be processed
            /// </summary>
            if (ERR_BLUETOOTH_EMPTY_MAC_ADDRESS == uiError)
            {
                return STR_BLUETOOTH_EMPTY_MACADDRESS;
            }

            /// <summary>
            /// The connecting function of the ble microservice client failed
            /// </summary>
            if (ERR_BLUETOOTH_CONNECT_DEVICE_FAILED == uiError)
            {
                return STR_BLUETOOTH_CONNECT_DEVICE_FAILED;
            }

            /// <summary>
            /// The sending error failed to be processed
            /// </summary>
            if (ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED == uiError)
            {
                return STR_BLUETOOTH_SEND_CMD_DEVICE_FAILED;
            }

            /// <summary>
            /// The disconnect function failed to be processed
            /// </summary>
            if (ERR_BLUETOOTH_DISCONNECT_DEVICE_FAILED == uiError)
            {
                return STR_BLUETOOTH_DISCONNECT_DEVICE_FAILED;
            }

            /// <summary>
            /// Connection with the bluetooth failed
            /// </summary>
            if (ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED == uiError)
            {
                return STR_BLUETOOTH_NO_CONNECTION_ESTABLISHED;
            }

            /// <summary>
            /// The command sent by the request is a null object
            /// </summary>
            if (ERR_BLUETOOTH_INVALID_COMMAND_OBJECT == uiError)
            {
                return STR_BLUETOOTH_INVALID_COMMAND_OBJECT;
            }

            /// <summary>
            /// The command sent by the request is empty
            /// </summary>
            if (ERR_BLUETOOTH_COMMAND_EMPTY == uiError)
            {
                return STR_BLUETOOTH_COMMAND_EMPTY;
            }

            /// <summary>
            /// Cannot start streaming if the service is busy connecting or connected
            /// </summary>
            if (ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_CONNECTING == uiError)
            {
                return STR_BLUETOOTH_START_STREAMING_FAILED_WHILE_CONNECTING;
            }

            /// <summary>
            /// Cannot start streaming if the service is busy scanning
            /// </summary>
            if (ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_SCANNING == uiError)
            {
                return STR_BLUETOOTH_START_STREAMING_FAILED_WHILE_SCANNING;
            }

            /// <summary>
            /// Unknown state for the service, probably due to an error that happened during the process
            /// </summary>
            if (ERR_BLUETOOTH_UNKNOWN_SERVICE_STATE == uiError)
            {
                return STR_BLUETOOTH_UNKNOWN_SERVICE_STATE;
            }

            /// <summary>
            /// Cannot stop bluetooth streaming: the service is not currently streaming
            /// </summary>
            if (ERR_BLUETOOTH_STREAMING_NOT_STARTED == uiError)
            {
                return STR_BLUETOOTH_STREAMING_NOT_STARTED;
            }

            /// <summary>
            /// Device connection failure
            /// </summary>
            if (ERR_BLUETOOTH_CONNECT_MAC_NOT_FOUND == uiError)
            {
                return STR_BLUETOOTH_CONNECT_MAC_NOT_FOUND;
            }

            /// <summary>
            /// Sending command failure
            /// </summary>
            if (ERR_BLUETOOTH_SEND_COMMAND_ERROR == uiError)
            {
                return STR_BLUETOOTH_SEND_COMMAND_ERROR;
            }

            /// <summary>
            /// Could not find nordic UART service
            /// </summary>
            if (ERR_BLUETOOTH_NO_NORDIC_SERVICE == uiError)
            {
                return STR_BLUETOOTH_NO_NORDIC_SERVICE;
            }

            /// <summary>
            /// Failure to load Nordic Gatt services
            /// </summary>
            if (ERR_BLUETOOTH_NO_NORDIC_GATT_SERVICES == uiError)
            {
                return STR_BLUETOOTH_NO_NORDIC_GATT_SERVICES;
            }

            /// <summary>
            ///TX characteristic not valid
            /// </summary>
            if (ERR_BLUETOOTH_NO_NORDIC_TX_CHAR == uiError)
            {
                return STR_BLUETOOTH_NO_NORDIC_TX_CHAR;
            }

            /// <summary>
            /// RX characteristic not valid
            /// </summary>
            if (ERR_BLUETOOTH_NO_NORDIC_RX_CHAR == uiError)
            {
                return STR_BLUETOOTH_NO_NORDIC_RX_CHAR;
            }

            /// <summary>
            /// No command in command request
            /// </summary>
            if (ERR_BLUETOOTH_NO_COMMANDS_DESC == uiError)
            {
                return STR_BLUETOOTH_NO_COMMANDS_DESC;
            }
            #endregion

            #region ERROR FOR NRF OTAP SERVICE
            /// <summary>
            /// The configuration buffer sent for reconfiguration is invalid
            /// </summary>
            if (ERR_BLUEOTAP_WRONG_CONFIG_BUFFER == uiError)
            {
                return STR_BLUETOOTH_OTAP_WRONG_CONFIG_BUFFER;
            }

            /// <summary>
            /// The mac address sent for reconfiguration is invalid
            /// </summary>
            if (ERR_BLUEOTAP_WRONG_MAC_ADDRESS == uiError)
            {
                return STR_BLUETOOTH_OTAP_WRONG_MAC_ADDRESS;
            }

            /// <summary>
            /// This function is not yet implemented but comming soon
            /// </summary>
            if (ERR_BLUEOTAP_NOT_YET_IMPLEMENTED == uiError)
            {
                return STR_BLUETOOTH_OTAP_NOT_YET_IMPLEMENTED;
            }

            /// <summary>
            /// The hostname used for the blue micro-service configuration is invalid
            /// </summary>
            if (ERR_BLUEOTAP_CONFIG_INVALID_BLUE_HOSTNAME == uiError)
            {
                return STR_BLUETOOTH_OTAP_CONFIG_INVALID_BLUE_HOSTNAME;
            }

            /// <summary>
            /// The hostname used for the authentication micro-service configuration is invalid
            /// </summary>
            if (ERR_BLUEOTAP_CONFIG_INVALID_AUTH_HOSTNAME == uiError)
            {
                return STR_BLUETOOTH_OTAP_CONFIG_INVALID_AUTH_HOSTNAME;
            }

            /// <summary>
            /// The port used for the blue micro-service configuration is invalid
            /// </summary>
            if (ERR_BLUEOTAP_CONFIG_INVALID_BLUE_PORT == uiError)
            {
                return STR_BLUETOOTH_OTAP_CONFIG_INVALID_BLUE_PORT;
            }

            /// <summary>
            /// The port used for the authentication micro-service configuration is invalid
            /// </summary>
            if (ERR_BLUEOTAP_CONFIG_INVALID_AUTH_PORT == uiError)
            {
                return STR_BLUETOOTH_OTAP_CONFIG_INVALID_AUTH_PORT;
            }

            /// <summary>
            /// The com port used for the nrf otap tools configuration is invalid
            /// </summary>
            if (ERR_BLUEOTAP_CONFIG_INVALID_COM_PORT == uiError)
            {
                return STR_BLUETOOTH_OTAP_CONFIG_INVALID_COM_PORT;
            }

            /// <summary>
            /// Invalid configuration object for the blue ota microservice
            /// </summary>
            if (ERR_BLUEOTAP_INVALID_CONFIGURATION_OBJECT == uiError)
            {
                return STR_BLUEOTAP_INVALID_CONFIGURATION_OBJECT;
            }

            /// <summary>
            /// Invalid wrong com port for proxying
            /// </summary>
            if (ERR_BLUEOTAP_WRONG_PORT_COM == uiError)
            {
                return STR_BLUEOTAP_WRONG_PORT_COM;
            }

            /// <summary>
            /// Invalid otap file defined in the service configuration, doesn't match with the microservice;
            /// </summary>
            if (ERR_BLUEOTAP_WRONG_OTAP_FILE == uiError)
            {
                return STR_BLUEOTAP_WRONG_OTAP_FILE;
            }

            /// <summary>
            /// An operation error is bappened in the current process
            /// </summary>
            if (ERR_BLUEOTAP_IN_PROCESS == uiError)
            {
                return STR_BLUEOTAP_IN_PROCESS;
            }

            /// <summary>
            /// This otap failed while flashing
            /// </summary>
            if (ERR_BLUEOTAP_FAILED == uiError)
            {
                return STR_BLUEOTAP_FAILED;
            }

            /// <summary>
            /// Unknown otap exception while trying to flash otap
            /// </summary>
            if (ERR_BLUEOTAP_EXCEPTION == uiError)
            {
                return STR_BLUEOTAP_EXCEPTION;
            }

            /// <summary>
            /// General unknown error
            /// </summary>
            if (ERR_BLUEOTAP_ERR_UNKNOWN == uiError)
            {
                return STR_BLUEOTAP_ERR_UNKNOWN;
            }

            /// <summary>
            /// The bluetooth base microservice is offline
            /// </summary>
            if (ERR_BLUEOTAP_BLUE_BASE_MS_OFFLINE == uiError)
            {
                return STR_BLUEOTAP_BLUE_BASE_MS_OFFLINE;
            }

            /// <summary>
            /// The bluetooth tag password is invalid
            /// </summary>
            if (ERR_BLUEOTAP_TAG_PASSWORD == uiError)
            {
                return STR_BLUEOTAP_TAG_PASSWORD;
            }

            /// <summary>
            /// The service is already busy by an other process
            /// </summary>
            if (ERR_BLUEOTAP_ERR_SERVICE_STATE_BUSY == uiError)
            {
                return STR_BLUEOTAP_ERR_SERVICE_STATE_BUSY;
            }
            #endregion

            #region ERROR FOR LINUX PROXY INTERFACE
            /// <summary>
            /// An error during the creation of the adapter around Bluez and DBus library return null
            /// </summary>
            if (ERR_BLUEZ_WRONG_ADAPTER == uiError)
            {
                // These are the Linux proxy codes in the 2xx range. Only the two adapter codes are
                // matched here; the other 2xx values fall through to the later checks.
                return STR_BLUEZ_WRONG_ADAPTER;
            }

            /// <summary>
            /// An error service is unitialize
            /// </summary>
            if (ERR_BLUEZ_ADAPTER_NOT_INITIALIZED == uiError)
            {
                return STR_BLUEZ_ADAPTER_NOT_INITIALIZED;
            }
            #endregion

            #region VARIOUS ERROR
            #region VARIOUS WARNING
            /// <summary>
            /// A function expected by the interface is not yet implemented
            /// </summary>
            if (WARNING_NOT_YET_IMPLEMENTED == uiError)
            {
                // Codes 401 and 402 are warnings, not failures, but they share the same lookup and
                // are returned as ordinary message text.
                return STR_WARNING_NOT_YET_IMPLEMENTED;
            }

            /// <summary>
            /// A function expected by the interface is not available in this microservice version it will be releases in the next services
            /// releasesversion
            /// </summary>
            if (WARNING_NOT_AVAILABLE_FOR_THIS_VERSION == uiError)
            {
                return STR_WARNING_NOT_AVAILABLE_FOR_THIS_VERSION;
            }
            #endregion
            #endregion

            #region ERRORS FOR BLUETOOTH MASTER MICRO SERVICE INTERFACE
            /// <summary>
            /// cannot add a new micro services 
            /// </summary>
            if (ERR_BLUEMASTER_ADD_BLE_BASE_FAILED == uiError)
            {
                return STR_BLUEMASTER_ADD_BLE_BASE_FAILED;
            }

            /// <summary>
            /// cannot remove a micro service
            /// </summary>
            if (ERR_BLUEMASTER_REMOVE_BLE_BASE_FAILED == uiError)
            {
                return STR_BLUEMASTER_REMOVE_BLE_BASE_FAILED;
            }

            /// <summary>
            /// invalid target services for start scanner
            /// </summary>
            if (ERR_BLUEMASTER_STARTSCAN_INVALID_TARGET_SERVICES == uiError)
            {
                return STR_BLUEMASTER_STARTSCAN_INVALID_TARGET_SERVICES;
            }

            /// <summary>
            /// wrong mode for start request
            /// </summary>
            if (ERR_BLUEMASTER_WRONG_MODE_START_REQUEST == uiError)
            {
                // The Bluetooth master start and stop mode errors (504 and 509) each have their
                // own text naming the listening call involved.
                return STR_WRONG_MODE_START_REQUEST;
            }

            /// <summary>
            /// target micro service id does not exist
            /// </summary>
            if (WARNING_BLUEMASTER_TARGET_MICROSERVICE_ID_NOT_EXIST == uiError)
            {
                return STR_TARGET_MICROSERVICE_ID_NOT_EXIST;
            }

            /// <summary>
            /// unhandled internal exception
            /// </summary>
            if (ERR_BLUEMASTER_UNHANDLED_INTERNAL_EXCEPTION == uiError)
            {
                return STR_UNHANDLED_INTERNAL_EXCEPTION;
            }

            /// <summary>
            /// start request in wrong mode
            /// </summary>
            if (WARNING_BLUEMASTER_SERVICE_START_REQUEST_WRONG_MODE == uiError)
            {
                return STR_SERVICE_START_REQUEST_WRONG_MODE;
            }

            /// <summary>
            /// stop request in wrong mode
            /// </summary>
            if (WARNING_BLUEMASTER_SERVICE_STOP_REQUEST_WRONG_MODE == uiError)
            {
                // Start and stop wrong-mode warnings both return the same start/stop text, which
                // mentions both actions.
                return STR_SERVICE_START_REQUEST_WRONG_MODE;
            }

            /// <summary>
            /// wrong mode for stop request
            /// </summary>
            if (ERR_BLUEMASTER_WRONG_MODE_STOP_REQUEST == uiError)
            {
                return STR_WRONG_MODE_STOP_REQUEST;
            }

            /// <summary>
            /// connection to bluetooth base micro service failed
            /// </summary>
            if (ERR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_CONNNECT_FAILED == uiError)
            {
                return STR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_CONNNECT_FAILED;
            }

            /// <summary>
            /// authentication to bluetooth base micro service failed
            /// </summary>
            if (ERR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_AUTHENT_FAILED == uiError)
            {
                return STR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_AUTHENT_FAILED;
            }

            /// <summary>
            /// target id for authentication not found
            /// </summary>
            if (ERR_BLUEMASTER_UNFOUND_ID_FOR_AUTHENTICATION == uiError)
            {
                return STR_BLUEMASTER_UNFOUND_ID_FOR_AUTHENTICATION;
            }

            /// <summary>
            /// pool of micro services already contains the target id
            /// </summary>
            if (WARNING_BLUEMASTER_THE_POOL_OF_MS_ALREADY_CONTAIN_TARGET_ID == uiError)
            {
                return STR_BLUEMASTER_THE_POOL_OF_MS_ALREADY_CONTAIN_TARGET_ID;
            }

            /// <summary>
            /// disconnection from bluetooth base micro service failed
            /// </summary>
            if (ERR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_DISCONNNECT_FAILED == uiError)
            {
                return STR_BLUEMASTER_UNDERLAYER_MS_BLE_BASE_DISCONNNECT_FAILED;
            }

            /// <summary>
            /// bluetooth base micro service id not found
            /// </summary>
            if (ERR_BLUEMASTER_UNFOUND_MS_BLEBASE_ID == uiError)
            {
                return STR_BLUEMASTER_UNFOUND_MS_BLEBASE_ID;
            }

            /// <summary>
            /// wrong session id for authentication
            /// </summary>
            if (ERR_BLUEMASTER_WRONG_SEESIONID_TO_AUTHENT == uiError)
            {
                return STR_BLUEMASTER_WRONG_SEESIONID_TO_AUTHENT;
            }

            /// <summary>
            /// no streaming flow open
            /// </summary>
            if (ERR_BLUEMASTER_NO_STREAMING == uiError)
            {
                return STR_BLUEMASTER_NO_STREAMING;
            }

            /// <summary>
            /// not enough scanning services
            /// </summary>
            if (ERR_BLUEMASTER_NOT_ENOUGHT_SCANNING_SERVICE == uiError)
            {
                return STR_BLUEMASTER_NOT_ENOUGHT_SCANNING_SERVICE;
            }

            /// <summary>
            /// too many scanning services
            /// </summary>
            if (ERR_BLUEMASTER_TOO_MUCH_SCANNING_SERVICE == uiError)
            {
                return STR_BLUEMASTER_TOO_MUCH_SCANNING_SERVICE;
            }

            /// <summary>
            /// No BLE Base services were previously added
            /// </summary>
            if (ERR_BLUEMASTER_NO_BLE_BASE_ADDED == uiError)
            {
                return STR_BLUEMASTER_NO_BLE_BASE_ADDED;
            }
            #endregion

            #region ERRORS FOR MANAGEMENT MICRO SERVICE INTERFACE
            /// <summary>
            /// Invalid host address given at start to the management base microservice
            /// </summary>
            if (ERR_MS_MANAGEMENT_INVALID_HOST == uiError)
            {
                return STR_MS_MANAGEMENT_INVALID_HOST;
            }

            /// <summary>
            /// Invalid host port given at start to the management base microservice
            /// </summary>
            if (ERR_MS_MANAGEMENT_INVALID_PORT == uiError)
            {
                return STR_MS_MANAGEMENT_INVALID_PORT;
            }

            /// <summary>
            /// The base microservices informations was not able correctly  to be added to the management pool
            /// </summary>
            if (ERR_MS_MANAGEMENT_NO_BASE_SERVICE_INFOS == uiError)
            {
                return STR_MS_MANAGEMENT_NO_BASE_SERVICE_INFOS;
            }
            #endregion

            #region ERRORS ERTLS BASE ERROR CODE
            /// <summary>
            /// Could not start localization: project configuration cannot be null or empty
            /// </summary>
            if (ERR_ERTLS_INVALID_PROJECT_CONFIGURATION == uiError)
            {
                return STR_ERTLS_INVALID_PROJECT_CONFIGURATION;
            }

            /// <summary>
            /// Unable to find localization process for this client
            /// </summary>
            if (ERR_ERTLS_NO_LOCALIZATION_PROCESS == uiError)
            {
                return STR_ERTLS_NO_LOCALIZATION_PROCESS;
            }

            /// <summary>
            /// Could not stop localization process for this client
            /// </summary>
            if (ERR_ERTLS_LOCALIZATION_STOP_FAIL == uiError)
            {
                return STR_ERTLS_LOCALIZATION_STOP_FAIL;
            }

            /// <summary>
            /// A gRPC exception occured
            /// </summary>
            if (ERR_ERTLS_GRPC_EXCEPTION == uiError)
            {
                return STR_ERTLS_GRPC_EXCEPTION;
            }

            /// <summary>
            /// The base request is invalid
            /// </summary>
            if (ERR_ERTLS_INVALID_BASE_REQUEST == uiError)
            {
                return STR_ERTLS_INVALID_BASE_REQUEST;
            }

            /// <summary>
            /// The configuration request is invalid
            /// </summary>
            if (ERR_ERTLS_INVALID_CONFIG_REQUEST == uiError)
            {
                return STR_ERTLS_INVALID_CONFIG_REQUEST;
            }

            /// <summary>
            /// The localization request is invalid
            /// </summary>
            if (ERR_ERTLS_INVALID_ERTLS_REQUEST == uiError)
            {
                return STR_ERTLS_INVALID_ERTLS_REQUEST;
            }

            /// <summary>
            /// Failed to stream raw data
            /// </summary>
            if (ERR_ERTLS_RAW_DATA_STREAMING_FAIL == uiError)
            {
                return STR_ERTLS_RAW_DATA_STREAMING_FAIL;
            }

            /// <summary>
            /// Localization error
            /// </summary>
            if (ERR_ERTLS_LOCALIZATION_ERROR == uiError)
            {
                return STR_ERTLS_LOCALIZATION_ERROR;
            }

            /// <summary>
            /// Unable to send errors
            /// </summary>
            if (ERR_ERTLS_SEND_ERRORS == uiError)
            {
                return STR_ERTLS_SEND_ERRORS;
            }

            /// <summary>
            /// Unable to send results
            /// </summary>
            if (ERR_ERTLS_SEND_RESULTS == uiError)
            {
                return STR_ERTLS_SEND_RESULTS;
            }

            // Code 711 maps to the unknown-project-id text.
            if (ERR_ERTLS_UKNOWN_PROJECT_ID == uiError)
            {
                return STR_ERTLS_UKNOWN_PROJECT_ID;
            }

            /// <summary>
            /// Unable to save localization project to file
            /// </summary>
            if (ERR_ERTLS_FAILED_TO_SAVE_PROJECT == uiError)
            {
                return STR_ERTLS_FAILED_TO_SAVE_PROJECT;
            }

            /// <summary>
            /// Failed to write file from byte array
            /// </summary>
            if (ERR_ERTLS_FILE_WRITE_ERROR == uiError)
            {
                return STR_ERTLS_FILE_WRITE_ERROR;
            }

            /// <summary>
            /// File path is null or empty
            /// </summary>
            if (ERR_ERTLS_INVALID_FILE_PATH == uiError)
            {
                return STR_ERTLS_INVALID_FILE_PATH;
            }

            // This is the ErrorServiceHandlerClient variant of the file-path error. It is checked
            // after the local constant, so if the two values are equal, the local check returns
            // first with the same text.
            if (ErrorServiceHandlerClient.ERR_ERTLS_INVALID_FILE_PATH == uiError)
            {
                return STR_ERTLS_INVALID_FILE_PATH;
            }

            /// <summary>
            /// File does not exist
            /// </summary>
            if (ERR_ERTLS_FILE_DOES_NOT_EXIST == uiError)
            {
                return STR_ERTLS_FILE_DOES_NOT_EXIST;
            }

            // This is the ErrorServiceHandlerClient variant of the missing-file error. It maps to
            // the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_ERTLS_FILE_DOES_NOT_EXIST == uiError)
            {
                return STR_ERTLS_FILE_DOES_NOT_EXIST;
            }

            /// <summary>
            /// Could not find localization project
            /// </summary>
            if (ERR_ERTLS_UNKNOWN_LOCALIZATION_PROJECT == uiError)
            {
                return STR_ERTLS_UNKNOWN_LOCALIZATION_PROJECT;
            }

            /// <summary>
            /// Unable to receive uploaded file's size
            /// </summary>
            if (ERR_ERTLS_NO_UPLOAD_SIZE == uiError)
            {
                return STR_ERTLS_NO_UPLOAD_SIZE;
            }

            /// <summary>
            /// Unable to receive any packets of file
            /// </summary>
            if (ERR_ERTLS_NO_FILE_UPLOAD_PACKETS == uiError)
            {
                return STR_ERTLS_NO_FILE_UPLOAD_PACKETS;
            }

            /// <summary>
            /// Failed to upload complete file
            /// </summary>
            if (ERR_ERTLS_PARTIAL_FILE_UPLOAD == uiError)
            {
                return STR_ERTLS_PARTIAL_FILE_UPLOAD;
            }
            #endregion

            #region ERRORS FOR WIREPAS 

            /// <summary>
            /// Wirepas' streaming has not been started
            /// </summary>
            if (ERR_WIREPAS_NOT_STREAMING == uiError)
            {
                return STR_WIREPAS_NOT_STREAMING;
            }

            // This is the ErrorServiceHandlerClient variant of the Wirepas not-streaming error. It
            // maps to the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_WIREPAS_NOT_STREAMING == uiError)
            {
                return STR_WIREPAS_NOT_STREAMING;
            }

            /// <summary>
            /// Could not find a cancellation token
            /// </summary>
            if (ERR_WIREPAS_NO_CANCELLATION_TOKEN == uiError)
            {
                return STR_WIREPAS_NO_CANCELLATION_TOKEN;
            }

            // This is the ErrorServiceHandlerClient variant of the missing cancellation token
            // error. It maps to the same text as the local constant.
            if (ErrorServiceHandlerClient.ERR_WIREPAS_NO_CANCELLATION_TOKEN == uiError)
            {
                return STR_WIREPAS_NO_CANCELLATION_TOKEN;
            }

            /// <summary>
            /// The microservice is not listening for any MQTT responses on the topic dedicated to commands
            /// </summary>
            if (ERR_WIREPAS_SERVICE_NOT_LISTENING == uiError)
            {
                return STR_WIREPAS_SERVICE_NOT_LISTENING;
            }

            if (ErrorServiceHandlerClient.ERR_WIREPAS_SERVICE_NOT_LISTENING == uiError)
            {
                return STR_WIREPAS_NO_ACTIVE_NETWORK;
            }

            /// <summary>
            /// No active mqtt broker
            /// </summary>
            if (ERR_WIREPAS_NO_MQTT_CONTROLLER == uiError)
            {
                return STR_WIREPAS_NO_MQTT_CONTROLLER;
            }

            /// <summary>
            /// Unable to find any active network to send commands to
            /// </summary>
            if (ERR_WIREPAS_NO_ACTIVE_NETWORK == uiError)
            {
                return STR_WIREPAS_NO_ACTIVE_NETWORK;
            }

            #endregion

            #region ERRORS FOR AUTHENTICATION MICRO-SERVICE
            /// <summary>
            /// User is unauthorized for feature
            /// </summary>
            if (ERR_AUTH_UNAUTHORIZED_FEATURE == uiError)
            {
                return STR_AUTH_UNAUTHORIZED_FEATURE;
            }

            /// <summary>
            /// Feature to check is unspecified
            /// </summary>
            if (ERR_AUTH_NO_FEATURE_SPECIFIED == uiError)
            {
                return STR_AUTH_NO_FEATURE_SPECIFIED;
            }

            /// <summary>
            /// Feature name not found in authentication table
            /// </summary>
            if (ERR_AUTH_NO_FEATURE_FOUND == uiError)
            {
                // Codes 901 and 902 return identical wording, so a client cannot tell them apart
                // from the message alone and must keep the numeric code for that.
                return STR_AUTH_NO_FEATURE_FOUND;
            }
            /// <summary>
            /// Feature expired
            /// </summary>
            if (ERR_AUTH_FEATURE_EXPIRED == uiError)
            {
                return STR_AUTH_FEATURE_EXPIRED;
            }
            #endregion

            #region ERRORS FOR DATAFLOW BASE
            /// <summary>
            /// Reached target microservice does not have any ongoing acquisition session
            /// </summary>
            if (ERR_DATAFLOW_BASE_NO_ACQUISITION_SESSION == uiError)
            {
                // The dataflow base codes run from 1100 to 1111. Each returns its own string.
                return STR_DATAFLOW_BASE_NO_ACQUISITION_SESSION;
            }

            /// <summary>
            /// Wirepas configuration cannot be empty while sending wirepas commands to target
            /// </summary>
            if (ERR_DATAFLOW_BASE_NO_WIREPAS_CONFIG == uiError)
            {
                return STR_DATAFLOW_BASE_NO_WIREPAS_CONFIG;
            }

            /// <summary>
            /// Invalid mqtt broker hostname
            /// </summary>
            if (ERR_DATAFLOW_BASE_INVALID_MQTT_HOSTNAME == uiError)
            {
                return STR_DATAFLOW_BASE_INVALID_MQTT_HOSTNAME;
            }

            /// <summary>
            /// Invalid mqtt broker port (negative value)
            /// </summary>
            if (ERR_DATAFLOW_BASE_INVALID_MQTT_PORT == uiError)
            {
                return STR_DATAFLOW_BASE_INVALID_MQTT_PORT;
            }

            /// <summary>
            /// Could not find any command response streaming corresponding to this client id
            /// </summary>
            if (ERR_DATAFLOW_BASE_NO_COMMAND_RESPONSE_STREAM == uiError)
            {
                return STR_DATAFLOW_BASE_NO_COMMAND_RESPONSE_STREAM;
            }

            /// <summary>
            /// Bluetooth connector is already sending ble commands, cannot send wirepas commands
            /// </summary>
            if (ERR_DATAFLOW_BASE_BLE_BUSY_SENDING_COMMANDS == uiError)
            {
                return STR_DATAFLOW_BASE_BLE_BUSY_SENDING_COMMANDS;
            }

            /// <summary>
            /// Bluetooth connector is busy acquiring data, cannot send commands
            /// </summary>
            if (ERR_DATAFLOW_BASE_BLE_BUSY_ACQUIRING_DATA == uiError)
            {
                return STR_DATAFLOW_BASE_BLE_BUSY_ACQUIRING_DATA;
            }

            /// <summary>
            /// Failed to receive successful wirepas response
            /// </summary>
            if (ERR_DATAFLOW_BASE_WIREPAS_SEND_COMMAND_ERROR == uiError)
            {
                return STR_DATAFLOW_BASE_WIREPAS_SEND_COMMAND_ERROR;
            }

            /// <summary>
            /// Provided wirepas command is empty
            /// </summary>
            if (ERR_DATAFLOW_BASE_WIREPAS_EMPTY_COMMAND == uiError)
            {
                return STR_DATAFLOW_BASE_WIREPAS_EMPTY_COMMAND;
            }

            /// <summary>
            /// Connector availability time-out exception
            /// </summary>
            if (ERR_DATAFLOW_BASE_CONNECTOR_AVAILABILITY_TIMEOUT == uiError)
            {
                return STR_DATAFLOW_BASE_CONNECTOR_AVAILABILITY_TIMEOUT;
            }

            /// <summary>
            /// Could not find any command in request
            /// </summary>
            if (ERR_DATAFLOW_BASE_NO_COMMANDS == uiError)
            {
                return STR_DATAFLOW_BASE_NO_COMMANDS;
            }

            /// <summary>
            /// Already not listening for ble or wirepas response
            /// </summary>
            if (ERR_DATAFLOW_BASE_ALREADY_NOT_LISTENING_RESPONSES == uiError)
            {
                return STR_DATAFLOW_BASE_ALREADY_NOT_LISTENING_RESPONSES;
            }
            #endregion

            #region ERRORS FOR DATAFLOW MASTER
            /// <summary>
            ///  Could not find in the pool of microservices the microservice with the provided Id
            /// </summary>
            if (ERR_DATAFLOW_MASTER_UNFOUND_MS_BASE_ID == uiError)
            {
                // The dataflow master codes run from 1200 to 1213. Each returns its own string.
                return STR_DATAFLOW_MASTER_UNFOUND_MS_BASE_ID;
            }

            /// <summary>
            ///  The base microservice identifier is not defined
            /// </summary>
            if (ERR_DATAFLOW_MASTER_NO_SERVICE_ID == uiError)
            {
                return STR_DATAFLOW_MASTER_NO_SERVICE_ID;
            }

            /// <summary>
            ///  The base wirepas microservice is not defined in the pool of microservices
            /// </summary>
            if (ERR_DATAFLOW_MASTER_NO_WIREPAS_SERVICE == uiError)
            {
                return STR_DATAFLOW_MASTER_NO_WIREPAS_SERVICE;
            }

            /// <summary>
            ///  The base bluetooth microservice is not defined in the pool of microservices
            /// </summary>
            if (ERR_DATAFLOW_MASTER_NO_BLE_SERVICE == uiError)
            {
                return STR_DATAFLOW_MASTER_NO_BLE_SERVICE;
            }

            /// <summary>
            ///  No commands could be found in commands request
            /// </summary>
            if (ERR_DATAFLOW_MASTER_NO_COMMANDS == uiError)
            {
                return STR_DATAFLOW_MASTER_NO_COMMANDS;
            }

            /// <summary>
            ///  Target device mac address is empty
            /// </summary>
            if (ERR_DATAFLOW_MASTER_EMPTY_TARGET_MAC_ADDRESS == uiError)
            {
                return STR_DATAFLOW_MASTER_EMPTY_TARGET_MAC_ADDRESS;
            }

            /// <summary>
            ///  Request id of the command request is empty
            /// </summary>
            if (ERR_DATAFLOW_MASTER_EMPTY_REQUEST_ID == uiError)
            {
                return STR_DATAFLOW_MASTER_EMPTY_REQUEST_ID;
            }

            /// <summary>
            ///  a command of command list is empty
            /// </summary>
            if (ERR_DATAFLOW_MASTER_EMPTY_COMMAND == uiError)
            {
                return STR_DATAFLOW_MASTER_EMPTY_COMMAND;
            }

            /// <summary>
            ///  Target device was not detected previously by base microservices
            /// </summary>
            if (ERR_DATAFLOW_MASTER_DEVICE_NOT_DETECTED == uiError)
            {
                return STR_DATAFLOW_MASTER_DEVICE_NOT_DETECTED;
            }

            /// <summary>
            /// Target microservice id is empty
            /// </summary>
            if (ERR_DATAFLOW_MASTER_EMPTY_MICROSERVICE_ID == uiError)
            {
                return STR_DATAFLOW_MASTER_EMPTY_MICROSERVICE_ID;
            }

            /// <summary>
            /// Microservice base was not correctly initialized before being added to pool
            /// </summary>
            if (ERR_DATAFLOW_MASTER_POOL_ITEM_NOT_INITIALIZED == uiError)
            {
                return STR_DATAFLOW_MASTER_POOL_ITEM_NOT_INITIALIZED;
            }

            /// <summary>
            /// Command has reached the maximum number of retries
            /// </summary>
            if (ERR_DATAFLOW_MASTER_COMMAND_MAX_RETRY == uiError)
            {
                return STR_DATAFLOW_MASTER_COMMAND_MAX_RETRY;
            }

            /// <summary>
            /// Command type is not supported by current base microservice
            /// </summary>
            if (ERR_DATAFLOW_MASTER_COMMAND_UNSUPPORTED_TECHNOLOGY == uiError)
            {
                return STR_DATAFLOW_MASTER_COMMAND_UNSUPPORTED_TECHNOLOGY;
            }

            /// <summary>
            /// Unable to initialize any of the base microservices
            /// </summary>
            if (ERR_DATAFLOW_MASTER_FAILED_START_STREAMING == uiError)
            {
                return STR_DATAFLOW_MASTER_FAILED_START_STREAMING;
            }
            #endregion

            #region ERRORS FOR BLE COMMUNICATION LAYER
            /// <summary>
            /// Unhandled exception occured 
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_UNHANDLED_EXCEPTION == uiError)
            {
                // The BLE communication layer codes run from 1301 to 1312. Each returns its own
                // string.
                return STR_JALNOTOR_BLE_COMMUNICATION_UNHANDLED_EXCEPTION;
            }

            /// <summary>
            /// Adapater scanner already started
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STARTED == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STARTED;
            }

            /// <summary>
            /// Adapater scanner already stopped
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STOPPED == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_SCANNER_ALREADY_STOPPED;
            }

            /// <summary>
            /// MAC address not found
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_CONNECT_MAC_NOT_FOUND == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_CONNECT_MAC_NOT_FOUND;
            }

            /// <summary>
            /// Send command error 
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_SEND_COMMAND_ERROR == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_SEND_COMMAND_ERROR;
            }

            /// <summary>
            /// Error when getting Nordic service
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_SERVICE == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_SERVICE;
            }

            /// <summary>
            /// Error when getting Nordic characteristic
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_CHARACTERISTICS == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_UNFOUND_NORDIC_CHARACTERISTICS;
            }

            /// <summary>
            /// Error when writing onto Nordic tx
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_CANNOT_WRITE_ON_NORDIC_TX == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_CANNOT_WRITE_ON_NORDIC_TX;
            }

            /// <summary>
            /// UART not initialized
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_NORDIC_UART_UNITIALIZED == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_NORDIC_UART_UNITIALIZED;
            }

            /// <summary>
            /// Device is not connected
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_NOT_CONNECTED == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_NOT_CONNECTED;
            }

            /// <summary>
            /// Generic connection error
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_CONNECT_ERROR == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_CONNECT_ERROR;
            }

            /// <summary>
            /// Generic disconnection error
            /// </summary>
            if (ERR_JALNOTOR_BLE_COMMUNICATION_DISCONNECT_ERROR == uiError)
            {
                return STR_JALNOTOR_BLE_COMMUNICATION_DISCONNECT_ERROR;
            }
            #endregion

            #region ERRORS FOR GENERATOR TAGSET LAYER

            /// <summary>
            /// NO firmware version is find
            /// </summary>
            if (ERR_TAGSET_NO_FIRMWARE_VERSION == uiError)
            {
                // The tag-set generator codes run from 1401 to 1410. Each maps to its own text.
                return STR_TAGSET_NO_FIRMWARE_VERSION;
            }

            /// <summary>
            /// NO firmware format is find
            /// </summary>
            if (ERR_TAGSET_NO_FIRMWARE_FORMAT == uiError)
            {
                return STR_TAGSET_NO_FIRMWARE_FORMAT;
            }

            /// <summary>
            /// NO hardware format is find
            /// </summary>
            if (ERR_TAGSET_NO_HARDWARE_FORMAT == uiError)
            {
                return STR_TAGSET_NO_HARDWARE_FORMAT;
            }

            /// <summary>
            /// NO tag configuration is find
            /// </summary>
            if (ERR_TAGSET_NO_DEFAULT_CONFIGURATION == uiError)
            {
                return STR_TAGSET_NO_DEFAULT_CONFIGURATION;
            }

            /// <summary>
            /// Wrong tag configuration is find
            /// </summary>
            if (ERR_TAGSET_WRONG_TAG_CONFIGURATION == uiError)
            {
                return STR_TAGSET_WRONG_TAG_CONFIGURATION;
            }

            /// <summary>
            /// NO variable is find
            /// </summary>
            if (ERR_TAGSET_NO_DEFAULT_VARIABLE == uiError)
            {
                return STR_TAGSET_NO_DEFAULT_VARIABLE;
            }

            /// <summary>
            /// No firmwareconfiguration variables is find
            /// </summary>
            if (ERR_TAGSET_NO_VARIABLES == uiError)
            {
                return STR_TAGSET_NO_VARIABLES;
            }

            /// <summary>
            /// Invalid configuration variables is find
            /// </summary>
            if (ERR_TAGSET_INVALID_TAG_VARIABLES == uiError)
            {
                return STR_TAGSET_INVALID_TAG_VARIABLES;
            }

            /// <summary>
            /// No ouput field is find
            /// </summary>
            if (ERR_TAGSET_NO_OUTPUT_FIELDS == uiError)
            {
                return STR_TAGSET_NO_OUTPUT_FIELDS;
            }

            /// <summary>
            /// Invalid production file
            /// </summary>
            if (ERR_TAGSET_INVALID_PRODUCTION_FILE == uiError)
            {
                return STR_TAGSET_INVALID_PRODUCTION_FILE;
            }

            #endregion

            #region ERRORS FOR CONNECT LAYER INTERFACE
            /// <summary>
            /// Request content is empty
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_EMPTY_REQUEST == uiError)
            {
                // The connect-layer codes occupy 1500 to 1507. Each has a one-to-one message, and
                // nothing is shared with other layers.
                return STR_JALNOTOR_CONNECT_LAYER_EMPTY_REQUEST;
            }

            /// <summary>
            ///  No target microservice in request
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_NO_TARGET_MICROSERVICES == uiError)
            {
                return STR_JALNOTOR_CONNECT_LAYER_NO_TARGET_MICROSERVICES;
            }

            /// <summary>
            /// Could not find master dataflow grpc client
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_NO_MASTER_CLIENT == uiError)
            {
                return STR_JALNOTOR_CONNECT_LAYER_NO_MASTER_CLIENT;
            }

            /// <summary>
            /// Called point is empty
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_EMPTY_ENDPOINT == uiError)
            {
                return STR_JALNOTOR_CONNECT_LAYER_EMPTY_ENDPOINT;
            }

            /// <summary>
            /// Invalid API
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_UNKNOWN_API == uiError)
            {
                return STR_JALNOTOR_CONNECT_LAYER_UNKNOWN_API;
            }

            /// <summary>
            /// Incorrect REST method on API
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_INCORRECT_METHOD == uiError)
            {
                return STR_JALNOTOR_CONNECT_LAYER_INCORRECT_METHOD;
            }

            /// <summary>
            /// Incorrect REST protocol on API
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_INCORRECT_PROTOCOL == uiError)
            {
                return STR_JALNOTOR_CONNECT_LAYER_INCORRECT_PROTOCOL;
            }

            /// <summary>
            /// Authentication failed
            /// </summary>
            if (ERR_JALNOTOR_CONNECT_LAYER_AUTH_FAILED == uiError)
            {
                return STR_JALNOTOR_CONNECT_LAYER_AUTH_FAILED;
            }
            #endregion
            // Any code that none of the checks above matches ends here and gets the generic
            // unknown-error text rather than null or an exception. Callers can therefore always
            // display the result directly. A new code added to the catalogue needs its own check
            // above, or it will silently read as an unknown error.
            return STR_UNKNOWN_ERROR;
        }
    }
}

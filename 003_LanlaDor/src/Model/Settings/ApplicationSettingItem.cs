namespace LanlaDor.Model.Settings
{
    /// <summary>
    /// Settings of one connected application (a section of the applications configuration):
    /// its address and enrollment port, debug connection and logger flags, and whether it is
    /// installed.
    /// </summary>
    public class ApplicationSettingItem
    {
        public static readonly string STR_KEY_APP_IP_ADRESS = "ipAdress";
        public static readonly string STR_KEY_APP_ENROLLMENT_PORT = "enrollmentPort";
        public static readonly string STR_KEY_APP_DEBUG_CONNECT = "debugConnect";
        public static readonly string STR_KEY_APP_LOGGER_ENABLE = "loggerEnable";

        public string StrApplicationName { get; set; } = string.Empty;

        public string StrApplicationIpAdress { get; set; } = string.Empty;

        public int IApplicationPort { get; set; }

        public bool BDebugConnect { get; set; }

        public bool BAppLoggerEnable { get; set; }

        public bool BApplicationIsInstalled { get; set; }
    }
}

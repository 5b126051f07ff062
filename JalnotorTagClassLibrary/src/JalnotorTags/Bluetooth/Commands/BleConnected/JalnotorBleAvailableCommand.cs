namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Commands.BleConnected
{
    /// <summary>
    /// The commands a Bluetooth tag takes once connected (written to its UART service).
    /// </summary>
    public static class JalnotorBleAvailableCommand
    {
        /// <summary>
        /// The values are the literal command text sent to the tag. The _CMD and _STR pairs differ
        /// (TOR_ON and OUT_ON), so they are not interchangeable.
        /// </summary>
        public const string COMMAND_LED_ON = "LED_ON";
        public const string COMMAND_LED_OFF = "LED_OFF";
        public const string COMMAND_BUZZED_ON = "BUZZ_ON";
        public const string COMMAND_BUZZED_OFF = "BUZZ_OFF";
        public const string COMMAND_RAZ_COUNT_UART_CMD = "RAZ_COUNT";
        public const string COMMAND_TOR_ON_UART_CMD = "TOR_ON";
        public const string COMMAND_TOR_OFF_UART_CMD = "TOR_OFF";
        public const string COMMAND_TOR_ON_UART_STR = "OUT_ON";
        public const string COMMAND_TOR_OFF_UART_STR = "OUT_OFF";
        public const string COMMAND_TAG_DIAG_FW_ID_CMD = "DIAG_FW_ID";
        public const string COMMAND_TAG_DIAG_HW_CMD = "DIAG_HW";
        public const string COMMAND_TAG_DIAG_FORMATS_CMD = "DIAG_FORMATS";
        public const string COMMAND_DATA_LOGGER_GET = "LOG_GET";
        public const string COMMAND_LOG_UART_STR = "LOG_UART";
        public const string READ_DATA_STR = "READ_DATA";
    }
}

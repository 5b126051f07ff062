namespace SyvoMex.Log
{
    /// <summary>
    /// Level of a log line, from the most detailed to the most severe
    /// </summary>
    public enum EnuLogLevel
    {
        /// <summary>
        /// Detailed trace
        /// </summary>
        VERBOSE,

        /// <summary>
        /// Debug information
        /// </summary>
        EnuDEBUG,

        /// <summary>
        /// Normal information
        /// </summary>
        LEVEL_INFORMATION,

        /// <summary>
        /// Warning
        /// </summary>
        LOG_LEVEL_WARN,

        /// <summary>
        /// Error or exception
        /// </summary>
        Error,

        /// <summary>
        /// Critical failure
        /// </summary>
        Critical,

        /// <summary>
        /// Bluetooth device record
        /// </summary>
        BLE
    }
}

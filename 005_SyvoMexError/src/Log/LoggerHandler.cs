namespace SyvoMex.Log
{
    /// <summary>
    /// Holds the logger shared by the whole application
    /// </summary>
    public class LoggerHandler
    {
        private static readonly LoggerHandler m_oInstance = new LoggerHandler();

        private readonly Logger m_oLogger = new Logger();

        private LoggerHandler()
        {
        }

        /// <summary>
        /// Single instance
        /// </summary>
        public static LoggerHandler getInstance()
        {
            return m_oInstance;
        }

        /// <summary>
        /// Logger of the application
        /// </summary>
        public Logger Logger => m_oLogger;
    }
}

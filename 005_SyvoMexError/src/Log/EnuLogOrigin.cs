namespace SyvoMex.Log
{
    /// <summary>
    /// Part of the program a log line comes from
    /// </summary>
    public enum EnuLogOrigin
    {
        /// <summary>
        /// The application itself
        /// </summary>
        APPLICATION,

        /// <summary>
        /// The operating system or the start of the program
        /// </summary>
        FROM_SYSTEM,

        /// <summary>
        /// Configuration files
        /// </summary>
        CONFIGURATION,

        /// <summary>
        /// Internal processing
        /// </summary>
        INTERNAL_ORIGIN,

        /// <summary>
        /// User interface
        /// </summary>
        GUI,

        /// <summary>
        /// Core manager
        /// </summary>
        CORE_MANAGER,

        /// <summary>
        /// Business processing (state machines)
        /// </summary>
        Business,

        /// <summary>
        /// A component of a service
        /// </summary>
        Component,

        /// <summary>
        /// A microservice
        /// </summary>
        MICROSERVICE,

        /// <summary>
        /// Communication layer
        /// </summary>
        COMMUNICATION,

        /// <summary>
        /// Application live data
        /// </summary>
        LOG_ORIGIN_APP_LIVEDATA
    }
}

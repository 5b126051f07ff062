namespace DmCommonClassLibrary.Configuration
{
    public static class DmCommonConstants
    {
        /// <summary>
        /// Size of the buffer one TCP message is read into.
        /// </summary>
        public const int MAX_BUFFER_TCP_SIZE = 65536;
    }
}

namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Component that can be pinned on a page and asks to be unpinned
    /// </summary>
    public interface IPinnableControl
    {
        /// <summary>
        /// Raised when the user asks to unpin the component
        /// </summary>
        event PinApplicationEventHandler evUnpinApplication;

        /// <summary>
        /// Tells the component whether it is pinned
        /// </summary>
        void setComponentPinState(bool bPinState);
    }
}

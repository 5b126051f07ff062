namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Base of the user controls: builds its inner components and sets their texts
    /// </summary>
    public interface IUserControlBase
    {
        /// <summary>
        /// Creates and places the inner components
        /// </summary>
        void initializeInternalComponents();

        /// <summary>
        /// Sets the texts of the components in the current language
        /// </summary>
        void localizeComponents();
    }
}

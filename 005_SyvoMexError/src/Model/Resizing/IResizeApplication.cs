namespace SyvoMex.Model.Resizing
{
    /// <summary>
    /// Component that adapts itself to the size of the application window
    /// </summary>
    public interface IResizeApplication
    {
        /// <summary>
        /// Scales the fonts by the given coefficient
        /// </summary>
        void updateFontCoefficient(double coefficient);

        /// <summary>
        /// Adapts the component to the given window size
        /// </summary>
        void updateScreenSize(eApplicationSize appSize);
    }
}

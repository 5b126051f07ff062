namespace SyvoMex.Model.Resizing
{
    /// <summary>
    /// Size of the application window
    /// </summary>
    public enum eApplicationSize
    {
        Small,
        Medium,
        Large,
        Fullscreen
    }
}

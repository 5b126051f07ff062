namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Raised to pin or unpin the feature of an application
    /// </summary>
    public delegate void PinApplicationEventHandler(object sender, string applicationName, string featureName, object assodiatedObject);
}

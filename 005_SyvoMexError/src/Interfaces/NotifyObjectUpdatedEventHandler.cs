namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Raised when a dialog updated the target object
    /// </summary>
    public delegate void NotifyObjectUpdatedEventHandler(object sender, object target);
}

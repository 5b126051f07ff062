namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Raised when the user cancelled a dialog
    /// </summary>
    public delegate void NotifyDialogCancelledEvent(object sender);
}

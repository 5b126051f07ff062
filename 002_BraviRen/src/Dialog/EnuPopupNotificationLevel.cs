namespace BraviRen.Dialog
{
    /// <summary>
    /// Importance of a notification popup; it picks the popup's colour.
    /// </summary>
    public enum EnuPopupNotificationLevel
    {
        Information,
        Warning,
        Error
    }
}

namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Importance of a notification window; it picks the colour of the message
    /// </summary>
    public enum EnuNotificationLevel
    {
        Information,
        Error
    }
}

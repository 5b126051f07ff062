namespace SyvoMex.Model.Users
{
    /// <summary>
    /// One item of the user's dashboard: its name, whether it is shown and its place
    /// </summary>
    public class UserSettingItem
    {
        public string PropertyName { get; set; } = string.Empty;

        public bool BVisibleState { get; set; }

        public int IndexDisplay { get; set; }
    }
}

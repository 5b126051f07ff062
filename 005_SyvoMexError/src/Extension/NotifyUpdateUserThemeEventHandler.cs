using SyvoMex.Model.Themes;

namespace SyvoMex.Extension
{
    /// <summary>
    /// Raised when the user chose a new theme
    /// </summary>
    public delegate void NotifyUpdateUserThemeEventHandler(object sender, UserTheme theme);
}

using SyvoMex.Model.Themes;

namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Component that takes the colours of the user theme
    /// </summary>
    public interface IUserTheme
    {
        /// <summary>
        /// Applies the whole user theme, the component picking the part it belongs to
        /// </summary>
        void updateUserTheme(UserTheme theme);

        /// <summary>
        /// Applies the given colours
        /// </summary>
        void updateUserTheme(UITheme uitheme);
    }
}

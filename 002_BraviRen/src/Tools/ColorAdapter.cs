using System.Windows.Media;
using SyvoMex.Model.Themes;

namespace BraviRen.Tools
{
    /// <summary>
    /// Turns the library colours of a theme into WPF brushes.
    /// </summary>
    public class ColorAdapter
    {
        /// <summary>
        /// Solid brush of the given colour, channels taken as they are (A, R, G, B).
        /// </summary>
        public static SolidColorBrush getBrush(SyvoMex.Model.UI.Color color)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        /// <summary>
        /// Copy of the theme with its background and main text colours exchanged, so a dialog
        /// opened from a panel stands out from it. The given theme is left unchanged.
        /// </summary>
        public static UITheme switchTheme(UITheme uitheme)
        {
            UITheme switched = new UITheme(uitheme);
            switched.background = uitheme.text_main;
            switched.text_main = uitheme.background;
            return switched;
        }
    }
}

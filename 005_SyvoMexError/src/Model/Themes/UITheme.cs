using SyvoMex.Model.UI;

namespace SyvoMex.Model.Themes
{
    /// <summary>
    /// Colours of one part of the user interface (main area, components or menu)
    /// </summary>
    public class UITheme
    {
        /// <summary>
        /// Background colour
        /// </summary>
        public Color background = new Color(255, 255, 255, 255);

        /// <summary>
        /// Background of the areas that hold no component yet
        /// </summary>
        public Color background_empty_components = new Color(255, 235, 235, 235);

        /// <summary>
        /// Main text colour
        /// </summary>
        public Color text_main = new Color(255, 33, 33, 33);

        /// <summary>
        /// Subtitle text colour
        /// </summary>
        public Color text_subtitle = new Color(255, 110, 110, 110);

        /// <summary>
        /// Colour of the text the user types
        /// </summary>
        public Color text_input = new Color(255, 0, 0, 0);

        /// <summary>
        /// Colour shown when the pointer is over an item
        /// </summary>
        public Color hover_effect = new Color(255, 0, 120, 215);

        /// <summary>
        /// Colour of error messages
        /// </summary>
        public Color level_error = new Color(255, 232, 17, 35);

        /// <summary>
        /// Colour of a state in error
        /// </summary>
        public Color state_error = new Color(255, 232, 17, 35);

        /// <summary>
        /// Colour of a valid state
        /// </summary>
        public Color state_valid = new Color(255, 16, 124, 16);

        /// <summary>
        /// Default colours
        /// </summary>
        public UITheme()
        {
        }

        /// <summary>
        /// Copy constructor: the copy holds its own colours
        /// </summary>
        public UITheme(UITheme theme)
        {
            background = copy(theme.background, background);
            background_empty_components = copy(theme.background_empty_components, background_empty_components);
            text_main = copy(theme.text_main, text_main);
            text_subtitle = copy(theme.text_subtitle, text_subtitle);
            text_input = copy(theme.text_input, text_input);
            hover_effect = copy(theme.hover_effect, hover_effect);
            level_error = copy(theme.level_error, level_error);
            state_error = copy(theme.state_error, state_error);
            state_valid = copy(theme.state_valid, state_valid);
        }

        /// <summary>
        /// Copy of a colour; a missing one keeps the default
        /// </summary>
        private static Color copy(Color source, Color defaultColor)
        {
            return source == null ? defaultColor : new Color(source);
        }
    }
}

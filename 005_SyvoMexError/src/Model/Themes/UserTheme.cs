using System;

using Newtonsoft.Json;

using SyvoMex.Interfaces;

namespace SyvoMex.Model.Themes
{
    /// <summary>
    /// Theme chosen by a user: colours of the main area, of the components and of the menu
    /// </summary>
    public class UserTheme : IJson
    {
        /// <summary>
        /// Main area colours
        /// </summary>
        public UITheme main = new UITheme();

        /// <summary>
        /// Component colours
        /// </summary>
        public UITheme component = new UITheme()
        {
            background = new UI.Color(255, 245, 245, 245)
        };

        /// <summary>
        /// Menu colours
        /// </summary>
        public UITheme menu = new UITheme()
        {
            background = new UI.Color(255, 32, 32, 32),
            text_main = new UI.Color(255, 255, 255, 255),
            hover_effect = new UI.Color(255, 64, 64, 64)
        };

        /// <summary>
        /// Default theme
        /// </summary>
        public UserTheme()
        {
        }

        /// <summary>
        /// Copy constructor: the copy holds its own colours
        /// </summary>
        public UserTheme(UserTheme theme)
        {
            if (theme.main != null)
                main = new UITheme(theme.main);
            if (theme.component != null)
                component = new UITheme(theme.component);
            if (theme.menu != null)
                menu = new UITheme(theme.menu);
        }

        /// <summary>
        /// Fills the theme from JSON; members the text leaves out keep their value
        /// </summary>
        public bool fromJson(string json)
        {
            try
            {
                JsonConvert.PopulateObject(json, this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// JSON text of the theme
        /// </summary>
        public string toJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}

using System;
using System.Windows.Controls;
using BraviRen.Components.Basics;

namespace LanlaDor.Model.Configurable
{
    /// <summary>
    /// Editors of the configurable objects of a user action (a label, an image path): getControl
    /// gives a text box showing the object's value, getObject reads an object of the same kind
    /// back from it.
    /// </summary>
    public class ConfigurableFactory
    {
        public const string KEY_GUILABEL = "GuiLabel";
        public const string KEY_IMAGEPATH = "ImagePath";

        private static ConfigurableFactory m_oInstance = null;

        private ConfigurableFactory()
        {
        }

        public static ConfigurableFactory getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ConfigurableFactory();
            }
            return m_oInstance;
        }

        /// <summary>
        /// A text box labelled with the object's key (and context), holding its value; the object
        /// is kept in its Tag.
        /// </summary>
        public UserControl getControl(ConfigurableObject configurable)
        {
            LabelizedTextbox ltb = new LabelizedTextbox();
            ltb.setDisplayLabel(string.IsNullOrEmpty(configurable.ContextKey) ? configurable.ObjectKey : string.Format("{0} ({1})", configurable.ObjectKey, configurable.ContextKey));
            ltb.setValue(configurable.Object?.ToString() ?? string.Empty);
            ltb.Tag = configurable;
            return ltb;
        }

        /// <summary>
        /// The object an editor of getControl now holds: same kind and context, the text as value.
        /// Null for any other element.
        /// </summary>
        public ConfigurableObject getObject(object element)
        {
            if (!(element is LabelizedTextbox ltb) || !(ltb.Tag is ConfigurableObject source))
                return null;

            ConfigurableObject configurable;
            if (source.ObjectKey.Equals(KEY_IMAGEPATH))
                configurable = new ImagePath();
            else if (source.ObjectKey.Equals(KEY_GUILABEL))
                configurable = new GuiLabel();
            else
                configurable = new ConfigurableObject { ObjectKey = source.ObjectKey, Type = source.Type };

            configurable.ContextKey = source.ContextKey;
            configurable.Object = ltb.getValue();
            return configurable;
        }
    }
}

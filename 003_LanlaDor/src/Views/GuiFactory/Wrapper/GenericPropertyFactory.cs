using System.Collections.Generic;
using System.Windows;

namespace LanlaDor.Views.GuiFactory.Wrapper
{
    /// <summary>
    /// Properties the component designer can set on a previewed component; for now its size.
    /// </summary>
    public class GenericPropertyFactory
    {
        public const string GROUP_SIZE = "Size";
        public const string KEY_WIDTH = "Width";
        public const string KEY_HEIGHT = "Height";

        private static GenericPropertyFactory m_instance = null;

        private GenericPropertyFactory()
        {
        }

        public static GenericPropertyFactory getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new GenericPropertyFactory();
            }
            return m_instance;
        }

        /// <summary>
        /// Width and height of the component, both 0: a 0 dimension leaves the component as it is.
        /// </summary>
        public List<GuiWrapperItem> getComponentSize()
        {
            return new List<GuiWrapperItem>()
            {
                new GuiWrapperItem() { GroupName = GROUP_SIZE, Name = KEY_WIDTH, Value = "0" },
                new GuiWrapperItem() { GroupName = GROUP_SIZE, Name = KEY_HEIGHT, Value = "0" }
            };
        }

        /// <summary>
        /// The size given by the items named Width and Height of the size group; a missing or
        /// unreadable value gives 0.
        /// </summary>
        public Size matchComponentSize(List<GuiWrapperItem> items)
        {
            double dWidth = 0;
            double dHeight = 0;
            foreach (GuiWrapperItem item in items)
            {
                if (GROUP_SIZE.Equals(item.GroupName) && KEY_WIDTH.Equals(item.Name))
                {
                    double.TryParse(item.Value, out dWidth);
                }
                else if (GROUP_SIZE.Equals(item.GroupName) && KEY_HEIGHT.Equals(item.Name))
                {
                    double.TryParse(item.Value, out dHeight);
                }
            }
            return new Size(dWidth, dHeight);
        }
    }
}

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Shows the items of a custom frame, one row per item, in the chosen display type:
    /// shortened gives the item's name, payload its place, name, format and length, developper
    /// every property in words, raw every property separated by ";". The items shown are given
    /// back by getFrameCustomItems.
    /// </summary>
    public class UIFrameCustom : UserControl
    {
        public enum DisplayType
        {
            raw,
            developper,
            shortened,
            payload
        }

        private readonly StackPanel m_stackedItems = new StackPanel();
        private List<FrameCustomItem> m_lItems = new List<FrameCustomItem>();

        public UIFrameCustom()
        {
            Content = new ScrollViewer { Content = m_stackedItems, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        public void update(List<FrameCustomItem> items, DisplayType type)
        {
            m_lItems = items ?? new List<FrameCustomItem>();
            m_stackedItems.Children.Clear();
            foreach (FrameCustomItem item in m_lItems)
            {
                m_stackedItems.Children.Add(new TextBlock
                {
                    Text = getText(item, type),
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(2),
                });
            }
        }

        public List<FrameCustomItem> getFrameCustomItems()
        {
            return new List<FrameCustomItem>(m_lItems);
        }

        private static string getText(FrameCustomItem item, DisplayType type)
        {
            if (item == null)
            {
                return string.Empty;
            }
            switch (type)
            {
                case DisplayType.shortened:
                    return item.name;
                case DisplayType.payload:
                    return string.Format("[{0}] {1} : {2} ({3})", item.index, item.name, item.format, item.length);
                case DisplayType.developper:
                    return string.Format("[{0}] {1} : {2}, {3} byte(s), x {4} {5}", item.index, item.name, item.format, item.length, item.scale, item.unit);
                default:
                    return string.Join(";", item.index, item.name, item.format, item.length, item.scale, item.unit);
            }
        }
    }
}

/*
 * Pins a user control to a fixed 450-unit width by setting both its maximum and minimum width,
 * then right-aligns it in its container.
 */
using System.Windows;

namespace BraviRen.Components.Tools
{
    public class GuiConstants
    {
        public static readonly int MAX_WIDHT = 450;

        public static void setComponentMaxWidth(System.Windows.Controls.UserControl control)
        {
            control.MaxWidth = MAX_WIDHT;
            control.MinWidth = MAX_WIDHT;
            control.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
        }
    }
}

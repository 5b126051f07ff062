using SyvoMex.Model.UI;

namespace SyvoMex.Model.Themes
{
    /// <summary>
    /// Colours of a hardware component display
    /// </summary>
    public class ComponentTheme
    {
        /// <summary>
        /// Background of a bluetooth hardware display
        /// </summary>
        public Color BackgroundBluetoothHardware { get; set; } = new Color(255, 0, 120, 215);

        /// <summary>
        /// Text colour of a hardware display
        /// </summary>
        public Color ForegroundTextHardware { get; set; } = new Color(255, 255, 255, 255);
    }
}
